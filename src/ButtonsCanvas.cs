/*
 * Drives the pause top menu and the in-game button canvas through the shared game state. Opening
 * slides the menu in and moves IDLE to PAUSE, and hiding moves PAUSE back to IDLE. Each slide
 * passes through PAUSEANIMATION, so taps made during the slide are ignored. Leaving for the menu
 * may show an interstitial ad first, and the quit then finishes in ContinueQuit, called either
 * directly or through the interstitialClosed listener. Other components reach the enable, disable
 * and query methods by message name through ListenersHolder.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using System;

public class ButtonsCanvas : MonoBehaviour {
	public GameObject touchLocker_;
	public GameObject topMenu_;
	public CanvasGroup buttonsCanvas_;
	public GameObject[] topMenuButtons_;

	private Dictionary<string, Func<object, object>> classListeners_;

	/// <summary>
	/// Interactable becomes true only when the 0.3 s fade ends, so IsButtonsCanvasEnabled still
	/// reads false during the fade.
	/// </summary>
	public object EnableButtonsCanvas(object _params = null){
		this.buttonsCanvas_.DOFade(1f, 0.3f).OnComplete( () => {
			this.buttonsCanvas_.interactable = true;
		});
		return null;
	}

	public object IsButtonsCanvasEnabled(object _params = null){
		return this.buttonsCanvas_.interactable;
	}

	public object DisableButtonsCanvas(object _params = null){
		this.buttonsCanvas_.DOFade(0f, 0.3f).OnComplete( () => {
			this.buttonsCanvas_.interactable = false;
		});
		return null;
	}

	private void OrganizeButtons(){
		// Spreads three buttons evenly around zero. With an aspect of 0.5, bLeft is -2.5, space is
		// 1.25 and x becomes -1.25, 0 and 1.25. topMenuButtons_ needs at least three entries.
		float newX = Constants.width / Constants.height;

		float bLeft = newX / -0.2f;
		float space = bLeft * -2 / 4;
		for(int i = 0; i < 3; i++){
			Vector3 pos = this.topMenuButtons_[i].transform.position;
			pos.x = bLeft + (i + 1) * space;
			this.topMenuButtons_[i].transform.position = pos;
		}
	}

	public void BackToMenu(){
		if(GameConstants.gameState_ != GameConstants.GameState.PAUSE){
			return;
		}

		// PAUSEANIMATION both blocks further menu taps and is the state ContinueQuit requires
		// before it acts.
		GameConstants.gameState_ = GameConstants.GameState.PAUSEANIMATION;
		this.DisableButtonsCanvas();
		this.topMenu_.transform.DOLocalMoveY(600, Constants.menuAnimationTime).SetEase(Ease.InExpo).OnComplete( () => {
			this.touchLocker_.SetActive(false);
			// If an ad is shown, ContinueQuit runs later from the interstitialClosed listener
			// instead of here.
			if(!AdsController.ShowInterstitial()) {
				this.ContinueQuit();
			}
		});
		AudioController.Instance.PlaySFX("Button");
	}

	public void Restart(){
		if(GameConstants.gameState_ != GameConstants.GameState.PAUSE){
			return;
		}
		ListenersHolder.Notify("resetGame");

		// Resets the selected paint to color index 1, the same default that level loading sets.
		GameConstants.colorValue_ = 1;
		GameConstants.color_ = GameConstants.loadedColorList_[1];
		ListenersHolder.Notify("updatePieceColors");
		this.HideTopMenu();
		AudioController.Instance.PlaySFX("Button");
	}

	public void HideTopMenu(){
		if(GameConstants.gameState_ == GameConstants.GameState.PAUSE){
			GameConstants.gameState_ = GameConstants.GameState.PAUSEANIMATION;
			this.topMenu_.transform.DOLocalMoveY(600, Constants.menuAnimationTime).SetEase(Ease.InExpo).OnComplete( () => {
				GameConstants.gameState_ = GameConstants.GameState.IDLE;
				this.touchLocker_.SetActive(false);
			});
			AudioController.Instance.PlaySFX("Button");
		}
	}

	public void OpenTopMenu(){
		if(GameConstants.gameState_ == GameConstants.GameState.IDLE){
			this.touchLocker_.SetActive(true);
			GameConstants.gameState_ = GameConstants.GameState.PAUSEANIMATION;
			this.topMenu_.transform.DOLocalMoveY(425, Constants.menuAnimationTime).SetEase(Ease.OutExpo).OnComplete( () => {
				GameConstants.gameState_ = GameConstants.GameState.PAUSE;
			});
			AudioController.Instance.PlaySFX("Button");
		}
	}

	public object ContinueQuit(object _params = null){
		if (GameConstants.gameState_ == GameConstants.GameState.PAUSEANIMATION) {
			// Hands the scene switch to the showLoading listener as a callback: stop the music,
			// then load Menu.
			ListenersHolder.Notify("showLoading", new TweenCallback(delegate {
				AudioController.Instance.StopCurrentMusic();
				Application.LoadLevel("Menu");
			}));
		}
		return null;
	}

	void Awake(){
		this.OrganizeButtons();
		// Keys are the message names other components pass to ListenersHolder.Notify. OnDestroy
		// deregisters this same dictionary instance.
		this.classListeners_ = new Dictionary<string, Func<object, object>>
		{
			{"enableButtonsCanvas", this.EnableButtonsCanvas},
			{"disableButtonsCanvas", this.DisableButtonsCanvas},
			{"isButtonsCanvasEnabled", this.IsButtonsCanvasEnabled},
			{"interstitialClosed", this.ContinueQuit}
		};
		ListenersHolder.Register(this.classListeners_);
	}

	void OnDestroy(){
		ListenersHolder.DeRegister(this.classListeners_);
	}

}
