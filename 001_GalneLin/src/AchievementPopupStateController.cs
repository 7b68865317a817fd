/// <summary>
/// Controller for the achievement popup state, adding nothing to its base.
/// </summary>
public class AchievementPopupStateController : GalneLin.UIControllerBase
{
    
}
