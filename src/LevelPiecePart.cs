using UnityEngine;
using System.Collections.Generic;

public class LevelPiecePart : MonoBehaviour {
	public GameObject piecePart_ ;

	// Min bounds
	private Vector2 minBounds_ ;
	private Vector2 maxBounds_ ;

	// Pieces of the objects
	private List<PiecePart> pieces_ ;
	public List<GridPosition> piecesPositions_ ;

	//Init
	public void Awake () {
		pieces_ = new List<PiecePart> ();
	}

	// Creates the parts of the pieces
	public void CreateParts ( Piece _piece ){
		// Calculate piece min and max bounds for alignment
		int _xMin = 0, _xMax = 0, _yMin = 0, _yMax = 0;
		piecesPositions_ = _piece.blocks_;
		foreach (var position in piecesPositions_) {
			var _position = new Vector3();
			_position.x = position.x_;
			_position.y = position.y_;
			_position.z = 0;

			// Create inside
			var _partObject = Instantiate(piecePart_, _position, Quaternion.identity) as GameObject;
			_partObject.transform.SetParent (this.transform, false);
			var _piecePart = _partObject.GetComponent<PiecePart>();
			pieces_.Add (_piecePart);

			// Min bounds
			if (_xMin > position.x_) {
				_xMin = position.x_;
			}
			if (_yMin > position.y_) {
				_yMin = position.y_;
			}
			// Max bounds
			if (_xMax < position.x_) {
				_xMax = position.x_;
			}
			if (_yMax < position.y_) {
				_yMax = position.y_;
			}
		}

		this.minBounds_ = new Vector2 (_xMin, _yMin);
		this.maxBounds_ = new Vector2 (_xMax, _yMax);

		// Arrange the pieces to the left, bottom corner
		Arrange ();
	}

	// Arrange the pieces inside the bounds
	private void Arrange () {
		
		var _size = 1 + (int)Mathf.Max (new float[]{ -minBounds_.x, -minBounds_.y, maxBounds_.x, maxBounds_.y }) * 2;
		var _scale = 1.1f / _size;

		var _localScale = new Vector3 (_scale, _scale, 1f);
		transform.localScale = _localScale;
	}

	// Get bounds for the indicator
	public Vector2 GetMinBounds (){
		return this.minBounds_;
	}

	// Get bounds for the indicator
	public Vector2 GetMaxBounds (){
		return this.maxBounds_;
	}

	// Paint pieces
	public void PaintParts (Color _color){
		foreach (PiecePart piece_ in pieces_) {
			piece_.spriteRenderer_.color = _color;
		}
	}
}
