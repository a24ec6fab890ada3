/*
 * Singleton holding one language's strings, parsed from a bundled JSON resource under Lang/. It
 * loads the device language first and falls back to English for any language not in the tables.
 * Each successful load replaces the table and calls RefreshTexts on every registered observer, so
 * visible texts change at once. The order array sets the cycle used by LoadNextLanguage.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using SimpleJSON;

public class LanguageSelector {
	private static LanguageSelector instance;
	
	private static string path=@"Lang/";
	private SystemLanguage currentLanguage;
	private JSONNode jsonString;
	private List<ILanguageObserver> observer;
	/// <summary>
	/// The cycle order; each entry must also be a key in both dictionaries, or the description and
	/// load lookups throw.
	/// </summary>
	private static SystemLanguage[] order = new SystemLanguage[] { SystemLanguage.English,
		SystemLanguage.Korean };
	private static Dictionary<SystemLanguage, string> LanguageDescriptionDictionary =  new 
		Dictionary <SystemLanguage, string> (){
			{SystemLanguage.English, "En" },
			{SystemLanguage.Korean, "Ko" }
		};
	private static Dictionary<SystemLanguage, string> LanguageIdDictionary =  new 
		Dictionary <SystemLanguage, string> (){
			{SystemLanguage.English, "english" },
			{SystemLanguage.Korean, "korean" }
		};
	private LanguageSelector()
	{
		// Created before the first load because LanguageLoader walks this list.
		observer = new List<ILanguageObserver> ();
		LanguageLoader (Application.systemLanguage);
	}
	
	/// <summary>
	/// Loads the JSON.
	/// </summary>
	/// <returns><c>true</c>, if JSON was loaded, <c>false</c> otherwise.</returns>
	/// <param name="lang">Language.</param>
	private bool LanguageLoader( SystemLanguage lang)
	{
		string language;
		// Unsupported languages become English; for example, French loads Lang/english.
		if (LanguageIdDictionary.TryGetValue (lang, out language)==false) {
			lang = SystemLanguage.English;
		}
		TextAsset asset = Resources.Load (path+LanguageIdDictionary[lang]) as TextAsset;
		// If the resource is missing, the previous language and table stay, and observers are not
		// notified.
		if (asset != null) {
			currentLanguage = lang;
			jsonString = JSONNode.Parse (asset.text);
			foreach(ILanguageObserver ob in observer)
			{
				ob.RefreshTexts ();
			}
			return true;
		} else {
			Debug.Log ("File unavailable");
			return false;
		}
	}
	private static LanguageSelector getInstance()
	{
		if (instance == null) {
			instance = new LanguageSelector();
		}
		return instance;
	}
	public static SystemLanguage GetCurrentLanguage()
	{
		return getInstance().currentLanguage;
	}
	public static string GetCurrentLanguageDescription()
	{
		return LanguageDescriptionDictionary [getInstance().currentLanguage];
	}
	public static SystemLanguage GetNextLanguage()
	{
		SystemLanguage lan = getInstance().currentLanguage;
		for( int i=0; i<order.Length; i++)
		{
			if( lan == order[i] ){
				// Wraps around: English at 0 gives Korean, and Korean at 1 gives (1+1)%2 = 0,
				// English.
				return order[( i+1 )%order.Length];
			}
		}
		// Only reached if the current language is not in order.
		return order[0];
	}
	public static bool LoadNextLanguage()
	{
		return LoadLanguage (GetNextLanguage());
	}
	public static bool LoadLanguage(SystemLanguage lang)
	{
		LanguageSelector instance = getInstance ();
		return instance.LanguageLoader (lang);
	}
	public static string GetString(string id)
	{
		JSONNode json = getInstance().jsonString;
		// An unknown id or no loaded table gives null, which LanguageHandler treats as keeping the
		// old text.
		if (json !=null && json[id] != null) {
			return (string)json[id];
		} else {
			Debug.Log ("Return null");
			return null;
		}
	}
	public static bool AddObserver(ILanguageObserver languageObserver)
	{
		LanguageSelector instance = getInstance ();
		// A duplicate registration is ignored and returns false, so an observer is refreshed once
		// per load.
		if (!instance.observer.Contains (languageObserver)) {
			instance.observer.Add(languageObserver);
			return true;
		} else {
			return false;
		}
	}
	public static bool RemoveObserver(ILanguageObserver languageObserver)
	{
		LanguageSelector instance = getInstance ();
		if (instance.observer.Contains (languageObserver)) {
			instance.observer.Remove(languageObserver);
			return true;
		} else {
			return false;
		}
	}
}
