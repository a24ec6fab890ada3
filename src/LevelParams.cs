/*
 * Identifies a level by its package number and stage number.
 */
using UnityEngine;

public class LevelParams
{
    public int package_;
    public int stage_;

    public LevelParams(int _package, int _stage)
    {
        package_ = _package;
        stage_ = _stage;
    }

    /// <summary>
    /// Stage is zero-padded to four digits; for example, package 2 and stage 7 give "2/0007".
    /// </summary>
    public string GetLevelPath()
    {
        return package_ + "/" + stage_.ToString("D4");
    }
}
