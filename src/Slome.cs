/*
 * Toggles time scale: it is set to f, or back to 1 if already f.
 */
using UnityEngine;
using UnityEngine.UI;

public class Slome : MonoBehaviour 
{
	public void Slomo(float f)
	{
		if (Time.timeScale != f)
		{
			Time.timeScale = f;
		}
		else
		{
			Time.timeScale = 1f;
		}
	}
}
