/*
 * Runs the main menu. Start caps the frame rate, starts the menu music and logs the screen. Play
 * loads the Menu scene, or on the first run marks FirstTime, sets up the tutorial and loads the
 * Level scene, in both cases through showLoading. Settings and Credits open and close a panel with
 * a small state machine. Opening fades the other buttons to the origin and reveals the panel, and
 * closing restores the positions Organize saved in Awake.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class MainMenuButtons : MonoBehaviour {
	/// <summary>
	/// ANIMATION holds from a press until its panel fade ends. Settings and Credits ignore presses
	/// in that state and in the other panel's state.
	/// </summary>
	enum MainMenuStates {
		MENU,
		ANIMATION,
		SETTINGS,
		CREDITS
	};

	public CanvasGroup playButton_;
	public CanvasGroup settingsButton_;
	public CanvasGroup creditsButton_;
	public CanvasGroup creditsGroup_;
	public CanvasGroup settingsGroup_;
	public CanvasGroup titleBLocks_;

	public Vector3 playButtonInitialPosition_;
	public Vector3 settingsButtonInitialPosition_;
	public Vector3 creditsButtonInitialPosition_;

	MainMenuStates state_ = MainMenuStates.MENU;

	void Start () {
		Application.targetFrameRate = 60;
		AudioController.Instance.PlayBGM("Menu", false);
		GoogleAnalyticsV4.getInstance().LogScreen("MainMenu");
	}

	public void Play() {
		AudioController.Instance.PlaySFX("Button");
		
		// The FirstTime key exists only after the first Play, so its absence leads to the tutorial
		// setup and the Level scene.
		if (PlayerPrefs.HasKey("FirstTime")) {
			// The scene load is passed as the showLoading payload rather than run here.
			ListenersHolder.Notify("showLoading", new TweenCallback(() => {
				Application.LoadLevel("Menu");
			}));
		} else {
			// PlayerPrefs.Save writes the key to disk now instead of waiting for the app to quit.
			PlayerPrefs.SetInt("FirstTime", 1);
			PlayerPrefs.Save();
			
			LevelSelectorController.InitializeTutorial();
			
			// showLoading goes out immediately; showLevelLoading follows 0.2 seconds later from
			// the coroutine.
			StartCoroutine(ShowLevelLoading());
			ListenersHolder.Notify("showLoading", new TweenCallback(() => {
				AudioController.Instance.StopCurrentMusic();
				Application.LoadLevel("Level");
			}));
		} 
	}

	IEnumerator ShowLevelLoading() {
		yield return new WaitForSeconds(0.2f);
		ListenersHolder.Notify("showLevelLoading");
	}

	public void MoreGames() {
		AudioController.Instance.PlaySFX("Button");
	}
	
	public void RateUs() {
		// Each social button logs an event, plays the click and opens a link built by Constants.
		GoogleAnalyticsV4.getInstance().LogEvent("Social", "Rate", "", 0);
		AudioController.Instance.PlaySFX("Button");
		Application.OpenURL(Constants.GetRateURL());
	}

	public void Facebook() {
		GoogleAnalyticsV4.getInstance().LogEvent("Social", "Facebook", "", 0);
		AudioController.Instance.PlaySFX("Button");
		Application.OpenURL(Constants.GetFacebookURL());
	}

	public void Twitter() {
		GoogleAnalyticsV4.getInstance().LogEvent("Social", "Twitter", "", 0);
		AudioController.Instance.PlaySFX("Button");
		Application.OpenURL(Constants.GetTwitterURL());
	}

	public void Settings() {
		if (state_ == MainMenuStates.MENU) {
			AudioController.Instance.PlaySFX("Button");
			
			// Switching to ANIMATION first makes repeat presses do nothing until the fade
			// completes.
			state_ = MainMenuStates.ANIMATION;
			
			playButton_.interactable = false;
			settingsButton_.interactable = false;
			// Play and Credits also stop catching raycasts while they are faded out.
			playButton_.blocksRaycasts = false;
			creditsButton_.interactable = false;
			creditsButton_.blocksRaycasts = false;
			
			playButton_.gameObject.transform.DOMove(new Vector3(0, 0, 0), 0.3f).SetEase(Ease.OutSine);
			playButton_.DOFade(0.0f, 0.2f);
			
			creditsButton_.gameObject.transform.DOMove(new Vector3(0, 0, 0), 0.3f).SetEase(Ease.OutSine);
			creditsButton_.DOFade(0.0f, 0.2f);
			
			// The pressed button moves up to (0, 1.2, 0) and stays visible as the way back. The
			// other two slide to the origin and fade out.
			settingsButton_.gameObject.transform.DOMove(new Vector3(0.0f, 1.2f, 0), 0.3f).SetEase(Ease.OutSine);
			settingsGroup_.gameObject.SetActive(true);
			titleBLocks_.DOFade(0.0f, 0.2f);
			
			// Only the settings button is re-enabled, so it is the single live control among the
			// three in SETTINGS.
			settingsGroup_.DOFade(1.0f, 0.2f).OnComplete(()=>{
				settingsButton_.interactable = true;
				state_ = MainMenuStates.SETTINGS;
			});
		} else if (state_ == MainMenuStates.SETTINGS) {
			AudioController.Instance.PlaySFX("Button");
			
			state_ = MainMenuStates.ANIMATION;
			
			playButton_.interactable = false;
			settingsButton_.interactable = false;
			creditsButton_.interactable = false;
			
			playButton_.gameObject.transform.DOMove(playButtonInitialPosition_, 0.3f).SetEase(Ease.OutSine);
			playButton_.DOFade(1.0f, 0.2f);
			
			creditsButton_.gameObject.transform.DOMove(creditsButtonInitialPosition_, 0.3f).SetEase(Ease.OutSine);
			creditsButton_.DOFade(1.0f, 0.2f);
			
			settingsButton_.gameObject.transform.DOMove(settingsButtonInitialPosition_, 0.3f).SetEase(Ease.OutSine);
			titleBLocks_.DOFade(1.0f, 0.2f);
			
			// The panel is deactivated only after its fade out ends. The same callback re-enables
			// the buttons and returns to MENU.
			settingsGroup_.DOFade(0.0f, 0.2f).OnComplete(()=>{
				settingsGroup_.gameObject.SetActive(false);
				settingsButton_.interactable = true;
				playButton_.interactable = true;
				playButton_.blocksRaycasts = true;
				creditsButton_.interactable = true;
				creditsButton_.blocksRaycasts = true;
				state_ = MainMenuStates.MENU;
			});
		}
	}

	public void Credits() {
		if (state_ == MainMenuStates.MENU) {
			AudioController.Instance.PlaySFX("Button");
			
			state_ = MainMenuStates.ANIMATION;
			
			playButton_.interactable = false;
			settingsButton_.interactable = false;
			creditsButton_.interactable = false;
			
			playButton_.gameObject.transform.DOMove(new Vector3(0, 0, 0), 0.3f).SetEase(Ease.OutSine);
			playButton_.DOFade(0.0f, 0.2f);
			
			settingsButton_.gameObject.transform.DOMove(new Vector3(0, 0, 0), 0.3f).SetEase(Ease.OutSine);
			settingsButton_.DOFade(0.0f, 0.2f);
			
			// Same layout as Settings, except that Credits is the button kept and moved up.
			creditsButton_.gameObject.transform.DOMove(new Vector3(0, 1.2f, 0), 0.3f).SetEase(Ease.OutSine);
			creditsGroup_.gameObject.SetActive(true);
			titleBLocks_.DOFade(0.0f, 0.2f);
			
			creditsGroup_.DOFade(1.0f, 0.2f).OnComplete(()=>{
				creditsButton_.interactable = true;
				state_ = MainMenuStates.CREDITS;
			});
		} else if (state_ == MainMenuStates.CREDITS) {
			AudioController.Instance.PlaySFX("Button");
			
			state_ = MainMenuStates.ANIMATION;
			
			playButton_.interactable = false;
			settingsButton_.interactable = false;
			creditsButton_.interactable = false;
			
			playButton_.gameObject.transform.DOMove(playButtonInitialPosition_, 0.3f).SetEase(Ease.OutSine);
			playButton_.DOFade(1.0f, 0.2f);
			
			settingsButton_.gameObject.transform.DOMove(settingsButtonInitialPosition_, 0.3f).SetEase(Ease.OutSine);
			settingsButton_.DOFade(1.0f, 0.2f);
			
			creditsButton_.gameObject.transform.DOMove(creditsButtonInitialPosition_, 0.3f).SetEase(Ease.OutSine);
			titleBLocks_.DOFade(1.0f, 0.2f);
			
			creditsGroup_.DOFade(0.0f, 0.2f).OnComplete(()=>{
				creditsGroup_.gameObject.SetActive(false);
				playButton_.interactable = true;
				settingsButton_.interactable = true;
				creditsButton_.interactable = true;
				state_ = MainMenuStates.MENU;
			});
		}
	}

	void Awake() {
		state_ = MainMenuStates.MENU;
		Organize();
		ListenersHolder.Notify("hideLoading");
	}

	/// <summary>
	/// Records the buttons' world positions at startup, overwriting any values set on these public
	/// fields. Closing a panel moves the buttons back to them.
	/// </summary>
	void Organize() {
		playButtonInitialPosition_ = playButton_.gameObject.transform.position;
		settingsButtonInitialPosition_ = settingsButton_.gameObject.transform.position;
		creditsButtonInitialPosition_ = creditsButton_.gameObject.transform.position;
	}
}
