using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using PaintOff;
using DG.Tweening;

public class LevelBlock : MonoBehaviour {
	public SpriteRenderer spriteRenderer_ ;
	public BlockDim dim_ ;
	public BlockShadow shadow_ ;

	readonly object lock_ = new object ();
	private GridPosition position_ ;
	private Dictionary<string, Func<object, object>> classListeners_ ;

	private int colorValue_ ;
	private List<int> listMovement_ ;

	private bool currentState_ = false;

	// Use this for initialization
	void Start () {
		listMovement_ = new List<int> ();
		shadow_.ForceShadow (false);
	}

	// Update is called once per frame
	void Update () {

	}

	// Set block color
	public void SetColor (Color _color){
		spriteRenderer_.color = _color;
	}

	// Get value of the color
	public int GetColorValue (){
		return this.colorValue_;
	}

	// Set position
	public void SetValues (int _x,int _y) {
		if (position_ == null) {
			position_ = new GridPosition (_x, _y);
		} else {
			position_.x_ = _x;
			position_.y_ = _y;
		}
		gameObject.name = "LevelBlock"+position_.x_+"-"+position_.y_;
	}

	// Set the piece on the block
	void OnCollisionEnter ( Collision col ){
		if (col.gameObject.tag.Equals ("PieceSelected") && GameConstants.gameState_==GameConstants.GameState.SELECT) {
			ListenersHolder.Notify ("pieceOnGrid", position_);
		}
	}

	// Paint a grid
	public object PaintPiece (object _param=null){
		var _positions = (_param!=null ? ((List<GridPosition>)_param) : null);
		if (CheckPiecePositions (_positions)) {
			// Check if this grid belongs to the piece
			spriteRenderer_.DOColor (GameConstants.color_, Constants.paintTransitionTime);
			colorValue_ = GameConstants.colorValue_;
			StartCoroutine (RemoveSelection());
		}
		// Save the last valid status of the grid
		listMovement_.Add (colorValue_);
		return null;
	}

	// Remove grid selection colors
	IEnumerator RemoveSelection (){
		yield return 0;
		dim_.OnHover (false);  // Dim off
		shadow_.OnHover (false); // Hides shadow
	}

	// Dim the grid
	public object DimPiece (object _position=null){
		// Avoid making the diming twice
		lock (lock_) { // Avoids double dim
			var _positions = (_position!=null ? ((List<GridPosition>)_position) : null);
			currentState_ = CheckPiecePositions (_positions);
			// Check if this grid belongs to the piece
			dim_.OnHover (currentState_);  // Dim on
			shadow_.OnHover (currentState_);
		}
		return null;
	}

	// Check if this grid belongs to the piece
	public bool CheckPiecePositions (List<GridPosition> _positions){
		if (_positions != null) {
			foreach (GridPosition position in _positions) {
				if (position.Same (position_)) {
					return true;
				}
			}
		}
		return false;
	}

	// Hides the shadow
	public object HideShadow (object _position=null){
		shadow_.OnHover (false);
		return null;
	}

	// Init
	void Awake () {
		StartCoroutine (WaitNextFrame ());
	}

	// Restores the previous valid color in the grid
	public object UndoMovement (object _position=null){
		int index_ = listMovement_.Count - 1;
		if (index_ >= 0) {
			listMovement_.RemoveAt (index_);
			index_--;
			colorValue_ = (index_ >= 0) ? listMovement_ [index_] : 0;
			spriteRenderer_.color = GameConstants.loadedColorList_[colorValue_];
		}
		return null;
	}

	// Restart the game
	public object ResetGame (object _position=null){
		listMovement_.Clear();
		colorValue_ = 0;
		spriteRenderer_.color = GameConstants.loadedColorList_[colorValue_];
		return null;
	}

	public object GrowGridBlocks (object _position=null){
		this.transform.localScale = new Vector3(1f, 1f, 1f);
		transform.DOScale (GameConstants.gridBlockGrow_, Constants.finishAnimationGrowTime)
			.SetEase(Ease.OutBack)
			.OnComplete ( () => {
				this.transform.localScale = GameConstants.gridBlockGrow_;
			} );
		return null;
	}

	// Wait next frame to register the listeners
	IEnumerator WaitNextFrame (){
		yield return 0;
		classListeners_ = new Dictionary<string, Func<object, object>> ();
		// Register messages handled
		classListeners_.Add ("pieceOnGridDim", new Func<object, object> (DimPiece));
		classListeners_.Add ("paintPiece", new Func<object, object> (PaintPiece));
		classListeners_.Add ("pieceHideAllShadows", new Func<object, object> (HideShadow));
		classListeners_.Add ("undoLastMovement", new Func<object, object> (UndoMovement));
		classListeners_.Add ("growGridBlocks", new Func<object, object> (GrowGridBlocks));
		classListeners_.Add ("resetGame", new Func<object, object> (ResetGame));
		// Register listeners
		ListenersHolder.Register (classListeners_);
	}

	// Deregister the listeners
	void OnDestroy () {
		ListenersHolder.DeRegister (classListeners_);
	}
}
