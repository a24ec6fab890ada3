/*
 * Holds one preview block and tints its UI Image with the given color.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelDisplayBlock : MonoBehaviour {
	
	public SpriteRenderer spriteRenderer;

	public Image image_;

	public void setColor(Color _color){
		this.image_.color = _color;
	}
}
