 /*
  * A destructible scene piece. BeginFall hides the original and spawns a copy. The copy either is
  * thrown by physics and destroyed after 5 seconds, or shakes and sinks in Fall until its box edge
  * drops below y -1; Restore shows the original again. Setting isTransparent to true swaps in
  * transparentMat and starts CheckTransparent, which switches back once no new true has arrived
  * for timeForRestoreMaterial seconds. The component getters look up their components once and
  * cache them.
  */
 using UnityEngine;
using System.Collections.Generic;

public class Env : JackMonoBehaviour
{
	public const float fallSpd = 10;
	public const float shakeAngleSpd = 360 ;
	public const float amplitudeMin = -10 ;
	public const float amplitudeMax =  10 ;
	public int idNum;
	public float size;
	public Mesh origMesh;
	public GameObject destroyParticle;
	public bool fallByPhysic;
	protected Transform destPartInst;
	public bool isTransparantable;
	public Material transparentMat;
	public Vector3 NPD_TopDir = Vector3.up;
	public Vector3 NPD_ShakeAxis = Vector3.up;
	BoxCollider box_;
	public BoxCollider box
	{
		get {
			if (box_ == null)
			{
				box_ = GetComponent<BoxCollider>();
			}
			return box_;
		}
	}

	bool otherCollidersEnabled_;
	List<Collider> otherColliders_;
	/// <summary>
	/// The first set gathers colliders under each direct child, inactive ones included, and always
	/// applies the value. Later sets with an unchanged value return early. Colliders on the root
	/// itself are not in the list.
	/// </summary>
	public bool otherCollidersEnabled
	{
		get {
			return otherCollidersEnabled_;
		}
		set {
			if (otherColliders_ == null)
			{
				otherColliders_ = new List<Collider>();
				for (int i = 0; i < thisTransform.childCount; i++)
				{
					List<Collider> curColliders = new List<Collider>();
					thisTransform.GetChild(i).GetComponentsInChildren<Collider>(true, curColliders);
					otherColliders_.AddRange(curColliders);
				}
			}
			else if (otherCollidersEnabled_ == value)
			{
				return;
			}

			if (otherColliders_ != null)
			{
				foreach (var other in otherColliders_)
				{
					other.enabled = value;
				}
			}
			otherCollidersEnabled_ = value;
		}
	}

	Rigidbody rb_;
	public Rigidbody rb
	{
		get {
			if (rb_ == null)
			{
				rb_ = GetComponent<Rigidbody>();
			}
			return rb_;
		}
	}

	Material origMat;
	float timeBecomeTransp;
	public const float timeForRestoreMaterial = 0.1f;
	bool isTransparent_;
	public bool isTransparent
	{
		get {
			return isTransparent_;
		}
		// Every true refreshes timeBecomeTransp, so a caller must keep setting it to stay
		// transparent. origMat is captured once, on the first switch.
		set {
			if (!isTransparantable)
			{
				return;
			}
			
			if (value)
			{
				timeBecomeTransp = Time.time;
				if (!isWorkCheckTransparent)
				{
					StartCheckTransparent();
				}
			}

			if (isTransparent_ != value)
			{
				isTransparent_ = value;
				if (isTransparent_)
				{
					if (origMat == null)
					{
						origMat = ren.sharedMaterial;
					}
					ren.sharedMaterial = transparentMat;
				}
				else if (origMat != null)
				{
					ren.sharedMaterial = origMat;
				}
			}
		}
	}

	MeshFilter meshFilter_;
	public MeshFilter meshFilter
	{
		get {
			if (meshFilter_ == null)
			{
				meshFilter_ = GetComponent<MeshFilter>();
				if (meshFilter_ == null)
				{
					meshFilter_ = GetComponentInChildren<MeshFilter>();
				}
			}
			return meshFilter_;
		}
	}

	Renderer ren_;
	public Renderer ren
	{
		get {
			if (ren_ == null)
			{
				ren_ = GetComponent<Renderer>();
				if (ren_ == null)
				{
					ren_ = GetComponentInChildren<Renderer>();
				}
			}
			return ren_;
		}
	}

	/// <summary>
	/// Only reactivates the original; copies made by BeginFall handle their own end.
	/// </summary>
	public void Restore()
	{
		if (!thisGameObject.activeSelf)
		{
			thisGameObject.SetActive(true);
		}
	}

	[ContextMenu("BeginFall()")]
	public void BeginFall()
	{
		// An inactive piece is skipped, so repeated destroy calls do nothing until Restore runs.
		if (thisGameObject.activeSelf)
		{
			GameObject copy = MakeCopy();
			Env copyEnv = copy.GetComponent<Env>();
			copyEnv.size = 0;

			if (fallByPhysic)
			{
				if (copyEnv.rb)
				{
					copyEnv.rb.isKinematic = false;
				}
				copyEnv.box.enabled = true;

				// Turns on the child colliders so the thrown copy collides as a whole.
				copyEnv.otherCollidersEnabled = true;

				if (copyEnv.rb)
				{
					copyEnv.rb.velocity = Vector3.up * 5;
					copyEnv.rb.angularVelocity = new Vector3(Random.Range(-360, 360),
					                                         Random.Range(-360, 360),
					                                         Random.Range(-360, 360));
				}
				Destroy(copy, 5);
			}
			else
			{
				if (copyEnv.rb)
				{
					copyEnv.rb.isKinematic = true;
				}
				copyEnv.box.enabled = false;
				copyEnv.StartCoroutine("Fall");

				if (destroyParticle != null)
				{
					GameObject instPart = Instantiate(destroyParticle, copyEnv.thisTransform);
					copyEnv.destPartInst = instPart.transform;
					copyEnv.destPartInst.position = thisTransform.position;
				}
			}




			// Hidden rather than destroyed, which lets Restore bring it back.
			thisGameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Resets the clone's mesh to origMesh and its material to origMat in case the original was
	/// transparent. The clone is made non-static so it can move and untagged so tag searches skip
	/// it.
	/// </summary>
	GameObject MakeCopy()
	{
		GameObject copy = Instantiate(thisGameObject, thisTransform.position, thisTransform.rotation);
		Env copyEnv = copy.GetComponent<Env>();
		copyEnv.meshFilter.sharedMesh = copyEnv.origMesh;
		if (origMat)
		{
			copyEnv.ren.sharedMaterial = origMat;
		}
		copy.isStatic = false;
		copy.tag = "Untagged";
		return copy;
	}

	/// <summary>
	/// Swings between minRot and maxRot, which are 10 degrees either way about NPD_ShakeAxis, at
	/// 360 degrees per second, so a full 20 degree swing takes about 0.056 seconds. Meanwhile the
	/// piece sinks 10 units per second. The particle stays at ground height y 0 under the piece.
	/// </summary>
	System.Collections.IEnumerator Fall()
	{
		Quaternion origRot = thisTransform.rotation;
		Quaternion minRot = origRot * Quaternion.Euler(NPD_ShakeAxis.x * amplitudeMin,
		                                               NPD_ShakeAxis.y * amplitudeMin,
		                                               NPD_ShakeAxis.z * amplitudeMin);
		Quaternion maxRot = origRot * Quaternion.Euler(NPD_ShakeAxis.x * amplitudeMax,
		                                               NPD_ShakeAxis.y * amplitudeMax,
		                                               NPD_ShakeAxis.z * amplitudeMax);
		bool rev = false;
		while (JackUtils.GetBoxEdge_inWorld(box, NPD_TopDir).y > -1)
		{
			if (!rev)
			{
				if (thisTransform.rotation != maxRot)
				{
					thisTransform.rotation = Quaternion.RotateTowards(thisTransform.rotation, maxRot, shakeAngleSpd * Time.deltaTime);
				}
				else
				{
					rev = true;
				}
			}
			else
			{
				if (thisTransform.rotation != minRot)
				{
					thisTransform.rotation = Quaternion.RotateTowards(thisTransform.rotation, minRot, shakeAngleSpd * Time.deltaTime);
				}
				else
				{
					rev = false;
				}
			}

			thisTransform.position += new Vector3(0, -fallSpd * Time.deltaTime, 0);

			if (destPartInst != null)
			{
				destPartInst.position = new Vector3(thisTransform.position.x, 0, thisTransform.position.z);
			}

			yield return null;
		}
		Destroy(thisGameObject);
	}

	// Deactivation stops the check; a restored piece runs it again.
	void OnEnable()
	{
		if (isWorkCheckTransparent)
		{
			StartCoroutine("CheckTransparent");
		}
	}

	void StartCheckTransparent()
	{
		isWorkCheckTransparent = true;
		StartCoroutine("CheckTransparent");
	}
	bool isWorkCheckTransparent;
	/// <summary>
	/// Waits one frame, then checks once per physics step until the timeout clears isTransparent.
	/// </summary>
	System.Collections.IEnumerator CheckTransparent()
	{
		yield return null;
		do
		{
			yield return new WaitForFixedUpdate();
			if (timeBecomeTransp + timeForRestoreMaterial < Time.time)
			{
				isTransparent = false;
			}
		}
		while (isTransparent);
		isWorkCheckTransparent = false;
	}

	[ContextMenu("InstStatic()")]
	public void InstStatic()
	{
		Instantiate(thisGameObject);
	}
}
