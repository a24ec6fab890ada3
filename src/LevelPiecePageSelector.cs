/*
 * Holds a box collider and a boolean flag set in the scene.
 */
using UnityEngine;

public class LevelPiecePageSelector : MonoBehaviour {
	public BoxCollider collider_;
	public bool moveType_ ;
}
