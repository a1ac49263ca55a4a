/*
 * Forwards a click, with this button's inspector-set levelNumber, to the LevelSelection found at
 * Start; it does nothing if none was found.
 */
using UnityEngine;

public class LevelIndexNumber : MonoBehaviour {

    private LevelSelection _refLevelSelection;

    public int levelNumber;

	// Use this for initialization
	void Start () 
    {
        _refLevelSelection = FindObjectOfType<LevelSelection>();

	}
	public void LevelClicked()
    {
        if (_refLevelSelection != null)
        {
            _refLevelSelection.LevelClicked(levelNumber);
        }
    }
 
}
