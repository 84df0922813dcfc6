using System.IO;
using AppodealAds.Unity.Android;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a reset world with its own saved preferences.
public static class World
{
	public static void Fresh()
	{
		Engine.Reset();
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		AndroidAppodealClient.noFill = false;
		AdverController.wasFirst5sec = false;
		FP_Input.stick = Vector3.zero;
	}

	// the game started again: the world anew, the saved preferences kept
	public static void Restart()
	{
		string prefs = PlayerPrefs.path;
		Engine.Reset();
		PlayerPrefs.path = prefs;
	}

	public static T Make<T>(string name = "obj") where T : Component
	{
		return new GameObject(name).AddComponent<T>();
	}
}

public static class Log
{
	// what the game writes to the console while the action runs
	public static string Of(System.Action action)
	{
		var was = System.Console.Out;
		var sw = new StringWriter();
		System.Console.SetOut(sw);
		try
		{
			action();
		}
		finally
		{
			System.Console.SetOut(was);
		}
		return sw.ToString();
	}
}
