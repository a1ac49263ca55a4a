/*
 * Tracks tank and helicopter health from hits. Guns 1 to 3 remove 1 point per hit, so full health
 * takes 100 hits, while gun 4 drops health to 0 at once and triggers the manager's destroy call.
 */
using UnityEngine;

public class TankAndHeliDamage : MonoBehaviour {
	private GamePlayUI _refGamePlayUI;
	public HeliAndTankManager _refHeliAndTankManager;
	private float tankHealth = 100 , HeliHealth = 100;

	void Start () {
		_refGamePlayUI = FindObjectOfType<GamePlayUI> ();
	}
	
	void Update () {
	
	}

	public void TankDamage(){
		// Hits are ignored if no GamePlayUI was found in Start, and any other gun number leaves
		// health unchanged.
		if (_refGamePlayUI != null) {
			int selectedGun = _refGamePlayUI.selectedGun;
			if(selectedGun == 1 || selectedGun == 2 || selectedGun == 3){
				tankHealth = tankHealth - 1f;
			}
			if(selectedGun == 4){
				tankHealth = 0;
			}
			// Health stays clamped at 0, so each later hit calls TankDestroyer again.
			if(tankHealth <= 0){
				tankHealth = 0;
				if(_refHeliAndTankManager != null){
					_refHeliAndTankManager.TankDestroyer();
				}
			}
		}
	}

	public void HelicopterDamage(){
		if (_refGamePlayUI != null) {
			int selectedGun = _refGamePlayUI.selectedGun;
			if(selectedGun == 1 || selectedGun == 2 || selectedGun == 3){
				HeliHealth = HeliHealth - 1f;
			}
			if(selectedGun == 4){
				HeliHealth = 0;
			}
			if(HeliHealth <= 0){
				HeliHealth = 0;
				if(_refHeliAndTankManager != null){
					_refHeliAndTankManager.HelicopterDestroyer();
				}
			}
		}
	}
}
