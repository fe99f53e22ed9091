// The start: registers the scene and resource builders, names the PlayerPrefs file, loads
// LogoScene and reads typed commands until quit or the end of input.
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Register();
		PlayerPrefs.File = "playerprefs.txt";
		EngineHost.LoadScene("LogoScene");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			try
			{
				if (!Host.Run(line)) break;
			}
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
			{
				Console.WriteLine("bad command: " + line);
			}
		}
		PlayerPrefs.Save();
	}
}
