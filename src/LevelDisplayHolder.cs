/*
 * Builds the level preview when createDisplay arrives and pops it in with a scale tween. Once both
 * that tween and the continueAnimationDisplay message have happened, it plays music, hides the
 * loading screen and moves the preview up into its in-game spot. Two flags record which of the two
 * came first, so whichever arrives second starts ContinueAnimation. SetFinalPosition, which sets
 * the state to IDLE, can be reached from the hideLoading callback or from a 2 s fallback. Its
 * sorting-layer check lets it act once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using System;

public class LevelDisplayHolder : MonoBehaviour {
	

	public LevelDisplay levelDisplay_;

	public Canvas canvas_;

	private Dictionary<string, Func<object, object>> classListeners_;

	private bool allLoaded;
	private bool initialAnimationFinished;
	private Level level_;

	void Start () {
		this.Hide(true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	#region Listeners

	public object CreateDisplay(object _params =  null){
		this.level_ = (Level) _params;
		StartCoroutine(CreateLoadedDisplay(this.level_));
		return null;
	}

	public void CheckEndStartAnimation(){
		if(this.allLoaded){
			StartCoroutine(ContinueAnimation());
		}
		else{
			this.initialAnimationFinished = true;
		}
	}

	public object FinishEnterAnimation(object _param = null){
		if(this.initialAnimationFinished){
			StartCoroutine(ContinueAnimation());
		}
		else{
			this.allLoaded = true;
		}
		return null;
	}

	#endregion

	private IEnumerator CreateLoadedDisplay(Level _level){

		yield return 0;

		// gameObjectLoaded is sent before levelLoadSuccess, which is the message that makes the
		// bucket holder build its colors.
		this.levelDisplay_.SetLevelDisplay(_level.gridSize_, _level.colors_);
		ListenersHolder.Notify("gameObjectLoaded");

		// The default paint is color 1, so colorTypes_ needs at least two entries.
		GameConstants.colorValue_ = 1;
		GameConstants.color_ = _level.colorTypes_[1];

		StartCoroutine(StartAnimation());

		GameConstants.canSelectPiece_ = true;

		ListenersHolder.Notify("levelLoadSuccess", _level);

	}

	private IEnumerator StartAnimation(){

		yield return 0;
		
		// The preview starts small and in front (z -7) before popping to full scale.
		this.transform.position = new Vector3{
			x=0,
			y=0,
			z=-7
		};

		this.transform.localScale = new Vector3{
			x=0.3f,
			y=0.3f,
			z=1,
		};

		Sequence displaySequence = DOTween.Sequence();

		displaySequence.Append(this.transform.DOScale(new Vector3(1f, 1f, 1f), 0.25f).SetEase(Ease.OutBack)).OnComplete(this.CheckEndStartAnimation);
		// Renderers were hidden in Start and are shown only once this start pose is set.
		this.Hide(false);
		displaySequence.Play();

	}

	private IEnumerator ContinueAnimation(){

		yield return 0;

		Sequence displaySequence = DOTween.Sequence();
		
		displaySequence.AppendInterval(0.5f);

		//In Parallel
		displaySequence.AppendCallback(delegate {

			AudioController.Instance.PlayBGM("Game", true);
			
			ListenersHolder.Notify("hideLoading", new TweenCallback(delegate{

				ListenersHolder.Notify("enableButtonsCanvas");
				StartCoroutine(SetFinalPosition());
			}));

		});
		
		displaySequence.Append(transform.DOLocalMoveY(4, 0.5f).SetEase(Ease.InBack));
		displaySequence.Play();

		yield return new WaitForSeconds(2f);

		// Fallback after 2 s: if the button canvas reports it is not interactable, enable it and
		// finish positioning. When no listener answers, nothing happens.
		List<object> listCheck = ListenersHolder.Notify("isButtonsCanvasEnabled");
		if(listCheck.Count > 0){
			bool checkVal = (bool)listCheck[0];
			if(!checkVal){
				ListenersHolder.Notify("enableButtonsCanvas");
				StartCoroutine(SetFinalPosition());
			}
		}

	}

	private IEnumerator SetFinalPosition(float duration = 0){

		yield return new WaitForSeconds(duration);

		// The L-Level layer marks the final position as already applied, so the banner and message
		// appear once.
		if(!this.canvas_.sortingLayerName.Equals("L-Level")){
			AdsController.ShowBanner();

			this.canvas_.sortingLayerName = "L-Level";
			this.canvas_.sortingOrder = 0;

			this.transform.position = new Vector3{
				x = 0f,
				y = 4f,
				z = -1f
			};

			ListenersHolder.Notify("pieceHideAllShadows");

			MessageNotification.Instance.Show(new MessageNotification.MessageObject(level_.messages_,null,null));

			GameConstants.gameState_ = GameConstants.GameState.IDLE;
		}

	}

	void Awake(){
		this.allLoaded = false;
		this.initialAnimationFinished = false;
		this.classListeners_ = new Dictionary<string, Func<object, object>>
		{
			{"continueAnimationDisplay", this.FinishEnterAnimation},
			{"createDisplay", this.CreateDisplay}
		};
		ListenersHolder.Register(this.classListeners_);

	}

	
	public void Hide(bool isHidden){
		Renderer[] renderers = this.gameObject.GetComponentsInChildren<Renderer>();
		foreach (Renderer r in renderers) {
			r.enabled = !isHidden;
		}
	}

	void OnDestroy(){
		ListenersHolder.DeRegister(this.classListeners_);
	}
}
