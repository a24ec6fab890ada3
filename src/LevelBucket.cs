/*
 * One paint bucket in the color picker. When the dragged piece (tag PieceSelected) touches it, it
 * either paints that piece or, if set as a page toggler, asks for the next or previous color page.
 * The owning group chooses the role by switching the collider and its size.
 */
using UnityEngine;
using DG.Tweening;

public class LevelBucket : MonoBehaviour {

	public BoxCollider boxCollider_;
	public SpriteRenderer paint_;
	public GameObject particlePrefab_;

	private int colorValue_;
	private Color color_;

	private bool isPageToggler_;
	private bool toForward_;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetPaintColor(ColorValue _colorValue){
		this.colorValue_ = _colorValue.value_;
		this.color_ = _colorValue.color_;
		this.paint_.color = this.color_;
	}

	public void ToggleCollision(bool _active){
		this.boxCollider_.enabled = _active;
	}

	public void SetPageToggler(bool _isPageToggler, bool _toForward){
		this.isPageToggler_ = _isPageToggler;
		this.toForward_ = _toForward;
		this.boxCollider_.size = _isPageToggler ? GameConstants.colorBucketPage_ : GameConstants.colorBucketNormal_;
	}

	void OnCollisionEnter(Collision col){
		if(col.gameObject.tag.Equals("PieceSelected")){
			if(this.isPageToggler_){
				AudioController.Instance.PlaySFX("Swipe");
				ListenersHolder.Notify("changeColorsPage", this.toForward_);
			}
			else if(GameConstants.colorValue_ != this.colorValue_){
				AudioController.Instance.PlaySFX("Dip");
				Vector3 newPos = this.transform.position;
				newPos.y += 0.4f;

				GameObject particle = Instantiate (this.particlePrefab_, newPos, Quaternion.identity) as GameObject;
				particle.transform.Rotate(270, 0, 0);
				particle.GetComponent<ParticleSystem>().startColor = this.color_;
				particle.transform.SetParent(this.transform);

				// The shared color value is what the next dip into any bucket is compared against.
				GameConstants.colorValue_ = this.colorValue_;
				GameConstants.color_ = this.color_;
				ListenersHolder.Notify("paintSelectedPiece", this.color_);
			}
		}
	}
}
