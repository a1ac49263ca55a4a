/*
 * Drives one enemy. It walks toward the player until within 10 units, then starts an attack loop.
 * In that loop AttackOnPlayer waits 3 to 5 seconds and calls Fire, and Fire damages the player and
 * schedules AttackOnPlayer again. Each hit removes 100 health. On death the enemy cancels its
 * timers, reports one kill to the GamePlayManager and destroys itself after the death animation.
 */
using UnityEngine;

public class EnemyMovement : MonoBehaviour {

	private GamePlayManager _refGamePlayManager;
	//Enemy Health Varibales
	private float enemyHealth 		= 100f;
	
	//Enemy Movement Variables
	private Transform target;
	private Vector3 targetPos;
	private float moveSpeed 		= 2.5f;
	private Transform myTransform;
	private float rotationSpeed 	= 3f;
	private float deltaDistance 	= 10f;
	private Animation enemyAnim;
	
	//Enemy Fire 
	public GameObject muzzleFlash;
	private int fireCount			= 0;
	private bool isDieCounted		= false;
	//Initial Reuired scripts
	void Awake () {
		myTransform 	= transform;
	}
	
	// Use this for initialization
	void Start () {
		
		target 				= 	GameObject.FindWithTag("Player").transform;
		// This point is captured once, at the enemy's own height. Steering keeps aiming at where
		// the player stood at start, while the distance check uses the player's live position.
		targetPos 			= 	new Vector3(target.position.x,transform.position.y,target.position.z);
		enemyAnim 			= 	gameObject.GetComponent<Animation>();
		_refGamePlayManager	=	GameObject.FindGameObjectWithTag("GamePlayManager").GetComponent<GamePlayManager>();
		if(enemyAnim!=null){
			enemyAnim.Play("Run");
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
		//!Enemy Move Towards the Player
		if(Vector3.Distance(myTransform.position,target.position)>deltaDistance){
			
			// The blend factor is rotationSpeed times the frame time, e.g. 3 × 0.02 = 0.06 of the
			// remaining turn per frame at 50 fps.
			myTransform.rotation = Quaternion.Slerp(myTransform.rotation,Quaternion.LookRotation(targetPos - myTransform.position),rotationSpeed*Time.deltaTime);
			
			myTransform.position += myTransform.forward * moveSpeed * Time.deltaTime;
			
		}else{
			// The flag starts the attack loop only once. After that, Fire and AttackOnPlayer keep
			// rescheduling each other, even if the player moves out of range.
			if(!isStartsAtacking){
				isStartsAtacking 	=	true;
				AttackOnPlayer();
			}
		}
		
	}
	
	//!Attack Some Time With A Given Enemy
	private bool isStartsAtacking	=	false;
	void AttackOnPlayer(){
		CancelInvoke("Fire");
		enemyAnim.Stop("Run");
		if(enemyAnim!=null)
		enemyAnim.Blend("Combat_mode");
		// One shot cycle is this random delay plus Fire's 1.09 s, e.g. 4 + 1.09 = 5.09 s between
		// shots.
		float _attackTime	=	Random.Range(3f,5f);
		Invoke("Fire",_attackTime);
		
	}
	
	void Fire(){
		
		if(_refGamePlayManager!=null){
			_refGamePlayManager.DamageToPlayer();
		}
		if(enemyAnim!=null){
			enemyAnim.Blend("Fire_standing");
		}
		MuzzleFlash();
		CancelInvoke("AttackOnPlayer");
		Invoke("AttackOnPlayer",1.09f);
	}
	
	//!Enemy Bullet Fire
	void MuzzleFlash(){
		// This re-invokes itself every 0.2 s: it activates at 0, 0.2 and 0.4 s, and at 0.6 s it
		// resets the count for the next burst.
		if(fireCount < 3){
			muzzleFlash.SetActive(true);
			fireCount++;
			CancelInvoke("MuzzleFlash");
			Invoke("MuzzleFlash",0.2f);
		}else{
			if(fireCount >= 3){
				CancelInvoke("MuzzleFlash");
				fireCount	=	0;
			}
		}
	}
	
	public void GetShootOnParts(){
		// Health starts at 100, so the first hit of either kind kills. Later hits repeat the death
		// branch, but AddNPCDiedCounter counts the kill only once.
		enemyHealth 	=	enemyHealth	-	100f;
		if(enemyHealth <= 0){
			enemyHealth		=	0;
			enemyAnim.Stop();
			if(enemyAnim!=null){
				enemyAnim.Play("Daying_on_belt");
			}
			CancelInvoke("Fire");
			CancelInvoke("AttackOnPlayer");
			AddNPCDiedCounter();
			Destroy(gameObject,3.16f);
		}
	}
	
	//!Enemy HeadShot
	public void GetHeadShot(){
		enemyHealth 	=	enemyHealth	-	100f;
		if(enemyHealth <= 0){
			enemyHealth		=	0;
			enemyAnim.Stop();
			if(enemyAnim!=null){
				enemyAnim.Play("Daying_on_back");
			}
			CancelInvoke("Fire");
			CancelInvoke("AttackOnPlayer");
			AddNPCDiedCounter();
			// The head-shot text appears 0.1 s later and is skipped while an object named hstxt
			// exists.
			CancelInvoke("GenerateHeadShotText");
			Invoke("GenerateHeadShotText",0.1f);
			Destroy(gameObject,1.07f);
		}
	}
	
	void GenerateHeadShotText(){
		if(GameObject.Find("hstxt")){
			return;
		}
		GameObject _headShotText = Instantiate(Resources.Load("HeadShot"),new Vector3(0,0,0),Quaternion.Euler(0,0,0)) as GameObject;
		_headShotText.transform.parent						=	FindObjectOfType<UIRoot>().gameObject.transform;
		_headShotText.transform.localScale					=	new Vector3(1,1,1)			;
		_headShotText.transform.localPosition 				=	new Vector3(0,0,0)			;
		Destroy(_headShotText.gameObject,0.8f);
	}
	
	void AddNPCDiedCounter(){
		if(isDieCounted){
			return;
		}
		isDieCounted = true;
		// Unlike Fire, this call does not check the manager for null.
		_refGamePlayManager.NPCKilled(1);
	}
}
