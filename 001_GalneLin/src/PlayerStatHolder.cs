/// <summary>
/// The player's statistics as the menu shows them. The game keeps none yet, so it holds nothing.
/// </summary>
[System.Serializable]
public class PlayerStatHolder
{
}
