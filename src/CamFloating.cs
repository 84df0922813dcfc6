/*
 * Makes the object drift around its starting position. Start records that position and picks a
 * first random goal within plus or minus randIn on each axis. Update eases from the previous goal
 * to that goal over floatTime seconds, then picks a new one. Goals are always offset from the
 * start rather than the current spot, so the drift stays within that box.
 */
using UnityEngine;

public class CamFloating : JackMonoBehaviour
{
	public Vector3 randIn;
	private Vector3 start;
	private Vector3 next;
	private Vector3 prev;
	private float t = 0;
	public float floatTime = 1;
	
	// Use this for initialization
	void Start ()
	{
		start = thisTransform.position;

		prev = start;
		next = start + new Vector3(Random.Range(-randIn.x, randIn.x), Random.Range(-randIn.y, randIn.y), Random.Range(-randIn.z, randIn.z));
	}

	// Update is called once per frame
	void Update ()
	{
		if (t < 1)
		{
			// t gains 1/floatTime per second, so a floatTime of 2 makes each leg take two seconds;
			// MoveTowards stops t exactly at 1.
			t = Mathf.MoveTowards(t, 1, (1 / floatTime) * Time.deltaTime);

			thisTransform.position = JackUtils.SmoothLerp(prev, next, t);
		}
		else
		{
			// The frame that finds t at 1 only resets and picks the next goal, without moving the
			// object.
			t = 0;
			prev = next;
			next = start + new Vector3(Random.Range(-randIn.x, randIn.x), Random.Range(-randIn.y, randIn.y), Random.Range(-randIn.z, randIn.z));
		}
	}
	
	/// <summary>
	/// Logs SmoothLerp and Vector3.Lerp at the same five steps for comparison.
	/// </summary>
	[ContextMenu("TestSlerp()")]
	public void TestSlerp()
	{
		Debug.Log(
JackUtils.SmoothLerp(Vector3.zero, Vector3.forward, 0.0f) + " " +
JackUtils.SmoothLerp(Vector3.zero, Vector3.forward, 0.25f) + " " +
JackUtils.SmoothLerp(Vector3.zero, Vector3.forward, 0.50f) + " " +
JackUtils.SmoothLerp(Vector3.zero, Vector3.forward, 0.75f) + " " +
JackUtils.SmoothLerp(Vector3.zero, Vector3.forward, 1.0f) + " "
				  );
		Debug.Log(
Vector3.Lerp(Vector3.zero, Vector3.forward, 0.0f) + " " +
Vector3.Lerp(Vector3.zero, Vector3.forward, 0.25f) + " " +
Vector3.Lerp(Vector3.zero, Vector3.forward, 0.50f) + " " +
Vector3.Lerp(Vector3.zero, Vector3.forward, 0.75f) + " " +
Vector3.Lerp(Vector3.zero, Vector3.forward, 1.0f) + " "
				  );
	}
}
