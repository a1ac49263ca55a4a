/*
 * Per-gun fire effects that turn on the muzzle object after short delays; gun 3 also enables the
 * machine-gun rotation tween for one second.
 */
using UnityEngine;

public class ShowMuzzleEffect : MonoBehaviour {
	public GameObject _refMuzzle;
	public TweenRotation _machineGun;

	public void Gun1_MuzzleEffect(){
		Invoke ("ShowMuzzle" , 0.02f);
	}

	public void Gun2_MuzzleEffect(){
		Invoke("ShowMuzzle" , 0.02f);
	}

	public void Gun3_MuzzleEffect(){
		if (_machineGun != null) {
			_machineGun.enabled = true;
			Invoke("DisableMachineGUnRotation" , 1);
		}
		Invoke ("ShowMuzzle" , 0.02f);
		// Two calls are scheduled at 0.03 s, so gun 3 queues three activations in all.
		Invoke ("ShowMuzzle" , 0.03f);
		Invoke ("ShowMuzzle" , 0.03f);
	}
	
	public void Gun4_MuzzleEffect(){
		Invoke ("ShowMuzzle" , 0.02f);
		Invoke ("ShowMuzzle" , 0.04f);
	}

	private void ShowMuzzle(){
		_refMuzzle.SetActive (true);
	}

	private void DisableMachineGUnRotation(){
		if (_machineGun != null) {
			_machineGun.enabled = false;
		}
	}
}
