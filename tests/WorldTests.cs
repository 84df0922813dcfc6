/*
 * Drives a live Unity scene with xUnit tests: each test starts a match (or, for cars, first just
 * runs the scene), moves our monster or sets the input stick, advances simulated time with
 * Engine.Run in seconds or Engine.Frame for one step, then checks positions, animator parameters,
 * materials and the text on screen. The Piece and Face helpers pick an active scenery piece and
 * place our monster directly in front of it, so the eating and see-through tests have a known
 * target.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests : SceneTest
{
	// the piece of that kind furthest from the bots
	Env Piece(string kind)
	{
		// Pieces are sorted by the negated distance to their nearest bot, so First returns the
		// piece whose closest bot is furthest away. With no bots, DefaultIfEmpty makes every key 0
		// and list order decides. First throws if no active piece has that name.
		return scene.envManager.envList.Where(e => e.name == kind && e.gameObject.activeSelf)
			.OrderBy(e => -Monsters.bots.Select(b => Vector3.Distance(b.transform.position, e.transform.position)).DefaultIfEmpty(0).Min()).First();
	}

	// our monster just south of the piece, facing it
	void Face(MonsterCon m, Env piece)
	{
		// Sets the gap to half the piece's box depth plus 0.5 on the negative z side. For a box 4
		// deep that is z - 2.5, and the identity rotation then faces +z, toward the piece.
		m.transform.position = piece.transform.position + new Vector3(0, 0, -piece.box.size.z / 2 - 0.5f);
		m.transform.rotation = Quaternion.identity;
	}

	[Fact]
	public void StickMovesAndTurnsOurMonsterAndTheCameraFollows()
	{
		StartMatch();
		ours.transform.position = new Vector3(0, 0, -40);
		// Pushing the stick straight forward is expected to move the monster diagonally toward -x
		// and +z, so stick input is not applied on the world axes as given.
		FP_Input.stick = new Vector3(0, 0, 1);
		Engine.Run(1);
		Vector3 moved = ours.transform.position - new Vector3(0, 0, -40);
		Assert.True(Vector3.Distance(moved.normalized, new Vector3(-1, 0, 1).normalized) < 0.01f);
		// Over the one simulated second this bounds the speed at about 3.5 to 4.1 units per
		// second.
		Assert.InRange(moved.magnitude, 3.5f, 4.1f);
		Assert.True(Vector3.Distance(ours.transform.forward, moved.normalized) < 0.01f);
		Assert.Equal(1f, ours.anim.GetFloat("MoveBlend"), 4);
		Assert.InRange(Vector3.Distance(scene.cam.transform.position, ours.transform.position), 11.5f, 12.1f);
		// A single frame with the stick released must bring MoveBlend back to exactly 0, not ease
		// it down.
		FP_Input.stick = Vector3.zero;
		Engine.Frame();
		Assert.Equal(0f, ours.anim.GetFloat("MoveBlend"));
	}

	[Fact]
	public void PieceBetweenCameraAndMonsterTurnsSeeThroughAndBack()
	{
		StartMatch();
		var house = Piece("House");
		var mat = house.ren.sharedMaterial;
		// 4 units north of the house the test expects the house to turn see-through within 0.2 s.
		// At 30 south it must switch back within 0.3 s.
		ours.transform.position = house.transform.position + new Vector3(0, 0, 4);
		Engine.Run(0.2f);
		Assert.True(house.isTransparent);
		Assert.Same(house.transparentMat, house.ren.sharedMaterial);
		ours.transform.position = house.transform.position + new Vector3(0, 0, -30);
		Engine.Run(0.3f);
		Assert.False(house.isTransparent);
		Assert.Same(mat, house.ren.sharedMaterial);

		// eaten while see-through, then restored: it comes back as it was
		ours.transform.position = house.transform.position + new Vector3(0, 0, 4);
		Engine.Run(0.2f);
		// The piece is destroyed and restored while its see-through material is on, and it must
		// still end up with its original shared material afterwards.
		scene.envManager.DestEnv(house.idNum);
		scene.envManager.RestoreEnvs();
		ours.transform.position = house.transform.position + new Vector3(0, 0, -30);
		Engine.Run(0.3f);
		Assert.Same(mat, house.ren.sharedMaterial);
	}

	[Fact]
	public void AttackEatsThePieceInFrontWhichFallsAndTheMonsterGrows()
	{
		StartMatch();
		var kiosk = Piece("Kiosk");
		Face(ours, kiosk);
		Engine.Run(0.5f);
		Assert.False(kiosk.gameObject.activeSelf);
		Assert.Equal(0.3f, ours.eatenSum, 4);
		Assert.Contains("Exp: exp: 0.3", screen);
		// The eaten piece itself is deactivated, while a separate "(Clone)" copy is the one that
		// flies up and is later destroyed. Unity's == null check is true for destroyed objects.
		var thrown = Object.FindObjectsOfType<Env>().Single(e => e.name == "Kiosk(Clone)");
		Engine.Run(0.3f);
		Assert.True(thrown.transform.position.y > 0.5f);
		Engine.Run(5);
		Assert.True(thrown == null);

		var shop = Piece("Shop");
		// 9.9 plus the shop's value crosses into level 2, so this eat sinks the clone below ground
		// rather than throwing it. It also sets the camera distance to 16, enables the crash
		// collider and grows the scale.
		ours.eatenSum = 9.9f;
		Face(ours, shop);
		Engine.Run(0.5f);
		var sinking = Object.FindObjectsOfType<Env>().Single(e => e.name == "Shop(Clone)");
		Assert.True(sinking.transform.position.y < 0);
		Assert.Contains("lvl: 2", screen);
		Assert.Equal(16, scene.camScript.distance);
		Assert.True(ours.crashColliders[0].enabled);
		Engine.Run(1);
		Assert.True(sinking == null);
		Assert.True(ours.sclTransform.localScale.y > 1.3f);
	}

	[Fact]
	public void SmallPiecesAndMonstersTwoLevelsDownAreAbsorbedOnTouch()
	{
		StartMatch();
		var bench = Piece("Bench");
		// Touch alone absorbs a bench within 0.1 s, with no attack, and adds 0.05.
		ours.transform.position = bench.transform.position;
		Engine.Run(0.1f);
		Assert.False(bench.gameObject.activeSelf);
		Assert.Equal(0.05f, ours.eatenSum, 4);

		var bot = Monsters.bots[0];
		ours.eatenSum = 50;
		ours.UpdateGrowLevel();
		// One frame 20 units away first, so the following move onto the bot starts from outside
		// it.
		ours.transform.position = bot.transform.position + new Vector3(0, 0, 20);
		Engine.Frame();
		ours.transform.position = bot.transform.position;
		Engine.Run(0.1f);
		Assert.True(bot.anim.GetBool("Death"));
		Assert.Equal(1, ours.kills);
	}

	[Fact]
	public void EatingRespectsSizeRangeAndDeath()
	{
		StartMatch();
		var house = Piece("House");
		Face(ours, house);
		// A house is out of range for a fresh monster: after a full second it is still active and
		// no attack has started.
		Engine.Run(1);
		Assert.True(house.gameObject.activeSelf);
		Assert.False(ours.anim.GetBool("Attack"));

		var bot = Monsters.bots[0];
		ours.eatenSum = 12;
		ours.UpdateGrowLevel();
		Assert.True(ours.CanEatObject(bot.gameObject));
		bot.Kill(bot.transform.position);
		// A dead bot stops being edible even at a size that could eat it a moment before.
		Assert.False(ours.CanEatObject(bot.gameObject));
	}

	[Fact]
	public void CarsSpawnDriveAndAreWreckedOnceByAMonster()
	{
		Engine.Run(1);
		Assert.InRange(VehCon.all.Count, 7, 11);
		Engine.Run(10);
		Assert.Equal(VehSpawner.vehLimit, VehCon.all.Count);
		var car = VehCon.all[0];
		Vector3 was = car.transform.position;
		Engine.Frame();
		Assert.Equal(VehCon.speed * Engine.frameTime, Vector3.Distance(was, car.transform.position), 2);

		StartMatch();
		ours.eatenSum = 12;
		ours.UpdateGrowLevel();
		// Picks a car with no other car within 8 units, so standing on it touches that car alone.
		car = VehCon.all.First(c => VehCon.all.All(o => o == c || Vector3.Distance(c.transform.position, o.transform.position) > 8));
		FP_Input.stick = Vector3.zero;
		ours.transform.position = car.transform.position;
		Engine.Frame();
		Assert.False(car.isAlive);
		Assert.Equal(14, ours.eatenSum);
		Assert.True(car.rb.velocity.y > 0);
		// Ten more frames of contact must still leave exactly one explosion child, so a car is
		// wrecked only once.
		for (int i = 0; i < 10; i++)
		{
			ours.transform.position = car.transform.position;
			Engine.Frame();
		}
		Assert.Single(Enumerable.Range(0, car.transform.childCount), i => car.transform.GetChild(i).name == "Explosion(Clone)");
		// The wrecked car leaves VehCon.all between 4.4 and 4.7 s after the hit.
		Engine.Run(4.4f);
		Assert.Contains(car, VehCon.all);
		Engine.Run(0.3f);
		Assert.DoesNotContain(car, VehCon.all);
	}

	[Fact]
	public void BotHeadsForTheNearestPieceThenPicksAgainAndRevivesAfterDeath()
	{
		StartMatch();
		Engine.Frame();
		var bot = Monsters.bots[0];
		var target = scene.envManager.envList.Where(e => e.gameObject.activeSelf)
			.OrderBy(e => Vector3.Distance(e.transform.position, bot.botAI.agent.destination)).First();
		// The bot's path target must be exactly the position of the active piece nearest that
		// target.
		Assert.Equal(Vector3.zero, target.transform.position - bot.botAI.agent.destination);
		Vector3 was = bot.transform.position;
		Engine.Run(0.5f);
		Assert.True(Vector3.Distance(bot.transform.position, target.transform.position) < Vector3.Distance(was, target.transform.position));

		// Destroying the piece through the networked DestEnv call makes the bot pick a new target
		// within 0.1 s.
		scene.matchMaker.photonView.RPC("DestEnv", PhotonTargets.All, target.idNum);
		Engine.Run(0.1f);
		Assert.NotEqual(target.transform.position, bot.botAI.agent.destination);

		bot.Kill(bot.transform.position);
		Assert.True(bot.botAI.agent.isStopped);
		// Revival falls between 4.9 and 5.1 s after death, near one of the spawn points (within
		// 1.5 units).
		Engine.Run(4.9f);
		Assert.False(bot.isControllable);
		Engine.Run(0.2f);
		Assert.True(bot.isControllable);
		Assert.False(bot.anim.GetBool("Death"));
		Assert.False(bot.botAI.agent.isStopped);
		Assert.Contains(Enumerable.Range(0, scene.envManager.spawnPointRoot.childCount), i => Vector3.Distance(scene.envManager.spawnPointRoot.GetChild(i).position, bot.transform.position) < 1.5f);
	}

	[Fact]
	public void NickLabelsFollowTheMonstersOnScreen()
	{
		StartMatch();
		Engine.Frame();
		var labels = Object.FindObjectsOfType<NickScript>();
		Assert.Equal(Config.maxPlayersInRoom, labels.Length);
		var mine = labels.Single(l => l.nickName == "PlayerName");
		Assert.Equal("PlayerName", mine.txtNickName.text);
		Vector3 at = mine.thisTransform.position;
		Assert.InRange(at.x, 630, 650);
		Assert.InRange(at.y, 360, 720);
		// The label sits exactly at the camera's screen projection of the monster's nick anchor.
		Assert.Equal(scene.cam.WorldToScreenPoint(ours.nickPosition.position), at);
	}

	[Fact]
	public void EditorToolsLinkRoadNodesAndNumberPieces()
	{
		RoadNodeComp Node(float x, float z)
		{
			return scene.roadInfo.roadComps.Single(n => n.transform.position == new Vector3(x, 0, z));
		}
		// Nodes are 24 units apart; the corner at (-36, -24) links only north and east, while
		// (-12, 0) links in all four directions.
		var corner = Node(-36, -24);
		Assert.Same(Node(-36, 0), corner.directions[RoadInfo.N]);
		Assert.Same(Node(-12, -24), corner.directions[RoadInfo.E]);
		Assert.Null(corner.directions[RoadInfo.S]);
		Assert.Null(corner.directions[RoadInfo.W]);
		Assert.Equal(4, Node(-12, 0).directions.Count(d => d != null));

		var envs = scene.envManager.envList;
		// Piece ids equal their list index, so DestEnv(7) hides envs[7] and nothing else.
		Assert.Equal(Enumerable.Range(0, envs.Count), envs.Select(e => e.idNum));
		scene.envManager.DestEnv(7);
		Assert.False(envs[7].gameObject.activeSelf);
		Assert.Equal(1, envs.Count(e => !e.gameObject.activeSelf));
		scene.envManager.RestoreEnvs();
		Assert.True(envs[7].gameObject.activeSelf);
	}
}
