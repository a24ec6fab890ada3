/*
 * Handles the end-of-level buttons, which act only while the state is FINISH. Back and Next switch
 * to AFTERFINISH, store the choice in callbackQuit_, and may show an interstitial ad.
 * ContinueNextLevel then runs directly or from the interstitialClosed listener, and only under
 * AFTERFINISH it loads the menu or the next level behind the loading screen. Share posts a link
 * carrying the encoded stage and package.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using DG.Tweening;

public class EndGameButtons : MonoBehaviour {

	private Dictionary<string, Func<object, object>> classListeners_;

	private bool callbackQuit_;

	public void Share() {
		if(GameConstants.gameState_ == GameConstants.GameState.FINISH) {
			GoogleAnalyticsV4.getInstance().LogEvent("Social", "Share", string.Empty, 0);
			AudioController.Instance.PlaySFX("Button");
			string package = LevelSelectorController.GetCurrentPackage().packageName_;
			string levelNumber = LevelSelectorController.GetCurrentLevelParams().stage_.ToString();
			// The payload is the stage number and the package name joined by a ;pack: marker, then
			// encoded.
			string code = EncodingController.EncryptStringWithEncode(levelNumber + ";pack:" + package);
			string link = "http://levels.game.example/level/"+code+"/";

			string message = "I completed level " + levelNumber + " of " + package + " package!";
			NativeShare.ShareContent(message, link, message);
		}
	}

	public void BackToMenu() {
		if(GameConstants.gameState_ == GameConstants.GameState.FINISH) {
			// Leaving FINISH at once makes a second tap do nothing and arms ContinueNextLevel.
			GameConstants.gameState_ = GameConstants.GameState.AFTERFINISH;
			AudioController.Instance.PlaySFX("Button");
			this.callbackQuit_ = true;
			if(!AdsController.ShowInterstitial()) {
				this.ContinueNextLevel();
			}
		}
	}

	public void NextLevel() {
		if(GameConstants.gameState_ == GameConstants.GameState.FINISH) {
			GameConstants.gameState_ = GameConstants.GameState.AFTERFINISH;
			AudioController.Instance.PlaySFX("Button");
			this.callbackQuit_ = false;
			if(!AdsController.ShowInterstitial()) {
				this.ContinueNextLevel();
			}
		}
	}

	private IEnumerator ShowLevelLoading(){
		yield return new WaitForSeconds(0.2f);
		ListenersHolder.Notify("showLevelLoading");
	}

	public object ContinueNextLevel(object _params = null){
		if (GameConstants.gameState_ == GameConstants.GameState.AFTERFINISH) {
			// Back was chosen, so go to the menu regardless of whether a next level exists.
			if(this.callbackQuit_){
				ListenersHolder.Notify("showLoading", new TweenCallback(delegate {
					AudioController.Instance.StopCurrentMusic();
					Application.LoadLevel("Menu");
				}));
				return null;
			}
			// With no next level left, this falls back to the menu just like the Back button.
			bool thereIsLevel = LevelSelectorController.GetNextLevel();
			if (thereIsLevel) {
				// The level loading notice is posted 0.2 s after showLoading starts.
				this.StartCoroutine(this.ShowLevelLoading());
				ListenersHolder.Notify("showLoading", new TweenCallback(delegate {
					Application.LoadLevel("Level");
				}));
			} else {
				ListenersHolder.Notify("showLoading", new TweenCallback(delegate {
					AudioController.Instance.StopCurrentMusic();
					Application.LoadLevel("Menu");
				}));
			}
		}
		return null;
	}

	void Awake(){
		this.classListeners_ = new Dictionary<string, Func<object, object>>
		{
			{"interstitialClosed", this.ContinueNextLevel}
		};
		ListenersHolder.Register(this.classListeners_);
	}

	void OnDestroy(){
		ListenersHolder.DeRegister(this.classListeners_);
	}

}
