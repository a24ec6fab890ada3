using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using PaintOff;

public class LevelPiece : MonoBehaviour {
	public LevelPiecePart parts_ ;
	public LevelPieceBound bounds_ ;
	public Text text_ ;

	private Dictionary<string, Func<object, object>> classListeners_ ;

	private int size_ ;
	private int pieceQuantity_ ;
	private int initialQuantity_ ;

	// Init
	void Awake () {
		StartCoroutine (WaitNextFrame ());
	}

	// Creates the pieces parts for bounds detection
	public void CreatePieceParts (Piece _piece, int _index){
		initialQuantity_ = _piece.initialQuantity_;
		pieceQuantity_ = initialQuantity_;
		// Index of piece in usedPieces
		bounds_.index_ = _index;
		Refresh ();
		// Create
		parts_.CreateParts (_piece);
	}

	// Hide the pieces when qt == 0 and shows it when it has at least one
	private void Refresh (){
		if (pieceQuantity_ > 0) {
			bounds_.gameObject.SetActive(true);
			text_.enabled = true;
		} else {
			bounds_.gameObject.SetActive(false);
			text_.enabled = false;
		}
		text_.text = GameConstants.GetPieceQuantityText (pieceQuantity_);
	}

	// Paint the pieces
	public object PaintPieceParts (object _params=null){
		var _color = (Color)_params;
		parts_.PaintParts (_color);
		return null;
	}

	// Change quantity
	public void ChangeQuantity (int _increase){
		this.pieceQuantity_ += _increase;
		Refresh ();
	}

	// Reset the quantity
	public void ResetQuantity (){
		this.pieceQuantity_ = this.initialQuantity_;
		Refresh ();
	}

	// Wait next frame to register the listeners
	IEnumerator WaitNextFrame (){
		yield return 0;
		classListeners_ = new Dictionary<string, Func<object, object>> ();
		// Register messages handled
		classListeners_.Add ("paintPieces", new Func<object, object> (PaintPieceParts));
		// Register listeners
		ListenersHolder.Register (classListeners_);
	}

	// Deregister the listeners
	void OnDestroy () {
		ListenersHolder.DeRegister (classListeners_);
	}
}
