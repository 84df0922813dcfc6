 /*
  * Component whose constructor, Start and Update all do nothing.
  */
 using UnityEngine;

public class FbTracking : MonoBehaviour
{
	public FbTracking()
	{
	}

	void Start ()
	{
	}
	
	void Update ()
	{
	}
}
