/*
 * Drives the in-game HUD. Start resets the shared static game-state flags, finds the gun handler,
 * sound, ads and analytics objects, and equips the gun held in selectedGun. Update copies
 * playerHealth into the health slider, refreshes the ammo labels, and raises the game-over popup
 * once health drops below zero. Button handlers fire, zoom, pause and switch weapons; each shot
 * calls GunHanddle.Shoot and then CheckHit, which casts a ray from the screen centre and routes
 * damage by collider tag. Popups are loaded from Resources and parented under the NGUI UIRoot at
 * unit scale.
 */
using UnityEngine;
using System.Collections;

public class GamePlayUI : MonoBehaviour 
{
    /// <summary>
    /// Static, so every instance shares this flag and it keeps its value across scene loads until
    /// Start sets it again.
    /// </summary>
    [HideInInspector]
    public static bool isGameStarts = false;

    private SoundManager _soundManger;
    public GameObject ngui_Cam;
    private GoogleAnalyticsV4 ref_GoogleAnalyticsV4;

	public AudioClip EmptyBurstSound;
	public AudioClip FireSound;
	public AudioClip RLFireSound;
	public AudioClip ReloadSound;
	public AudioClip metalSound;
	
	public UISprite gun_1;
	public UISprite gun_2;
	public UISprite gun_3;
	public UISprite gun_4;
	
	public UILabel gun_1_lbl;
	public UILabel gun_2_lbl;
	public UILabel gun_3_lbl;
    public UILabel gun_4_lbl;

    public UILabel gun_1_remaining_lbl;
    public UILabel gun_2_remaining_lbl;
    public UILabel gun_3_remaining_lbl;
    public UILabel gun_4_remaining_lbl;

    public UISlider playerHealthSlider;

    /// <summary>
    /// Start resets all four flags; while isGamePaused or isGameOver is set, Update skips the label
    /// refresh and the F-key fire.
    /// </summary>
    [HideInInspector]
    public static bool isGamePaused;
    [HideInInspector]
    public static bool isGameOver;
    [HideInInspector]
    public static bool isGameCompleted;
    [HideInInspector]
    public static bool isCheckPointCleared;

    /// <summary>
    /// Read on a 0–100 scale: Update divides it by 100 for the slider, so 50 shows as a half-full
    /// bar.
    /// </summary>
    public float playerHealth;

    public GameObject zoom;

    private GoogleMobileAdsImplement _refGoogleMobileAdsImplement ;

    private bool isZoomed ;

    /// <summary>
    /// Only Gun_1 sets this true, so only gun 1 can zoom; every other gun shows the not-available
    /// popup instead.
    /// </summary>
    private bool isZoomAvailable = true;

    /// <summary>
    /// One-based, 1 to 4; ChangeWeapon passes selectedGun - 1 to SwitchGun, so gun 1 is index 0.
    /// </summary>
    [HideInInspector]
    public int selectedGun = 1;

    public GameObject _refAim;

	private int DtimeReload = 1;
	private int DplayerGunBurst = 8;

	/// <summary>
	/// Update shows each pair as "burst / reserve", e.g. "30 / 90": the unsuffixed pair on gun 1's
	/// label, suffix 1 on gun 2's, suffix 2 on gun 3's.
	/// </summary>
	private int playerGunBurst = 30;
	private int countReload = 90;
	
	private int playerGunBurst1 = 30;
	private int countReload1 = 90;
	
	private int playerGunBurst2 = 30;
	private int countReload2 = 90;

	/// <summary>
	/// Shown on gun 4's label against a fixed 10, e.g. "5 / 10".
	/// </summary>
	private float counterRL = 5;
	private int rlGunBurst = 1;

	
	private float timeReload;
	private bool isReloadSec;
	private float DFireTime;
	private int enemyPower=2;
	
	/// <summary>
	/// Reused as the out target of the raycast in CheckHit.
	/// </summary>
	private RaycastHit hit;
	
	public GameObject prefebFireEffect;
	public GameObject prefebMetal;
	public GameObject prefabExplosion;
	public GameObject prefebWood;
	public GameObject prefebTerrain;
	public GameObject explosion;
	public GameObject rlRocket;

	public GameObject gunFireFlame;
	public GameObject gunFireFlamePos;
	private GameObject prefebRL;
	public GameObject prefebRLPartical;
	
	
	public Camera _mainCam;
	
	private GunHanddle _refGunHanddle ;


    private bool isMachineshoots;
	
    void Start()
    {
        ngui_Cam.SetActive(true);
		
		// Music volume comes from the "Music" preference, which MainMenuUI seeds to 1 when
		// missing.
		_mainCam.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("Music");

        _refGunHanddle = FindObjectOfType<GunHanddle>();
	
        // These statics outlive the previous play session, so they must be cleared here or a new
        // round could start already paused or over.
        isGameStarts = true;
        
		isGamePaused = false;
        isGameOver = false;

		isGameCompleted = false;
        isCheckPointCleared = false;
		
		_refGoogleMobileAdsImplement = FindObjectOfType<GoogleMobileAdsImplement>();
        ref_GoogleAnalyticsV4 = FindObjectOfType<GoogleAnalyticsV4>();
        _soundManger = FindObjectOfType<SoundManager>();

        // Must run after _refGunHanddle is found, because ChangeWeapon only calls SwitchGun when
        // that reference is non-null.
        ChangeWeapon(selectedGun);

        hit = new RaycastHit();
	}

    public void ReducePlayerHealth()
    {
        // Each call removes 0.005, so draining a full bar of 100 takes 20,000 calls.
        playerHealth = playerHealth - 0.005f;

    } 
	
	void Update()
    {
        // Runs even while paused or over, so the bar still shows the final health.
        playerHealthSlider.value = (playerHealth / 100);

        if (!isGamePaused && !isGameOver)
        {
            gun_1_lbl.text = playerGunBurst + " / " + countReload;
            gun_2_lbl.text = playerGunBurst1 + " / " + countReload1;
            gun_3_lbl.text = playerGunBurst2 + " / " + countReload2;
            gun_4_lbl.text = counterRL +" / 10";

            if (playerHealth < 0)
            {
                playerHealth = 0;
                // Setting isGameOver makes the outer condition fail on later frames, so the popup
                // is spawned just once.
                isGameOver = true;
                GenerateGameOverPopUp();
            }
            else if (!isGamePaused)
            {

            }
        }
        // The F key is a keyboard path to the same shoot-and-hit logic as FireBtn, and it fires
        // every frame while the key is held, unless the game is paused or over.
        if (Input.GetKey(KeyCode.F) && !isGamePaused && !isGameOver)
        {
            if (_refGunHanddle != null)
            {

                _refGunHanddle.Shoot();
                CheckHit();
            }
            
        }
	}
	
	
	public void PauseBtn()
	{
        // A second press while paused returns here, so a second pause menu is never spawned.
        if (isGamePaused)
        {
            return;
        }
        isGamePaused = true;
        // The coroutine sets Time.timeScale to 1 before its WaitForSeconds, which runs on scaled
        // time, so the 0.8 s delay still passes.
        StartCoroutine(BehaveAccordingToNature(1));
	}
	
	public void ZoomBtn()
	{
        if (isZoomAvailable)
        {
            // The zoom overlay and the aim crosshair are always set opposite to each other.
            isZoomed = !isZoomed;
            zoom.gameObject.SetActive(isZoomed);
            if (_refAim != null)
            {
                _refAim.SetActive(!isZoomed);
            }
            if (_refGunHanddle != null)
            {
                _refGunHanddle.Zoom();
            }
        }
        else
        {
            GenerateZoomNotAvailable();
        }
	}

    private void GenerateZoomNotAvailable()
    {
        var goClone = Instantiate(Resources.Load("ZoomNotAvailable"), new Vector3(452.07f, 0, 0), Quaternion.Euler(0, 0, 0)) as GameObject;

        goClone.transform.parent = FindObjectOfType<UIRoot>().gameObject.transform;
        goClone.transform.localScale = new Vector3(1f, 1f, 1f);
        // The world position given to Instantiate is replaced once the clone is parented, so this
        // local position is the one that counts.
        goClone.transform.localPosition = new Vector3(452.07f, 0, 0);
        Destroy(goClone.gameObject, .8f);
    }
	
	public void FireBtn()
	{
        // Gun 3 spins the part named minigun_part1 while firing; ShootBtnReleased turns the tween
        // off again.
        if(selectedGun == 3)
        {
            GameObject.Find("minigun_part1").GetComponent<TweenRotation>().enabled = true;
        }
        if (_refGunHanddle != null)
        {
            // CheckHit runs after every Shoot call, whatever Shoot did.
            _refGunHanddle.Shoot();
            CheckHit();
        }
	}

    public void ShootBtnReleased()
    {
        if (selectedGun == 3)
        {
            isMachineshoots = false;
            GameObject.Find("minigun_part1").GetComponent<TweenRotation>().enabled = false;
        }
    }

   
	void CheckHit()
	{
        // Viewport point (0.5, 0.5) is the screen centre of Camera.main; the ray reaches 1000
        // units.
        Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
        if (!Physics.Raycast(ray, out hit, 1000))
        {
            return;
        }
        // A collider carries one tag, so at most one branch runs; each assumes the hit object has
        // the matching damage component.
        if (hit.collider.tag == "EnemyHeadShot")
        {
            hit.collider.gameObject.GetComponent<EnemyDamageHandler>().HeadShot();
        }
        if (hit.collider.tag == "EnemyBodyParts")
        {
            hit.collider.gameObject.GetComponent<EnemyDamageHandler>().ShootOnBodyParts();
        }
        if (hit.collider.tag == "Tank")
        {
            hit.collider.gameObject.GetComponent<TankAndHeliDamage>().TankDamage();
        }
        if (hit.collider.tag == "Helicopter")
        {
            hit.collider.gameObject.GetComponent<TankAndHeliDamage>().HelicopterDamage();
        }
	}
	
	public void Gun_1()
	{
        isZoomAvailable = true;
		ChangeWeapon(1);
	}
	
	public void Gun_2()
	{
        isZoomAvailable = false;
		ChangeWeapon(2);
	}
	public void Gun_3()
	{
        isZoomAvailable = false;
		ChangeWeapon(3);
	}
    public void Gun_4()
    {
        isZoomAvailable = false;
        ChangeWeapon(4);
    }

	void ChangeWeapon(int gun)
	{
        // Any change of gun drops zoom: the Zooming flag, the overlay, isZoomed and the FOV reset
        // to 40.
        selectedGun = gun;
        if (_refGunHanddle != null)
        {
            _refGunHanddle.SwitchGun(selectedGun - 1);
            _refGunHanddle.CurrentGun.Zooming = false;
        }
        isZoomed = false;
        if (_refAim != null)
        {
            _refAim.SetActive(!isZoomed);
        }
       
       

        // The choice is saved under "SelectedGun" in PlayerPrefs.
        PlayerPrefs.SetInt("SelectedGun", selectedGun);

		zoom.gameObject.SetActive(false);
		_mainCam.fieldOfView = 40;


		// Only the chosen gun gets the "-selector" sprite; a value outside 1 to 4 leaves the
		// sprites as they were.
		if (selectedGun == 1)
		{
			
			gun_1.spriteName = "ak47-selector";
			gun_2.spriteName = "pistal";
			gun_3.spriteName = "m-gun";
			gun_4.spriteName = "rocket";
			
			
		}
		else if (selectedGun == 2)
		{
			
			gun_1.spriteName = "ak47";
			gun_2.spriteName = "pistal-selector";
			gun_3.spriteName = "m-gun";
            gun_4.spriteName = "rocket";
			
		}
		else if (selectedGun == 3)
		{
			
			gun_1.spriteName = "ak47";
			gun_2.spriteName = "pistal";
			gun_3.spriteName = "m-gun-selector";
			gun_4.spriteName = "rocket";
			
		}
		else if (selectedGun == 4)
		{
			
			gun_1.spriteName = "ak47";
			gun_2.spriteName = "pistal";
			gun_3.spriteName = "m-gun";
			gun_4.spriteName = "rocket-selector";
			
		}
	}

    /// <summary>
    /// Only action == 1, the pause path, spawns anything; other values just play the click and
    /// reset timeScale.
    /// </summary>
    IEnumerator BehaveAccordingToNature( int action)
    {
        // The click plays on every action, before any delay.
        Play_ClickBtn();

        Time.timeScale = 1;

        if (action == 1)
        {
            yield return new WaitForSeconds(.8f);

            var PausedMenu = Instantiate(Resources.Load("PauseMenu"), new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0)) as GameObject;

            PausedMenu.transform.parent = FindObjectOfType<UIRoot>().gameObject.transform;
            PausedMenu.transform.localScale = new Vector3(1f, 1f, 1f);
            PausedMenu.transform.localPosition = new Vector3(0f, 0f, 0f);
        }
        
    }

    public void GenerateGameOverPopUp()
    {
        if (_soundManger != null)
        {
            _soundManger.GameOverClip();
        }
        var goClone = Instantiate(Resources.Load("GameOver"), new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0)) as GameObject;

        goClone.transform.parent = FindObjectOfType<UIRoot>().gameObject.transform;
        goClone.transform.localScale = new Vector3(1f, 1f, 1f);
        goClone.transform.localPosition = new Vector3(0f, 0f, 0f);

    }
	
	
	 public void GenerateStageCompletedPopUp()
    {
        if (_soundManger != null)
        {
            _soundManger.GameOverClip();
        }
        var goClone = Instantiate(Resources.Load("MoveToNextStage"), new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0)) as GameObject;

        goClone.transform.parent = FindObjectOfType<UIRoot>().gameObject.transform;
        goClone.transform.localScale = new Vector3(1f, 1f, 1f);
        goClone.transform.localPosition = new Vector3(0f, 0f, 0f);

    }

    void Play_ClickBtn()
    {
        if (_soundManger != null)
        {
            // DontRequireReceiver means a missing Btn_Click method raises no error.
            _soundManger.SendMessage("Btn_Click", SendMessageOptions.DontRequireReceiver);
        }
    }

    void ShowInterstitials()
    {
        if (_refGoogleMobileAdsImplement != null)
        {
            _refGoogleMobileAdsImplement.SendMessage("ShowInterstitial", SendMessageOptions.DontRequireReceiver);
        }
    }
    
    public void GenerateBlood()
    {
        // Each call adds its own overlay, so rapid hits stack splatters, each removed after 4 s.
        var goClone = Instantiate(Resources.Load("PlayerBloodSplatter"), new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0)) as GameObject;

        goClone.transform.parent = FindObjectOfType<UIRoot>().gameObject.transform;
        goClone.transform.localScale = new Vector3(1f, 1f, 1f);
        goClone.transform.localPosition = new Vector3(0f, 0f, 0f);

        Destroy(goClone, 4f);

    }
}
