/*
 * Plays background music and sound effects by instantiating prefabs, looked up by object name, as
 * children of this persistent singleton. Awake builds both lookup tables, so play calls must come
 * after it. Only one music object is tracked in currentMusic_: switching tracks fades the old one
 * out and destroys it while the new one is spawned. The other music methods pause, resume, fade in
 * or fade out that single source. Music calls check DataConfigAudio.IsMusicEnabled and effects
 * check IsSoundEnabled.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class AudioController : MonoBehaviour
{
	public GameObject[] bgmPrefabs_;
	public GameObject[] sfxPrefabs_;
	private			Dictionary<string, GameObject> bgmList_;
	private			Dictionary<string, GameObject> sfxList_;

	public			GameObject currentMusic_ = null;
	private			string bgmName_;

	#region static
	static AudioController instance = null;

	public static AudioController Instance
	{
		get
		{
			return instance;
		}
	}
	#endregion

	public void PlayBGM(string _name, bool withFade = false)
	{
		if (!bgmList_.ContainsKey(_name))
			return;

		// Asking for the track already selected does not respawn it. It only restarts playback
		// when the track is not playing.
		if (_name.Equals(bgmName_))
		{
			PlayCurrentMusic();
			return;
		}

		if (currentMusic_ != null)
		{
			// The old object is captured in a local so the fade callback destroys that one, even
			// though currentMusic_ is reassigned below before the 0.5 s fade ends.
			GameObject currentMusicObject = currentMusic_;
			currentMusicObject.GetComponent<AudioSource>().DOFade(0f, 0.5f).OnComplete(delegate(){
				Destroy(currentMusicObject);
			});
		}

		bgmName_ = _name;

		GameObject temp = (GameObject) GameObject.Instantiate(
			                  bgmList_ [bgmName_],
			                  Vector3.zero,
			                  Quaternion.identity);
		
		temp.transform.SetParent(this.transform);
		currentMusic_ = temp;

		// With music disabled the new track is still spawned and recorded, just stopped, so
		// PlayCurrentMusic can start it once music is enabled.
		if (!DataConfigAudio.IsMusicEnabled())
			currentMusic_.GetComponent<AudioSource>().Stop();

		if (withFade)
		{
			AudioSource audio = currentMusic_.GetComponent<AudioSource>();
			audio.volume = 0;
			audio.DOFade(1f, 0.5f);
		}
	}

	public void PlaySFX(string _name)
	{
		// Effects are skipped entirely when sound is disabled, unlike music, which is still
		// spawned.
		if (!sfxList_.ContainsKey(_name) || !DataConfigAudio.IsSoundEnabled())
			return;

		GameObject temp = (GameObject) GameObject.Instantiate(
			sfxList_[_name],
			Vector3.zero,
			Quaternion.identity);
		
		temp.transform.SetParent(this.transform);
	}

	public void PauseCurrentMusic()
	{
		if (currentMusic_ == null || !DataConfigAudio.IsMusicEnabled())
			return;

		AudioSource current = currentMusic_.GetComponent<AudioSource>();
		current.Pause();
	}

	public void ResumeCurrentMusic()
	{
		if (currentMusic_ == null || !DataConfigAudio.IsMusicEnabled())
			return;

		AudioSource current = currentMusic_.GetComponent<AudioSource>();
		current.UnPause();
	}

	public void PlayCurrentMusic()
	{
		if (currentMusic_ == null || !DataConfigAudio.IsMusicEnabled())
			return;
		
		AudioSource audioSource = currentMusic_.GetComponent<AudioSource>();

		// DOKill cancels any running fade, such as a StopCurrentMusic fade-out whose callback
		// would stop the source. The volume then rises to 1 over 0.5 s, and Play is called only
		// once that fade completes.
		if (!audioSource.isPlaying)
		{
			audioSource.DOKill();
			audioSource.DOFade(1f, 0.5f).OnComplete(delegate() {
				audioSource.Play();
			});
		}
	}

	public void StopCurrentMusic()
	{
		// Unlike the other music methods this does not check the music setting, and it leaves the
		// volume at 0, which PlayCurrentMusic restores.
		if (currentMusic_ == null)
			return;

		AudioSource audioSource = currentMusic_.GetComponent<AudioSource>();
		audioSource.DOKill();
		audioSource.DOFade(0f, 0.5f).OnComplete(delegate() {
			if (audioSource.isPlaying)
				audioSource.Stop();
		});
	}

	private void LoadBGM()
	{
		foreach (GameObject obj in bgmPrefabs_)
		{
			// Keys are prefab names, so two prefabs sharing a name make Dictionary.Add throw.
			bgmList_.Add(obj.name, obj);
		}
	}

	private void LoadSFX()
	{
		foreach (GameObject obj in sfxPrefabs_)
		{
			sfxList_.Add(obj.name, obj);
		}
	}

	// Use this for initialization
	void Awake () {
		// A second controller destroys its own GameObject and returns before building any tables,
		// leaving the first instance in place.
		if (instance != null && instance != this)
		{
			Destroy(this.gameObject);
			return;
		}
		else
		{
			instance = this;
			bgmList_ = new Dictionary<string, GameObject>();
			sfxList_ = new Dictionary<string, GameObject>();
			LoadBGM();
			LoadSFX();
			DontDestroyOnLoad(this.gameObject);			
		}
	}
	
	void Start () {
	
	}

	void Update () {
	}
}
