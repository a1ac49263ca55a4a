/*
 * Runs one combat stage. On start it reads the chosen level from PlayerPrefs, moves the player to
 * that level's start point and spawns the first wave of soldiers, tanks and helicopters at that
 * stage's spawn points. Each NPCKilled call counts a kill, spawns the next wave once every unit
 * generated so far has died, and asks GamePlayUI for the stage-completed popup when kills reach
 * the stage total. Player damage goes through DamageToPlayer, which has a four-second cooldown
 * that Update refills, and Update copies health to the UI every frame. ResetStats must run before
 * the first GenerateEnemyWaves, because it sets the wave count and zeroes the counters.
 */
using UnityEngine;

public class GamePlayManager : MonoBehaviour {
	[HideInInspector]
	public bool isGameStarts, isGamePaused, isGameOver, isGameCompleted;
	public GameObject enemyPrefab, helicopterPrefab, tanksPrefab, playerPrefab;
	public Transform[] _playerTransPos;
	public GameObject _fpsMain;
	public FPSController _refFPSController;
	/// <summary>
	/// Spawn points per stage and kind, read by the running generated count. Each array needs at
	/// least as many entries as its stage spawns of that kind, for example four tank points for
	/// stage 10.
	/// </summary>
	public Transform[] stage_1_enemies, stage_1_helicopters, stage_1_tanks;
	public Transform[] stage_2_enemies, stage_2_helicopters, stage_2_tanks;
	public Transform[] stage_3_enemies, stage_3_helicopters, stage_3_tanks;
	public Transform[] stage_4_enemies, stage_4_helicopters, stage_4_tanks;
	public Transform[] stage_5_enemies, stage_5_helicopters, stage_5_tanks;
	public Transform[] stage_6_enemies, stage_6_helicopters, stage_6_tanks;
	public Transform[] stage_7_enemies, stage_7_helicopters, stage_7_tanks;
	public Transform[] stage_8_enemies, stage_8_helicopters, stage_8_tanks;
	public Transform[] stage_9_enemies, stage_9_helicopters, stage_9_tanks;
	public Transform[] stage_10_enemies, stage_10_helicopters, stage_10_tanks;
	GamePlayUI _refGamePlayUI;

	/// <summary>
	/// The cooldown starts at its ready value of 4, so the first hit after start costs health at
	/// once.
	/// </summary>
	private float playerHealth = 100, timeDelayInDamage = 4;
	private int selectedLevel = 1;
	private int generatedEnemies, generatedHelicopters, generatedTanks, waveCount;
	public int enemyDied, tanksDied, heliDied;
	/// <summary>
	/// Tables indexed by level 1 to 10; slot 0 is a zero placeholder. In every row the total is the
	/// sum of the other three, for example level 5: 6 + 2 + 1 = 9, and NPCKilled compares kills
	/// against that total.
	/// </summary>
	private int[] totalNPCInEachStage = new int[11]{ 0, 6 , 6 , 7 , 8 , 9, 10, 13, 14, 15, 20};
	private int[] enemiesInEachStage = new int[11]{ 0, 6 , 6 , 6 , 6 , 6,  6,  9,  9,  9,  12};
	private int[] tanksInEachStage = new int[11]{ 0, 0 , 0 , 1 , 2 , 2,  2,  2,  3,  3,   4};
	private int[] helicopterInEachStage = new int[11]{ 0, 0 , 0 , 0 , 0 , 1,  2,  2,  2,  3,   4};
	/// <summary>
	/// Each wave adds up to these counts, and a wave adds a kind only while its generated count is
	/// below the stage table value.
	/// </summary>
	private int enemyInEachWave = 3, helicoptersInEachWave= 1, tanksInEachWave=1;

	// Use this for initialization
	void Start()
	{		
		// The UI may be absent, so every later use of _refGamePlayUI is null-checked.
		_refGamePlayUI = GameObject.FindObjectOfType<GamePlayUI>();
		if(_refGamePlayUI!=null)
		{
			_refGamePlayUI.playerHealth= playerHealth;
		}
		ResetStats();
		GenerateEnemyWaves();
	}

	/// <summary>
	/// npcType 1 means a soldier, 2 a tank and 3 a helicopter. Any other value counts nothing but
	/// still runs the wave and completion checks.
	/// </summary>
	public void NPCKilled(int npcType)
	{
		if (npcType == 1)
		{
			enemyDied++;
		}
		else if (npcType == 2)
		{
			tanksDied++;
		}
		else if (npcType == 3)
		{
			heliDied++;
		}

		// Below the total, the code waits for the next wave; at exactly the total, it completes
		// the stage. For example, on level 1 (total 6) the third soldier kill leaves 6 > 3, so
		// wave two spawns, and the sixth kill shows the popup.
		if(totalNPCInEachStage[selectedLevel]> (enemyDied+ tanksDied+ heliDied))
		{
			// The branch is chosen by which kinds have been generated so far, and only those kinds
			// must be fully killed. For example, on level 3 after wave one (3 soldiers, 1 tank),
			// both the soldiers and the tank must die before wave two.
			if(generatedEnemies>0 && generatedTanks ==0 && generatedHelicopters ==0)
			{
				if((generatedEnemies - enemyDied) ==0)
				{
					Debug.Log("generatedEnemies : " +generatedEnemies);
					GenerateEnemyWaves();
				}
			}
			else if(generatedEnemies>0 && generatedTanks >0 && generatedHelicopters ==0)
			{
				if((generatedEnemies - enemyDied) ==0 && (generatedTanks- tanksDied) ==0)
				{
					Debug.Log("enemyDied : " +enemyDied);
					GenerateEnemyWaves();
				}
			}
			else if(generatedEnemies>0 && generatedTanks >0 && generatedHelicopters >0)
			{
				if((generatedEnemies - enemyDied) ==0 && (generatedTanks- tanksDied) ==0 && (generatedHelicopters- heliDied) ==0)
				{
					Debug.Log("enemyDied : " +enemyDied);
					GenerateEnemyWaves();
				}
			}
		}
		else if(totalNPCInEachStage[selectedLevel]== (enemyDied+ tanksDied+ heliDied))
		{
			if(_refGamePlayUI!=null)
			{
				_refGamePlayUI.GenerateStageCompletedPopUp();
			}
		}
	}

	void ResetStats()
	{
		// The level is stored under "SelectedLevels" and defaults to 1. Values outside 1 to 10
		// fall outside the stage tables and the per-level branches.
		selectedLevel = PlayerPrefs.GetInt("SelectedLevels", 1);
		SetPlayerPositionAndRotation();
		// Wave count comes from soldiers only, at three per wave: level 10 gives 12 / 3 = 4 waves.
		// Tanks and helicopters ride along one per wave until their table value, so level 7 spawns
		// 3+1+1, 3+1+1 and 3+0+0, which makes 13.
		waveCount = enemiesInEachStage[selectedLevel] / enemyInEachWave;
		generatedEnemies = 0;
		generatedHelicopters = 0;
		generatedTanks = 0;
		enemyDied = 0;
		tanksDied = 0;
		heliDied = 0;
	}

	// Update is called once per frame
	void Update () 
	{
		// Refills the damage cooldown at frame rate until it reaches 4 seconds, which lets
		// DamageToPlayer apply a hit again.
		if(timeDelayInDamage< 4.0)
		{
			timeDelayInDamage+= Time.deltaTime;
		}

		if(_refGamePlayUI!=null)
		{
			_refGamePlayUI.playerHealth= playerHealth;
		}
	}

	/// <summary>
	/// Removes 2 health only when the cooldown is full, then restarts it; calls inside the
	/// four-second window cost no health. The blood effect still plays on every call, cooldown or
	/// not.
	/// </summary>
	public void DamageToPlayer()
	{
		if(timeDelayInDamage>= 4)
		{
			timeDelayInDamage=0;
			playerHealth-=2;
		}

		if(_refGamePlayUI!=null)
		{
			_refGamePlayUI.GenerateBlood();
		}
	}

	void SetPlayerPositionAndRotation()
	{
		// _playerTransPos is indexed by level, so slot 0 goes unused and the array needs at least
		// selectedLevel + 1 entries.
		playerPrefab.transform.position = _playerTransPos[selectedLevel].transform.position;

		switch (selectedLevel)
		{
		case 1:
			break;
		case 2:
			if(_fpsMain!=null)
			{
			}

			if(_refFPSController!=null)
			{
			}
			break;
		case 3:
			if(_fpsMain!=null)
			{
			}

			if(_refFPSController!=null)
			{
			}
			break;
		case 4:
			if(_fpsMain!=null)
			{
			}

			if(_refFPSController!=null)
			{
			}
			break;
		case 5:
			if(_fpsMain!=null)
			{
			}

			if(_refFPSController!=null)
			{
			}
			break;
		case 6:
			if(_fpsMain!=null)
			{
			}

			if(_refFPSController!=null)
			{
			}
			break;
		case 7:
			if(_fpsMain!=null)
			{
			}

			if(_refFPSController!=null)
			{
			}
			break;
		case 8:
			if(_fpsMain!=null)
			{
			}

			if(_refFPSController!=null)
			{
			}
			break;
		case 9:
			if(_fpsMain!=null)
			{
			}

			if(_refFPSController!=null)
			{
			}
			break;
		case 10:
			if(_fpsMain!=null)
			{
			}

			if(_refFPSController!=null)
			{
			}
			break;
		default:
			if(_fpsMain!=null)
			{
			}

			if(_refFPSController!=null)
			{
			}
			break;
		}

	}

	/// <summary>
	/// Spawns one wave for the current level and uses up one wave from waveCount. NPCKilled calls
	/// it only after the previous wave is cleared, so the generated counts also mark how far each
	/// spawn array has been used.
	/// </summary>
	void GenerateEnemyWaves()
	{
		// With no waves left, this clamps at zero and returns before the decrement, so extra calls
		// spawn nothing.
		if(waveCount <=0)
		{
			waveCount=0;
			return;
		}

		if (waveCount > 0)
		{
			// The level branches are identical apart from the spawn arrays they read, so any
			// change to wave logic must be made in all ten.
			if(selectedLevel==1)
			{
				if(generatedEnemies< enemiesInEachStage[selectedLevel])
				{                             
					for (int i = 0; i < enemyInEachWave; i++)
					{
						// The spawn point's local position and rotation are used, so the unit
						// lands where the point is placed only when the point's parent does not
						// move or rotate it.
						Instantiate(enemyPrefab, stage_1_enemies[generatedEnemies].transform.localPosition, stage_1_enemies[generatedEnemies].transform.localRotation);
						generatedEnemies++;
					}
				}
				if(generatedTanks< tanksInEachStage[selectedLevel])
				{
					for (var i = 0; i < tanksInEachWave; i++)
					{
						Instantiate(tanksPrefab, stage_1_tanks[generatedTanks].transform.localPosition, stage_1_tanks[generatedTanks].transform.localRotation);
						generatedTanks++;
					}
				}
				if(generatedHelicopters< helicopterInEachStage[selectedLevel])
				{
					for (var i = 0; i < helicoptersInEachWave; i++)
					{
						Instantiate(helicopterPrefab, stage_1_helicopters[generatedHelicopters].transform.localPosition, stage_1_helicopters[generatedHelicopters].transform.localRotation);
						generatedHelicopters++;
					}
				}
			}
			else if(selectedLevel==2)
			{
				if(generatedEnemies< enemiesInEachStage[selectedLevel])
				{                             
					for (int i = 0; i < enemyInEachWave; i++)
					{
						Instantiate(enemyPrefab, stage_2_enemies[generatedEnemies].transform.localPosition, stage_2_enemies[generatedEnemies].transform.localRotation);
						generatedEnemies++;
					}
				}
				if(generatedTanks< tanksInEachStage[selectedLevel])
				{
					for (var i = 0; i < tanksInEachWave; i++)
					{
						Instantiate(tanksPrefab, stage_2_tanks[generatedTanks].transform.localPosition, stage_2_tanks[generatedTanks].transform.localRotation);
						generatedTanks++;
					}
				}
				if(generatedHelicopters< helicopterInEachStage[selectedLevel])
				{
					for (var i = 0; i < helicoptersInEachWave; i++)
					{
						Instantiate(helicopterPrefab, stage_2_helicopters[generatedHelicopters].transform.localPosition, stage_2_helicopters[generatedHelicopters].transform.localRotation);
						generatedHelicopters++;
					}
				}
			}
			else if(selectedLevel==3)
			{
				if(generatedEnemies< enemiesInEachStage[selectedLevel])
				{                             
					for (int i = 0; i < enemyInEachWave; i++)
					{
						Instantiate(enemyPrefab, stage_3_enemies[generatedEnemies].transform.localPosition, stage_3_enemies[generatedEnemies].transform.localRotation);
						generatedEnemies++;
					}
				}
				if(generatedTanks< tanksInEachStage[selectedLevel])
				{
					for (var i = 0; i < tanksInEachWave; i++)
					{
						Instantiate(tanksPrefab, stage_3_tanks[generatedTanks].transform.localPosition, stage_3_tanks[generatedTanks].transform.localRotation);
						generatedTanks++;
					}
				}
				if(generatedHelicopters< helicopterInEachStage[selectedLevel])
				{
					for (var i = 0; i < helicoptersInEachWave; i++)
					{
						Instantiate(helicopterPrefab, stage_3_helicopters[generatedHelicopters].transform.localPosition, stage_3_helicopters[generatedHelicopters].transform.localRotation);
						generatedHelicopters++;
					}
				}
			}
			else if(selectedLevel==4)
			{
				if(generatedEnemies< enemiesInEachStage[selectedLevel])
				{                             
					for (int i = 0; i < enemyInEachWave; i++)
					{
						Instantiate(enemyPrefab, stage_4_enemies[generatedEnemies].transform.localPosition, stage_4_enemies[generatedEnemies].transform.localRotation);
						generatedEnemies++;
					}
				}
				if(generatedTanks< tanksInEachStage[selectedLevel])
				{
					for (var i = 0; i < tanksInEachWave; i++)
					{
						Instantiate(tanksPrefab, stage_4_tanks[generatedTanks].transform.localPosition, stage_4_tanks[generatedTanks].transform.localRotation);
						generatedTanks++;
					}
				}
				if(generatedHelicopters< helicopterInEachStage[selectedLevel])
				{
					for (var i = 0; i < helicoptersInEachWave; i++)
					{
						Instantiate(helicopterPrefab, stage_4_helicopters[generatedHelicopters].transform.localPosition, stage_4_helicopters[generatedHelicopters].transform.localRotation);
						generatedHelicopters++;
					}
				}
			}
			else if(selectedLevel==5)
			{
				if(generatedEnemies< enemiesInEachStage[selectedLevel])
				{                             
					for (int i = 0; i < enemyInEachWave; i++)
					{
						Instantiate(enemyPrefab, stage_5_enemies[generatedEnemies].transform.localPosition, stage_5_enemies[generatedEnemies].transform.localRotation);
						generatedEnemies++;
					}
				}
				if(generatedTanks< tanksInEachStage[selectedLevel])
				{
					for (var i = 0; i < tanksInEachWave; i++)
					{
						Instantiate(tanksPrefab, stage_5_tanks[generatedTanks].transform.localPosition, stage_5_tanks[generatedTanks].transform.localRotation);
						generatedTanks++;
					}
				}
				if(generatedHelicopters< helicopterInEachStage[selectedLevel])
				{
					for (var i = 0; i < helicoptersInEachWave; i++)
					{
						Instantiate(helicopterPrefab, stage_5_helicopters[generatedHelicopters].transform.localPosition, stage_5_helicopters[generatedHelicopters].transform.localRotation);
						generatedHelicopters++;
					}
				}
			}
			else if(selectedLevel==6)
			{
				if(generatedEnemies< enemiesInEachStage[selectedLevel])
				{                             
					for (int i = 0; i < enemyInEachWave; i++)
					{
						Instantiate(enemyPrefab, stage_6_enemies[generatedEnemies].transform.localPosition, stage_6_enemies[generatedEnemies].transform.localRotation);
						generatedEnemies++;
					}
				}
				if(generatedTanks< tanksInEachStage[selectedLevel])
				{
					for (var i = 0; i < tanksInEachWave; i++)
					{
						Instantiate(tanksPrefab, stage_6_tanks[generatedTanks].transform.localPosition, stage_6_tanks[generatedTanks].transform.localRotation);
						generatedTanks++;
					}
				}
				if(generatedHelicopters< helicopterInEachStage[selectedLevel])
				{
					for (var i = 0; i < helicoptersInEachWave; i++)
					{
						Instantiate(helicopterPrefab, stage_6_helicopters[generatedHelicopters].transform.localPosition, stage_6_helicopters[generatedHelicopters].transform.localRotation);
						generatedHelicopters++;
					}
				}
			}
			else if(selectedLevel==7)
			{
				if(generatedEnemies< enemiesInEachStage[selectedLevel])
				{                             
					for (int i = 0; i < enemyInEachWave; i++)
					{
						Instantiate(enemyPrefab, stage_7_enemies[generatedEnemies].transform.localPosition, stage_7_enemies[generatedEnemies].transform.localRotation);
						generatedEnemies++;
					}
				}
				if(generatedTanks< tanksInEachStage[selectedLevel])
				{
					for (var i = 0; i < tanksInEachWave; i++)
					{
						Instantiate(tanksPrefab, stage_7_tanks[generatedTanks].transform.localPosition, stage_7_tanks[generatedTanks].transform.localRotation);
						generatedTanks++;
					}
				}
				if(generatedHelicopters< helicopterInEachStage[selectedLevel])
				{
					for (var i = 0; i < helicoptersInEachWave; i++)
					{
						Instantiate(helicopterPrefab, stage_7_helicopters[generatedHelicopters].transform.localPosition, stage_7_helicopters[generatedHelicopters].transform.localRotation);
						generatedHelicopters++;
					}
				}
			}
			else if(selectedLevel==8)
			{
				if(generatedEnemies< enemiesInEachStage[selectedLevel])
				{                             
					for (int i = 0; i < enemyInEachWave; i++)
					{
						Instantiate(enemyPrefab, stage_8_enemies[generatedEnemies].transform.localPosition, stage_8_enemies[generatedEnemies].transform.localRotation);
						generatedEnemies++;
					}
				}
				if(generatedTanks< tanksInEachStage[selectedLevel])
				{
					for (var i = 0; i < tanksInEachWave; i++)
					{
						Instantiate(tanksPrefab, stage_8_tanks[generatedTanks].transform.localPosition, stage_8_tanks[generatedTanks].transform.localRotation);
						generatedTanks++;
					}
				}
				if(generatedHelicopters< helicopterInEachStage[selectedLevel])
				{
					for (var i = 0; i < helicoptersInEachWave; i++)
					{
						Instantiate(helicopterPrefab, stage_8_helicopters[generatedHelicopters].transform.localPosition, stage_8_helicopters[generatedHelicopters].transform.localRotation);
						generatedHelicopters++;
					}
				}
			}
			else if(selectedLevel==9)
			{
				if(generatedEnemies< enemiesInEachStage[selectedLevel])
				{                             
					for (int i = 0; i < enemyInEachWave; i++)
					{
						Instantiate(enemyPrefab, stage_9_enemies[generatedEnemies].transform.localPosition, stage_9_enemies[generatedEnemies].transform.localRotation);
						generatedEnemies++;
					}
				}
				if(generatedTanks< tanksInEachStage[selectedLevel])
				{
					for (var i = 0; i < tanksInEachWave; i++)
					{
						Instantiate(tanksPrefab, stage_9_tanks[generatedTanks].transform.localPosition, stage_9_tanks[generatedTanks].transform.localRotation);
						generatedTanks++;
					}
				}
				if(generatedHelicopters< helicopterInEachStage[selectedLevel])
				{
					for (var i = 0; i < helicoptersInEachWave; i++)
					{
						Instantiate(helicopterPrefab, stage_9_helicopters[generatedHelicopters].transform.localPosition, stage_9_helicopters[generatedHelicopters].transform.localRotation);
						generatedHelicopters++;
					}
				}
			}
			else if(selectedLevel==10)
			{
				if(generatedEnemies< enemiesInEachStage[selectedLevel])
				{                             
					for (int i = 0; i < enemyInEachWave; i++)
					{
						Instantiate(enemyPrefab, stage_10_enemies[generatedEnemies].transform.localPosition, stage_10_enemies[generatedEnemies].transform.localRotation);
						generatedEnemies++;
					}
				}
				if(generatedTanks< tanksInEachStage[selectedLevel])
				{
					for (var i = 0; i < tanksInEachWave; i++)
					{
						Instantiate(tanksPrefab, stage_10_tanks[generatedTanks].transform.localPosition, stage_10_tanks[generatedTanks].transform.localRotation);
						generatedTanks++;
					}
				}
				if(generatedHelicopters< helicopterInEachStage[selectedLevel])
				{
					for (var i = 0; i < helicoptersInEachWave; i++)
					{
						Instantiate(helicopterPrefab, stage_10_helicopters[generatedHelicopters].transform.localPosition, stage_10_helicopters[generatedHelicopters].transform.localRotation);
						generatedHelicopters++;
					}
				}
			}
		}
		// One wave is used up per call, even if every kind is already at its stage limit.
		waveCount--;
	}
}
