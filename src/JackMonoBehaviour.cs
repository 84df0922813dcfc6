/*
 * A MonoBehaviour base that caches its own transform and game object on first read, so later reads
 * skip the engine's properties.
 */
using UnityEngine;

public class JackMonoBehaviour : MonoBehaviour
{
	Transform thisTransform_;
	GameObject thisGameObject_;

	public Transform thisTransform
	{
		get
		{
			if (thisTransform_ == null)
				thisTransform_ = transform;
			return thisTransform_;
		}
	}

	public GameObject thisGameObject
	{
		get
		{
			if (thisGameObject_ == null)
				thisGameObject_ = gameObject;
			return thisGameObject_;
		}
	}
}
