/*
 * Music and sound switches kept inside the shared settings entity owned by DataConfigGeneral.
 * Switching flips the flag on the cached entity and rewrites the whole settings file. Queries read
 * the cached value, and both default to on.
 */
using System;


public class DataConfigAudio
{
	public DataConfigAudio ()
	{
	}
	[System.Serializable]
	public class DataConfigAudioEntity {
		public bool music;
		public bool sound;
		
		public DataConfigAudioEntity () {
			music = true;
			sound = true;
		}
		
	}
	#region  query and update
	
	/// <summary>
	/// Switchs the music.
	/// </summary>
	/// <returns><c>true</c>, if music is now enabled, <c>false</c> otherwise.</returns>
	public static bool SwitchMusic () {
		DataConfigGeneral.DataConfigGeneralEntity data = DataConfigGeneral.getData();
		// Mutates the shared cached object, so IsMusicEnabled sees the change at once; UpdateData
		// then saves it to disk.
		data.audio.music = !data.audio.music;
		DataConfigGeneral.UpdateData();
		return data.audio.music;
	}
	/// <summary>
	/// Determines whether this music is enabled.
	/// </summary>
	/// <returns><c>true</c> if this music is enabled; otherwise, <c>false</c>.</returns>
	public static bool IsMusicEnabled()
	{
		return DataConfigGeneral.getData ().audio.music;
	}
	/// <summary>
	/// Switchs the sound.
	/// </summary>
	/// <returns><c>true</c>, if sound is now enabled, <c>false</c> otherwise.</returns>
	public static bool SwitchSound () {
		DataConfigGeneral.DataConfigGeneralEntity data = DataConfigGeneral.getData();
		// Same pattern as SwitchMusic: the cached flag flips first, then the full settings entity
		// is saved.
		data.audio.sound = !data.audio.sound;
		DataConfigGeneral.UpdateData();
		return data.audio.sound;
	}
	/// <summary>
	/// Determines whether this sound is enabled.
	/// </summary>
	/// <returns><c>true</c> if this sound is enabled; otherwise, <c>false</c>.</returns>
	public static bool IsSoundEnabled()
	{
		return DataConfigGeneral.getData ().audio.sound;
	}
	#endregion
}
