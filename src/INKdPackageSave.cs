/*
 * Records which level numbers of a package are cleared, as a list without duplicates; the cleared
 * count is the list size.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class INKdPackageSave
{
    List<int> levels_;

    public INKdPackageSave()
    {
        levels_ = new List<int>();
    }

    public void PassLevel(int _level)
    {
        // Adding only when absent keeps each level once, so TotalLevelsCleared counts distinct
        // levels.
        if (!IsLevelCleared(_level))
        {
            levels_.Add(_level);
        }
    }

    public bool IsLevelCleared(int _level)
    {
        return levels_.Contains(_level);
    }

    public int TotalLevelsCleared()
    {
        return levels_.Count;
    }
}
