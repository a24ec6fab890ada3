/*
 * Exposes a single SpriteRenderer field for other code to reach.
 */
using UnityEngine;

public class PiecePart : MonoBehaviour {
	public SpriteRenderer spriteRenderer_;
}
