/*
 * Runs the level-complete screen. On start it plays the mission-complete sound. Its buttons show
 * an interstitial ad, then use one coroutine to advance to the next level, reload the current one,
 * or load the menu scene. Level progress lives in the PlayerPrefs keys SelectedLevels and
 * TotalUnlockLevels. The ad, analytics and sound objects are looked up once in Start, and each use
 * is skipped if the lookup found nothing.
 */
using UnityEngine;
using System.Collections;

public class MoveToNextCheckPoint : MonoBehaviour {
	private SoundManager _soundManger;
	private GoogleAnalyticsV4 ref_GoogleAnalyticsV4;
	private GoogleMobileAdsImplement _refGoogleMobileAdsImplement;
	/// <summary>
	/// SetButtonActiveTrue reads indices 0 to 2, so this needs at least three entries.
	/// </summary>
	public GameObject[] btns;

	void Start () {
		_refGoogleMobileAdsImplement = FindObjectOfType<GoogleMobileAdsImplement> ();
		ref_GoogleAnalyticsV4 = FindObjectOfType<GoogleAnalyticsV4>();
		_soundManger = FindObjectOfType<SoundManager>();
		if(_soundManger != null){
			_soundManger.MissionComplete();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Cancelling first leaves only one pending reveal, so the buttons appear 0.8 s after the last
	/// call.
	/// </summary>
	public void OnTypingFinished(){
		ShowInterstitials ();
		CancelInvoke ("SetButtonActiveTrue");
		Invoke ("SetButtonActiveTrue" , 0.8f);
	}

	private void SetButtonActiveTrue(){
		btns [0].SetActive (true);
		btns [1].SetActive (true);
		btns [2].SetActive (true);
	}

	private void ShowInterstitials(){
		if (_refGoogleMobileAdsImplement != null) {
			// DontRequireReceiver keeps this silent if the ad object has no ShowInterstitial
			// method.
			_refGoogleMobileAdsImplement.SendMessage("ShowInterstitial" , SendMessageOptions.DontRequireReceiver);
		}
	}

	public void HomeButtonPressed(){
		ShowInterstitials ();
		StartCoroutine(BehaveAccordingToNature (3));
		if (ref_GoogleAnalyticsV4 != null) {
			ref_GoogleAnalyticsV4.LogScreen ("Modern Commando Combat Shooting_MainMenu");
			ref_GoogleAnalyticsV4.LogEvent (new EventHitBuilder()
			                                .SetEventCategory("Modern Commando Combat Shooting_MainMenu")
			                                .SetEventAction("Modern Commando Combat Shooting_MainMenu"));
		}
	}

	public void MoveToNextCheckPointBtn(){
		ShowInterstitials ();
		StartCoroutine(BehaveAccordingToNature (1));
	}

	public void RestartTheGame(){
		StartCoroutine(BehaveAccordingToNature (2));
	}

	/// <summary>
	/// Action 1 advances a level, 2 reloads the same level and 3 goes to the menu; any other value
	/// only plays the click.
	/// </summary>
	IEnumerator BehaveAccordingToNature(int action){
		Play_ClickBtn ();
		if (action == 1) {
			yield return new WaitForSeconds (0.3f);
			Time.timeScale = 1;
			GameObject.FindGameObjectWithTag("MainCamera").SendMessage("IsNextButtonPressed" , SendMessageOptions.DontRequireReceiver);
			// Example: SelectedLevels 3 becomes 4; a missing key counts as 1, so the first advance
			// stores 2.
			PlayerPrefs.SetInt("SelectedLevels" , PlayerPrefs.GetInt("SelectedLevels" , 1) + 1);
			if(PlayerPrefs.GetInt("TotalUnlockLevels" , 1) == PlayerPrefs.GetInt("SelectedLevels" , 1)){
				PlayerPrefs.SetInt("TotalUnlockLevels" , PlayerPrefs.GetInt("SelectedLevels" , 1));
			}
			Destroy(gameObject);
			Application.LoadLevel(Application.loadedLevel);
		}
		if (action == 2) {
			yield return new WaitForSeconds (0.3f);
			Time.timeScale = 1;
			PlayerPrefs.SetInt("SelectedLevels" , PlayerPrefs.GetInt("SelectedLevels" , 1));
			Destroy(gameObject);
			Application.LoadLevel(Application.loadedLevel);
		}
		if (action == 3) {
			// The loading screen is created before the wait, so it is visible during the 0.3 s
			// delay.
			LoadLoadingScreen();
			yield return new WaitForSeconds (0.3f);
			Time.timeScale = 1;
			Application.LoadLevel("Menu");
		}
	}

	private void LoadLoadingScreen(){
		GameObject _refLoadingScreen = Instantiate (Resources.Load ("LoadingScreen"), new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0)) as GameObject;
		// Parenting keeps the world transform, so scale and position are reset to place it at the
		// UIRoot origin at unit scale.
		_refLoadingScreen.transform.parent = FindObjectOfType<UIRoot> ().gameObject.transform;
		_refLoadingScreen.transform.localScale = new Vector3 (1, 1, 1);
		_refLoadingScreen.transform.localPosition = new Vector3 (0, 0, 0);
	}


	private void Play_ClickBtn(){
		if (_soundManger != null) {
			_soundManger.SendMessage("Btn_Click" , SendMessageOptions.DontRequireReceiver);
		}
	}
}
