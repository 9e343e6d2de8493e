using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds candidate shooting spots, which are removed one by one as levels complete.
/// </summary>
public class BBLevelManager : MonoBehaviour
{
    //Multiple Filling circles
    public int _iNoOfPosInArc;
    public int _iStartRadius;
    public int _iEndRadius;
    public int _iRadiusIncrementFactor;
    public int _iCurrentRadius;

    public int _iCurrentLevel = 0;

    public List<Vector3> mListV3ControllerPos;

    [HideInInspector]
    public Vector3 _V3CurrentPos;

    private Vector3 mV3CurrentCameraPos;
    private Vector3 mV3tNewPos;

    public BBLevelManager()
    {
    }

    public void Init()
    {
        _iCurrentRadius = _iStartRadius;
    }

    /// <summary>
    /// Gets the player new position.
    /// </summary>
    /// <value>The get player new position.</value>
    public Vector3 GetPlayerNewPos
    {
        get
        {
            int iCount = mListV3ControllerPos.Count;

            if (iCount == 1)
            {
                _V3CurrentPos = mListV3ControllerPos[0];
            }

            else if (iCount > 1)
            {
                // The current spot is excluded. With it in the list there are iCount - 1 others,
                // without it (removed after a level) all iCount; the int max is exclusive: e.g. 3
                // others give index 0..2. An empty list leaves the position unchanged.
                List<Vector3> tOtherPos = OthesPosList(mListV3ControllerPos, _V3CurrentPos);
                _V3CurrentPos = tOtherPos[Random.Range(0, tOtherPos.Count)];
            }
            return _V3CurrentPos;
        }
    }

    /// <summary>
    /// Removes the current position after level.
    /// </summary>
    public void RemoveCurrentPosAfterLevel()
    {
        // Remove drops only the first matching entry and does nothing if there is none.
        if (mListV3ControllerPos.Count != 0)
            mListV3ControllerPos.Remove(_V3CurrentPos);
    }

    /// <summary>
    /// Omitting Current Pos
    /// </summary>
    /// <returns>The other position list.</returns>
    /// <param name="pPosList">P position list.</param>
    public List<Vector3> OthesPosList(List<Vector3> pPosList, Vector3 pCurrentPos)
    {
        List<Vector3> mListV3OtherPos = new List<Vector3>();
        foreach (Vector3 pos in pPosList)
        {
            // Equals compares components exactly, unlike the approximate == operator.
            if (!pos.Equals(pCurrentPos))
            {
                mListV3OtherPos.Add(pos);
            }
        }
        return mListV3OtherPos;
    }
}
