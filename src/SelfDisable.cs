/*
 * Deactivates its object timeD seconds after every enable, scheduling a fresh timer each time.
 */
using UnityEngine;

public class SelfDisable : MonoBehaviour {
	public float timeD;

	void Start () {
	
	}
	
	void Update () {
	
	}

	void OnEnable(){
		Invoke ("DisableThisGameObject" , timeD);
	}

	private void DisableThisGameObject(){
		gameObject.SetActive (false);
	}
}
