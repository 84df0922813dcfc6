/*
 * Road node that caches its BoxCollider on first read and keeps neighbour nodes per direction
 * index, as filled by RoadInfo.SetupDirection. GetArriveForDir and GetDepartureForDir return a
 * corner point offset by half a road width on x and z, picked by direction index; any other index
 * logs an error and returns the origin.
 */
using UnityEngine;

public class RoadNodeComp : JackMonoBehaviour 
{
	BoxCollider box_;
	/// <summary>
	/// Indexed by RoadInfo.N, S, E, W.
	/// </summary>
	public RoadNodeComp[] directions;


	public BoxCollider box
	{
		get
		{
			if (box_ == null)
				box_ = GetComponent<BoxCollider>();
			return box_;
		}
	}

	public Vector3 GetArriveForDir(int dir)
	{
		if (dir == RoadInfo.N)
		{
			return thisTransform.position + new Vector3(RoadInfo.RdHlfWid, 0f, -RoadInfo.RdHlfWid);
		}
		else if (dir == RoadInfo.S)
		{
			return thisTransform.position + new Vector3(-RoadInfo.RdHlfWid, 0f, RoadInfo.RdHlfWid);
		}
		else if (dir == RoadInfo.W)
		{
			return thisTransform.position + new Vector3(RoadInfo.RdHlfWid, 0f, RoadInfo.RdHlfWid);
		}
		else if (dir == RoadInfo.E)
		{
			return thisTransform.position + new Vector3(-RoadInfo.RdHlfWid, 0f, -RoadInfo.RdHlfWid);
		}
		else
		{
			Debug.LogError("Error: Invalid direction!");
			return Vector3.zero;
		}
	}

	public Vector3 GetDepartureForDir(int dir)
	{
		if (dir == RoadInfo.N)
		{
			// The departure point for N mirrors its arrival on z: (4,0,4) versus (4,0,-4) from the
			// node.
			return thisTransform.position + new Vector3(RoadInfo.RdHlfWid, 0f, RoadInfo.RdHlfWid);
		}
		else if (dir == RoadInfo.S)
		{
			return thisTransform.position + new Vector3(-RoadInfo.RdHlfWid, 0f, -RoadInfo.RdHlfWid);
		}
		else if (dir == RoadInfo.W)
		{
			return thisTransform.position + new Vector3(-RoadInfo.RdHlfWid, 0f, RoadInfo.RdHlfWid);
		}
		else if (dir == RoadInfo.E)
		{
			return thisTransform.position + new Vector3(RoadInfo.RdHlfWid, 0f, -RoadInfo.RdHlfWid);
		}
		else
		{
			Debug.LogError("Error: Invalid direction!");
			return Vector3.zero;
		}
	}
}
