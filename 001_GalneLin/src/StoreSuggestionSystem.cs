/// <summary>
/// The result screen's link to the store suggestions. Each result screen makes one; the suggestion
/// itself is chosen by GameManager's SuggestionSystemManager, so it holds nothing of its own.
/// </summary>
public class StoreSuggestionSystem
{
    public StoreSuggestionSystem()
    {
    }
}
