/*
 * Serializable level progress counters, both starting at zero, saved inside the DataConfigGeneral
 * settings entity.
 */
using System;


public partial class DataConfigLevels
{
    public DataConfigLevels ()
    {
    }
	public partial class DataConfigLevelsEntity {
        public int currentLevelProgress;
		public int progressLast;
    }
}
