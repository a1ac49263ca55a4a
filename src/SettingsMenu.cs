/*
 * Drives the sound and music volume sliders. Start seeds missing prefs to full volume and loads
 * them. Update reapplies the stored values to the sliders, prefs and audio sources every frame.
 * Btn_Exit swaps this panel for the main menu.
 */
using UnityEngine;
using System.Collections;

public class SettingsMenu : MonoBehaviour {
	private SoundManager _soundManger;
	public static bool isgoogleAnalytics = false;
	private float soundVal;
	private float musicVal;
	public UISlider sound_slider;
	public UISlider music_slider;

	void Start () {
		if (_soundManger == null) {
			if(FindObjectOfType<SoundManager>()){
				_soundManger = FindObjectOfType<SoundManager>();
			}
		}

		//sound settings value
		if (!PlayerPrefs.HasKey ("Sound")) {
			// Defaulting to 1 matters because SoundManager reads Sound without a default, which
			// gives 0, and it skips every clip below 0.01.
			PlayerPrefs.SetFloat("Sound" , 1);
		}
		if (!PlayerPrefs.HasKey ("Music")) {
			PlayerPrefs.SetFloat("Music" , 1);
		}

		soundVal = PlayerPrefs.GetFloat ("Sound", 1);
		musicVal = PlayerPrefs.GetFloat ("Music", 1);
		sound_slider.value = soundVal;
		music_slider.value = musicVal;
	}
	
	/// <summary>
	/// Every frame pushes soundVal and musicVal into the sliders and prefs; after Start reads them
	/// from the prefs, they change only in the BtnPressed handlers.
	/// </summary>
	void Update () {
		sound_slider.value = soundVal;
		music_slider.value = musicVal;

		//Sound settings Value
		PlayerPrefs.SetFloat ("Sound", soundVal);
		PlayerPrefs.SetFloat ("Music", musicVal);
		// Music volume goes to the main camera's AudioSource; sound volume goes to the
		// SoundManager's.
		Camera.main.GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat ("Music");
		
		if(_soundManger != null){
			_soundManger.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("Sound");
		}
	}

	private void Play_ClickBtn(){
		if (_soundManger != null) {
			_soundManger.Btn_Click();
		}
	}
	public void BtnPressed_Sound(){
		// Copying the slider into the field is what makes a drag stick; without it, Update would
		// reset the slider to the old value on the next frame.
		soundVal = sound_slider.value;
	}

	public void BtnPressed_Music(){
		musicVal = music_slider.value;
	}

	public void Btn_Exit(){
		StartCoroutine(BehaveAccordingToNature(3));
	}

	IEnumerator BehaveAccordingToNature(int action){
		Play_ClickBtn ();
		if (action == 3) {
			GameObject mainMenu = Instantiate (Resources.Load ("MainMenu"), new Vector3 (0, 0, 0), Quaternion.Euler (0, 0, 0)) as GameObject;
			// Reset after parenting so the menu sits at the UIRoot origin at unit scale.
			mainMenu.transform.parent = FindObjectOfType<UIRoot> ().gameObject.transform;
			mainMenu.transform.localScale = new Vector3 (1, 1, 1);
			mainMenu.transform.localPosition = new Vector3 (0, 0, 0);
			Destroy(gameObject);
			Resources.UnloadUnusedAssets();
			yield return new WaitForSeconds (0.3f);
		}
	}
}
