/*
 * Lazily created singleton that loads a level as a JSON text asset from Resources, under "Levels/"
 * plus the LevelParams path. It parses the asset with FileParser and caches the level and its
 * params. LoadLevel must run first, and GetCurrentLevelLoaded then hands back that cached level.
 */
using System;
using UnityEngine;

public class LevelLoader
{
	
	private static LevelLoader instance_;
	private static String path_ = "Levels/";
	private SimpleJSON.JSONNode jsonString_;
	
	private LevelParams loadedParams_;
	private Level loadedLevel_;
	
	private LevelLoader()
	{
		
	}
	
	private static LevelLoader getInstance()
	{
		if (instance_ == null)
		{
			instance_ = new LevelLoader();
		}
		return instance_;
	}
	
	private bool LoadLevelFile(LevelParams _levelParams)
	{
		
		String levelPath = _levelParams.GetLevelPath();
		TextAsset file = Resources.Load(path_ + levelPath) as TextAsset;	
		if (file != null)
		{
			this.jsonString_ = SimpleJSON.JSONNode.Parse(file.text);
			Level level = FileParser.ParseLevel(this.jsonString_);
			// When the asset exists but parsing yields null, the method still returns true, and
			// the previous level, params and color list stay cached.
			if (level != null)
			{
				GameConstants.loadedColorList_ = level.colorTypes_;
				this.loadedLevel_ = level;
				this.loadedParams_ = _levelParams;
			}
			return true;
		}
		else
		{ 
			// A missing asset clears the cache, so GetCurrentLevelLoaded returns null afterwards.
			this.loadedLevel_ = null;
			this.loadedParams_ = null;
			Debug.Log("File unavailable");
			return false;
		}
	}
	
	public static bool LoadLevel(LevelParams _level)
	{
		return getInstance().LoadLevelFile(_level);
	}
	
	public static Level GetCurrentLevelLoaded(LevelParams _level, bool _ignoreIfNotSame = false)
	{
		LevelLoader instance = getInstance();
		if (_ignoreIfNotSame && _level != instance.loadedParams_)
			return null;
		return instance.loadedLevel_;
	}
	
	
}
