 /*
  * Runs one networked match session with the Photon library. Connect opens the connection, the
  * Photon callbacks join a random room or create one, then spawn the local character and start a
  * player wait. On the master client, Update closes the room once enough players have joined or
  * the wait has run out, fills the empty slots with bots and sends StartGame to everyone with a
  * shared server start time. While a match runs, Update either counts down the local player's
  * auto-resurrection or checks the match status. The status check ends the match with a win or
  * game-over screen, and WaitForDisconnect then calls Disconnect after a delay. The class keeps
  * shared state in isGameRunning, gameStartedAt and mineMonsterCon.
  */
 using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class CityMonstersMatchMaker : Photon.PunBehaviour
{
	public static CityMonstersMatchMaker inst = null;
	public const float matchTime = 120;
	public const float timeForWaitPlayers = 5;
	
	/// <summary>
	/// Seconds between showing the win or game-over screen and the automatic Disconnect in
	/// WaitForDisconnect.
	/// </summary>
	public const float timeBeforePlayerDisconnect = 5;
	public Text txtLvl;
	public Text txtExp;
	public Text txtTimer;
	public Text txtRessTimer;
	public CamScript camScript;
	public EnvManager envManager;
	public RecTable recTable;
	public GameObject startGameRoot;
	
	[System.NonSerialized]
	public RoomOptions roomOptions;
	[System.NonSerialized]
	public MonsterCon mineMonsterCon;
	[System.NonSerialized]
	public bool isGameRunning;
	/// <summary>
	/// Starts true so the first Connect is allowed. Connect clears it and only
	/// OnDisconnectedFromPhoton sets it again, so no new connection starts before the previous one
	/// has fully closed.
	/// </summary>
	bool wasSuccesfulyDisconnected = true;
	float gameStartedAt;
	List<MonsterCon> bots;
	bool haveOurToServDelta;
	float ourToServDelta;
	string selectedPlayerName_ = string.Empty;
	string selectedCharSkin_ = string.Empty;
	/// <summary>
	/// Loads the name from PlayerPrefs on first read. When nothing is stored, the default goes
	/// through the setter, so it is also written back to PlayerPrefs.
	/// </summary>
	public string selectedPlayerName
	{
		get {
			if (selectedPlayerName_ == string.Empty)
			{
				selectedPlayerName_ = PlayerPrefs.GetString("selectedPlayerName");
				if (selectedPlayerName_ == string.Empty)
				{
					selectedPlayerName = "PlayerName";
				}
			}
			return selectedPlayerName_;
		}
		set {
			selectedPlayerName_ = value;
			PlayerPrefs.SetString("selectedPlayerName", selectedPlayerName_);
		}
	}
	/// <summary>
	/// Same lazy load and stored default as selectedPlayerName, under the key selectedCharSkin.
	/// </summary>
	public string selectedCharSkin
	{
		get {
			if (selectedCharSkin_ == string.Empty)
			{
				selectedCharSkin_ = PlayerPrefs.GetString("selectedCharSkin");
				if (selectedCharSkin_ == string.Empty)
				{
					selectedCharSkin = "Character_Big_Ork_01";
				}
			}
			return selectedCharSkin_;
		}
		set {
			selectedCharSkin_ = value;
			PlayerPrefs.SetString("selectedCharSkin", selectedCharSkin_);
		}
	}
	public static int playersCount
	{
		get {
			return PhotonNetwork.playerList.Length;
		}
	}
	bool isStartingNow;
	/// <summary>
	/// ServerTimestamp is in milliseconds, so 123456 becomes 123.456 seconds, the unit that
	/// gameStartedAt and matchTime use.
	/// </summary>
	public float servTime
	{
		get {
			return PhotonNetwork.ServerTimestamp * 0.001f;
		}
	}

	public void Awake()
	{
		inst = this;
	}

	void Start()
	{
		Debug.Log("platform "+Application.platform);
		
		if (startGameRoot != null)
		{
			// Android shows the start UI at once. The listed editor, desktop and iPhone platforms
			// hide it until FBAnalitic_OnInit runs or three seconds pass, whichever comes first.
			// Other platforms leave it as it is.
			switch (Application.platform)
			{
				case RuntimePlatform.Android:
					JackUtils.ControllActive(startGameRoot, true);
					break;
				case RuntimePlatform.OSXEditor:
				case RuntimePlatform.OSXPlayer:
				case RuntimePlatform.IPhonePlayer:
				case RuntimePlatform.WindowsEditor:
					Debug.Log("Init facebook Analitic");
					JackUtils.ControllActive(startGameRoot, false);
					StartCoroutine("ShowPlayButtonLater");
					break;
				default:
					break;
			}
		}
	}

	IEnumerator ShowPlayButtonLater()
	{
		yield return new WaitForSeconds(3);
		JackUtils.ControllActive(startGameRoot, true);
	}
	
	void FBAnalitic_OnInit()
	{
		Debug.Log("facebook analitic IS INITED");
		
		// Cancels the timed fallback so the root is not toggled again later.
		StopCoroutine("ShowPlayButtonLater");
		JackUtils.ControllActive(startGameRoot, true);
	}
	
	void FBAnalitic_OnHide(bool isUnityShown)
	{
		Debug.Log("FBAnalitic_OnHide("+isUnityShown+")");
	}
	
	public void FB_OnGameStarted()
	{
	}
	
	public void FB_OnGameEnded()
	{
		Debug.Log("FB_OnGameEnded()");
	}

	public bool Connect()
	{
		if (!PhotonNetwork.connected && wasSuccesfulyDisconnected)
		{
			wasSuccesfulyDisconnected = false;
			
			InRoomRoundTimer inRoomRoundTimer =
				GetComponent<InRoomRoundTimer>();
			// A timer component left disabled by an earlier session is switched back on before the
			// new connection.
			if (inRoomRoundTimer != null && !inRoomRoundTimer.enabled)
			{
				inRoomRoundTimer.enabled = true;
			}
			
			// Clears the record table and the MonsterCon.all list from any previous match before
			// new characters spawn.
			recTable.ResetTable();
			MonsterCon.all = new List<MonsterCon>();
			PhotonNetwork.ConnectUsingSettings(Config.networkVersion);
			isStartingNow = true;
			return true;
		}
		return false;
	}

	public void Disconnect()
	{
		if (PhotonNetwork.connected)
		{
			// Stops a pending delayed disconnect so it cannot fire during a later session.
			StopCoroutine("WaitForDisconnect");
			if (mineMonsterCon != null)
			{
				if (mineMonsterCon.camScript != null)
				{
					mineMonsterCon.camScript.SetCamToChar(null);
				}
				mineMonsterCon = null;
			}
			PhotonNetwork.Disconnect();
			isStartingNow = false;
			isGameRunning = false;
			envManager.RestoreEnvs();
		}
	}

	public override void OnDisconnectedFromPhoton()
	{
		wasSuccesfulyDisconnected = true;
	}

	public override void OnJoinedLobby()
	{
		Debug.Log("OnJoinedLobby");
		// Both this callback and OnConnectedToMaster go straight to a random room. A failed join
		// leads to OnPhotonRandomJoinFailed, which creates a visible room capped at
		// Config.maxPlayersInRoom.
		PhotonNetwork.JoinRandomRoom();
	}

	public override void OnConnectedToMaster()
	{
		Debug.Log("OnConnectedToMaster");
		PhotonNetwork.JoinRandomRoom();
	}

	public void OnPhotonRandomJoinFailed()
	{
		Debug.Log("OnPhotonRandomJoinFailed");
		
		roomOptions = new RoomOptions();
		roomOptions.MaxPlayers = Config.maxPlayersInRoom;
		roomOptions.IsVisible = true;
		TypedLobby typedLobby = new TypedLobby();
		PhotonNetwork.CreateRoom(string.Empty, roomOptions, typedLobby);
	}

	public override void OnJoinedRoom()
	{
		Debug.Log("OnJoinedRoom");
		
		ViewController.ShowViewItem("vGameUi/WaitUi");
		GameObject createdObj = PhotonNetwork.Instantiate("FR_Character", Vector3.zero, Quaternion.identity, 0);
		mineMonsterCon = createdObj.GetComponent<MonsterCon>();
		camScript.SetCamToChar(mineMonsterCon);
		// Camera distance comes from the character's current grow level times its per-step
		// distance.
		camScript.distance = mineMonsterCon.currGrowLevel.camSteps * mineMonsterCon.camStepDistance;
		
		Debug.Log("Monster created!");
		Vector3 freeRandPos = envManager.GetFreeSpawnPoint();
		mineMonsterCon.SetStartPos(freeRandPos);
		
		PhotonNetwork.player.NickName = selectedPlayerName;
		// AllBuffered keeps the call in the room, so players who join later also apply this skin
		// and name. The last argument is 0 here and 1 for bots in CreateBot.
		mineMonsterCon.photonView.RPC("SetInfo", PhotonTargets.AllBuffered, 
			selectedCharSkin, PhotonNetwork.player.NickName, 0
		);
		StartWaitForPlayers();
	}

	public override void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
	{
		Debug.Log("PlayerConnected: "+newPlayer+" count: "+PhotonNetwork.playerList.Length);
	}

	public void StartWaitForPlayers()
	{
		checkPlayersBeforeStartGame = true;
		// A local Time.time value, which Update compares against timeForWaitPlayers.
		roomWasOpened = Time.time;
	}

	
	bool checkPlayersBeforeStartGame;
	float roomWasOpened;
	public void CloseRoomAndStartGame()
	{

		checkPlayersBeforeStartGame = false;

		// Hiding and closing the room stops further joins, so the bot count below stays valid.
		PhotonNetwork.room.IsVisible = false;
		PhotonNetwork.room.IsOpen = false;

		if (PhotonNetwork.isMasterClient)
		{
			bots = new List<MonsterCon>();



			int existsMonsterCount = MonsterCon.CalcRealMonstersCount();
			// With 3 real monsters and a cap of 10, i runs from 3 to 9 and creates 7 bots.
			for (int i = existsMonsterCount; i < Config.maxPlayersInRoom; i++)
			{
				CreateBot();
			}
		}

		// The master's servTime is sent so every client measures the match from the same server
		// moment.
		photonView.RPC("StartGame", PhotonTargets.All, servTime);
	}

	[PunRPC]
	void DestEnv(int envNum)
	{
		envManager.DestEnv(envNum);
	}

	[PunRPC]
	void StartGame(float startByServTime)
	{
		if (PhotonNetwork.isMasterClient)
		{
			// The bots list is filled only on the master client, so only the master enables bot
			// AI.
			foreach (var bot in bots)
			{
				bot.botAI.enabled = true;
				bot.isControllable = true;
			}
		}

		isGameRunning = true;
		isStartingNow = false;
		checkPlayersBeforeStartGame = false;
		gameStartedAt = startByServTime;

		ViewController.GetById("vGameUi").ShowViewItem("InGameUi");
		mineMonsterCon.isControllable = true;
		
		FB_OnGameStarted();
	}

	[PunRPC]
	void EndGame()
	{
	}
	
	float waitDeathTimeoutBegin;
	/// <summary>
	/// Resurrection wait, Config.autoRessTime, which is 5 seconds.
	/// </summary>
	float waitDeathTimeoutDelay = Config.autoRessTime;
	float checkGameStLast;
	/// <summary>
	/// Never assigned here, so it stays 0 and the status check runs on every frame that reaches
	/// that branch.
	/// </summary>
	float checkGameStDelay;
	void Update()
	{
		// While the local character is not controllable during a match, this counts down to
		// resurrection. If death was at Time.time 10, autoRessTime is 15, and at 12.3 the label
		// shows (int)2.7, which is 2.
		if (isGameRunning && !mineMonsterCon.isControllable)
		{
			float autoRessTime = waitDeathTimeoutBegin + waitDeathTimeoutDelay;
			if (Time.time > autoRessTime)
			{
				mineMonsterCon.transform.position = envManager.GetFreeSpawnPoint();
				mineMonsterCon.photonView.RPC("OnRessurection", PhotonTargets.All);
				
				JackUtils.ControllEnabled(txtRessTimer, false);
				txtRessTimer.text = string.Empty;
			}
			else
			{
				JackUtils.ControllEnabled(txtRessTimer, true);
				int timeRemain = (int)(autoRessTime - Time.time);
				txtRessTimer.text = timeRemain.ToString();
			}
		}
		else if (Time.time > checkGameStLast + checkGameStDelay)
		{
			checkGameStLast = Time.time;
			ControllGameStatus();
		}
		// With a minimum of 1, a maximum of 10 and a 5 second wait, a master alone in the room
		// starts 5 seconds after joining, and a full room starts at once.
		if (checkPlayersBeforeStartGame && PhotonNetwork.isMasterClient && playersCount >= Config.minPlayersInRoom
			&& (playersCount >= Config.maxPlayersInRoom || Time.time > roomWasOpened + timeForWaitPlayers))
		{
			CloseRoomAndStartGame();
		}
	}

	public void OnOurPlayerDead()
	{
		// Marks the start of the countdown that Update reads while the character is not
		// controllable.
		waitDeathTimeoutBegin = Time.time;
	}

	void ControllGameStatus()
	{
		
		bool isTimeOver = false;
		bool isSingleAlone = false;
		if (isGameRunning)
		{
			// If gameStartedAt is 1000, the match ends at server time 1120. At 1045.5 there are
			// 74.5 seconds left; the floor is 74, which shows as "1:14".
			float gameEndTime = gameStartedAt + matchTime;
			isTimeOver = servTime >= gameEndTime;
			
			int existsMonsterCount = MonsterCon.CalcRealMonstersCount();
			isSingleAlone = existsMonsterCount == 1;

			float timeRemain = gameEndTime - servTime;

			int timeRemainInt = Mathf.FloorToInt(timeRemain);
			int remainMinutes = timeRemainInt / 60;
			int remainSecs = timeRemainInt - remainMinutes * 60;
			txtTimer.text =  "time remain: " + remainMinutes + ":" + remainSecs.ToString("00");
			
			if (isTimeOver || isSingleAlone)
			{
				Debug.Log("EndGame");
				
				isGameRunning = false;
			}
			
			if (isTimeOver)
			{
				Debug.Log("timeIsOver");
				recTable.Disp();
				// If playerRecInfo is null, this branch shows no screen, and only the alone check
				// below can end with YouWin.
				if (recTable.playerRecInfo != null)
				{
					mineMonsterCon.winPlace = recTable.playerRecInfo.num;
					if (mineMonsterCon.winPlace == 1)
					{
						
						YouWin();
						
						FB_OnGameEnded();
					}
					else
					{
						GameOver();
						
						FB_OnGameEnded();
					}
					return;
				}
			}

			if (isSingleAlone)
			{
				Debug.Log("youAreAlone");
				YouWin();
				FB_OnGameEnded();
			}
		}
	}

	public void GameOver()
	{
		isGameRunning = false;
		ViewController.GetById("vGameUi").ShowViewItem("GameOverUi");
		StartCoroutine("WaitForDisconnect");
	}

	public void YouWin()
	{
		isGameRunning = false;
		ViewController.GetById("vGameUi").ShowViewItem("YouWinUi");
		// Freezes the local character and resets its animator parameters so the win screen shows
		// it idle.
		mineMonsterCon.isControllable = false;
		mineMonsterCon.anim.SetFloat("MoveBlend", 0);
		mineMonsterCon.anim.SetBool("Attack", false);
		mineMonsterCon.anim.SetBool("Death", false);
		StartCoroutine("WaitForDisconnect");
	}

	IEnumerator WaitForDisconnect()
	{
		yield return new WaitForSeconds(timeBeforePlayerDisconnect);
		Disconnect();
	}

	public void CreateBot()
	{
		// A scene object belongs to the room rather than to a player, which suits bots created by
		// the master.
		GameObject createdObj = PhotonNetwork.InstantiateSceneObject("FR_Character", Vector3.zero, Quaternion.identity, 0, null);
		MonsterCon newBot = createdObj.GetComponent<MonsterCon>();
		bots.Add(newBot);
		newBot.isControlledByAI = true;

		Debug.Log("Bot created! At "+newBot.transform.position);
		Vector3 freeRandPos = envManager.GetFreeSpawnPoint();
		Debug.Log("freeRandPos "+freeRandPos);
		newBot.SetStartPos(freeRandPos);
		newBot.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;

		int randSkinNum = 
			Random.Range(0, newBot.skinsRoot.childCount);
		string skinName = newBot.skinsRoot.GetChild(randSkinNum).name;
		string randName = BotName.GetRandomName();

		newBot.photonView.RPC("SetInfo", 
			PhotonTargets.AllBuffered, skinName, randName, 1);
	}
	
	[ContextMenu("ClearPrefs()")]
	public void ClearPrefs()
	{
		// Deletes every stored preference, but the cached name and skin fields keep their values
		// until the next run.
		PlayerPrefs.DeleteAll();
		Debug.LogWarning("Prefs cleared.");
	}

}
