/*
 * Gives the MonsterCon on this GameObject, fetched on first access and then cached.
 */
using UnityEngine;

public class CharNetworking : Photon.MonoBehaviour
{
	MonsterCon charCon_ = null;
	public MonsterCon charCon
	{
		get
		{
			if (charCon_ == null)
			{
				charCon_ = GetComponent<MonsterCon>();
			}
			return charCon_;
		}
	}

}
