/*
 * Reports a destroyed tank or helicopter to the GamePlayManager found by tag, then destroys this
 * object one second later. Each kind has its own flag, so each is counted once per object.
 */
using UnityEngine;

public class HeliAndTankManager : MonoBehaviour {

    private bool isHeliCounterAdded;
    private bool isTankCounterAdded;

    private GamePlayManager _refGamePlayManager;
	// Use this for initialization
	void Start () 
    {
        // An object tagged GamePlayManager must exist when Start runs.
        _refGamePlayManager = GameObject.FindGameObjectWithTag("GamePlayManager").GetComponent<GamePlayManager>();
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    public void TankDestroyer()
    {
        AddTankDestroyerCounter();
    }

    public void HelicopterDestroyer()
    {
        AddHelicopterDestroyedCounter();
    }

    void AddTankDestroyerCounter()
    {
        if (isTankCounterAdded)
        {
            return;
        }

        Debug.Log("Kitni dafa ider ayya ??");

        if (_refGamePlayManager != null)
        {
            // The flag below is only set when the manager was found, so a call made before Start
            // can still count later.
            _refGamePlayManager.NPCKilled(2);
            Destroy(gameObject,1f);
            isTankCounterAdded = true;
        }
    }

    void AddHelicopterDestroyedCounter()
    {
        if (isHeliCounterAdded)
        {
            return;
        }

        if (_refGamePlayManager != null)
        {
            _refGamePlayManager.NPCKilled(3);

            Destroy(gameObject,1f);
            isHeliCounterAdded = true;
        }
    }

}
