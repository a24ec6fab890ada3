// Stand-in for the native share plug-in: prints what would be shared.
using System;

public static class NativeShare
{
	public static void ShareContent(string body, string url, string subject)
	{
		Console.WriteLine("Share: " + subject + " | " + body + " | " + url);
	}
}
