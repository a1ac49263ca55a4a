/*
 * Runs the level-select screen. Start reads unlock progress from PlayerPrefs, raises it past the
 * last selected level, and styles each button as open (numbered) or locked. LevelClicked, reached
 * through LevelIndexNumber, either stores the choice and loads the GamePlay scene two seconds
 * later behind a loading screen, or briefly shows a locked popup on that button. BackToMainMenu
 * swaps this panel for the MainMenu prefab.
 */
using UnityEngine;
using System.Collections;

public class LevelSelection : MonoBehaviour {

    private SoundManager _soundManger;

    public UIButton[] levelBtns;
    public UILabel[] levelLabels;

    private int unlockedLevels;

	void Start () 
    {
        // The default of 1 leaves level 1 open when nothing is stored yet.
        unlockedLevels = PlayerPrefs.GetInt("TotalUnlockLevels",1);

       	// Example: TotalUnlockLevels 3 and SelectedLevels 3 give 4, which is saved. With nothing
       	// stored, both read 1, so 2 is saved.
       	if(PlayerPrefs.GetInt("SelectedLevels",1) >= unlockedLevels)
		{
			
			unlockedLevels = PlayerPrefs.GetInt("SelectedLevels",1);
			unlockedLevels = unlockedLevels + 1;
			PlayerPrefs.SetInt("TotalUnlockLevels",unlockedLevels);
		}
		
        // Starts at 1, so array slot 0 is never styled and each index equals its level number;
        // level i is open when i <= unlockedLevels.
        for (int i = 1; i < levelBtns.Length; i++)
        {
            if (unlockedLevels >= i)
            {
                levelLabels[i].text = "" + i;
                levelBtns[i].normalSprite = "level_box";
                levelBtns[i].hoverSprite = "level_box1";
                levelBtns[i].pressedSprite = "level_box1";
                levelBtns[i].disabledSprite = "level_box1";
            }
            else
            {
                levelLabels[i].gameObject.SetActive(false);
                levelBtns[i].normalSprite = "level_box_locked";
                levelBtns[i].hoverSprite = "level_box_locked1";
                levelBtns[i].pressedSprite = "level_box_locked1";
                levelBtns[i].disabledSprite = "level_box_locked1";
            }
        }



        if (_soundManger == null)
        {
            if (FindObjectOfType<SoundManager>())
            {
                _soundManger = FindObjectOfType<SoundManager>();
            }

        }
	}

    void Play_ClickBtn()
    {
        if (_soundManger != null)
        {
            _soundManger.SendMessage("Btn_Click", SendMessageOptions.DontRequireReceiver);
        }
    }

    public void LevelClicked(int levelNumber)
    {
        Play_ClickBtn();

        // levelNumber indexes levelBtns directly, so one at or beyond the array length throws.
        if (unlockedLevels >= levelNumber)
        {
            // GamePlay reads this "SelectedLevels" value, and the next Start here uses it to
            // extend the unlocks.
            PlayerPrefs.SetInt("SelectedLevels", levelNumber);

            levelBtns[levelNumber].normalSprite = "level_box";
            levelBtns[levelNumber].hoverSprite = "level_box1";
            levelBtns[levelNumber].pressedSprite = "level_box1";
            levelBtns[levelNumber].disabledSprite = "level_box1";

            var goClone = Instantiate(Resources.Load("LoadingScreen"), new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0)) as GameObject;
            goClone.transform.parent = FindObjectOfType<UIRoot>().gameObject.transform;
            goClone.transform.localScale = new Vector3(1f, 1f, 1f);
            goClone.transform.localPosition = new Vector3(0f, 0f, 0f);

            // The unload runs once the loading screen is in place.
            Resources.UnloadUnusedAssets();

            // Cancelling first keeps a single pending load, so several clicks within 2 s load the
            // scene once.
            CancelInvoke("LoadGamePlay");
            Invoke("LoadGamePlay", 2f);

        }
        else
        {
            levelBtns[levelNumber].normalSprite = "level_box_locked";
            levelBtns[levelNumber].hoverSprite = "level_box_locked1";
            levelBtns[levelNumber].pressedSprite = "level_box_locked1";
            levelBtns[levelNumber].disabledSprite = "level_box_locked1";

            var goClone = Instantiate(Resources.Load("LevelLocked"), new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0)) as GameObject;
            // The popup is parented to the object named "Level_" plus the number, e.g. "Level_5",
            // and removed after 0.8 s.
            goClone.transform.parent = GameObject.Find("Level_" + levelNumber).transform;
            goClone.transform.localScale = new Vector3(1f, 1f, 1f);
            goClone.transform.localPosition = new Vector3(0f, 0f, 0f);

            Destroy(goClone.gameObject, .8f);


        }
    }

    void LoadGamePlay()
    {
        Application.LoadLevel("GamePlay");
    }

    public void BackToMainMenu()
    {
        StartCoroutine(BehaveAccordingToNature(1));

    }
	
	
	   /// <summary>
	   /// Only action 1 is used. Destroy is deferred to the end of the frame, so the asset unload
	   /// after it still runs.
	   /// </summary>
	   IEnumerator BehaveAccordingToNature( int action)
    {
        Play_ClickBtn();

        if (action == 1)
        {
           

            var mainMenu = Instantiate(Resources.Load("MainMenu"), new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0)) as GameObject;
            mainMenu.transform.parent = FindObjectOfType<UIRoot>().gameObject.transform;
            mainMenu.transform.localScale = new Vector3(1f, 1f, 1f);
            mainMenu.transform.localPosition = new Vector3(0f, 0f, 0f);
            
            Destroy(gameObject);
			
			Resources.UnloadUnusedAssets();

            yield return new WaitForSeconds(.2f);

          
        }
    }
}
