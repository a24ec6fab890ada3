/*
 * Connects the piece tray to the message bus: it registers handlers with ListenersHolder in Awake
 * and forwards them to LevelPieceGrid, LevelPiecePages and the tray container. On levelLoadSuccess
 * it waits one frame, builds the pieces, places the page arrows and the tray, then notifies
 * gameObjectLoaded. A page change turns selection off until changePiecesPageCompleted comes back,
 * and the tray slides between show and hide positions with durations scaled to the distance left.
 * In IDLE, Update raycasts a pointer press and selects the tapped piece.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using PaintOff;
using DG.Tweening;
using UnityEngine.UI;

public class LevelPieceHolder : MonoBehaviour {
	public LevelPieceGrid levelPieceGrid_ ;
	public LevelPiecePages levelPiecePages_ ;
	public GameObject gridPagesContainer_ ;

	private float screenSize_ ;
	private Dictionary<string, Func<object, object>> classListeners_ ;
	private Vector3 holderShowPosition_ ;
	private Vector3 holderHidePosition_ ;
	private float holderDistance_ ;
	/// <summary>
	/// Set at field initialisation, before Awake; it is the y of the hidden tray.
	/// </summary>
	private float holderBottom_ = GameConstants.bottomHolders_ ;

	// Change the pages for the pieces with the index passed as parameter
	public object ChangePage (object _params=null){
		// The payload must be a boxed int; LevelPiecePages sends its new currentPage_.
		int _pageNumber = (int)_params;
		// Selection stays blocked until changePiecesPageCompleted, which LevelPieceGrid sends 0.4
		// seconds after it starts the move.
		GameConstants.canSelectPiece_ = false; // avoid selection during changing
		levelPieceGrid_.MovePage (_pageNumber);
		return null;
	}

	// Enable the options again
	public object ChangePageCompleted (object _params=null){
		levelPiecePages_.SetStateButtons (true);
		GameConstants.canSelectPiece_ = true;
		return null;
	}

	// Receive the loaded level and create the pieces
	public object LevelLoaded (object _params=null){
		Level _level = (Level)_params;
		StartCoroutine (CreateLevelLoaded (_level));
		return null;
	}

	private IEnumerator CreateLevelLoaded (Level _level){
		yield return 0;
		// Scales the width to a view 10 units high, e.g. 1080 by 1920 gives 5.625.
		screenSize_ = 10f / Constants.height * Constants.width;
		int maxPages = levelPieceGrid_.SetLevelBlocks( _level.pieces_, screenSize_);
		levelPiecePages_.SetPagesPosition (screenSize_, maxPages);
		// Move onto screen
		SetHolderPosition();
		ListenersHolder.Notify ("gameObjectLoaded", null);
	}

	// Set holder postion
	private void SetHolderPosition () {
		// Raises the tray above the banner, e.g. a 100-pixel banner at height 1920 gives -4.3 +
		// 0.52 = -3.78.
		var _bottom = -4.3f + Constants.SmartBannerHeight () / Constants.height * 10f;
		var _showPosition = new Vector3(0, _bottom, 0);
		// Show/hide positions
		this.holderShowPosition_ = _showPosition;
		this.holderHidePosition_ = new Vector3 (0, holderBottom_, 0);
		// Distance from one point to other
		this.holderDistance_ = holderBottom_-_bottom;

		// Move to show position
		gridPagesContainer_.transform.position = _showPosition;
	}

	// Get the real distance from current position to the target point
	private float GetCurrentTime () {
		// Gives 0 at the hidden position and 1 at the shown one, so a tray halfway gives 0.5.
		return (holderBottom_ - gridPagesContainer_.transform.position.y) / holderDistance_;
	}

	// Hide the holder
	public object HideHolder (object _params=null){
		// Kills any running show or hide tween so the two moves never fight, and only the
		// remaining fraction of the duration is used.
		gridPagesContainer_.transform.DOKill ();
		gridPagesContainer_.transform.DOMove(holderHidePosition_, GetCurrentTime() * Constants.pieceHolderTransitionTimeHide, false)
			.SetEase(Ease.InExpo);
		return null;
	}

	// Show holder
	public object ShowHolder (object _params=null){
		gridPagesContainer_.transform.DOKill ();
		// Uses the hide duration constant too, scaled by the distance still to cover.
		gridPagesContainer_.transform.DOMove(holderShowPosition_, (1f-GetCurrentTime()) * Constants.pieceHolderTransitionTimeHide, false)
			.SetEase(Ease.OutSine);
		return null;
	}

	// Update the pieces' colors
	public object UpdatePieceColors (object _params=null){
		levelPieceGrid_.UpdatePieceColors ();
		return null;
	}
		
	// Update the pieces quantity
	public object ChangePieceQuantity (object _params=null){
		// The payload must be a PieceChange, including for useSelectedPart and undoLastMovement,
		// which are routed here.
		var _change = (PieceChange)_params;
		levelPieceGrid_.ChangeQuantity (_change);
		return null;
	}

	// Reset the game
	public object ResetGame (object _params=null){
		levelPieceGrid_.ResetGame ();
		return null;
	}

	// Init
	void Awake () {
		this.classListeners_ = new Dictionary<string, Func<object, object>> ();
		this.classListeners_.Add ("levelLoadSuccess", new Func<object, object> (LevelLoaded));
		this.classListeners_.Add ("changePiecesPage", new Func<object, object> (ChangePage));
		this.classListeners_.Add ("changePiecesPageCompleted", new Func<object, object> (ChangePageCompleted));
		// Selecting a part and hiding all grids both slide the tray away; unsetSelectedPart brings
		// it back.
		this.classListeners_.Add("setSelectedPart", new Func<object, object> (HideHolder));
		this.classListeners_.Add("hideAllGrids", new Func<object, object> (HideHolder));
		this.classListeners_.Add("unsetSelectedPart", new Func<object, object> (ShowHolder));
		this.classListeners_.Add("updatePieceColors", new Func<object, object> (UpdatePieceColors));
		this.classListeners_.Add("useSelectedPart", new Func<object, object> (ChangePieceQuantity));
		this.classListeners_.Add("changePieceQuantity", new Func<object, object> (ChangePieceQuantity));
		this.classListeners_.Add("undoLastMovement", new Func<object, object> (ChangePieceQuantity));
		this.classListeners_.Add("resetGame", new Func<object, object> (ResetGame));
		ListenersHolder.Register (classListeners_);
	}
		
	// Deselected piece
	void DeselectPiece () {
	}
		
	// Update is called once per frame
	void Update () {
		// Selection happens only in IDLE while canSelectPiece_ is set; SELECT does nothing here.
		switch (GameConstants.gameState_) {
		case GameConstants.GameState.IDLE:
			// End changes
			if(GameConstants.canSelectPiece_){
				var position_ = GameConstants.GetPointDownPosition();
				// An x of -1000 is treated as no press this frame.
				if (position_.x!=-1000) {
					RaycastHit hit = new RaycastHit();
					if (Physics.Raycast(Camera.main.ScreenPointToRay(position_), out hit)) {
						if (hit.transform.tag.Equals("Piece")) {
							// Piece to move
							var pieceBounds_ = hit.transform.GetComponent<LevelPieceBound>();
							if (pieceBounds_ != null) {
								// Select the piece
								GameConstants.gameState_ = GameConstants.GameState.SELECT;
								ListenersHolder.Notify ("setSelectedPart", pieceBounds_);
							}
						}
					}
				}
			}
			break;
		case GameConstants.GameState.SELECT:
			break;
		}
	}
		
	// Deregister the listeners
	void OnDestroy () {
		ListenersHolder.DeRegister (classListeners_);
	}
}
