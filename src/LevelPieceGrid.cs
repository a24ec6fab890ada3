using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using System;
using PaintOff;

public class LevelPieceGrid : MonoBehaviour {
	public GameObject piecePrefab_ ;

	private int totalPieces_ ;
	private int totalPages_ ;
	private int piecesPerPage_ ;
	private float screenSize_ ;
	
	private List<GameObject> listBlocks_ ;
	
	// Init
	void Awake () {
		listBlocks_ = new List<GameObject>();
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	// Creates the grid pieces and returns the total pages of these pieces
	public int SetLevelBlocks (List<Piece> _pieces, float _screenSize){
		// Configure the page params
		SetPagesConfig (_pieces.Count);
		// Create the pieces
		CreatePieces (_pieces, _screenSize);
		return totalPages_;
	}

	// Changes the quantity of the selected part
	public void ChangeQuantity (PieceChange _change){
		var _pieceObject = listBlocks_ [_change.index_];
		var _piece = _pieceObject.GetComponent<LevelPiece>();
		_piece.ChangeQuantity (_change.quantity_);
	}

	// Resets the game for the pieces
	public void ResetGame (){
		foreach (var piece_ in listBlocks_) {
			var _piece = piece_.GetComponent<LevelPiece>();
			_piece.ResetQuantity();
		}
	}

	// Moves the page for the next one
	public void MovePage (int _pageNumber){
		transform.DOMoveX (_pageNumber * -screenSize_, 0.75f, false)
			.SetEase (Ease.OutExpo);
		StartCoroutine (ChangeComplete ());
	}

	// Update the pieces colors
	public void UpdatePieceColors (){
		foreach (var piece_ in listBlocks_) {
			var _piece = piece_.GetComponent<LevelPiece>();
			_piece.PaintPieceParts(GameConstants.color_);
		}
	}

	// Send message to allow the change again
	private IEnumerator ChangeComplete (){
		yield return new WaitForSeconds (0.4f);
		ListenersHolder.Notify ("changePiecesPageCompleted", null);
	}

	// Sets the number of pages and the number of pieces per page used
	private void SetPagesConfig (int _totalPieces){
		// Piece size
		var _blockWidth = Constants.height * 0.12f * 1.1f;
		var _blockHeight = Constants.height * 0.12f * 1.1f;

		var _piecesPerPage = (int)Mathf.Floor (Constants.width * 0.85f / _blockWidth);
		var _piecesPerPageMax = (int)Mathf.Floor ((Constants.width - _blockHeight) / _blockWidth);

		this.totalPieces_ = _totalPieces;
		this.piecesPerPage_ = (_piecesPerPage >= _totalPieces ? _piecesPerPage : _piecesPerPageMax);
		this.totalPages_ = (int)Mathf.Max (Mathf.Ceil ((float)_totalPieces / (float)this.piecesPerPage_), 1f);
	} 

	// Creates the pieces of the level as a page
	public void CreatePieces (List<Piece> _pieces, float _screenSize){
		this.screenSize_ = _screenSize;
		var _useableScreenSize = _screenSize;
		// Screen middle point
		var _middle = _useableScreenSize / 2f;
		int _index = 0;
		for (int page = 0; page < totalPages_; page++) {
			int _blocksAvailable = Mathf.Min (totalPieces_ - page * piecesPerPage_, piecesPerPage_);
			// Individual block X
			var _eachBlockSize = _useableScreenSize / (_blocksAvailable + 1f);
			var _currentPosition = (-_middle + (_screenSize * page));
			for (int piece = 0; piece < _blocksAvailable; piece++) {
				_currentPosition += _eachBlockSize;
				var _position = new Vector3();
				_position.x = _currentPosition;
				_position.y = 0;
				_position.z = 0;
				// Create in screen
				var _pieceObject = Instantiate(piecePrefab_, _position, Quaternion.identity) as GameObject;
				_pieceObject.transform.SetParent (this.transform, false);
				var _levelPiece = _pieceObject.GetComponent<LevelPiece>();
				_levelPiece.CreatePieceParts (_pieces [_index], _index);
				_levelPiece.PaintPieceParts (GameConstants.color_);
				// Save to list
				listBlocks_.Add (_pieceObject);
				_index++;
			}
		}
	}
}
