/*
 * Keeps the music and sound toggle buttons in step with the DataConfigAudio settings. Each toggle
 * flips its setting, redraws its button and plays the button click. Awake draws both buttons from
 * the stored settings. Redrawing the music button also starts or stops the current music to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioButtons : MonoBehaviour {
	public Color onColor_;
	public Color offColor_;

	public Image musicImage_;
	public Text musicText_;

	public Image soundImage_;
	public Text soundText_;

	public void ToggleMusic() {
		DataConfigAudio.SwitchMusic();
		RefreshMusicButton();
		AudioController.Instance.PlaySFX("Button");
	}

	public void ToggleSound() {
		DataConfigAudio.SwitchSound();
		RefreshSoundButton();
		AudioController.Instance.PlaySFX("Button");
	}

	void Awake() {
		RefreshMusicButton();
		RefreshSoundButton();
	}

	void RefreshMusicButton() {
		if (DataConfigAudio.IsMusicEnabled()) {
			musicImage_.color = onColor_;
			musicText_.text = "On";
			AudioController.Instance.PlayCurrentMusic();
		} else {
			musicImage_.color = offColor_;
			musicText_.text = "Off";
			AudioController.Instance.StopCurrentMusic();
		}
	}

	void RefreshSoundButton() {
		if (DataConfigAudio.IsSoundEnabled()) {
			soundImage_.color = onColor_;
			soundText_.text = "On";
		} else {
			soundImage_.color = offColor_;
			soundText_.text = "Off";
		}
	}
}
