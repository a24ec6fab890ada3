/*
 * Does the same delayed fades as LoadingBlock, but on a UI Image. Show and Hide wait waitDuration
 * seconds in a coroutine, fade alpha over loadingDurationLine and then call the callback.
 * ForceVisibility sets alpha instantly.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class LoadingBlockCanvas : MonoBehaviour {
	public Image image_;

	void Start () {
	
	}

	void Update () {
	
	}

	public void ForceVisibility(bool isVisible) {
		var color = image_.color;
		color.a = isVisible ? 1.0f : 0.0f;
		image_.color = color;
	}

	public void Show(float waitDuration, TweenCallback callback = null) {
		StartCoroutine(ShowEnumerator(waitDuration, callback));
	}
	
	/// <summary>
	/// Calls in a row aren't cancelled: each coroutine runs its own fade after its own delay.
	/// </summary>
	IEnumerator ShowEnumerator(float duration = 0f, TweenCallback callback = null) {
		yield return new WaitForSeconds(duration);
		
		image_.DOFade(1.0f, Constants.loadingDurationLine).OnComplete(callback);
	}
	
	public void Hide(float waitDuration, TweenCallback callback = null) {
		StartCoroutine(HideEnumerator(waitDuration, callback));
	}
	
	IEnumerator HideEnumerator(float duration = 0f, TweenCallback callback = null) {
		yield return new WaitForSeconds(duration);
		
		image_.DOFade(0.0f, Constants.loadingDurationLine).OnComplete(callback);
	}
}
