// The start: composes the game's scenes in place of the engine, then runs the frames that typed commands ask for.
using System;
using UnityEngine;

public static class Program
{
	const string prefsFile = "playerprefs.txt";

	public static void Main(string[] args)
	{
		Scenes.Register();
		PlayerPrefs.Load(prefsFile);
		var shell = new Shell(Console.Out);
		shell.Execute("load " + (args.Length > 0 ? args[0] : "0"));
		shell.Run(Console.In);
		PlayerPrefs.Save(prefsFile);
	}
}
