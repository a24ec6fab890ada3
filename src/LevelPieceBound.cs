/*
 * Holds a piece's collider and parts object; index_ stays -1 until a piece assigns it.
 */
using UnityEngine;
using PaintOff;

public class LevelPieceBound : MonoBehaviour {
	public BoxCollider collider_ ;
	public GameObject parts_;
	public int index_ ;

	// Init
	void Awake () {
		index_ = -1;
	}
		
	// Configure the collider type
	public void SetColliderState (bool _isTrigger){
		collider_.isTrigger = _isTrigger;
	}
}
