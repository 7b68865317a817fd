/// <summary>
/// A button of the menu's top bar (HUD), handled as a tab so it can be greyed out.
/// </summary>
public class HudTabButton : TabButton
{
}
