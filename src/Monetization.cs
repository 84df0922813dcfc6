/*
 * Holds the player's money as a FloatValue saved under the key "money", which reads as
 * Config.startMoney until first set. Every read goes to PlayerPrefs; each write saves first and
 * then tells every listener, and a newly added listener is told the current value at once.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Monetization
{
	public static FloatValue money = new FloatValue("money", Config.startMoney);

	/// <summary>
	/// A number kept in PlayerPrefs; every listener hears each new value.
	/// </summary>
	public class FloatValue
	{
		string prefsKey;
		float startValue;
		List<IFloatValueListener> listeners = new List<IFloatValueListener>();

		public FloatValue(string prefsKey, float startValue)
		{
			this.prefsKey = prefsKey;
			this.startValue = startValue;
		}

		public float value
		{
			get
			{
				return PlayerPrefs.GetFloat(prefsKey, startValue);
			}
			set
			{
				PlayerPrefs.SetFloat(prefsKey, value);
				// A copy is walked so that a listener may remove itself while being told.
				foreach (var l in listeners.ToArray())
					l.Update(value);
			}
		}

		public void AddListener(IFloatValueListener listener)
		{
			listeners.Add(listener);
			listener.Update(value);
		}

		public void RemoveListener(IFloatValueListener listener)
		{
			listeners.Remove(listener);
		}
	}
}
