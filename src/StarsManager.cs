/*
 * Fetches the particle system and its renderer from StarsGO at start and slows the star particles
 * to a tenth of normal playback speed.
 */
using UnityEngine;

public class StarsManager : MonoBehaviour {

    [SerializeField]
    private GameObject StarsGO;
	public ParticleSystem Stars;//stars!!
	public ParticleSystemRenderer StarsR;//stars!!


	// Use this for initialization
	void Start () {

        Stars = StarsGO.GetComponent<ParticleSystem>();
        StarsR = StarsGO.GetComponent<ParticleSystemRenderer>();
        Stars.playbackSpeed = 0.1f;
	}
}
