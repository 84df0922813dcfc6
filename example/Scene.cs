// The start's scene: builds in code what the game's scene and prefabs hold (no art: blank meshes and
// materials), wires the buttons as the scene does, and shows the screen as text.
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the whole game world in code; its public fields hand the host the pieces that the game
/// scripts were wired to, so tests can reach them.
/// </summary>
public class Scene
{
	/// <summary>
	/// Names of the skin objects, used both for the shop's SkinInfo entries and for the monster
	/// prefab's skin children, so index i means the same skin in both; the display names and prices
	/// in Make must stay the same length.
	/// </summary>
	public static readonly string[] skinNames = { "Character_Big_Ork_01", "Character_Lizard_01", "Character_Robot_01" };
	public CityMonstersMatchMaker matchMaker;
	public ViewController views;
	public EnvManager envManager;
	public RoadInfo roadInfo;
	public CamScript camScript;
	public Camera cam;
	public GameObject monsterPrefab;
	public PhotonStatus photonStatus;

	/// <summary>
	/// One blank mesh and one blank material shared by every filter and renderer built here.
	/// </summary>
	readonly Mesh mesh = new Mesh { name = "blank" };
	readonly Material mat = new Material { name = "blank" };
	/// <summary>
	/// An inactive root for the templates (monster, car, effects), so their scripts stay asleep
	/// while they sit here.
	/// </summary>
	GameObject prefabs;

	/// <summary>
	/// Returns only after Make has built everything, switched it on and run one engine frame.
	/// </summary>
	public static Scene Build()
	{
		var s = new Scene();
		s.Make();
		return s;
	}

	/// <summary>
	/// UI objects get a RectTransform; SetParent with false keeps the local position, rotation and
	/// scale as set, not the world ones.
	/// </summary>
	static GameObject Obj(string name, GameObject parent, bool ui = false)
	{
		var g = new GameObject(name, ui ? typeof(RectTransform) : typeof(Transform));
		if (parent != null)
			g.transform.SetParent(parent.transform, false);
		return g;
	}

	/// <summary>
	/// at is the local position relative to the parent.
	/// </summary>
	static GameObject Obj(string name, GameObject parent, Vector3 at)
	{
		var g = Obj(name, parent);
		g.transform.localPosition = at;
		return g;
	}

	static Text Txt(GameObject parent, string name, string text = "")
	{
		var t = Obj(name, parent, true).AddComponent<Text>();
		t.text = text;
		return t;
	}

	/// <summary>
	/// A null onClick leaves the button with no listener, for buttons whose behaviour comes from
	/// another component on them, such as AdsButton or NoAdsDisabler.
	/// </summary>
	static Button Btn(GameObject parent, string name, UnityAction onClick)
	{
		var b = Obj(name, parent, true).AddComponent<Button>();
		if (onClick != null)
			b.onClick.AddListener(onClick);
		return b;
	}

	/// <summary>
	/// Each item gets its own events object, so a listener added to one item never fires for
	/// another.
	/// </summary>
	static ViewItem Item(string name, GameObject g)
	{
		return new ViewItem { name = name, gameObj = g, events = new ViewItemEvents() };
	}

	// the screens stay hidden until their view shows them, as the scene saves them
	static GameObject Hidden(string name, GameObject parent)
	{
		var g = Obj(name, parent, true);
		g.SetActive(false);
		return g;
	}

	/// <summary>
	/// The centre is raised by half the height so that the box stands on the object's origin: a
	/// height of 8 gives a centre at 4 and a box spanning 0 to 8.
	/// </summary>
	static BoxCollider Box(GameObject g, Vector3 size, bool trigger = false)
	{
		var b = g.AddComponent<BoxCollider>();
		b.size = size;
		b.center = new Vector3(0, size.y / 2, 0);
		b.isTrigger = trigger;
		return b;
	}

	/// <summary>
	/// Makes useLines + 2 lines: the first (i == 0) is the hidden SampleLine template, the rest are
	/// rows. ourPlayerBg is the colour that Screen compares with to mark the player's own row.
	/// </summary>
	RecTable Table(GameObject parent, bool lastValuesOnly)
	{
		var table = Obj("RecTable", parent, true).AddComponent<RecTable>();
		table.lastValuesOnly = lastValuesOnly;
		table.ourPlayerBg = new Color(1, 0.8f, 0);
		var rows = Obj("Rows", table.gameObject, true);
		for (int i = 0; i <= RecTable.useLines + 1; i++)
		{
			var line = Obj(i == 0 ? "SampleLine" : "Row", rows, true).AddComponent<RecLine>();
			line.txtNum = Txt(line.gameObject, "Num");
			line.txtPlayerName = Txt(line.gameObject, "Name");
			line.txtPlayerScore = Txt(line.gameObject, "Score");
			line.imgBg = line.gameObject.AddComponent<Image>();
			if (i == 0)
			{
				line.gameObject.SetActive(false);
				table.sampleLine = line.gameObject;
			}
		}
		return table;
	}

	/// <summary>
	/// The layout shared by the win and game-over screens; the out parameters hand the score, kills
	/// and reward texts back into the screen script's fields.
	/// </summary>
	void EndScreen(GameObject screen, string title, UnityAction exit, UnityAction reward, out Text score, out Text kills, out Text revard)
	{
		Txt(screen, "Title", title);
		score = Txt(screen, "Score");
		kills = Txt(screen, "Kills");
		revard = Txt(screen, "Reward");
		Btn(screen, "Exit", exit);
		// The video button has no click listener of its own; the reward comes through the
		// AdsButton's onRewardEvent.
		var video = Btn(screen, "Video", null).gameObject.AddComponent<AdsButton>();
		video.errorText = Txt(video.gameObject, "VideoError");
		video.onRewardEvent.AddListener(reward);
		Table(screen, true);
	}

	/// <summary>
	/// Both roots stay inactive while building, so no Awake runs until every reference is set;
	/// root.SetActive(true) comes only after the city, roads and monster exist.
	/// </summary>
	void Make()
	{
		prefabs = Obj("Prefabs", null);
		prefabs.SetActive(false);
		var root = Obj("Scene", null);
		root.SetActive(false);

		var mmObj = Obj("CityMonstersMatchMaker", root);
		matchMaker = mmObj.AddComponent<CityMonstersMatchMaker>();
		var ui = mmObj.AddComponent<UiScript>();
		mmObj.AddComponent<PhotonView>();
		mmObj.AddComponent<InRoomRoundTimer>().enabled = false;
		root.AddComponent<AdverController>();

		// the screens
		var canvas = Obj("Canvas", root, true);
		views = canvas.AddComponent<ViewController>();
		var menu = Obj("MainMenuUi", canvas, true);
		var loading = Hidden("LoadingScreen", canvas);
		var wait = Hidden("WaitUi", canvas);
		var inGame = Hidden("InGameUi", canvas);
		var gameOver = Hidden("GameOverUi", canvas);
		var youWin = Hidden("YouWinUi", canvas);
		var selChar = Hidden("SelectCharUi", canvas);
		var noMoney = Hidden("YouHaveNoMoneyUi", canvas);
		// Refreshes the shown player name each time the main menu is shown.
		var menuItem = Item("MainMenuUi", menu);
		menuItem.events.onShow.AddListener(ui.UiShowPlayerName);
		// Two views: vGameUi opens on MainMenuUi, and vSelCharDialogUi opens on "no", an item with
		// no object, so that showing "no" hides the dialog. Screen skips items without an object.
		views.views = new[]
		{
			new View { viewName = "vGameUi", deffItemName = "MainMenuUi", items = new[] { menuItem, Item("LoadingScreen", loading),
				Item("WaitUi", wait), Item("InGameUi", inGame), Item("GameOverUi", gameOver), Item("YouWinUi", youWin), Item("SelectCharUi", selChar) } },
			new View { viewName = "vSelCharDialogUi", deffItemName = "no", items = new[] { Item("no", null), Item("YouHaveNoMoneyUi", noMoney) } },
		};

		// main menu
		matchMaker.startGameRoot = Btn(menu, "Play", ui.UiPlayDeffault).gameObject;
		Btn(menu, "PlayWithFriend", ui.UiPlayWithFriend);
		Btn(menu, "Skins", ui.UiSelectCharacter);
		ui.inpPlayerName = Obj("PlayerName", menu, true).AddComponent<InputField>();
		Btn(menu, "SetName", ui.UiSetPlayerName);
		var counters = Obj("Counters", menu, true).AddComponent<Counters>();
		// The money counter writes into its Money text with the "money: " prefix.
		counters.money = new Counters.FloatCounter { text = Txt(counters.gameObject, "Money"), prefix = "money: " };
		var menuNoAds = Obj("NoAdsPlace", menu, true).AddComponent<NoAdsDisabler>();
		// The same NoAdsDisabler type is used in the menu and in game; these flags tell the two
		// places apart.
		menuNoAds.inMainMenu = true;
		menuNoAds.button = Btn(menuNoAds.gameObject, "NoAds", null).gameObject;

		// loading and waiting
		ui.loadScrn = loading.AddComponent<LoadingScreen>();
		ui.loadScrn.fillImg = Obj("Fill", loading, true).AddComponent<Image>();
		Txt(wait, "Waiting", "waiting for players...");

		// in game
		matchMaker.txtLvl = Txt(inGame, "Lvl");
		matchMaker.txtExp = Txt(inGame, "Exp");
		matchMaker.txtTimer = Txt(inGame, "Timer");
		matchMaker.txtRessTimer = Txt(inGame, "RessTimer");
		// The in-game table shows the live list, while the end screens' tables take
		// lastValuesOnly.
		matchMaker.recTable = Table(inGame, false);
		var nickLayer = Obj("NickLayer", inGame, true).AddComponent<NickLayer>();
		var nick = Obj("NickSample", nickLayer.gameObject, true).AddComponent<NickScript>();
		nick.txtNickName = Txt(nick.gameObject, "Nick");
		nick.imgBg = nick.gameObject.AddComponent<Image>();
		// The nick sample is a hidden template, like the table's SampleLine; only its visible
		// copies are listed by Show.
		nick.gameObject.SetActive(false);
		nickLayer.sampleNickName = nick.gameObject;
		var gameNoAds = Obj("NoAdsPlace", inGame, true).AddComponent<NoAdsDisabler>();
		gameNoAds.inGame = true;
		gameNoAds.button = Btn(gameNoAds.gameObject, "NoAds", null).gameObject;
		photonStatus = Obj("PhotonStatus", inGame, true).AddComponent<PhotonStatus>();
		photonStatus.status = Txt(photonStatus.gameObject, "Status");
		photonStatus.join = Txt(photonStatus.gameObject, "Join");
		photonStatus.master = Txt(photonStatus.gameObject, "Master");

		// end screens
		var win = youWin.AddComponent<UiWinScrn>();
		EndScreen(youWin, "You win!", win.OnClickExit, win.OnRewardSucces, out win.txtScore, out win.txtKills, out win.txtYourRevard);
		var over = gameOver.AddComponent<UiGameOverScrn>();
		EndScreen(gameOver, "Game over", over.OnClickExit, over.OnRewardSucces, out over.txtScore, out over.txtKills, out over.txtYourRevard);

		// skin shop
		var shop = selChar.AddComponent<UiSelectChar>();
		shop.matchMaker = matchMaker;
		shop.skinsRoot = Obj("Skins", selChar, true).transform;
		// Indexed as skinNames: Big Ork is free and the only skin available at start, Lizard costs
		// 10 and Robot 100.
		string[] dispNames = { "Big Ork", "Lizard", "Robot" };
		float[] prices = { 0, 10, 100 };
		for (int i = 0; i < skinNames.Length; i++)
		{
			var skin = Obj(skinNames[i], shop.skinsRoot.gameObject).AddComponent<SkinInfo>();
			skin.availableAtStart = i == 0;
			skin.dispName = dispNames[i];
			skin.price = prices[i];
		}
		shop.skinName = Txt(selChar, "SkinName");
		shop.skinPriceGm = Obj("PriceTag", selChar, true);
		shop.skinPrice = Txt(shop.skinPriceGm, "SkinPrice");
		shop.skinPriceAYS = Txt(shop.skinPriceGm, "PriceAYS");
		Btn(selChar, "Left", shop.UiLeft);
		Btn(selChar, "Right", shop.UiRigth);
		shop.btnBuy = Btn(selChar, "Buy", shop.UiBuySkin).gameObject;
		shop.btnSelect = Btn(selChar, "Select", shop.UiSelect).gameObject;
		// Views are addressed as "view/item"; Back shows the main menu inside vGameUi.
		Btn(selChar, "Back", () => views.ShowViewItem2("vGameUi/MainMenuUi"));
		Txt(noMoney, "NoMoney", "You have no money for it:");
		shop.skinPriceYHNM = Txt(noMoney, "NoMoneyPrice");
		// Ok closes the dialog by showing its empty "no" item.
		Btn(noMoney, "Ok", () => views.ShowViewItem2("vSelCharDialogUi/no"));

		// camera
		var camObj = Obj("Main Camera", root, new Vector3(0, 10, -10));
		cam = camObj.AddComponent<Camera>();
		camScript = camObj.AddComponent<CamScript>();
		camScript.charOrientation = new Vector3(0, 1.2f, -1);
		// The camera script updates the nick layer, and the nick layer projects through this
		// camera.
		camScript.updateNickLayer = nickLayer;
		nickLayer.gameCam = cam;
		matchMaker.camScript = camScript;

		// The city and roads must exist before the envManager and roadInfo calls below, which
		// would otherwise hit null fields.
		MakeCity(root);
		MakeRoads(root);
		MakeMonster();

		root.SetActive(true);
		// the editor tools that prepared the scene
		envManager.SetIdsAndMeshToAll();
		roadInfo.SetupNodes();
		roadInfo.SetupDirection();
		// One frame runs Start on every enabled script, so the menu is set up when Build returns.
		Engine.Frame();
	}

	void MakeCity(GameObject root)
	{
		var city = Obj("City", root);
		envManager = city.AddComponent<EnvManager>();
		matchMaker.envManager = envManager;
		var points = Obj("SpawnPoints", city);
		envManager.spawnPointRoot = points.transform;
		// Ten points on two rows of five, plus one far south and one far north, make twelve spawn
		// points.
		foreach (var z in new[] { -28, 12 })
			foreach (var x in new[] { -44, -24, 0, 24, 44 })
				Obj("SpawnPoint", points, new Vector3(x, 0, z));
		Obj("SpawnPoint", points, new Vector3(0, 0, -40));
		Obj("SpawnPoint", points, new Vector3(0, 0, 40));

		var particle = Obj("DestroyParticle", prefabs);
		var glass = new Material { name = "transparent" };
		string[] names = { "Bench", "Kiosk", "Shop", "House", "Tower", "Lamp" };
		float[] sizes = { 0.05f, 0.3f, 0.8f, 3f, 8f, 0.05f };
		Vector3[] dims = { new Vector3(1, 0.5f, 1), new Vector3(2, 2, 2), new Vector3(3, 3, 3), new Vector3(5, 8, 5), new Vector3(7, 16, 7), new Vector3(0.5f, 3, 0.5f) };
		int n = 0;
		// the blocks between the roads
		foreach (var z in new[] { -36, -16, -8, 8, 16, 36 })
			foreach (var x in new[] { -44, -28, -20, -4, 4, 20, 28, 44 })
			{
				int k = n++ % names.Length;
				var piece = Obj(names[k], city, new Vector3(x, 0, z));
				piece.tag = "Env";
				piece.isStatic = true;
				Box(piece, dims[k]);
				piece.AddComponent<MeshFilter>().sharedMesh = mesh;
				piece.AddComponent<Renderer>().sharedMaterial = mat;
				var env = piece.AddComponent<Env>();
				env.size = sizes[k];
				// Kiosks and Lamps fall by physics and so get a kinematic Rigidbody; the other
				// kinds have none.
				env.fallByPhysic = k == 1 || k == 5;
				if (env.fallByPhysic)
					piece.AddComponent<Rigidbody>().isKinematic = true;
				// Houses and Towers can turn see-through; Shops and Towers leave the destroy
				// particle behind.
				env.isTransparantable = k == 3 || k == 4;
				env.transparentMat = glass;
				env.destroyParticle = k == 2 || k == 4 ? particle : null;
			}
	}

	void MakeRoads(GameObject root)
	{
		var roads = Obj("Roads", root);
		roadInfo = roads.AddComponent<RoadInfo>();
		var nodes = Obj("RoadNodes", roads);
		roadInfo.roadNodesRoot = nodes.transform;
		// Three rows by four columns give twelve road nodes, each with a box the width of a road.
		foreach (var z in new[] { -24, 0, 24 })
			foreach (var x in new[] { -36, -12, 12, 36 })
			{
				var node = Obj("RoadNode", nodes, new Vector3(x, 0, z));
				Box(node, new Vector3(RoadInfo.RdWid, 1, RoadInfo.RdWid));
				// Four empty direction slots per node; RoadInfo's setup calls in Make come later.
				node.AddComponent<RoadNodeComp>().directions = new RoadNodeComp[4];
			}

		var car = Obj("Car", prefabs);
		car.AddComponent<MeshFilter>().sharedMesh = mesh;
		car.AddComponent<Renderer>().sharedMaterial = mat;
		// The car's box is a trigger, so it detects contact instead of blocking.
		Box(car, new Vector3(2, 1.5f, 4), true);
		car.AddComponent<Rigidbody>().isKinematic = true;
		var veh = car.AddComponent<VehCon>();
		veh.explosPfb = Obj("Explosion", prefabs);
		veh.darkenMat = new Material { name = "dark" };
		var spawner = roads.AddComponent<VehSpawner>();
		spawner.vehRoot = Obj("Vehicles", roads).transform;
		// The spawner has only this one car to choose from.
		spawner.variants = new[] { car };
	}

	void MakeMonster()
	{
		// The monster template, tagged Player, which PhotonNetwork copies for each player.
		var m = Obj("FR_Character", prefabs);
		m.tag = "Player";
		var mc = m.AddComponent<MonsterCon>();
		// Position and rotation share the root transform, while scale sits on the Model child, so
		// growing resizes the model but not the colliders on the root or on its other children.
		mc.posTransform = mc.rotTransform = m.transform;
		var model = Obj("Model", m);
		mc.sclTransform = model.transform;
		mc.skinsRoot = Obj("Skins", model).transform;
		foreach (var skin in skinNames)
			Obj(skin, mc.skinsRoot.gameObject).AddComponent<MeshFilter>().sharedMesh = mesh;
		mc.cameraCastPoint = Obj("CamCastPoint", m, new Vector3(0, 1.5f, 0)).transform;
		mc.nickPosition = Obj("NickPosition", m, new Vector3(0, 3, 0)).transform;
		// The crash box sits 0.6 ahead of the monster, with its own Player tag.
		var crash = Obj("CrashCollider", m, new Vector3(0, 0, 0.6f));
		crash.tag = "Player";
		mc.crashColliders = new Collider[] { Box(crash, new Vector3(1.6f, 1, 1.6f)) };
		Box(Obj("AbsorbTrigger", m), new Vector3(1.4f, 2, 1.4f), true);
		mc.rotSpeed = 720;
		mc.camMinDistance = 8;
		mc.camStepDistance = 4;
		mc.castRadius = 0.6f;
		mc.castDistance = 1f;
		// Three growth levels: for example the second needs 40 eaten, scales the model to 1.6 and
		// eats sizes 0.5 to 4. Only the first sets canBreakCars, to false; the other two leave it
		// at its default.
		mc.growLevels = new[]
		{
			new MonsterCon.CharGrowLevel { eatForGrowUp = 10, visScale = 1, moveSpeed = 4, camSteps = 1, canEatMinSize = 0.1f, canEatMaxSize = 1, canBreakCars = false },
			new MonsterCon.CharGrowLevel { eatForGrowUp = 40, visScale = 1.6f, animSpdMul = 0.9f, moveSpeed = 5, camSteps = 2, canEatMinSize = 0.5f, canEatMaxSize = 4 },
			new MonsterCon.CharGrowLevel { eatForGrowUp = 200, visScale = 2.4f, animSpdMul = 0.8f, moveSpeed = 6, camSteps = 3, canEatMinSize = 2, canEatMaxSize = 10 },
		};

		// A half-second attack with hit events at 0.2 and 0.4, called by these names.
		var attack = new AnimationClip { name = "Attack", length = 0.5f };
		attack.AddEvent(new AnimationEvent { functionName = "MakeHitClbk", time = 0.2f });
		attack.AddEvent(new AnimationEvent { functionName = "EndHitClbk", time = 0.4f });
		mc.anim = m.AddComponent<Animator>();
		mc.anim.BindClip("Attack", attack);
		// No gravity, so the Rigidbody does not pull the monster down.
		m.AddComponent<Rigidbody>().useGravity = false;
		var capsule = m.AddComponent<CapsuleCollider>();
		capsule.center = new Vector3(0, 1, 0);
		capsule.radius = 0.6f;
		// Navigation and bot control start off in the template.
		m.AddComponent<NavMeshAgent>().enabled = false;
		m.AddComponent<BotAI>().enabled = false;
		m.AddComponent<PhotonView>();
		monsterPrefab = m;
		// Registered under the name that PhotonNetwork.Instantiate looks up; without it, spawning
		// a monster fails.
		PhotonNetwork.RegisterPrefab("FR_Character", m);
	}

	// what the player can do: tap a shown button, type into a shown field
	public bool Tap(string name)
	{
		// Clicks the first enabled button with the given name and reports whether one was found,
		// so with two NoAds buttons only the first found is pressed.
		foreach (var b in Object.FindObjectsOfType<Button>())
			if (b.name == name && b.enabled)
			{
				b.onClick.Invoke();
				return true;
			}
		return false;
	}

	/// <summary>
	/// Sets the text of the first input field with that name directly, with no typing events.
	/// </summary>
	public bool Type(string name, string text)
	{
		foreach (var f in Object.FindObjectsOfType<InputField>())
			if (f.name == name)
			{
				f.text = text;
				return true;
			}
		return false;
	}

	// what a renderer would show: the shown item of each view, with its texts
	public string Screen()
	{
		var sb = new StringBuilder();
		foreach (var view in views.views)
			foreach (var item in view.items)
				if (item.gameObj != null && item.gameObj.activeSelf)
				{
					sb.AppendLine(view.viewName + "/" + item.name);
					Show(item.gameObj, sb);
				}
		return sb.ToString();
	}

	/// <summary>
	/// Walks a tree depth-first; table rows and nicks print as one line and end the walk there, and
	/// a text prints only if it is enabled, not fully transparent and not empty.
	/// </summary>
	static void Show(GameObject g, StringBuilder sb)
	{
		if (!g.activeInHierarchy)
			return;
		var load = g.GetComponent<LoadingScreen>();
		var line = g.GetComponent<RecLine>();
		var nick = g.GetComponent<NickScript>();
		var text = g.GetComponent<Text>();
		if (load != null)
			sb.AppendLine("  loading: " + Mathf.Round(load.fillImg.fillAmount * 100) + "%");
		if (line != null)
		{
			// A row whose background is the table's ourPlayerBg is marked with "> ".
			sb.AppendLine("  " + (line.imgBg.color == line.GetComponentInParent<RecTable>().ourPlayerBg ? "> " : "  ") + line.num + ". " + line.playerName + " " + line.playerScore);
			return;
		}
		if (nick != null)
		{
			Vector3 p = nick.thisTransform.position;
			sb.AppendLine("  nick " + nick.nickName + " at " + Mathf.Round(p.x) + "," + Mathf.Round(p.y));
			return;
		}
		if (g.GetComponent<Button>() != null)
			sb.AppendLine("  [" + g.name + "]");
		if (g.GetComponent<InputField>() != null)
			sb.AppendLine("  " + g.name + ": _" + g.GetComponent<InputField>().text + "_");
		if (text != null && text.enabled && text.color.a > 0 && text.text != "")
			sb.AppendLine("  " + g.name + ": " + text.text);
		for (int i = 0; i < g.transform.childCount; i++)
			Show(g.transform.GetChild(i).gameObject, sb);
	}
}
