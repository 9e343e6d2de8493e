/*
 * Edits the LevelEditor level list on the same object through two inspector toggles, each reset
 * after one use: one deletes the level at an index, the other swaps two levels in place.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LevelEditorSwapper : MonoBehaviour
{
    public int _iLevelToDelete;
    public bool _bDeleteLevel;
    public int _iLevelToSwap;
    public int _iLevelToBeSwapped;
    public bool _bSwapLevels;
    // Update is called once per frame
    void Update()
    {
        if (_bDeleteLevel)
        {
            _bDeleteLevel = false;
            // Later levels shift down by one index, so stored indices past this one refer to
            // different levels afterwards.
            GetComponent<LevelEditor>()._Levels.Remove(GetComponent<LevelEditor>()._Levels[_iLevelToDelete]);
        }
        if (_bSwapLevels)
        {
            _bSwapLevels = false;
            Level _tempLevel = GetComponent<LevelEditor>()._Levels[_iLevelToSwap];
            GetComponent<LevelEditor>()._Levels[_iLevelToSwap] = GetComponent<LevelEditor>()._Levels[_iLevelToBeSwapped];
            GetComponent<LevelEditor>()._Levels[_iLevelToBeSwapped] = _tempLevel;
        }
    }
}
