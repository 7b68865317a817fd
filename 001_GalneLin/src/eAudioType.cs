/// <summary>
/// Four audio kinds, 0 to 3, with no MAX or count entry.
/// </summary>
public enum eAudioType
{
	CRACK,
	BUTTON,
	BREAK,
	SLIDER
}
