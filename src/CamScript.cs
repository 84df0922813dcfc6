/*
 * Keeps a camera following a character and flags scenery between them for transparency.
 * SetCamToChar takes the follow target and cast point from a MonsterCon and links that MonsterCon
 * back to this camera. UpdatePos, which is called from outside, places the camera along
 * charOrientation and aims it at the target. FixedUpdate casts a ray from the cast point to the
 * camera on each physics step.
 */
using UnityEngine;
using System.Collections;


public class CamScript : JackMonoBehaviour
{
	//============== transform func ================
	[System.NonSerialized]
	public Transform target;
	[System.NonSerialized]
	public Transform castPoint;
	
	public Vector3 charOrientation;
	
	[System.NonSerialized]
	public float distance = 5;
	protected float rlDist = 5;
	
	public NickLayer updateNickLayer;

	Ray ray = new Ray();
	public void SetCamToChar(MonsterCon charCon)
	{
		if (charCon == null)
		{
			target = null;
			castPoint = null;
		}
		else
		{
			target = charCon.posTransform;
			castPoint = charCon.cameraCastPoint;

			charCon.camScript = this;
		}
	}
	public void UpdatePos()
	{
		if(target != null)
		{
			// Each call closes about deltaTime × 5 of the gap, so a change to distance eases in
			// rather than jumping.
			rlDist = Mathf.Lerp(rlDist, distance, Time.deltaTime * 5);
			thisTransform.position = target.position + charOrientation.normalized * rlDist;
			thisTransform.rotation = Quaternion.LookRotation(target.position - thisTransform.position);
		}
		
		if (updateNickLayer != null)
		{
			updateNickLayer.Disp();
		}
	}

	public void AlignCamByTransform(Transform t)
	{
		thisTransform.position = t.position;
		thisTransform.rotation = t.rotation;
	}

	void FixedUpdate ()
	{
		if (castPoint != null)
		{
			ray.origin = castPoint.position;
			Vector3 dir = thisTransform.position - castPoint.position;
			ray.direction = dir;
		
			// Limiting the ray to dir's length stops it at the camera, so objects behind the
			// camera are not hit.
			var castHits = Physics.RaycastAll(ray, dir.magnitude);
			JackUtils.SortCastHits(ray.origin, castHits);
			ArrayList arrList;
			// Only hits tagged transparentable are collected. This class only ever sets
			// isTransparent to true.
			if (JackUtils.FindInCastHits(castHits, out arrList, Tags.transparentable, null, null))
			{
				foreach (RaycastHit o in arrList)
				{
					Env env = o.collider.GetComponent<Env>();
					if (env)
					{
						env.isTransparent = true;
					}
				}
			}
		}
	}
	
	
}
