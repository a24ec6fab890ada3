/*
 * Builds a persistent loading overlay of ten stacked blocks on a canvas and exposes it through
 * ListenersHolder as showLoading, hideLoading, forceShowLoading and forceHideLoading, so other
 * code drives it with Notify. Show and Hide animate the blocks one after another with a staggered
 * delay, while the force variants switch everything at once. Hide turns off the touch locker and
 * canvas from block 8's completion callback. A TweenCallback passed as the parameter runs when
 * block 9 finishes.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using System;

public class LoadingTransition : MonoBehaviour {

	#region static
	static LoadingTransition instance = null;
	
	public static LoadingTransition Instance
	{
		get
		{
			return instance;
		}
	}
	#endregion

	#region objects for creating
	public GameObject blockPrefab_;
	public GameObject touchLocker_;
	public Canvas canvas_;
	#endregion
	
	#region must be instilled in prefab creation
	private List<LoadingBlockCanvas> loadingBlocks_;
	private Dictionary<String, Func<object, object>> classListeners_;
	private TweenCallback onShowCallBack_;
	#endregion
	
	#region creation
	private void CreateLoading()
	{
		// Horizontal scale follows the aspect ratio; for example, 1080/1920*10.5 is about 5.9 on a
		// portrait screen.
		Vector3 temp = new Vector3(Constants.width/Constants.height * 10.5f, 1, 1);
		this.transform.localScale = temp;
		int i;
		float offsetLine = 450;
		for (i = 0; i < 10; i++)
		{
			Vector3 initialPos;
			initialPos = new Vector3();
			initialPos.x = 0;
			// Blocks sit 100 units apart, from y = 450 down to y = -450, and start hidden.
			initialPos.y = offsetLine - (i * 100);
			initialPos.z = 0f;
			GameObject spawnedFull = (GameObject)Instantiate(this.blockPrefab_, initialPos, Quaternion.identity);
			spawnedFull.transform.SetParent( canvas_.transform , false);
			spawnedFull.name = "LoadingBlock-"+i;
			
			LoadingBlockCanvas block = spawnedFull.GetComponent<LoadingBlockCanvas>();
			block.ForceVisibility(false);
			loadingBlocks_.Add(block);
		}
	}
	#endregion
	
	#region singleton
	void Awake(){
		if (instance != null && instance != this)
		{
			Destroy(this.gameObject);
			return;
		}
		else
		{
			instance = this;
			loadingBlocks_ = new List<LoadingBlockCanvas>();
			// Despite its name, Hide uses this callback to turn off input blocking and the canvas
			// once the hide animation reaches block 8.
			onShowCallBack_ = delegate() {
					this.touchLocker_.SetActive(false);
					this.canvas_.gameObject.SetActive(false);};
			CreateLoading();
			classListeners_ = new Dictionary<String, Func<object, object>>();
			classListeners_.Add("showLoading", Show);
			classListeners_.Add("hideLoading", Hide);
			classListeners_.Add("forceShowLoading", ForceShow);
			classListeners_.Add("forceHideLoading", ForceHide);
			// A destroyed duplicate returns before this point, so only the surviving instance's
			// handlers are registered.
			ListenersHolder.Register(classListeners_);
			DontDestroyOnLoad(this.gameObject);
		}
	}
	#endregion
	
	// Use this for initialization
	void Start () {
		
	}
	
	public object ForceShow(object param = null)
	{
		this.touchLocker_.SetActive(true);
		this.canvas_.gameObject.SetActive(true);
		for (int i = 0; i < 10; i++)
		{			
			loadingBlocks_[i].ForceVisibility(true);
		}

		return null;
	}
	
	public object ForceHide(object param = null)
	{
		AdsController.HideBanner();
		this.touchLocker_.SetActive(false);
		this.canvas_.gameObject.SetActive(false);

		for (int i = 0; i < 10; i++)
		{			
			loadingBlocks_[i].ForceVisibility(false);
		}
		return null;
	}

	public object Show(object param = null)
	{
		AdsController.HideBanner();
		this.touchLocker_.SetActive(true);
		this.canvas_.gameObject.SetActive(true);

		// Any parameter that is not a TweenCallback is ignored.
		TweenCallback callback = (param is TweenCallback) ? (TweenCallback)param : null;
		
		int i;
		// Each block waits i times half a line duration, which is 0.075 s with the defaults, so
		// block 9 starts after 0.675 s.
		float offsetLine = Constants.loadingDurationLine / 2;
		for (i = 0; i < 10; i++)
		{
			
			if (i == 9 && callback != null)
				loadingBlocks_[i].Show(i * offsetLine, callback);
			else
				loadingBlocks_[i].Show(i * offsetLine, null);
		}

		return null;
	}
		                    
	public object Hide(object param = null)
	{
		TweenCallback callback = (param is TweenCallback) ? (TweenCallback)param : null;

		int i;
		float offsetLine = Constants.loadingDurationLine / 2;
		for (i = 0; i < 10; i++)
		{
			if (i == 9 && callback != null)
				loadingBlocks_[i].Hide(i * offsetLine, callback);
			else if (i == 8)
				loadingBlocks_[i].Hide(i * offsetLine, onShowCallBack_);
			else
				loadingBlocks_[i].Hide(i * offsetLine, null);
		}

		return null;
	}
}
