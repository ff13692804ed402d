/*
 * On every enable, shows in this Text the gameManager public field named VariableName, read by
 * reflection.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetValue : MonoBehaviour {
	
	[SerializeField] string VariableName;
	
	void OnEnable () {
		if(Managers.gameManager != null) 
			gameObject.GetComponent<Text>().text = Managers.gameManager.GetType().GetField(VariableName).GetValue(Managers.gameManager).ToString();
	}
}
