/*
 * Keeps one persistent sound player across scene loads and plays a one-shot clip for each game
 * event, gated on the Sound volume pref.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	public AudioSource _refSoundManger;
	public AudioClip btnPressed , ak_47 , explosion , gameOver , gunShoot , machineGun , missionComplete , noBullet , playerDamage , playerDie , rocketLauncher;
	/// <summary>
	/// Set by the first instance to wake and stays true for the rest of the run, so every later
	/// SoundManager destroys itself in Awake.
	/// </summary>
	private static bool objSound = false;

	void Awake () {
		if(!objSound){
			DontDestroyOnLoad(gameObject);
			objSound = true;
		}
		else{
			Destroy(gameObject);
		}
		
		// Also runs for duplicates, since Destroy takes effect only at the end of the frame; the
		// tag is set only when none was assigned.
		if(gameObject.tag == "Untagged"){
			gameObject.tag = "SoundManager";
		}
	}
	
	void Start () {
		
	}
	
	void Update () {
		
	}

	public void Btn_Click(){
		// GetFloat without a default returns 0 for a missing key, so no clip plays until the Sound
		// pref is written; values below 0.01 count as muted.
		if (PlayerPrefs.GetFloat ("Sound") >= 0.01f) {
			_refSoundManger.PlayOneShot(btnPressed);
		}
	}

	public void AK_47(){
		if (PlayerPrefs.GetFloat ("Sound") >= 0.01f) {
			_refSoundManger.PlayOneShot(ak_47);
		}
	}

	public void Exlposion(){
		if (PlayerPrefs.GetFloat ("Sound") >= 0.01f) {
			_refSoundManger.PlayOneShot(explosion);
		}
	}

	public void GunShoot(){
		if (PlayerPrefs.GetFloat ("Sound") >= 0.01f) {
			_refSoundManger.PlayOneShot(gunShoot);
		}
	}

	public void MachineGun(){
		if (PlayerPrefs.GetFloat ("Sound") >= 0.01f) {
			_refSoundManger.PlayOneShot(machineGun);
		}
	}

	public void MissionComplete(){
		if (PlayerPrefs.GetFloat ("Sound") >= 0.01f) {
			_refSoundManger.PlayOneShot(missionComplete);
		}
	}

	public void NoBullet(){
		if (PlayerPrefs.GetFloat ("Sound") >= 0.01f) {
			_refSoundManger.PlayOneShot(noBullet);
		}
	}

	public void PlayerDamage(){
		if (PlayerPrefs.GetFloat ("Sound") >= 0.01f) {
			_refSoundManger.PlayOneShot(playerDamage);
		}
	}

	public void PlayerDie(){
		if (PlayerPrefs.GetFloat ("Sound") >= 0.01f) {
			_refSoundManger.PlayOneShot(playerDie);
		}
	}

	public void RocketLauncher(){
		if (PlayerPrefs.GetFloat ("Sound") >= 0.01f) {
			_refSoundManger.PlayOneShot(rocketLauncher);
		}
	}

	public void GameOverClip(){
		if (PlayerPrefs.GetFloat ("Sound") >= 0.01f) {
			_refSoundManger.PlayOneShot(gameOver);
		}
	}
}
