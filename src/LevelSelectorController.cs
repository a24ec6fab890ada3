/*
 * Lazily created singleton that tracks the selected package and level as the player moves through
 * the package list, which is loaded once from PackagesLoader on first use. A current package must
 * be set (InitializeTutorial or SetPackage) before the level methods are used. A current level
 * must exist before GetLevelTitle or GetNextLevel, which read it without null checks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectorController
{
	#region singleton 
	private static LevelSelectorController instance_;
	private LevelSelectorController() 
	{
		this.packages_ = PackagesLoader.GetPackages ();
	}
	
	private static LevelSelectorController getInstance()
	{
		if (instance_ == null)
		{
			instance_ = new LevelSelectorController();
		}
		return instance_;
	}
	#endregion
	
	
	private LevelParams currentLevelParams_;
	private List<INKdPackage> packages_;
	private INKdPackage currentPackage_;


	public static void InitializeTutorial()
	{
		LevelSelectorController instance = getInstance();
		// Starts at the first package and level 1. An empty package list makes this indexer throw.
		instance.currentPackage_ = instance.packages_ [0];
		instance.currentLevelParams_ = new LevelParams (instance.currentPackage_.packageUID_, 1);
	}
	
	public static String GetLevelTitle()
	{
		LevelSelectorController instance = getInstance();
		// The title is the package name, a line break, then the stage number.
		return instance.currentPackage_.packageName_ + "\n" + instance.currentLevelParams_.stage_; 
	}
	
	public static LevelParams GetCurrentLevelParams()
	{
		return getInstance().currentLevelParams_;
	}

	
	public static INKdPackage GetCurrentPackage()
	{
		return getInstance().currentPackage_;
	}

	public static bool GetNextLevel()
	{
		LevelSelectorController instance = getInstance();

		// With totalLevels_ 20 and stage 20, stage 21 fails the check, so play moves to level 1 of
		// the next package in list order. After the last package both fields become null and false
		// is returned.
		int _stage = instance.currentLevelParams_.stage_ + 1;
	
		if (_stage <= instance.currentPackage_.totalLevels_)
		{
			instance.currentLevelParams_ = new LevelParams(instance.currentPackage_.packageUID_, _stage);
			return true;
		}
		int index = instance.packages_.IndexOf(instance.currentPackage_) + 1;
		if (index < instance.packages_.Count)
		{
			instance.currentPackage_ = instance.packages_[index];
			instance.currentLevelParams_ = new LevelParams(instance.currentPackage_.packageUID_, 1);
			return true;
		}
		else
		{
			instance.currentPackage_ = null;
			instance.currentLevelParams_ = null;
			return false;
		}
	}
	
	public static bool SetLevelParams(int _stage)
	{
		LevelSelectorController instance = getInstance();
		// Only the upper bound is checked, so any stage up to totalLevels_ is accepted.
		if (instance.currentPackage_ == null || _stage > instance.currentPackage_.totalLevels_)
			return false;
		
		instance.currentLevelParams_ = new LevelParams(instance.currentPackage_.packageUID_, _stage);
		return true;
	}
	
	public static GameObject CreatePath(GameObject square, Vector2 localPosition)
	{
		GameObject path = new GameObject("Path");
		path.AddComponent<Image>();
		// Passing false keeps the local layout rather than the world position, and the local
		// position is then set relative to the square.
		path.transform.SetParent(square.transform, false);
		path.transform.localPosition = localPosition;
		return path;
	}

	public static bool SetPackage(INKdPackage _package = null)
	{
		LevelSelectorController instance = getInstance();
		if (_package == null)
		{
			instance.currentPackage_ = null;
			return false;
		}
		// A package outside the loaded list clears the selection rather than keeping the previous
		// one.
		if (instance.packages_.Contains(_package))
		{
			instance.currentPackage_ = _package;
			return true;
		}
		else
		{
			instance.currentPackage_ = null;
			return false;
		}
	}

	
}
