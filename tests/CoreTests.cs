/*
 * Unit checks of the game's helper classes, each run in a world that the constructor resets, so no
 * object or saved preference carries over from another test. Each test builds only the objects it
 * needs and moves time with Engine.Frame or Engine.Run, so timed behaviour is measured in
 * simulated seconds.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CoreTests
{
	public CoreTests()
	{
		World.Fresh();
	}

	[Fact]
	public void FindInCastHitsKeepsTaggedHitsInOrderButTheIgnoredObject()
	{
		var self = World.Make<BoxCollider>("self");
		self.tag = "Player";
		var env = World.Make<BoxCollider>("env");
		env.tag = "Env";
		var other = World.Make<BoxCollider>("other");
		other.tag = "Player";
		var plain = World.Make<BoxCollider>("plain");
		var hits = new[] { self, env, plain, other }.Select(c => new RaycastHit { collider = c }).ToArray();
		ArrayList found;
		// self is the object to ignore, so of the four hits only env and other stay, in their
		// order; plain has no tag, and the expected list implies Tags.eatable takes both Env and
		// Player.
		Assert.True(JackUtils.FindInCastHits(hits, out found, Tags.eatable, null, self.gameObject));
		Assert.Equal(new Collider[] { env, other }, found.Cast<RaycastHit>().Select(h => h.collider));
		// With only the ignored hit and the untagged one left, nothing is found and the call
		// returns false.
		Assert.False(JackUtils.FindInCastHits(new[] { hits[0], hits[2] }, out found, Tags.eatable, null, self.gameObject));
	}

	[Fact]
	public void SortCastHitsPutsTheNearestFirst()
	{
		var hits = new[] { 5f, -1f, 3f }.Select(x => new RaycastHit { point = new Vector3(x, 0, 0) }).ToArray();
		// From (1,0,0) the points lie 4, 2 and 2 away, so 5 goes last; -1 and 3 tie at 2 and the
		// test expects -1 before 3.
		JackUtils.SortCastHits(new Vector3(1, 0, 0), hits);
		Assert.Equal(new[] { -1f, 3f, 5f }, hits.Select(h => h.point.x));
	}

	[Fact]
	public void SmoothLerpEasesAtBothEnds()
	{
		Vector3 a = new Vector3(0, 0, 0), b = new Vector3(0, 0, 4);
		Assert.Equal(0f, JackUtils.SmoothLerp(a, b, 0).z);
		Assert.Equal(2f, JackUtils.SmoothLerp(a, b, 0.5f).z, 4);
		Assert.Equal(4f, JackUtils.SmoothLerp(a, b, 1).z);
		// A plain lerp would give 0.4 at 0.1 and 3.6 at 0.9; the eased curve stays below and above
		// those, slow at both ends.
		Assert.True(JackUtils.SmoothLerp(a, b, 0.1f).z < 0.4f);
		Assert.True(JackUtils.SmoothLerp(a, b, 0.9f).z > 3.6f);
	}

	[Fact]
	public void StateMachineTakesTheFirstTrueLinkExitingBeforeEntering()
	{
		var said = new List<string>();
		var sm = new StateMachine { isLoggingEnabled = true, logName = "Bob" };
		var a = new StateMachine.State("a");
		a.OnExit = () => said.Add("exit a");
		// Links are tried in the order added: this one is false, the next one to c is true, so the
		// later true link to b is never reached.
		a.AddLink("b", () => false);
		a.AddLink("c", () => true);
		a.AddLink("b", () => true);
		var b = new StateMachine.State("b");
		b.OnEnter = () => said.Add("enter b");
		var c = new StateMachine.State("c");
		c.OnEnter = () => said.Add("enter c");
		sm.AddState(a);
		sm.AddState(b);
		sm.AddState(c);
		sm.SwitchStateTo(a);
		string log = Log.Of(sm.Update);
		Assert.Equal(new[] { "exit a", "enter c" }, said);
		Assert.Contains("Bob", log);
		Assert.Contains("a", log);
		Assert.Contains("c", log);
		// c has no links, so a second Update calls no further exit or enter.
		sm.Update();
		Assert.Equal(2, said.Count);
	}

	class Heard : IFloatValueListener
	{
		public List<float> values = new List<float>();
		public void Update(float value) { values.Add(value); }
	}

	[Fact]
	public void MoneyTellsItsListenersAndIsKeptAcrossARestart()
	{
		var heard = new Heard();
		Monetization.money.AddListener(heard);
		// Adding a listener calls it at once with the current value, here the start money.
		Assert.Equal(new[] { Config.startMoney }, heard.values);
		Monetization.money.value = 25;
		Monetization.money.RemoveListener(heard);
		Monetization.money.value = 30;
		// 30 is not heard because the listener was removed before it was set.
		Assert.Equal(new[] { Config.startMoney, 25 }, heard.values);
		// Restart keeps the preferences file, so the 30 set before it is read back.
		World.Restart();
		Assert.Equal(30, Monetization.money.value);
	}

	[Fact]
	public void ViewShowsOneItemDefaultAtStartAndLogsABadPath()
	{
		var root = new GameObject("ui");
		root.SetActive(false);
		var a = new GameObject("a");
		var b = new GameObject("b");
		a.transform.SetParent(root.transform);
		b.transform.SetParent(root.transform);
		var shown = new List<string>();
		var itemB = new ViewItem { name = "b", gameObj = b, events = new ViewItemEvents() };
		itemB.events.onShow.AddListener(() => shown.Add("b"));
		var vc = root.AddComponent<ViewController>();
		vc.views = new[] { new View { viewName = "v", deffItemName = "a", items = new[] { new ViewItem { name = "a", gameObj = a, events = new ViewItemEvents() }, itemB } } };
		// Views are assigned while the root is inactive; activating it must show the default item
		// a and hide b.
		root.SetActive(true);
		Assert.True(a.activeSelf);
		Assert.False(b.activeSelf);
		ViewController.ShowViewItem("v/b");
		Assert.False(a.activeSelf);
		Assert.True(b.activeSelf);
		Assert.Equal(new[] { "b" }, shown);
		Assert.Contains("2 parts", Log.Of(() => ViewController.ShowViewItem("v/b/c")));
		Assert.Contains("'x' was not finded", Log.Of(() => ViewController.ShowViewItem("x/a")));
		Assert.Contains("no items with name 'z'", Log.Of(() => ViewController.ShowViewItem("v/z")));
		// The unknown item z only logs, yet b is expected hidden afterwards.
		Assert.False(b.activeSelf);
	}

	[Fact]
	public void SlomoTogglesTheTimeScale()
	{
		var slome = World.Make<Slome>();
		slome.Slomo(0.2f);
		Assert.Equal(0.2f, Time.timeScale);
		// Slomo toggles: the first call sets the scale to 0.2, the same call again brings it back
		// to 1.
		slome.Slomo(0.2f);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void TextCounterFallsBackToItsOwnText()
	{
		var counter = World.Make<TextCounter>();
		var text = counter.gameObject.AddComponent<Text>();
		// The counter has no text of its own set up, so SetValue must land in the Text on its own
		// object.
		counter.SetValue("7");
		Assert.Equal("7", text.text);
	}

	[Fact]
	public void SectorPointsAtOnceBySpeedAndByTime()
	{
		var g = new GameObject("sector", typeof(RectTransform));
		g.AddComponent<Image>().fillAmount = 0.25f;
		var rot = g.AddComponent<SectorRotator>();
		var rt = (RectTransform)g.transform;
		// RotateTo turns at once: direction (1,0) with a fill of 0.25 must give -45 degrees about
		// z.
		rot.RotateTo(new Vector2(1, 0));
		Assert.True(Quaternion.Angle(rt.rotation, Quaternion.AngleAxis(-45, Vector3.forward)) < 0.1f);

		rot.angleSpd = 90;
		rot.RotateToBySpd(new Vector2(-1, 0));
		Quaternion target = Quaternion.AngleAxis(135, Vector3.forward);
		// From -45 to the 135 expected for (-1,0) is 180 degrees; at 90 degrees a second one
		// second leaves about 90 to go, and 2.1 s in all reach it exactly.
		Engine.Run(1);
		Assert.InRange(Quaternion.Angle(rt.rotation, target), 85, 95);
		Engine.Run(1.1f);
		Assert.True(rt.rotation == target);

		rot.rotTime = 0.5f;
		rot.RotateToByTime(new Vector2(1, 0));
		// The same 180-degree turn back takes rotTime 0.5 s, so at 0.24 s about 90 degrees remain
		// and by 0.54 s it is there.
		Engine.Run(0.24f);
		Assert.InRange(Quaternion.Angle(rt.rotation, Quaternion.AngleAxis(-45, Vector3.forward)), 80, 100);
		Engine.Run(0.3f);
		Assert.True(Quaternion.Angle(rt.rotation, Quaternion.AngleAxis(-45, Vector3.forward)) < 0.1f);
	}

	[Fact]
	public void FloatingCameraDriftsWithinItsRange()
	{
		var cam = World.Make<CamFloating>();
		cam.transform.position = new Vector3(10, 5, 0);
		cam.randIn = new Vector3(2, 1, 2);
		var seen = new HashSet<Vector3>();
		for (int i = 0; i < 100; i++)
		{
			Engine.Frame();
			Vector3 d = cam.transform.position - new Vector3(10, 5, 0);
			// Each frame the camera must stay within randIn of its start on each axis: 2 on x and
			// z, 1 on y.
			Assert.True(Mathf.Abs(d.x) <= 2 && Mathf.Abs(d.y) <= 1 && Mathf.Abs(d.z) <= 2);
			seen.Add(cam.transform.position);
		}
		// More than 50 distinct positions in 100 frames shows it keeps drifting rather than
		// settling.
		Assert.True(seen.Count > 50);
	}
}
