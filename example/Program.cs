using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: does Unity's part for the game's scripts, one command from standard input a line.
/// </summary>
public static class Program
{
	public static void Main ()
	{
		const string prefs = "playerprefs.txt";
		if (File.Exists (prefs))
			PlayerPrefs.Load (prefs);
		var scene = new Scene ();
		for (string line; (line = Console.ReadLine ()) != null;) {
			if (line.Trim ().Length == 0)
				continue;
			scene.Command (line.Trim ());
			Console.WriteLine (scene.Status ());
		}
		PlayerPrefs.Save (prefs);
	}
}
