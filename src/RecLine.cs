/*
 * One row of a ranking table: setting num, playerName or playerScore stores the value and writes
 * it as text into the matching Text when one is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecLine : MonoBehaviour 
{
	public Text txtNum;
	public Text txtPlayerName;
	public Text txtPlayerScore;
	public Image imgBg;

	string playerName_ = string.Empty;
	float playerScore_ = 0f;
	int num_ = 0;

	public int num
	{
		get { return num_; }
		set 
		{
			num_ = value;
			if (txtNum != null)
				txtNum.text = num_.ToString();
		}
	}

	public string playerName
	{
		get { return playerName_; }
		set 
		{
			playerName_ = value;
			if (txtPlayerName != null)
				txtPlayerName.text = playerName_;
		}
	}

	public float playerScore
	{
		get { return playerScore_; }
		set 
		{
			playerScore_ = value;
			if (txtPlayerScore != null)
				txtPlayerScore.text = playerScore_.ToString();
		}
	}
}
