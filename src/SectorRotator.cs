using UnityEngine;
using System.Collections;

/// <summary>
/// Points a sector-filled Image at a target in the parent's anchored space, either instantly, at a
/// fixed speed or over a fixed time.
/// </summary>
public class SectorRotator : JackMonoBehaviour {

	[Tooltip("Speed in degrees per seconds. Will be used in RotateToBySpd")]
	public float angleSpd = 360f;

	[Tooltip("Time for rotation in seconds. Will be used in RotateToByTime")]
	public float rotTime = 1f;

	UnityEngine.UI.Image image_;
	RectTransform rectTransform_;

	Quaternion to;
	float timedAngleSpd;

	public UnityEngine.UI.Image image {
		get {
			if (image_ == null) {
				image_ = thisTransform.GetComponent<UnityEngine.UI.Image> ();
			}
			return image_;
		}
	}

	public RectTransform rectTransform {
		get {
			if (rectTransform_ == null) {
				rectTransform_ = thisTransform.GetComponent<RectTransform> ();
			}
			return rectTransform_;
		}
	}

	public Quaternion AngleByDirection(Vector2 pos){

		Vector3 targetDir = pos - rectTransform.anchoredPosition;
		// Atan2(x, y) measures from +Y with clockwise positive, so a target straight to the right
		// gives 90°.
		float angle = Mathf.Atan2(targetDir.x, targetDir.y) * Mathf.Rad2Deg;
		// Shifts by half the filled arc so the sector's middle faces the target, e.g. fillAmount
		// 0.25 fills 90°, so the shift is 45°.
		angle -= (360f * image.fillAmount) / 2;
		// Negated because a positive Z angle turns counterclockwise.
		return Quaternion.AngleAxis(-angle, Vector3.forward);
	}

	///<summary>
	///Rotate to a specified direction by position 
	///</summary>
	public void RotateTo (Vector2 pos){
		rectTransform.rotation = AngleByDirection(pos);
	}

	///<summary>
	///Rotate to a specified direction by position. Rotation speed = angleSpd
	///</summary>
	public void RotateToBySpd (Vector2 pos){
		to = AngleByDirection (pos);
		// Both coroutines share `to`, so both are stopped before starting one. The string forms
		// only stop coroutines started by name.
		StopCoroutine ("CorRotateToBySpd");
		StopCoroutine ("CorRotateToByTime");
		StartCoroutine ("CorRotateToBySpd");
	}

	///<summary>
	///Rotate to a specified direction by position. Rotation time = rotTime
	///</summary>
	public void RotateToByTime (Vector2 pos){
		to = AngleByDirection (pos);

		float angleToTarget = Mathf.Abs (Quaternion.Angle (rectTransform.rotation, to));

		// Speed is fixed once from the current gap, e.g. 90° with rotTime 1 gives 90°/s. rotTime
		// must be above zero.
		timedAngleSpd = angleToTarget / rotTime; 

		StopCoroutine ("CorRotateToBySpd");
		StopCoroutine ("CorRotateToByTime");

		StartCoroutine ("CorRotateToByTime");
	}

	///<summary>
	///Rotate to a specified direction by RectTransform 
	///</summary>
	public void RotateTo (RectTransform rt){
		RotateTo (rt.anchoredPosition);
	}

	///<summary>
	///Rotate to a specified direction by RectTransform. Rotation speed = angleSpd
	///</summary>
	public void RotateToBySpd (RectTransform rt){
		RotateToBySpd (rt.anchoredPosition);
	}

	///<summary>
	///Rotate to a specified direction by RectTransform. Rotation time = rotTime
	///</summary>
	public void RotateToByTime (RectTransform rt){
		RotateToByTime (rt.anchoredPosition);
	}	

	public IEnumerator CorRotateToBySpd(){

		// RotateTowards lands exactly on `to` once the step covers the gap, which ends the loop.
		while (rectTransform.rotation != to) {
			yield return null;
			rectTransform.rotation = Quaternion.RotateTowards(rectTransform.rotation, to, angleSpd * Time.deltaTime);
		}
	}

	public IEnumerator CorRotateToByTime (){
		
		while (rectTransform.rotation != to) {
			yield return null;
			rectTransform.rotation = Quaternion.RotateTowards(rectTransform.rotation, to, timedAngleSpd * Time.deltaTime);	
		}
	}

}
