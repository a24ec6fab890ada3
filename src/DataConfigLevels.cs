/*
 * Keeps per-package level progress inside the general saved data, keyed by package id, and writes
 * it back through DataConfigGeneral.UpdateData after every change. Unknown package ids get a fresh
 * INKdPackageSave on first use, so even GetPackage can add an entry and save.
 */
using System.Collections.Generic;

public partial class DataConfigLevels {
	[System.Serializable]
	public partial class DataConfigLevelsEntity
	{
		public Dictionary<int, INKdPackageSave> value;

		/// <summary>
		/// A new entity starts with no packages and both progress counters at zero.
		/// </summary>
		public DataConfigLevelsEntity()
		{
			value = new Dictionary<int, INKdPackageSave>();
			progressLast = 0;
			currentLevelProgress = 0;
		}
	}

	public static void Reset()
	{
		DataConfigGeneral.DataConfigGeneralEntity data = DataConfigGeneral.getData();
		data.levels.value.Clear();
		DataConfigGeneral.UpdateData();
	}

	public static void UpdateLevel(int packageId, int level)
	{
		DataConfigGeneral.DataConfigGeneralEntity data = DataConfigGeneral.getData();

		if (!data.levels.value.ContainsKey(packageId))
			data.levels.value.Add(packageId, new INKdPackageSave());

		data.levels.value[packageId].PassLevel(level);

		DataConfigGeneral.UpdateData();
	}

	/// <summary>
	/// Same as the id-based overload, but takes package_ and stage_ from the params.
	/// </summary>
	public static void UpdateLevel(LevelParams _params)
	{
		DataConfigGeneral.DataConfigGeneralEntity data = DataConfigGeneral.getData();
	
		if (!data.levels.value.ContainsKey(_params.package_))
			data.levels.value.Add(_params.package_, new INKdPackageSave());
	
		data.levels.value[_params.package_].PassLevel(_params.stage_);
		
		DataConfigGeneral.UpdateData();
	}

	public static INKdPackageSave GetPackage(int packageId)
	{
		DataConfigGeneral.DataConfigGeneralEntity data = DataConfigGeneral.getData();

		if (!data.levels.value.ContainsKey(packageId))
		{
			INKdPackageSave temp = new INKdPackageSave();
			data.levels.value.Add(packageId, temp);
			DataConfigGeneral.UpdateData();
			return temp;
		}

		return DataConfigGeneral.getData().levels.value[packageId];
	}
}
