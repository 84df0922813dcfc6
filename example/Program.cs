// The start: builds the scene, then runs the player loop as standard input tells, one line each:
// tap NAME, type NAME TEXT, stick X Z, wait SECONDS, screen.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		var scene = Scene.Build();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#"))
				continue;
			Console.WriteLine("> " + line.Trim());
			bool done = true;
			switch (words[0])
			{
				case "tap":
					done = words.Length == 2 && scene.Tap(words[1]);
					break;
				case "type":
					done = words.Length >= 2 && scene.Type(words[1], words.Length == 3 ? words[2] : "");
					break;
				case "stick":
					string[] xz = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
					FP_Input.stick = new Vector3(float.Parse(xz[1], CultureInfo.InvariantCulture), 0, float.Parse(xz[2], CultureInfo.InvariantCulture));
					break;
				case "wait":
					Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
					break;
				case "screen":
					Console.Write(scene.Screen());
					break;
				default:
					done = false;
					break;
			}
			if (!done)
				Console.WriteLine("nothing on the screen answers: " + line.Trim());
		}
	}
}
