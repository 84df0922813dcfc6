/*
 * Tracks whether a skin is bought, stored in PlayerPrefs under a key built from the object's name;
 * skins available at start always count as bought.
 */
using UnityEngine;

public class SkinInfo : JackMonoBehaviour 
{
	public bool availableAtStart = false;
	public string dispName = "SkinName";
	public float price = 1f;

	public bool isBought
	{
		get
		{
			return availableAtStart 
				? true 
				: PlayerPrefs.GetInt("skinIsBought_" + thisTransform.name) == 1;
		}
		set
		{
			PlayerPrefs.SetInt("skinIsBought_" + thisTransform.name, value? 1 : 0);
		}
	}
}
