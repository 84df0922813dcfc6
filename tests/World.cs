using System.IO;
using System.Linq;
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

// A test through the example's scene, built in a reset world.
public class SceneTest
{
	protected Scene scene;

	public SceneTest()
	{
		World.Fresh();
		scene = Scene.Build();
	}

	protected MonsterCon ours { get { return scene.matchMaker.mineMonsterCon; } }
	protected string screen { get { return scene.Screen(); } }

	protected void Tap(string button)
	{
		Assert.True(scene.Tap(button), button + " is not on the screen");
	}

	// Play with a friend, then the wait: the match is on.
	protected void StartMatch()
	{
		Tap("PlayWithFriend");
		Engine.Run(CityMonstersMatchMaker.timeForWaitPlayers + 1);
		Assert.True(scene.matchMaker.isGameRunning);
	}
}

public static class Monsters
{
	public static MonsterCon[] bots { get { return MonsterCon.all.Where(m => m != null && m.isControlledByAI).ToArray(); } }

	public static bool AtSpawnPoint(Scene scene, MonsterCon m)
	{
		foreach (Transform p in Enumerable.Range(0, scene.envManager.spawnPointRoot.childCount).Select(scene.envManager.spawnPointRoot.GetChild))
			if (Vector3.Distance(p.position, m.transform.position) < 0.01f)
				return true;
		return false;
	}
}
