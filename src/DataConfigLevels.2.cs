/*
 * Serializable level progress counters, both starting at zero, saved inside the DataConfigGeneral
 * settings entity.
 */
using System;


public class DataConfigLevels
{
    public DataConfigLevels ()
    {
    }
    [System.Serializable]
	public class DataConfigLevelsEntity {
        public int currentLevelProgress;
		public int progressLast;
		public DataConfigLevelsEntity () {
            progressLast = 0;
            currentLevelProgress = 0;
        }
    }
}
