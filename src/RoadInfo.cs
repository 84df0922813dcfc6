/*
 * Holds the scene's road layout: a static inst set in Start, the RoadNodeComp children, and editor
 * menu steps that fill and link them. SetupNodes must run before SetupDirection, which casts a ray
 * from each node's box in four directions indexed N, S, E, W and stores the first RoadNodeComp
 * hit. The nested RoadNode computes lane points offset by half a road width.
 */
using UnityEngine;
using System;

public class RoadInfo : MonoBehaviour 
{
	public const float RdWid = 8f;
	/// <summary>
	/// Half of RdWid; lane points sit this far from a node centre on both x and z.
	/// </summary>
	public const float RdHlfWid = 4f;
	public static RoadInfo inst = null;
	public RoadGrid grid;
	public Transform roadNodesRoot;
	public RoadNodeComp[] roadComps;

	void Start()
	{
		inst = this;
	}

	[ContextMenu("SetupNodes()")]
	public void SetupNodes()
	{
		roadComps = new RoadNodeComp[roadNodesRoot.childCount];
		for (int i = 0; i < roadNodesRoot.childCount; i++)
			roadComps[i] = roadNodesRoot.GetChild(i).GetComponent<RoadNodeComp>();
	}

	public const int N = 0;
	public const int S = 1;
	public const int E = 2;
	public const int W = 3;
	/// <summary>
	/// These four Vector2 values are the only directions RoadNode accepts, matched by equality.
	/// </summary>
	public static Vector2 north = new Vector2(0, -1);
	public static Vector2 south = new Vector2(0, 1);
	public static Vector2 west = new Vector2(-1, 0);
	public static Vector2 east = new Vector2(1, 0);
	/// <summary>
	/// Indexed by N, S, E, W, so dirs[N] is world +z and dirs[W] is world -x.
	/// </summary>
	public static Vector3[] dirs = { Vector3.forward, Vector3.back, Vector3.right, Vector3.left };

	[ContextMenu("SetupDirection()")]
	public void SetupDirection()
	{
		var r = new Ray();
		foreach (var n in roadComps)
		{
			r.origin = JackUtils.GetBoxEdge_inWorld(n.box, Vector3.zero);
			Debug.Log("Tracing " + n.name);
			for (int j = 0; j < dirs.Length; j++)
			{
				r.direction = dirs[j];
				RaycastHit raycastResult;
				// The ray has unlimited length; a hit without RoadNodeComp leaves directions[j]
				// unchanged, and directions needs at least four slots.
				if (Physics.Raycast(r, out raycastResult, float.PositiveInfinity))
				{
					var node = raycastResult.transform.GetComponent<RoadNodeComp>();
					if (node != null)
					{
						n.directions[j] = node;
					}
				}
			}
		}
	}

	[System.Serializable]
	public class RoadNode
	{
		public Transform tr;

		public Vector3 GetArriveForDir(Vector2 dir)
		{
			if (dir == north)
			{
				// With tr at the origin, arriving for north gives (4,0,-4).
				return tr.position + new Vector3(RdHlfWid, 0f, -RdHlfWid);
			}
			else if (dir == south)
			{
				return tr.position + new Vector3(-RdHlfWid, 0f, RdHlfWid);
			}
			else if (dir == west)
			{
				return tr.position + new Vector3(RdHlfWid, 0f, RdHlfWid);
			}
			else if (dir == east)
			{
				return tr.position + new Vector3(-RdHlfWid, 0f, -RdHlfWid);
			}
			else
			{
				Debug.LogError("Error: Invalid direction!");
				return Vector3.zero;
			}
		}

		public Vector3 GetDepartureForDir(Vector2 dir)
		{
			if (dir == north)
			{
				return tr.position + new Vector3(RdHlfWid, 0f, RdHlfWid);
			}
			else if (dir == south)
			{
				return tr.position + new Vector3(-RdHlfWid, 0f, -RdHlfWid);
			}
			else if (dir == west)
			{
				return tr.position + new Vector3(-RdHlfWid, 0f, RdHlfWid);
			}
			else if (dir == east)
			{
				return tr.position + new Vector3(RdHlfWid, 0f, -RdHlfWid);
			}
			else
			{
				Debug.LogError("Error: Invalid direction!");
				return Vector3.zero;
			}
		}
	}

	[System.Serializable]
	public class RoadRow
	{
		public RoadNode[] nodes;
	}

	[System.Serializable]
	public class RoadGrid
	{
		public RoadRow[] rows;
	}
}
