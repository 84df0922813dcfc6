/*
 * Shows the Photon connection state, player count and master-client flag, writing each Text only
 * when its value changes; the object deactivates itself in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class PhotonStatus : JackMonoBehaviour 
{
	public Text master;
	public Text status;
	public Text join;

	bool lastMasterValue = false;
	/// <summary>
	/// Starts at enum value 0, so a first state equal to 0 is not written until it changes.
	/// </summary>
	ClientState lastConnectionValue = 0;
	int lastJoinCnt = 0;

	void Start()
	{
		JackUtils.ControllActive(thisGameObject, false);
	}

	void Update () 
	{
		if (PhotonNetwork.connectionStateDetailed != lastConnectionValue)
		{
			lastConnectionValue = PhotonNetwork.connectionStateDetailed;
			status.text = lastConnectionValue.ToString();
		}
		int cur = PhotonNetwork.playerList.Length;
		if (cur != lastJoinCnt)
		{
			lastJoinCnt = cur;
			join.text = "joined: " + cur.ToString();
		}

		bool masterVal = PhotonNetwork.isMasterClient;
		if (masterVal != lastMasterValue)
		{
			lastMasterValue = masterVal;
			master.text = masterVal.ToString();
		}
	}
}
