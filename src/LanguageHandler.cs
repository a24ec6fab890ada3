/*
 * Fills a UI Text from the current language table, using the Text's GameObject name as the key. It
 * refreshes whenever LanguageSelector loads a language and unregisters when destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageHandler : MonoBehaviour, ILanguageObserver{
	public Text textObject;
	
	void Start () {
		LanguageSelector.AddObserver (this);
		setText ();
	}
	private void setText()
	{
		if(textObject!=null)
		{
			string tempstring = LanguageSelector.GetString(textObject.name);		
			// A missing key leaves the text already shown in place.
			if (tempstring != null) {
				textObject.text = tempstring;
			}
		}
	}
	
	#region ILanguageObserver implementation
	public void RefreshTexts ()
	{
		setText ();
	}
	public void OnDestroy()
	{
		LanguageSelector.RemoveObserver (this);		
	}
	#endregion
}
