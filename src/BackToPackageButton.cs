/*
 * Shows and hides a back button by fading its image and switching whether it can be clicked. Awake
 * maps event names to these handlers and registers the map with ListenersHolder, and OnDestroy
 * removes it. Each handler first kills any running fade on the image, so a new show or hide
 * replaces one still in flight.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class BackToPackageButton : MonoBehaviour {
	private Dictionary<string, Func<object, object>> classListeners_;

	public Button button_;
	public Image image_;

	public object Show(object _params = null) {
		image_.DOKill(false);
		// The button becomes clickable only when the fade-in completes, and Hide disables it
		// straight away.
		image_.DOFade(1.0f, Constants.menuButtonBackPackageAnimationTime).OnComplete(()=>{
			button_.interactable = true;
		});
		
		return null;
	}

	public object ForceShow(object _params = null) {
		image_.DOKill(false);
		button_.interactable = true;
		image_.DOFade(1.0f, 0.0f);
		
		return null;
	}

	public object ForceHide(object _params = null) {
		image_.DOKill(false);
		button_.interactable = false;
		image_.DOFade(0.0f, 0.0f);
		
		return null;
	}

	public object Hide(object _params = null) {
		image_.DOKill(false);
		button_.interactable = false;
		image_.DOFade(0.0f, Constants.menuButtonBackPackageAnimationTime);
		
		return null;
	}

	void Awake() {
		classListeners_ = new Dictionary<string, Func<object, object>> {
			{ "showBackToPackageButtonForced", ForceShow },
			{ "hideBackToPackageButtonForced", ForceHide },
			{ "showBackToPackageButton", Show },
			{ "packageSelected", Show },
			{ "hideBackToPackageButton", Hide },
			{ "backToPackages", Hide }
		};
		ListenersHolder.Register(classListeners_);
	}
	
	void OnDestroy() {
		ListenersHolder.DeRegister(classListeners_);
	}
}
