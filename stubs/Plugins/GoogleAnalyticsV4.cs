// Stand-in for the Google Analytics plug-in: prints each hit instead of sending it.
using System;

public class GoogleAnalyticsV4
{
	static GoogleAnalyticsV4 instance;

	public static GoogleAnalyticsV4 getInstance()
	{
		if (instance == null) instance = new GoogleAnalyticsV4();
		return instance;
	}

	public void LogScreen(string title)
	{
		Console.WriteLine("Analytics: screen " + title);
	}

	public void LogEvent(string category, string action, string label, long value)
	{
		Console.WriteLine("Analytics: event " + category + " / " + action + " / " + label + " / " + value);
	}
}
