using UnityEngine;
using PaintOff;

public class LevelBlockHidden : MonoBehaviour {
	// Set the piece on the block
	void OnCollisionEnter ( Collision col ){
		if (col.gameObject.tag.Equals ("PieceSelected") && GameConstants.gameState_==GameConstants.GameState.SELECT) {
			ListenersHolder.Notify ("pieceOnGrid", null);
		}
	}
}
