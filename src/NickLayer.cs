/*
 * Puts name labels over monsters about every 0.1 seconds. A pool of labels, one per allowed room
 * player, is built on first use; each frame the first labels get a live monster's name and screen
 * position, and the rest are hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class NickLayer : JackMonoBehaviour 
{
	public GameObject sampleNickName;
	public Camera gameCam;
	List<NickScript> nicks_;
	float dispDelay = 0.1f;
	float dispLast = 0f;
	RectTransform thisRT;

	public List<NickScript> nicks
	{
		get
		{
			if (nicks_ == null)
			{
				nicks_ = new List<NickScript>();
				for (int i = 0; i < Config.maxPlayersInRoom; i++)
				{
					var obj = Instantiate(sampleNickName, thisTransform);
					nicks_.Add(obj.GetComponent<NickScript>());
				}
			}
			return nicks_;
		}
	}


	void Update () 
	{
		if (Time.time > dispLast + dispDelay)
			Disp();
	}

	public void Disp()
	{
		int usedNicks = 0;

		foreach (var m in MonsterCon.all)
		{
			if (m != null)
			{
				var screenPos = gameCam.WorldToScreenPoint(m.nickPosition.position);
				// Monsters beyond the pool size get no label.
				if (usedNicks < nicks.Count && IsPosOnScreen(screenPos))
				{
					var nick = nicks[usedNicks++];
					nick.nickName = m.nickName;
					JackUtils.ControllActive(nick.thisGameObject, true);
					nick.thisTransform.position = screenPos;
				}
			}
		}

		for (int i = usedNicks; i < nicks.Count; i++)
			JackUtils.ControllActive(nicks[i].thisGameObject, false);

		// Update calls Disp again once dispDelay has passed since this time.
		dispLast = Time.time;
	}

	[ContextMenu("TestSome()")]
	public void TestSome()
	{
		Debug.Log(Screen.width);
		Debug.Log(Screen.height);
	}

	public bool IsPosOnScreen(Vector3 pos)
	{
		return true;
	}
}
