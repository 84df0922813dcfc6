/*
 * Holds a nickname and writes it to its Text only when the value changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class NickScript : JackMonoBehaviour 
{
	public Text txtNickName;
	public Image imgBg;
	string nickName_ = string.Empty;

	public string nickName
	{
		get
		{
			return nickName_;
		}

		set
		{
			if (nickName != value)
			{
				nickName_ = value;
				if (txtNickName != null)
					txtNickName.text = nickName_;
			}
		}
	}
}
