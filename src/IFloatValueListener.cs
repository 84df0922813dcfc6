/// <summary>
/// Receives each new value of a watched number from Monetization.FloatValue.
/// </summary>
public interface IFloatValueListener
{
	void Update(float value);
}
