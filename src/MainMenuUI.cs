/*
 * Runs the main menu. Start keeps the screen awake, restores normal time, writes default
 * preferences, and starts one analytics session per app run, using a static flag. Buttons and
 * Escape go through BehaveAccordingToNature with an action code: 1 level select, 2 settings, 3
 * exit menu, 4 and 5 open the same store page, 6 share. Actions that switch panels spawn a
 * Resources prefab under UIRoot and destroy this menu; Play and Exit request an interstitial ad
 * first. Update rereads the music volume every frame, so a new Music value takes effect while this
 * menu is shown.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System.Collections;


public class MainMenuUI : MonoBehaviour
{
		private SoundManager _soundManger;

		/// <summary>
		/// Static, so StartSession runs only once even when the menu's Start runs again on later
		/// visits.
		/// </summary>
		public static bool isgoogleAnalytics =false ;
		
		private GoogleAnalyticsV4 ref_GoogleAnalyticsV4;
		
		private GoogleMobileAdsImplement _refGoogleMobileAdsImplement;
   
    void Start()
    {
        // Set to never sleep


        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Set the game to run at full speed.

        Time.timeScale = 1;

		
        if (_soundManger == null)
        {
            if (FindObjectOfType<SoundManager>())
            {
                _soundManger = FindObjectOfType<SoundManager>();
            }

        }
		
		
		   
        // Defaults are written only when a key is missing, so saved choices survive. GamePlayUI
        // reads "Music" and LevelSelection reads "TotalUnlockLevels".
        if (!PlayerPrefs.HasKey("Music"))
        {
            PlayerPrefs.SetFloat("Music", 1);
        }
        if (!PlayerPrefs.HasKey("Sound"))
        {
            PlayerPrefs.SetFloat("Sound", 1);
        }
		if (!PlayerPrefs.HasKey("TotalUnlockLevels"))
		{
			PlayerPrefs.SetInt("TotalUnlockLevels", 1);
		}

		 if (ref_GoogleAnalyticsV4 == null)
                {
                    ref_GoogleAnalyticsV4 = FindObjectOfType<GoogleAnalyticsV4>();
                }

                // The flag is set only after a session has actually started, so a menu visit
                // without an analytics object can still start one later.
                if (isgoogleAnalytics == false && ref_GoogleAnalyticsV4 != null)
                {
                    ref_GoogleAnalyticsV4.StartSession();
                    isgoogleAnalytics = true;
                }


               
	
               if (ref_GoogleAnalyticsV4 != null)
                {
                    ref_GoogleAnalyticsV4.LogScreen("Modern Commando Combat Shooting_MainMenu");

                    ref_GoogleAnalyticsV4.LogEvent(new EventHitBuilder().SetEventCategory("Modern Commando Combat Shooting_MainMenu").SetEventAction("Modern Commando Combat Shooting_MainMenu"));
                }

	           // Used by ShowInterstitials; if it is null, no ad is requested.
	           _refGoogleMobileAdsImplement = FindObjectOfType< GoogleMobileAdsImplement>();
	
	}

    void Play_ClickBtn()
    {
        if (_soundManger != null)
        {
            _soundManger.Btn_Click();
        }

    }

   	/// <summary>
   	/// Played forward on Play, with one second for the tweens before the level-select panel
   	/// replaces this menu.
   	/// </summary>
   	public UIPlayTween[] btns;


    public void Btn_Play()
    {
		// The ad request goes out before the transition coroutine starts.
		ShowInterstitials();
		
        StartCoroutine(BehaveAccordingToNature(1));
		
    }

    public void Btn_Settings()
    {
        StartCoroutine(BehaveAccordingToNature(2));
		
		if (ref_GoogleAnalyticsV4 != null)
            {
                ref_GoogleAnalyticsV4.LogScreen("Modern Commando Combat Shooting_SettingsMenu");

                ref_GoogleAnalyticsV4.LogEvent(new EventHitBuilder().SetEventCategory("Modern Commando Combat Shooting_SettingsMenu").SetEventAction("Modern Commando Combat Shooting_SettingsMenu"));
            }

        
    }
	
	  public void Btn_Exit()
    {
		
		ShowInterstitials();
		
        StartCoroutine(BehaveAccordingToNature(3));
		
		if (ref_GoogleAnalyticsV4 != null)
                {
                    ref_GoogleAnalyticsV4.LogScreen("Modern Commando Combat Shooting_ExitMenu");

                    ref_GoogleAnalyticsV4.LogEvent(new EventHitBuilder().SetEventCategory("Modern Commando Combat Shooting_ExitMenu").SetEventAction("Modern Commando Combat Shooting_ExitMenu"));
                }
		
      
    }
	
	
	   public void Btn_RateUs()
    {
        StartCoroutine(BehaveAccordingToNature(4));


       
    }
	
	  public void Btn_MoreGames()
    {
        StartCoroutine(BehaveAccordingToNature(5));
    }
	
	  public void Btn_Share()
    {
        StartCoroutine(BehaveAccordingToNature(6));
    }
	
	
	  void Update()
    {
		// Camera.main must carry an AudioSource, or this throws every frame.
		Camera.main.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("Music");
		
       // Escape does what Btn_Exit does: ad, analytics, then the exit menu.
       if (Input.GetKeyDown(KeyCode.Escape))
        {
           
			ShowInterstitials();
			
			if (ref_GoogleAnalyticsV4 != null)
            {
                ref_GoogleAnalyticsV4.LogScreen("Modern Commando Combat Shooting_ExitMenu");

                ref_GoogleAnalyticsV4.LogEvent(new EventHitBuilder().SetEventCategory("Modern Commando Combat Shooting_ExitMenu").SetEventAction("Modern Commando Combat Shooting_ExitMenu"));
            }
            StartCoroutine(BehaveAccordingToNature(3));
        }
    }

    /// <summary>
    /// Each action block is a separate if, not an else chain; an unknown code only plays the click.
    /// </summary>
    IEnumerator BehaveAccordingToNature(int action)
    {
        Play_ClickBtn();
		
		if( action == 1 )
		{
			for(int i = 0; i < btns.Length;  i++)
			{
				btns[i].enabled = true;
				btns[i].Play(true);
			}
			
			yield return new WaitForSeconds(1.0f);
			
			
			  var levelSelection = Instantiate(Resources.Load("LevelSelection"), new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0)) as GameObject;

            levelSelection.transform.parent = FindObjectOfType<UIRoot>().gameObject.transform;
            levelSelection.transform.localScale = new Vector3(1f, 1f, 1f);

            levelSelection.transform.localPosition = new Vector3(0f, 0f, 0f);
			// Destroy is deferred to the end of the frame, so the unload below still runs in this
			// step.
			Destroy(gameObject);
            
			
			 Resources.UnloadUnusedAssets();

            yield return new WaitForSeconds(.2f);
		}

        if (action == 2)
        {
           

            yield return new WaitForSeconds(.2f);



            var settingsMenu = Instantiate(Resources.Load("settingsMenu"), new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0)) as GameObject;

            settingsMenu.transform.parent = FindObjectOfType<UIRoot>().gameObject.transform;
            settingsMenu.transform.localScale = new Vector3(1f, 1f, 1f);
            settingsMenu.transform.localPosition = new Vector3(0f, 0f, 0f);

            Destroy(gameObject);



            Resources.UnloadUnusedAssets();
        }
		
		if (action == 3)
        {
           

            yield return new WaitForSeconds(.2f);

            var exitMenu = Instantiate(Resources.Load("ExitMenu"), new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0)) as GameObject;

            exitMenu.transform.parent = FindObjectOfType<UIRoot>().gameObject.transform;
            exitMenu.transform.localScale = new Vector3(1f, 1f, 1f);
            exitMenu.transform.localPosition = new Vector3(0f, 0f, 0f);

            Destroy(gameObject);
			
			Resources.UnloadUnusedAssets();
			

        }
		
		if (action == 4)
        {
           

            yield return new WaitForSeconds(.2f);

            // Actions 4 and 5 open the same store address after a 0.2 s delay.
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.shooter");
        }
		
		if (action == 5)
        {
          

            yield return new WaitForSeconds(.2f);

            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.shooter");

        }

        if (action == 6)
        {
           
            
            yield return new WaitForSeconds(.2f);
			
			// If no Share object exists, action 6 does nothing beyond the click.
			if(FindObjectOfType<Share>())
			{
				FindObjectOfType<Share>().SendMessage("CallToShareMethod", SendMessageOptions.DontRequireReceiver);
			}

        }
    }
	

   
	void ShowInterstitials()
	{
		if (_refGoogleMobileAdsImplement != null)
		{
			// DontRequireReceiver means a missing ShowInterstitial method raises no error.
			_refGoogleMobileAdsImplement.SendMessage("ShowInterstitial", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	
}
