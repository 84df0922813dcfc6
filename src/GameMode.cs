/// <summary>
/// The game's modes; a growth race is the only one.
/// </summary>
public enum GameMode
{
	GrowthRace
}
