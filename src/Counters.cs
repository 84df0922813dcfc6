/*
 * Displays a float in a UI Text: while enabled, the nested listener is registered with
 * Monetization.money, and each update writes prefix followed by the value.
 */
using UnityEngine;
using UnityEngine.UI;

public class Counters : MonoBehaviour 
{
	public FloatCounter money;

	[System.Serializable]
	public class FloatCounter : IFloatValueListener
	{
		public Text text;
		public string prefix = "name: ";

		void IFloatValueListener.Update(float value)
		{
			if (text != null)
				text.text = prefix + value;
		}
	}

	void OnEnable()
	{
		Monetization.money.AddListener(money);
	}

	void OnDisable()
	{
		Monetization.money.RemoveListener(money);
	}
}
