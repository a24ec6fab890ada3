/*
 * Decides when an interstitial may appear. It needs at least gamesToShow games since the last ad,
 * and also either timeToShow seconds passed or more than gamesToForceShow games. The last-show
 * time, in Unix seconds, and the game count persist in PlayerPrefs. Counters reset and are saved
 * only when AdmobController actually shows an ad.
 */
using UnityEngine;

public class AdsController {
	private static AdsController instance;
	private int lastTimeShow;
	private int gamesPlayed;
	private bool timeCheckOk;
	private bool levelsPlayedOk;

	private int timeToShow = 300;
	private int gamesToShow = 3;
	private int gamesToForceShow = 8;
	private AdsController()
	{
		AdmobController.Init();
		if(PlayerPrefs.HasKey("adLastShow")){
			lastTimeShow = PlayerPrefs.GetInt("adLastShow");
		}else{
			System.DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);			
			// With nothing saved, the last show counts as now, so on a first run the time rule
			// waits the full 300 s.
			lastTimeShow = (int)(System.DateTime.UtcNow - epochStart).TotalSeconds;
		}
		if(PlayerPrefs.HasKey("adGamesPlayed")){
			gamesPlayed = PlayerPrefs.GetInt("adGamesPlayed");
		}else{
			gamesPlayed = 0;
		}
	}
	private static AdsController getInstance()
	{
		if (instance == null) {
			instance = new AdsController();
			// Checks once on creation so the latched flags match the restored counts.
			instance.Check();
		}
		return instance;
	}
	public static void Init()
	{
		getInstance();
	}
	public static void ShowBanner()
	{
		AdmobController.ShowBanner();
	}
	public static void HideBanner()
	{
		AdmobController.HideBanner();
	}
	public static bool ShowInterstitial()
	{
		AdsController instance = getInstance();
		if (instance.Check(true)) {
			Debug.Log ("CHECK OK");
			if (AdmobController.ShowInterstitial()) {
				System.DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);			
				instance.lastTimeShow = (int)(System.DateTime.UtcNow - epochStart).TotalSeconds;
				instance.gamesPlayed = 0;
				instance.timeCheckOk = false;
				instance.levelsPlayedOk = false;
				PlayerPrefs.SetInt("adLastShow", instance.lastTimeShow);
				PlayerPrefs.SetInt("adGamesPlayed", instance.gamesPlayed);
				PlayerPrefs.Save();	
				Debug.Log ("SHOWING AD");
				return true;
			} else {
				return false;
			}
		}else{
			return false;
		}
	}
	public bool Check(bool addCheck=false)
	{
		if (addCheck) {
			// Each ShowInterstitial call counts one game and saves it at once, whether or not an
			// ad follows.
			gamesPlayed++;
			PlayerPrefs.SetInt("adGamesPlayed", gamesPlayed);
			PlayerPrefs.Save();
		}
		// Both flags latch true until an ad is shown. Example: 3 games and 100 s since the last ad
		// passes the game rule but not the time rule, so the result is false. At 9 games the time
		// rule is forced.
		if (!levelsPlayedOk) {
			if(gamesPlayed >= gamesToShow)
			{
				levelsPlayedOk = true;
			}else{
				return false;
			}
		}
		if (!timeCheckOk) {
			System.DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);			
			int actualTime = (int)(System.DateTime.UtcNow - epochStart).TotalSeconds;
			if(actualTime >= lastTimeShow + timeToShow || gamesPlayed > gamesToForceShow)
			{
				timeCheckOk = true;
			}
		}
		return timeCheckOk;
	}
}
