/*
 * Handles the three pause-menu buttons: resume, replay and home. Each public handler starts one
 * coroutine with an action code. The coroutine first plays a click sound. Replay and home also ask
 * for an interstitial ad and log an analytics screen and event. Resume unpauses and removes the
 * pause menu. Replay and home show a loading screen and reset the time scale before loading a
 * scene.
 */
using UnityEngine;
using System.Collections;

public class CommanScripts : MonoBehaviour {

	private SoundManager _soundManger;
	private GoogleAnalyticsV4 ref_GoogleAnalyticsV4;
	private GoogleMobileAdsImplement _refGoogleMobileAdsImplement;
	
	void Start () {
	
		
		// These references are looked up once here, and any of them can be null; every use below
		// checks for null before calling.
		_refGoogleMobileAdsImplement	=	FindObjectOfType<GoogleMobileAdsImplement>();
		ref_GoogleAnalyticsV4 			= 	FindObjectOfType<GoogleAnalyticsV4>();
		_soundManger 					= 	FindObjectOfType<SoundManager>();
		
	
	}

	void Update () {
	
	}
	
	public void ResumeButtonPressed(){
		// Code 1 selects the resume branch of BehaveAccordingToNature.
		StartCoroutine(BehaveAccordingToNature(1));
	}
	
	public void ReplayButtonPressed(){
		
		ShowInterstitials();
		StartCoroutine(BehaveAccordingToNature(2));
		// The analytics hit is sent only when a tracker was found in Start.
		if(ref_GoogleAnalyticsV4!=null){
				ref_GoogleAnalyticsV4.LogScreen("RealSnookerBilliardPoolPro_V2_GamePlay"); 
                ref_GoogleAnalyticsV4.LogEvent(new EventHitBuilder().SetEventCategory("RealSnookerBilliardPoolPro_V2_GamePlay").SetEventAction("RealSnookerBilliardPoolPro_V2_GamePlay"));
    	}
		
	}

	public void HomeButtonPressed(){
		
		ShowInterstitials();
		StartCoroutine(BehaveAccordingToNature(3));
		if(ref_GoogleAnalyticsV4!=null){
				ref_GoogleAnalyticsV4.LogScreen("Modern Commando Combat Shooting_MainMenu"); 
                ref_GoogleAnalyticsV4.LogEvent(new EventHitBuilder().SetEventCategory("Modern Commando Combat Shooting_MainMenu").SetEventAction("Modern Commando Combat Shooting_MainMenu"));
    	}
		
	}
	
	/// <summary>
	/// Action codes are 1 for resume, 2 to reload the current level and 3 to load "Menu". The click
	/// sound plays for every code, so any other value only plays the sound.
	/// </summary>
	IEnumerator BehaveAccordingToNature(int action){
		
		Play_ClickBtn();
		
		//!Resume Button Pressed
		if(action == 1){
			
			yield return new WaitForSeconds(0.8f);
			GamePlayUI.isGamePaused = false;
			Time.timeScale = 1;
			// This expects an object tagged PauseMenu to exist; it is found by tag and then
			// destroyed.
			Destroy(GameObject.FindGameObjectWithTag("PauseMenu").gameObject);
			
		}

		//!Replay Button
		if(action == 2){
			
			LoadLoadingScreen();
			yield return new WaitForSeconds(0.1f);
			// Time scale carries over between scenes, so it is set back to 1 before loading and
			// the next scene does not start frozen.
			Time.timeScale	=	1;
			Application.LoadLevel(Application.loadedLevel);
			Destroy(gameObject);
		}

		//!Home Button Pressed
		if(action == 3){
			
			LoadLoadingScreen();
			yield return new WaitForSeconds(0.1f);
			Time.timeScale	=	1;
			Application.LoadLevel("Menu");
			Destroy(gameObject);
		}
		
	}
	
	void LoadLoadingScreen(){
		
		// Loads the LoadingScreen prefab from Resources. It needs a UIRoot in the scene, and gets
		// unit scale and zero local position under it.
		GameObject _loadingUIScreen = Instantiate(Resources.Load("LoadingScreen"),new Vector3(0,0,0),Quaternion.Euler(0,0,0)) as GameObject;
		_loadingUIScreen.transform.parent						=	FindObjectOfType<UIRoot>().gameObject.transform;
		_loadingUIScreen.transform.localScale		=	new Vector3(1,1,1);
		_loadingUIScreen.transform.localPosition 	=	new Vector3(0,0,0);
	}
	
	void Play_ClickBtn(){
	
		// DontRequireReceiver keeps a sound manager that has no Btn_Click method from raising an
		// error.
		if(_soundManger!=null)
		_soundManger.SendMessage("Btn_Click",SendMessageOptions.DontRequireReceiver);
	
	}
	
	void ShowInterstitials(){
		if(_refGoogleMobileAdsImplement!=null)
		_refGoogleMobileAdsImplement.SendMessage("ShowInterstitial",SendMessageOptions.DontRequireReceiver);
	}
	
}
