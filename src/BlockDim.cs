/*
 * Fades a sprite toward opaque while hovered and toward clear otherwise. The fade time is scaled
 * by how much of the change is left, so reversing mid-fade keeps a steady speed.
 */
using UnityEngine;
using DG.Tweening;

public class BlockDim : MonoBehaviour {

	public SpriteRenderer spriteRenderer_;
	private static Color set_ = new Color(1, 1, 1, 1);
	private static Color unset_ = new Color(1, 1, 1, 0);
	public float transitionTime_;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void OnHover(bool _hover){
		
		// Example: at alpha 0.25, hovering gives 0.75 of the full time and leaving gives 0.25.
		// Already at the target gives 0, so the method returns after killing any tween.
		float currentTime = _hover? 1 - this.spriteRenderer_.color.a : this.spriteRenderer_.color.a;
		
		this.spriteRenderer_.DOKill();
		if(currentTime <= 0){
			return;
		}
		
		Color toColor = _hover? set_ : unset_;
		
		this.spriteRenderer_.DOColor(toColor, currentTime * Constants.dimTranstionTime);
		
	}
}
