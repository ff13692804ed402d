/*
 * Acts as a static registry through which every script reaches the one stored instance of each
 * manager. Awake finds named child objects of this object and stores their components in static
 * fields, which are exposed only through read-only properties. Other managers, such as GameManager
 * in Start, depend on these references being set before they run.
 */
using UnityEngine;

public class Managers : MonoBehaviour
{
	static GameManager GameM;
	public static GameManager gameManager { get {return GameM ;} }
    static ShipManager ShipM;
    public static ShipManager shipManager { get { return ShipM; } }
   

    static GooglePlayManager GooglePlayM;
    public static GooglePlayManager googlePlayManager { get{return GooglePlayM ;} }
   
    static IAPManager iAPManager;
    public static IAPManager IAPManager {get{return iAPManager;}}

	static UnityAdManager UnityAdM;
	public static UnityAdManager unityAdManager { get{return UnityAdM;} }


	static AdMobManager AdMobM;
	public static AdMobManager adMobManager { get{return AdMobM;} }

    static PlanetManager PlanetM;
    public static PlanetManager planetManager{ get{return PlanetM;} }

    static Observer Obs;
    public static Observer observer { get { return Obs; } }

    static StarsManager starsM;
    public static StarsManager starsManager { get{return starsM;}}

    static ShopManager ShopM;
    public static ShopManager shopManager { get{return ShopM;}}

    static SoundManager SoundM;
    public static SoundManager soundManager { get{return SoundM;} }

    static UIManager UIM;
    public static UIManager uiManager{get{return UIM;}}

    static ShareManager ShareM;
    public static ShareManager shareManager{get{return ShareM;}}

     static LocalizationManager LocalizationM;
    public static LocalizationManager localizationManager{get{return LocalizationM;}}


    void Awake()
	{
        // Keeps this object and its manager children alive across scene loads, so the stored
        // static references stay valid.
        DontDestroyOnLoad(gameObject);
        // Each child must exist under exactly this name. FindChild returns null for a missing one,
        // and the GetComponent call then throws NullReferenceException, which stops Awake before
        // the remaining references are set.
        SoundM = (transform.FindChild("SoundManager")).GetComponent<SoundManager>();
        UnityAdM = (transform.FindChild("UnityAdManager")).GetComponent<UnityAdManager>();
        GameM =(transform.FindChild("GameManager")).GetComponent<GameManager>();
        PlanetM = (transform.FindChild("PlanetManager")).GetComponent<PlanetManager>();
		Obs = (transform.FindChild("Observer")).GetComponent<Observer>();
		starsM = (transform.FindChild("StarsManager")).GetComponent<StarsManager>();
        ShopM = (transform.FindChild("ShopManager")).GetComponent<ShopManager>();
        UIM = (transform.FindChild("UIManager")).GetComponent<UIManager>();
        ShipM = (transform.FindChild("ShipManager")).GetComponent<ShipManager>();
		AdMobM = (transform.FindChild("AdMobManager")).GetComponent<AdMobManager>();
        LocalizationM = (transform.FindChild("LocalizationManager")).GetComponent<LocalizationManager>();
        GooglePlayM = (transform.FindChild("GooglePlayManager")).GetComponent<GooglePlayManager>();
        iAPManager = (transform.FindChild("IAPManager")).GetComponent<IAPManager>();
        ShareM = (transform.FindChild("ShareManager")).GetComponent<ShareManager>();
    }

}
