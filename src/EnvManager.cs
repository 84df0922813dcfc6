 /*
  * Owns the scene's destructible pieces and spawn points. envList is built once from the child Env
  * components, and DestEnv finds a piece by its position in that list, the same traversal order
  * SetIdsAndMeshToAll uses to number idNum. GetFreeSpawnPoint prefers points away from existing
  * monsters. The context-menu methods are editor helpers.
  */
 using UnityEngine;
using System.Collections.Generic;

public class EnvManager : MonoBehaviour
{
	public static EnvManager inst = null;

	public Transform spawnPointRoot;
	List<Env> envList_;

	public List<Env> envList
	{
		get {
			if (envList_ == null)
			{
				envList_ = new List<Env>(GetComponentsInChildren<Env>());
			}
			return envList_;
		}
	}

	void Awake()
	{
		inst = this;
	}

	/// <summary>
	/// A point is busy when any object tagged Player with a MonsterCon is within 10 units of it.
	/// With 4 points and 3 of them busy, the remaining point is returned. If every point is busy,
	/// any point is picked.
	/// </summary>
	public Vector3 GetFreeSpawnPoint()
	{
		GameObject[] monsters = GameObject.FindGameObjectsWithTag("Player");
		List<Transform> busyPoints = new List<Transform>();
		foreach (var monsterObj in monsters)
		{
			if (monsterObj.GetComponent<MonsterCon>() != null)
			{
				busyPoints.Add(monsterObj.transform);
			}
		}

		List<Transform> freePoints = new List<Transform>();
		for (int i = 0; i < spawnPointRoot.childCount; i++)
		{
			Transform point = spawnPointRoot.GetChild(i);
			bool isNear = false;
			foreach (var busyPoint in busyPoints)
			{
				if (Vector3.Distance(point.position, busyPoint.position) < 10)
				{
					isNear = true;
					break;
				}
			}
			if (!isNear)
			{
				freePoints.Add(point);
			}
		}

		Vector3 freeRandPos;
		if (freePoints.Count > 0)
		{
			int rand = Random.Range(0, freePoints.Count);
			freeRandPos = freePoints[rand].position;
		}
		else
		{
			int rand = Random.Range(0, spawnPointRoot.childCount);
			freeRandPos = spawnPointRoot.GetChild(rand).position;
		}

		return freeRandPos;
	}

	[ContextMenu("Set_IdsMeshColls_ToAll()")]
	public void SetIdsAndMeshToAll()
	{
		Env[] envs = GetComponentsInChildren<Env>();
		Debug.Log("Was finded "+envs.Length+" Envs in this root");


		int currId = 0;
		foreach (Env env in envs)
		{
			env.idNum = currId++;
			env.origMesh = env.meshFilter.sharedMesh;
			env.otherCollidersEnabled = false;
		}
			Debug.Log("SetIdsAndMeshToAll() is Succesfull");
	}

	Env GetEnvById(int id)
	{
		// Out-of-range ids give null, so DestEnv ignores them.
		if (JackUtils.ValueInRange(id, 0f, envList.Count-1))
		{
			return envList[id];
		}
		return null;
	}

	public void DestEnv(int idNum)
	{
		Env env = GetEnvById(idNum);
		if (env != null)
		{
			env.BeginFall();
		}
	}

	[ContextMenu("RestoreEnvs")]
	public void RestoreEnvs()
	{
		foreach (Env env in envList)
		{
			env.Restore();
		}
	}
	[ContextMenu("CalcEnv()")]
	public void CalcEnv()
	{
		HashSet<Material> matSet = new HashSet<Material>();
		Renderer[] rens = GetComponentsInChildren<Renderer>();
		Debug.Log("rens "+rens.Length);
		foreach (var ren in rens)
		{
			matSet.Add(ren.sharedMaterial);
			if (ren.sharedMaterial.name == "10 - Default")
			{
				Debug.Log(ren.gameObject.name);
			}
		}
		Debug.Log("matSet.Count "+matSet.Count);

		foreach (Material mat in matSet)
		{
			Debug.Log("mat.name "+mat.name);
		}
	}
}
