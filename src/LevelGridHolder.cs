using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using PaintOff;

public class LevelGridHolder : MonoBehaviour {
	public LevelGrid levelGrid_ ;
	private Dictionary<string, Func<object, object>> classListeners_ ;

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}
		
	// Receive the loaded level and create the grid blocks
	public object LevelLoaded (object _params=null){
		Level _level = (Level)_params;
		StartCoroutine (CreateLevelLoaded (_level));
		return null;
	}

	// Check if the grid blocks have the given color values
	public object GetLevelColors (object _params=null){
		if (_params == null) {
			return false;
		}
		var _colorValues = (List<int>)_params;
		return levelGrid_.GetBlockValues(_colorValues);
	}

	private IEnumerator CreateLevelLoaded (Level _level){
		yield return 0;
		levelGrid_.SetLevelBlocks (_level.gridSize_, _level.colorTypes_[0]);
		ListenersHolder.Notify ("gameObjectLoaded", null);
	}

	public object EndAnimation (object _params=null) {
		levelGrid_.StartEndAnimation ();
		return null;
	}

	// Init
	void Awake () {
		classListeners_ = new Dictionary<string, Func<object, object>> ();
		// Register messages handled
		classListeners_.Add ("levelLoadSuccess", new Func<object, object> (LevelLoaded));
		classListeners_.Add ("checkBlockColors", new Func<object, object> (GetLevelColors));
		classListeners_.Add ("endAnimation", new Func<object, object> (EndAnimation));
		// Register listeners
		ListenersHolder.Register (classListeners_);
	}

	public void Hide (bool isHidden) {
		var ren = gameObject.GetComponentsInChildren<Renderer>();
		foreach (var rend in ren)
			rend.enabled = !isHidden;
	}

	// Deregister the listeners
	void OnDestroy () {
		ListenersHolder.DeRegister (classListeners_);
	}
}
