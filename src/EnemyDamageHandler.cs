using UnityEngine;

public class EnemyDamageHandler : MonoBehaviour {

	//!Reference To Enemy
	public GameObject enemyRoot;
	
	//!Use This Function For Initializing
	void Start () {
		
	}
	
	// Update is called once per frame.
	void Update () {
		
	}
	
	/// <summary>
	/// Forwards a body hit to the enemy root; with no root set, the hit is ignored.
	/// </summary>
	public void ShootOnBodyParts(){
		
		if(enemyRoot!=null){
			enemyRoot.GetComponent<EnemyMovement>().GetShootOnParts();
		}
	}
	
	/// <summary>
	/// Forwards a head hit to the enemy root, which plays the back-fall death and the banner.
	/// </summary>
	public void HeadShot(){
		
		if(enemyRoot!=null){
			enemyRoot.GetComponent<EnemyMovement>().GetHeadShot();
		}
	}
	
}
