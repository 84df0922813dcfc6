/*
 * Drives one networked monster. Each frame it moves the monster from player input or a bot's
 * navigation agent, eases its scale, and polls a forward sphere cast to start an attack.
 * MakeHitClbk and EndHitClbk, called from outside this class, eat what is in front; trigger
 * contacts absorb smaller things. Both paths add to eatenSum and pick a grow level, which sets
 * scale, speed, camera distance and car-breaking colliders. Kills and respawns travel as Photon
 * RPCs, and eatenSum is streamed to other clients. Only monsters with isControllable set move,
 * attack and eat locally.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MonsterCon : Photon.MonoBehaviour 
{
	public const float gravitationForce = 10f;
	public Animator anim;
	public Transform posTransform;
	public Transform rotTransform;
	public Transform sclTransform;
	public Transform cameraCastPoint;
	public Transform nickPosition;
	public Transform skinsRoot;
	public Collider[] crashColliders;
	public float castRadius = 0.4f;
	public float castDistance = 0.4f;
	public float rotSpeed = 20f;
	/// <summary>
	/// Values sent to the animator's AttackType; index 0 holds the one last used, as kept by
	/// SetOtherAttackType.
	/// </summary>
	public int[] attackTypes = { 1, 2, 3 };
	/// <summary>
	/// Total size eaten; it doubles as score, feeds GetGrowLvlByEatenSum and is synced over the
	/// network.
	/// </summary>
	public float eatenSum;
	public float camMinDistance = 5f;
	public float camStepDistance = 0.5f;
	/// <summary>
	/// Ordered levels; the index becomes lvlNum in Start, and element 0 is the default level, so
	/// the array must not be empty.
	/// </summary>
	public CharGrowLevel[] growLevels;
	[System.NonSerialized] public int kills;
	[System.NonSerialized] public int winPlace;
	// приватные/внутренние переменные
	[System.NonSerialized] public CamScript camScript;
	[System.NonSerialized] public bool isControlledByAI;
	float checkHitLast = 0f;
	float checkWinLast = 0f;
	/// <summary>
	/// Heading kept apart from rotTransform so RotateTowards turns from it at rotSpeed degrees per
	/// second.
	/// </summary>
	Quaternion rlRotation;
	/// <summary>
	/// Target visual scale from the current level; Update lerps sclTransform toward it, and the
	/// forward cast grows with it.
	/// </summary>
	float scale = 1f;
	/// <summary>
	/// CheckHit runs at most once per 0.1 s while no attack is playing.
	/// </summary>
	float checkHitDelay = .1f;
	float checkWinDelay = .5f;
	bool isControllable_;
	/// <summary>
	/// Empty means not resolved yet; the getter fills it on first read.
	/// </summary>
	string nickName_ = string.Empty;
	CharGrowLevel currGrowLevel_;
	Rigidbody rb_;
	BotAI botAI_;
	int id_ = 0;

	[System.Serializable]
	public class CharGrowLevel
	{
		/// <summary>
		/// eatenSum threshold at which this level is left for a higher one.
		/// </summary>
		public float eatForGrowUp;
		[System.NonSerialized] public int lvlNum;
		public float visScale = 1f;
		public float animSpdMul = 1f;
		public float moveSpeed = 3f;
		public int camSteps = 1;
		/// <summary>
		/// Env sizes inside this range, as checked by JackUtils.ValueInRange, can be eaten by a
		/// hit; Env smaller than canEatMinSize is absorbed on trigger contact instead.
		/// </summary>
		public float canEatMinSize = 0.1f;
		public float canEatMaxSize = 1f;
		public bool canBreakCars = true;
		public bool CanEat(Env e)
		{
			return JackUtils.ValueInRange(e.size, canEatMinSize, canEatMaxSize);
		}
	}

	#region setup props
	public bool isControllable
	{
		get 
		{
			return isControllable_;
		}
		set
		{
			// A monster that is not controllable gets a kinematic Rigidbody; the setter writes
			// only when the value changes.
			if (isControllable_ != value)
			{
				isControllable_ = value;
				if (rb.isKinematic != !value)
					rb.isKinematic = !value;
			}
		}
	}

	public CharGrowLevel currGrowLevel
	{
		get
		{
			// The fallback goes through the setter, so the default level's scale, camera distance
			// and collider state are applied as well.
			if (currGrowLevel_ == null)
				currGrowLevel = growLevels[0];
			return currGrowLevel_;
		}
		set
		{
			currGrowLevel_ = value;
			scale = currGrowLevel_.visScale;
			// Camera distance grows by camStepDistance per step; min 5, step 0.5 and 3 steps give
			// 6.5.
			if (camScript != null)
				camScript.distance = camMinDistance + camStepDistance * currGrowLevel_.camSteps;
			// вкл/выкл возможность бить тачки
			foreach (var col in crashColliders)
				col.enabled = currGrowLevel_.canBreakCars;
		}
	}

	public Rigidbody rb
	{
		get
		{
			if (rb_ == null)
				rb_ = GetComponent<Rigidbody>();
			return rb_;
		}
	}

	public BotAI botAI
	{
		get
		{
			if (botAI_ == null)
				botAI_ = GetComponent<BotAI>();
			return botAI_;
		}
	}

	public int id
	{
		get
		{
			return id_;
		}
		set
		{
			id_ = value;
		}
	}

	public string nickName
	{
		get
		{
			// Bots are named "Bot", and players take their Photon owner's nickname; an empty owner
			// nickname is looked up again on every read.
			if (nickName_ == string.Empty)
				nickName_ = isControlledByAI ? "Bot" : photonView.owner.NickName;
			return nickName_;
		}
		set
		{
			nickName_ = value;	
		}
	}

	public float score
	{
		get
		{
			return eatenSum;
		}
	}
	#endregion

	public static List<MonsterCon> all = new List<MonsterCon>();

	#region init

	void Start () 
	{
		// The self-assignment runs the setter, so the level's scale, camera distance and collider
		// state are applied at start.
		currGrowLevel = currGrowLevel;
		// Snaps straight to the level's scale instead of lerping from the prefab scale.
		sclTransform.localScale = new Vector3(currGrowLevel.visScale, currGrowLevel.visScale, currGrowLevel.visScale);
		// store level nums in inspector list
		for (int i = 0; i < growLevels.Length; i++)
			growLevels[i].lvlNum = i;

		// The first monster to start gets id 1. Nothing in this class removes entries, and
		// destroyed monsters compare equal to null, so readers of all must check for null.
		all.Add(this);

		id = all.Count;
		rlRotation = rotTransform.rotation;
	}
	#endregion

	#region controll
	void FixedUpdate()
	{
	}

	void Update () 
	{
		if (isControllable)
		{
			#region setup scale
			// Eases the uniform scale toward scale at rate 5 per second; only y is compared
			// because all three axes are always set together.
			if (sclTransform.localScale.y != scale)
			{
				float newScl = sclTransform.localScale.y;
				newScl = Mathf.Lerp(newScl, scale, Time.deltaTime * 5f);
				sclTransform.localScale = new Vector3(newScl, newScl, newScl);
			}
			#endregion

			#region driving
			Vector3 moveDir;
			if (isControlledByAI)
			{
				// The agent's speed follows the level, so a bot speeds up as it grows.
				if (botAI.agent.speed != currGrowLevel.moveSpeed)
					botAI.agent.speed = currGrowLevel.moveSpeed;
				
				var agentVel = botAI.agent.velocity;
				agentVel.y = 0f;
				// Expresses agent velocity as a fraction of level speed: with speed 3, a velocity
				// of 1.5 gives a moveDir of length 0.5, which drives the animation blend.
				moveDir = agentVel.normalized * (agentVel.magnitude / currGrowLevel.moveSpeed);
			}
			else // если это игрок и его надо контроллить
			{
				moveDir = FP_Input.MoveInputValue();
				Vector3 input = moveDir;
				// Rotates the input 45 degrees about the vertical axis; with cos = sin ≈ 0.707,
				// input (0,0,1) becomes x = -0.707, z = 0.707.
				float newCos = Mathf.Cos(Mathf.PI/4f);
				float newSin = Mathf.Sin(Mathf.PI/4f);
				moveDir.x = input.x * newCos - input.z * newSin;
				moveDir.z = input.x * newSin + input.z * newCos;
			}

			// Pins the monster to y = 0 every frame.
			Vector3 _posit = posTransform.position;
			_posit.y = 0;
			posTransform.position = _posit;

			// Dead zone of 0.1 per axis; below it the monster stops and its rigidbody velocity is
			// zeroed.
			if (Mathf.Abs(moveDir.x) > .1f || Mathf.Abs(moveDir.z) > .1f)
			{
				float moveBlend = 0f;
				Vector3 rbVel = moveDir * currGrowLevel.moveSpeed;
				moveBlend = moveDir.magnitude;
				// Bots are moved and turned by their agent, so only players get velocity and
				// rotation set here.
				if (!isControlledByAI)
				{
					rb.velocity = rbVel;
					rlRotation = Quaternion.RotateTowards(rlRotation, 
						Quaternion.LookRotation(moveDir.normalized), 
						rotSpeed * Time.deltaTime);
					rotTransform.rotation = rlRotation;
				}

				// Input (1,0,1) has length 1.41 and counts as 1 before animSpdMul is applied.
				moveBlend = Mathf.Clamp01(moveBlend);

				anim.SetFloat("MoveBlend", moveBlend * currGrowLevel.animSpdMul);
			}
			else
			{
				anim.SetFloat("MoveBlend", 0f);
				rb.velocity = Vector3.zero;
				rb.angularVelocity = Vector3.zero;
			}
			#endregion

			#region attacking
			// выполним проверку на удар
			if (!anim.GetBool("Attack") && Time.time > checkHitLast + checkHitDelay)
			{
				// The timestamp is set before the check, so the cast runs at most every
				// checkHitDelay seconds whether or not it hits.
				checkHitLast = Time.time;
				if (CheckHit())
				{
					// While Attack is set, no further checks run until EndHitClbk clears it.
					anim.SetBool("Attack", true);
				}
			}
			#endregion
		}

		#region setup camera
		// Outside the isControllable block, so the camera keeps updating while control is off.
		if (camScript != null)
			camScript.UpdatePos();
		#endregion
	}

	#endregion

	#region eating
	public RaycastHit[] CastForward()
	{
		// Radius and distance scale with the level's size; radius 0.4 at scale 2 becomes 0.8.
		return Physics.SphereCastAll(posTransform.position, castRadius * scale, posTransform.forward, castDistance * scale);
	}

	public bool CheckHit()
	{
		var hitsInFront = CastForward();
		ArrayList hitsArr;
		// Returns true on the first filtered hit this monster can eat.
		if (JackUtils.FindInCastHits(hitsInFront, out hitsArr, Tags.eatable, null, gameObject))
		{
			foreach (RaycastHit h in hitsArr)
			{
				var ob = h.collider.gameObject;
				if (CanEatObject(ob))
				{
					return true;
				}
			}
		}
		return false;
	}

	public void MakeHitClbk()
	{
		if (isControllable)
		{
			// Every eatable-tagged object in the cast is tried, not only the first; the level is
			// re-evaluated once afterwards.
			var hitsInFront = CastForward();
			foreach (RaycastHit h in hitsInFront)
			{
				var ob = h.collider.gameObject;
				if (Tags.eatable.Contains(ob.tag)) // если можно сьесть
				{
					TryEatObject(ob);
				}
			}

			UpdateGrowLevel();
		}
	}

	public void SetOtherAttackType()
	{
		if (attackTypes.Length >= 2)
		{
			// Integer Range(1, Length) never yields index 0, so the type just used is not picked
			// again; the swap then moves the chosen type to index 0. With {1,2,3}, picking index 2
			// plays 3 and leaves {3,2,1}.
			int other = Random.Range(1, attackTypes.Length);
			anim.SetInteger("AttackType", attackTypes[other]);
			// перемещаем другие аттаки поближе к 0
			int n = attackTypes[0];
			attackTypes[0] = attackTypes[other];
			attackTypes[other] = n;
		}
	}

	public void EndHitClbk()
	{
		if (isControllable)
		{
			anim.SetBool("Attack", false);
			SetOtherAttackType();
		}
	}

	public bool CanEatObject(GameObject obj)
	{
		// An Env with positive size is eatable if it fits the level's range; an Env that fails
		// still falls through to the monster check.
		var env = obj.GetComponent<Env>();
		if (env != null && env.size > 0f)
		{
			if (currGrowLevel.CanEat(env))
			{
				return true;
			}
		}
		// если это игрок
		{
			var monsCon = obj.GetComponent<MonsterCon>();
			if (monsCon != null)
			{
				// The prey's level is derived from its synced eatenSum, not from its own
				// currGrowLevel.
				var subLvl = monsCon.GetGrowLvlByEatenSum(monsCon.eatenSum);
				// A living monster exactly one level below can be eaten: at lvlNum 2, prey at
				// lvlNum 1 qualifies but lvlNum 0 does not, since that one is absorbed on contact.
				if (subLvl.lvlNum == currGrowLevel.lvlNum - 1 && !monsCon.anim.GetBool("Death"))
				{
					return true;
				}
				else if (currGrowLevel.lvlNum == growLevels.Length - 1 
					&& subLvl.lvlNum == growLevels.Length - 1
					&& eatenSum > monsCon.eatenSum
					&& !monsCon.anim.GetBool("Death"))
				{
					// At the top level two top-level monsters compare eatenSum, and the larger one
					// eats the smaller.
					return true;
				}
			}
		}
		return false;
	}

	// return true if can eat object
	public bool TryEatObject(GameObject obj)
	{
		// When an object has both components, Env takes precedence.
		if (CanEatObject(obj))
		{
			var env = obj.GetComponent<Env>();
			var monsCon = obj.GetComponent<MonsterCon>();

			if (env != null)
			{
				eatenSum += env.size;
				// Env removal reaches all clients through the match maker's DestEnv RPC, keyed by
				// env.idNum.
				CityMonstersMatchMaker.inst.photonView.RPC("DestEnv", PhotonTargets.All, env.idNum);
				return true;
			}
			else if (monsCon != null)
			{
				kills++;
				// Gains the victim's total scaled by Config.absorbOtherExp.
				eatenSum += monsCon.eatenSum * Config.absorbOtherExp;
				// Kill runs locally first and the RPC goes only to the others, so each client runs
				// it once.
				monsCon.Kill(monsCon.transform.position);
				monsCon.photonView.RPC("Kill", PhotonTargets.Others, monsCon.transform.position);
				return true;
			}
		}
		return false;
	}

	public bool TryAbsorbObject(GameObject obj)
	{
		var env = obj.GetComponent<Env>();
		// Env below the level's minimum eat size is absorbed on contact, with no attack needed.
		if (env != null && env.size < currGrowLevel.canEatMinSize)
		{
			eatenSum += env.size;
			CityMonstersMatchMaker.inst.photonView.RPC("DestEnv", PhotonTargets.All, env.idNum);
			return true;
		}
		else
		{
			var monsCon = obj.GetComponent<MonsterCon>();
			// Living monsters two or more levels below are absorbed on contact; one level below
			// needs a hit.
			if (monsCon != null && monsCon.currGrowLevel.lvlNum < currGrowLevel.lvlNum - 1 && !monsCon.anim.GetBool("Death"))
			{
				kills++;
				eatenSum += monsCon.eatenSum * Config.absorbOtherExp;
				monsCon.Kill(monsCon.transform.position);
				monsCon.photonView.RPC("Kill", PhotonTargets.Others, monsCon.transform.position);
				return true;
			}
		}

		return false;
	}

	public void OnTriggerEnter(Collider other)
	{
		if (isControllable)
		{
			var ob = other.gameObject;
			TryAbsorbObject(ob);

			UpdateGrowLevel();
		}
	}

	/// <summary>
	/// Returns the level with the smallest eatForGrowUp above the sum, and the last array element
	/// once every threshold is passed. With thresholds 10, 30, 60 and sum 25, it returns the level
	/// whose threshold is 30.
	/// </summary>
	public CharGrowLevel GetGrowLvlByEatenSum(float eatenSum)
	{
		CharGrowLevel growLvlObj = null;
		foreach (CharGrowLevel gl in growLevels)
		{
			if (gl.eatForGrowUp > eatenSum)
			{
				if (growLvlObj == null)
				{
					growLvlObj = gl;
				}
				else if (gl.eatForGrowUp < growLvlObj.eatForGrowUp)
				{
					growLvlObj = gl;
				}
			}
		}

		return growLvlObj == null 
			? growLevels[growLevels.Length -1] 
			: growLvlObj;
	}

	[ContextMenu("CheckSomething()")]
	public void CheckFunc()
	{
		var val = GetGrowLvlByEatenSum(eatenSum);
		Debug.Log("FuncVal " + (val != null? "" + val.eatForGrowUp : "null"));
	}

	[ContextMenu("ApplyGrowLvl()")]
	public void ApplyGrowLvl()
	{
		// Recomputes from eatenSum, so unlike UpdateGrowLevel it can also lower the level.
		currGrowLevel = GetGrowLvlByEatenSum(eatenSum);
	}

	public void UpdateGrowLevel()
	{
		// Only moves upward: nothing changes until eatenSum reaches the current level's threshold.
		if (eatenSum >= currGrowLevel.eatForGrowUp)
		{
			var growObj = GetGrowLvlByEatenSum(eatenSum);
			if (growObj != null)
			{
				currGrowLevel = growObj;
			}
		}

		// HUD text is written only for the locally controlled player.
		if (isControllable && !isControlledByAI)
		{
			if (CityMonstersMatchMaker.inst)
			{
				CityMonstersMatchMaker.inst.txtLvl.text = "lvl: " + (currGrowLevel.lvlNum + 1);
				CityMonstersMatchMaker.inst.txtExp.text = "exp: " + eatenSum;
			}
		}
	}

	[PunRPC]
	public void Kill(Vector3 where)
	{
		Debug.Log("void Kill() {");
		// On the controlling client it freezes the monster, plays death and schedules a bot
		// respawn or reports the player's death; on other clients it only disables the collider
		// and moves the body.
		if (isControllable)
		{
			// отключаем у себя управление
			isControllable = false;
			// отключаем коллайдер
			GetComponent<CapsuleCollider>().enabled = false;
			// отправляем в сторону
			transform.position = where;
			// играем анимацию смерти
			anim.SetBool("Death", true);
			anim.SetBool("Attack", false);
			anim.SetFloat("MoveBlend", 0f);
			// отправляем на респаун бота
			if (isControlledByAI)
			{
				// The bot waits Config.autoRessTime seconds; the delegate then moves it to a free
				// spawn point and tells all clients to revive it.
				botAI.waitExpiration = Time.time + Config.autoRessTime;

				botAI.waitEndDelegate 
					= () => {
					transform.position = EnvManager.inst.GetFreeSpawnPoint();
					photonView.RPC("OnRessurection", PhotonTargets.All);
					};

				botAI.sm.SwitchStateTo("waitToTime");
			}
			// показываем, что нужно перезапустить ту игру
			else
			{
				CityMonstersMatchMaker.inst.OnOurPlayerDead();
			}
		}
		else
		{
			// отключаем коллайдер
			GetComponent<CapsuleCollider>().enabled = false;
			// отправляем в сторону
			transform.position = where;
		}
	}

	[PunRPC]
	public void OnRessurection()
	{
		// The collider comes back on every client; control returns only on the owner's client, or
		// on the master client for bots.
		GetComponent<CapsuleCollider>().enabled = true;
		// включаем у себя управление
		if (photonView.owner != null && photonView.owner.ID == PhotonNetwork.player.ID 
			|| PhotonNetwork.isMasterClient && isControlledByAI)
		{
			isControllable = true;
			anim.SetBool("Death", false);
			anim.SetBool("Attack", false);
			anim.SetFloat("MoveBlend", 0f);
			// The level is recomputed from eatenSum, which may lower it.
			ApplyGrowLvl();
		}
	}

	[PunRPC]
	public void SetInfo(string skinName, string nickName, int isBot)
	{
		// Shows only the skin child whose name matches skinName; with no match, all skins are
		// hidden.
		for (int i = 0; i < skinsRoot.childCount; i++)
		{
			Transform skin = skinsRoot.GetChild(i);
			skin.gameObject.SetActive(skin.name == skinName);
		}
		this.nickName = nickName;
		// Any non-zero isBot marks a bot, and bots get a kinematic rigidbody regardless of
		// isControllable.
		isControlledByAI = isBot != 0;

		if (isControlledByAI)
			rb.isKinematic = true;
	}

	public void SetStartPos(Vector3 pos)
	{
		Debug.Log("Monster started!");
		transform.position = pos;
	}
	#endregion

	// сетевая логика
	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{
		// The writing side sends only eatenSum; receivers refresh their level and HUD when it
		// changed.
		if (stream.isWriting)
		{
			stream.SendNext(eatenSum);
		}
		else
		{
			var esum = (float)stream.ReceiveNext();
			if (eatenSum != esum)
			{
				eatenSum = esum;
				UpdateGrowLevel();
			}
		}
	}

	#region switck to master\non master
	/// <summary>
	/// Включает и отключает контроллинг монстра в зависимости от того, ведут ли его или нет 
	/// </summary>
	public void OnMasterClientSwitched(PhotonPlayer newMasterClient)
	{
		// Bot control follows the master client: on the new master its BotAI and control are
		// switched on, on other clients off.
		Debug.LogWarning("OnMasterClientSwitched");
		if (isControlledByAI)
		{
			if (PhotonNetwork.isMasterClient)
			{
				if (!botAI.enabled)
					botAI.enabled = true;

				if (!isControllable)
					isControllable = true;
			}
			else
			{
				if (botAI.enabled)
					botAI.enabled = false;

				if (isControllable)
					isControllable = false;
			}
		}
	}
	#endregion

	/// <summary>
	/// Counts the non-null entries of all, skipping destroyed monsters still in the list.
	/// </summary>
	public static int CalcRealMonstersCount()
	{
		if (all == null)
		{
			return 0;
		}
		else
		{
			int ret = 0;
			foreach (var m in all)
			{
				if (m != null)
				{
					ret++;
				}
			}
			return ret;
		}
	}
}
