// Stand-in for the SocialConnector plugin (the system share sheet): it prints the share and records it.
using System;
using System.Collections.Generic;

public static class SocialConnector
{
	public class ShareCall
	{
		public string text;
		public string url;
		public string imagePath;
	}

	/// <summary>Every Share call, in order.</summary>
	public static readonly List<ShareCall> shares = new List<ShareCall>();

	public static void Share(string text, string url, string imagePath)
	{
		shares.Add(new ShareCall { text = text, url = url, imagePath = imagePath });
		Console.WriteLine("[share] " + (text ?? string.Empty).Replace("\n", " ").Trim() + " " + url + (string.IsNullOrEmpty(imagePath) ? string.Empty : " image " + imagePath));
	}
}
