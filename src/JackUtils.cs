/*
 * Static helpers for game scripts: range tests, changing active or enabled state only when it
 * differs, points on a box's surface, and filtering and ordering of physics cast hits.
 */
using System.Collections;
using UnityEngine;

public static class JackUtils
{
	public delegate void SimpleFunc();

	public static bool ValueInRange(float value, float min, float max)
	{
		return value >= min && value <= max;
	}

	public static void ControllActive(GameObject obj, bool value)
	{
		if (obj.activeSelf != value)
			obj.SetActive(value);
	}

	public static void ControllEnabled(Behaviour beh, bool value)
	{
		if (beh.enabled != value)
			beh.enabled = value;
	}

	/// <summary>
	/// dir picks the spot per axis in the box's local frame, so (0,0,1) gives the centre of the
	/// front face and (1,1,0) an edge; TransformPoint then applies the box's position, rotation and
	/// scale.
	/// </summary>
	public static Vector3 GetBoxEdge_inWorld(BoxCollider box, Vector3 dir)
	{
		return box.transform.TransformPoint(box.center + Vector3.Scale(box.size * 0.5f, dir));
	}

	public static bool FindInCastHits(RaycastHit[] hits, out ArrayList found, StringSet tags, StringSet ignoredTags = null, GameObject ignored = null)
	{
		found = new ArrayList();
		foreach (var h in hits)
		{
			var ob = h.collider.gameObject;
			// A hit is kept only if its tag is wanted, is not in the ignored tags, and its object
			// is not the excluded one.
			if (tags.Contains(ob.tag) && (ignoredTags == null || !ignoredTags.Contains(ob.tag)) && ob != ignored)
				found.Add(h);
		}
		return found.Count > 0;
	}

	public static void SortCastHits(Vector3 from, RaycastHit[] hits)
	{
		System.Array.Sort(hits, (a, b) => Vector3.Distance(from, a.point).CompareTo(Vector3.Distance(from, b.point)));
	}

	public static Vector3 SmoothLerp(Vector3 a, Vector3 b, float t)
	{
		t = Mathf.Clamp01(t);
		// Smoothstep easing: t of 0.5 stays 0.5, while t of 0.25 becomes 0.0625 * 2.5 = 0.15625,
		// so motion eases in and out.
		return Vector3.Lerp(a, b, t * t * (3f - 2f * t));
	}
}
