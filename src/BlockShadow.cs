using UnityEngine;
using DG.Tweening;
using PaintOff;

public class BlockShadow : MonoBehaviour {
	public float transitionTime_ ;
	
	private static Vector3 set_ = new Vector3 (1f, 1f, 1f);
	private static Vector3 unset_ = new Vector3 (0.5f, 0.5f, 1f);

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	// Get curret time in a transition
	private float GetCurrentTime (){
		return (this.transform.localScale.x - 0.5f) / 0.5f;
	}

	public void ForceShadow (bool _isVisible){
		this.transform.localScale = _isVisible ? set_ : unset_;
	}
	
	// Shows or hide the shadow
	public void OnHover (bool _hover){
		// Calculate real time
		var currentTime = (_hover ? 1f - GetCurrentTime () : GetCurrentTime ());
		transform.DOKill ();
		if (currentTime <= 0f) {
			return;
		}
		var toScale = _hover ? set_ : unset_;
		transform.DOScale (toScale, currentTime * Constants.dimTranstionTime);
	}
}
