/*
 * Positions the color picker bar and builds its buckets when a level loads. It slides the bar in
 * when a part is selected and out when the part is deselected or all grids are hidden. Slide
 * durations scale with how far along its path the bar already is, so an interrupted slide keeps
 * its speed. It also turns changeColorsPage messages from toggler buckets into grid page moves.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using System;

public class LevelBucketHolder : MonoBehaviour {

	public LevelBucketGrid levelBucketGrid_;
	
	private Dictionary<string, Func<object, object>> classListeners_;

	private float screenSize_;

	private Vector3 holderShowPosition_;
	private Vector3 holderHidePosition_;
	private float holderDistance_;

	private float holderBottom_ = GameConstants.bottomHolders_;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public object LevelLoaded(object _params = null){
		Level _level = (Level)_params;
		StartCoroutine(CreateLevelLoaded(_level));
		return null;
	}

	private IEnumerator CreateLevelLoaded(Level _level){

		// Building waits one frame after the load message.
		yield return 0;

		// Gives the width in world units when the height spans 10: a screen of 800 by 1000 gives
		// 8.
		this.screenSize_ = 10.0f / Constants.height * Constants.width;

		this.levelBucketGrid_.SetLevelColors(_level.colorTypes_, this.screenSize_);

		this.SetHolderPosition();

		ListenersHolder.Notify("gameObjectLoaded");
		
	}

	private void SetHolderPosition(){
		
		float bannerSize = Constants.SmartBannerHeight();
		
		// Raises the shown position by the banner's share of ten units: a banner of 100 on a
		// height of 1000 gives -3.6.
		float relativeHoldersY = -4.6f + (bannerSize / Constants.height) * 10f;
		Vector3 holdersPos = new Vector3(0, relativeHoldersY, 0);
		this.holderShowPosition_ = holdersPos;
		this.holderHidePosition_ = new Vector3(0, this.holderBottom_, 0);
		this.holderDistance_ = this.holderBottom_ - relativeHoldersY;
		
		this.transform.position = this.holderHidePosition_;
	}

	private float GetCurrentTime(){
		// Returns 0 at the hidden position and 1 at the shown one. A bar halfway returns 0.5, so
		// hiding it takes half the full time.
		return (this.holderBottom_ - this.transform.position.y) / this.holderDistance_;
	}
	
	public object HideHolder(object _params = null){
		this.transform.DOKill();
		this.transform.DOMove (this.holderHidePosition_, this.GetCurrentTime() * Constants.pieceHolderTransitionTimeHide).SetEase(Ease.InExpo);
		return null;
	}

	public object ShowHolder(object _params = null){
		this.transform.DOKill();
		this.transform.DOMove (this.holderShowPosition_, (1f - GetCurrentTime()) * Constants.pieceHolderTransitionTimeHide).SetEase(Ease.OutSine);
		return null;

	}

	public object ChangeColorsPage(object _params = null){
		// A null payload is ignored; any other payload must be a boxed bool.
		if(_params!= null){
			bool toForward = (bool)_params;
			if(toForward){
				this.levelBucketGrid_.MovePageForward();
			} else {
				this.levelBucketGrid_.MovePageBackward();
			}
		}
		return null;
	}
	
	void Awake(){
		
		this.classListeners_ = new Dictionary<string, Func<object, object>>
		{
			{"levelLoadSuccess", this.LevelLoaded},
			{"setSelectedPart", this.ShowHolder},
			{"unsetSelectedPart", this.HideHolder},
			{"hideAllGrids", this.HideHolder},
			{"changeColorsPage", this.ChangeColorsPage},
		};
		ListenersHolder.Register(this.classListeners_);
	}
	
	void OnDestroy(){
		ListenersHolder.DeRegister(this.classListeners_);
	}
	
}
