/*
 * Owns one reusable planet (with a ring, a flag, two done markers and a child sub-planet), plus
 * one sun and one black hole, all created by InitializePlanet, which must run first.
 * GeneratePlanet recolours and rescales that same planet rather than creating new ones, adds a
 * ring or a sub-planet at random, and returns its transform. FakePlanet moves and rescales the sun
 * or the black hole, and the caller activates it.
 */
using UnityEngine;

public class PlanetManager : MonoBehaviour
{
    [SerializeField] private GameObject PlanetPrefab;
	[SerializeField] GameObject SecondaryPlanetPrefab;
	[SerializeField] Sprite[] PlanetSurfacesPrefabs;

	[SerializeField] GameObject SunPrefab;
	[SerializeField] GameObject BlackHolePrefab;

    GameObject Planet, SubPlanet, Ring, Flag, Sun, BlackHole;
    Animator DoneAnim, P2DoneAnim;
    SpriteRenderer DoneAnimSR, P2DoneAnimSR;

	public Transform TPlanet;

	bool NewBestScore;

	int DoneHash = Animator.StringToHash("Done");

    public void InitializePlanet()
    {
        Planet = Instantiate(PlanetPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
        Planet.SetActive(false);

        TPlanet = Planet.transform;

		Ring = TPlanet.Find("Ring").gameObject;
		Ring.SetActive(false);

		Flag = TPlanet.Find("Flag").gameObject;
		Flag.SetActive(false);

		GameObject _Done = TPlanet.Find("Done").gameObject;
		DoneAnim = _Done.GetComponent<Animator>();

		GameObject _Done2 = TPlanet.Find("Done2").gameObject;
		P2DoneAnim = _Done2.GetComponent<Animator>();

		DoneAnimSR = _Done.GetComponent<SpriteRenderer>();
		P2DoneAnimSR = _Done2.GetComponent<SpriteRenderer>();

		Sun = Instantiate(SunPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
		Sun.SetActive(false);

		BlackHole = Instantiate(BlackHolePrefab, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
		BlackHole.SetActive(false);

		// Parented to the planet, so the sub-planet moves with it.
		SubPlanet = Instantiate(SecondaryPlanetPrefab, TPlanet.Find("SecondaryPlanetSpawnPoint").position, Quaternion.identity) as GameObject;
		SubPlanet.transform.SetParent(TPlanet);
		SubPlanet.SetActive(false);	
    }

	// Generate Planet
	public Transform GeneratePlanet(Vector3 Position, bool InGame = false, bool EnableBestScore = false) {
		
		Planet.SetActive(false);
		Flag.SetActive(false);
		Ring.SetActive(false);
		SubPlanet.SetActive(false);

		float ScaleRate;
		// Menu planets are fixed at 0.8. In play the scale is 0.40 to 0.99, since the int maximum
		// is excluded.
		if(!InGame) {
			ScaleRate = 0.8f;
		} else {
			ScaleRate = Random.Range(40,100)/100f;
		}
		
		Planet = SetUpPlanet();
		TPlanet.position = Position;
		Planet.transform.localScale = new Vector3(ScaleRate, ScaleRate, ScaleRate);

		// Only scales above 0.5 get extras: a ring 40% of the time, otherwise a sub-planet 30% of
		// the time (about 18% overall), sized 0.25 to 0.69. A planet never gets both.
		if(ScaleRate > 0.5f) {
			if(Random.value < 0.4f) {
				Ring.GetComponent<SpriteRenderer>().color = Random.ColorHSV(0,1, 0, 1, 0.2f, 1);
				Ring.SetActive(true);
			} else {
				if(Random.value < 0.3f) {
					ScaleRate = Random.Range(25,70)/100f;
					SubPlanet = SetUpPlanet(true);
					SubPlanet.transform.localScale = new Vector3(ScaleRate, ScaleRate, ScaleRate);
					SubPlanet.SetActive(true);
				}
			}
		}

		if(EnableBestScore) {
			Flag.SetActive(true);
			// Best-score planets in play turn the done markers orange; they stay orange until
			// ResetColor is called.
			if(InGame) {
				DoneAnimSR.color = new Color(247/255f, 147/255f, 0/255f);
				P2DoneAnimSR.color = new Color(247/255f, 147/255f, 0/255f);
			}	
		}

		return TPlanet;
	}

	public void ResetColor() {
		DoneAnimSR.color = Color.white;
		P2DoneAnimSR.color = Color.white;
	}

	public void DoneAnimation(bool SecondPlayer) {
		if(!SecondPlayer) {
			DoneAnim.SetTrigger(DoneHash);
		} else {
			P2DoneAnim.SetTrigger(DoneHash);
		}

		Managers.soundManager.PlaySound("PlanetPop", new Vector3(0,0,0));
	}

	public GameObject FakePlanet(Vector3 Position) {
		GameObject SpectialPlanet;
		// An even split between sun and black hole, scaled 0.40 to 0.99.
		if(Random.value > 0.5f) {
			SpectialPlanet = Sun;
		} else {
			SpectialPlanet = BlackHole;
		}

		Transform SPTransform = SpectialPlanet.transform;
		float ScaleRate = Random.Range(40,100)/100f;
		SPTransform.position = Position;
		SPTransform.localScale = new Vector3(ScaleRate, ScaleRate, ScaleRate);

		return SpectialPlanet;
	}

	GameObject SetUpPlanet(bool IsSubPlanet = false) {
		GameObject _Planet;
		if(IsSubPlanet) {
			_Planet = SubPlanet;
		} else {
			_Planet = Planet;
		}

		Transform _PlanetTransform = _Planet.transform;
		_PlanetTransform.Find("PlanetColor").GetComponent<SpriteRenderer>().color = Random.ColorHSV(0,1, 0, 1, 0.2f, 1);
		// Needs a non-empty PlanetSurfacesPrefabs, because index 0 would otherwise be out of
		// range.
		_PlanetTransform.Find("PlanetSurface").GetComponent<SpriteRenderer>().sprite = PlanetSurfacesPrefabs[Random.Range(0, PlanetSurfacesPrefabs.Length)];  

		return _Planet;
	}

}
