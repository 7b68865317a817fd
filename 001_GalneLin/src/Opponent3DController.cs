/// <summary>
/// The opponent's zombie shown in 3D on the pre-fight screen. It loads, places and holds its
/// zombie, weapon and armour as the player's preview does, at the opponent's own spots.
/// </summary>
public class Opponent3DController : Player3DController
{
}
