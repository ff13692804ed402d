/*
 * Sets this object's Text to the localized string for StringID once the object tagged
 * LocalizationManager has loaded its xmlDoc; it does nothing if that object is absent.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SetLocalizatedText : MonoBehaviour {

	[SerializeField] string StringID;
	LocalizationManager LM;

	void Start () {
		GameObject _LM = GameObject.FindGameObjectWithTag("LocalizationManager");
		if(_LM != null) {
			LM = _LM.GetComponent<LocalizationManager>();
			StartCoroutine(GetString());
		}
	}
	
	IEnumerator GetString() {
		while(LM.xmlDoc == null) {
			yield return new WaitForEndOfFrame();
		}

		gameObject.GetComponent<Text>().text = LM.GetLocalizatedString(StringID);
	}
}
