using UnityEngine;

public class RotateToPlayer : MonoBehaviour {
	private GameObject _refPlayer;
	// Use this for initialization
	void Start () {
		// Looked up once; a Player tagged after Start is never followed.
		_refPlayer = GameObject.FindGameObjectWithTag ("Player");
	}
	
	// Update is called once per frame
	void Update () {
		if (_refPlayer != null) {
			transform.LookAt(_refPlayer.transform);
		}
	}
}
