/*
 * Holds all saved settings in one serializable entity, read from a binary file in the persistent
 * data folder the first time the singleton is used. getData returns the live cached object;
 * callers change it and then call UpdateData to rewrite the whole file. Loading accepts only the
 * settings types and the progress record they hold. If no file exists, defaults are used and
 * nothing is written until the first save.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;


public class DataConfigGeneral
{
	private static DataConfigGeneral instance;
	private static String fileName = "/gameName.dat";
	/// <summary>
	/// Every getData caller receives this same object, so changes are shared before they are saved.
	/// </summary>
	public DataConfigGeneralEntity _data;

	#region Constructors
	private DataConfigGeneral ()
	{
		Load ();
	}
	private static DataConfigGeneral getInstance()
	{
		if (instance == null) {
			instance = new DataConfigGeneral();
		}
		return instance;
	}
	#endregion


	[System.Serializable]
	public class DataConfigGeneralEntity {
		public DataConfigAudio.DataConfigAudioEntity audio;
		public DataConfigLevels.DataConfigLevelsEntity levels;

        public DataConfigGeneralEntity () {
            audio = new DataConfigAudio.DataConfigAudioEntity ();
            levels = new DataConfigLevels.DataConfigLevelsEntity ();
		}

	}

	/// <summary>
	/// Restricts deserialization to the saved settings types.
	/// </summary>
	private sealed class SettingsBinder : SerializationBinder
	{
		/// <summary>
		/// Matched by full type name only; the assembly names from the stream, also those of generic
		/// arguments, are ignored.
		/// </summary>
		private static readonly Type[] allowedTypes = new Type[] {
			typeof(DataConfigGeneralEntity),
			typeof(DataConfigAudio.DataConfigAudioEntity),
			typeof(DataConfigLevels.DataConfigLevelsEntity),
			typeof(Dictionary<int, INKdPackageSave>),
			typeof(KeyValuePair<int, INKdPackageSave>),
			EqualityComparer<int>.Default.GetType(),
			typeof(INKdPackageSave),
			typeof(List<int>)
		};

		private static string WithoutAssemblies (string typeName)
		{
			return Regex.Replace (typeName, @", [^\[\]]*", "");
		}

		public override Type BindToType (string assemblyName, string typeName)
		{
			foreach (Type allowed in allowedTypes) {
				if (WithoutAssemblies (allowed.FullName) == WithoutAssemblies (typeName)) {
					return allowed;
				}
			}
			// Any other type in the file stops deserialization with this exception.
			throw new SerializationException ("Unexpected type in saved data: " + typeName);
		}
	}

	#region functions area

	/// <summary>
	/// Gets the data.
	/// </summary>
	/// <returns>The data.</returns>
	public static DataConfigGeneralEntity getData()
	{
		DataConfigGeneral instance = getInstance ();
		return instance._data;
	}
	/// <summary>
	/// Updates the data.
	/// </summary>
	/// <returns><c>true</c>, if data was updated, <c>false</c> otherwise.</returns>
	public static bool UpdateData()
	{
		DataConfigGeneral instance = getInstance ();
		instance.Save ();
		// Always true; an exception from Save propagates instead.
		return true;
	}

	/// <summary>
	/// Save this instance.
	/// </summary>
	private void Save () {

		BinaryFormatter bf = new BinaryFormatter ();
		// File.Create replaces an existing file, so every save writes the full entity.
		FileStream file = File.Create (Application.persistentDataPath + fileName);
		bf.Serialize (file, _data);
		file.Close ();
	}

	/// <summary>
	/// Load this instance.
	/// </summary>
	private void  Load() {
		if (File.Exists (Application.persistentDataPath + fileName)){
			BinaryFormatter bf = new BinaryFormatter ();
			bf.Binder = new SettingsBinder ();
			using FileStream file = File.Open (Application.persistentDataPath + fileName, FileMode.Open);
			// An exception here closes the file and leaves the constructor, so the instance field
			// stays null and the next call tries to load again.
			DataConfigGeneralEntity data = (DataConfigGeneralEntity)bf.Deserialize (file);
			file.Close ();
			_data = data;
		} else {
			_data = new DataConfigGeneralEntity();
		}
	}
	#endregion
}
