using UnityEngine;

/// <summary>
/// The fight's sound, on the level controller's object: plays the sound effects the fight asks for
/// and the fight music, which grows more intense as the player's health runs low and steps up once
/// more for the finish.
/// </summary>
public class AudioControllerInGame : MonoBehaviour
{
	#region INSPECTOR_VARS
	[SerializeField]
	private PlaylistController m_playListController;

	[SerializeField]
	private string m_playlistName = "FightMusic";

	/// <summary>
	/// The fight's music clips, from the calmest to the most intense.
	/// </summary>
	[SerializeField]
	private string[] m_fightClips = new string[0];
	#endregion INSPECTOR_VARS

	#region MY_VARS
	private int m_currentClip = -1;
	#endregion MY_VARS

	#region PUBLIC_METHODS
	/// <summary>
	/// Starts the fight music with its calmest clip.
	/// </summary>
	public void Init()
	{
		if (null != m_playListController)
		{
			m_playListController.ChangePlaylist(m_playlistName, false);
		}
		m_currentClip = -1;
		PlayClip(0);
	}

	/// <summary>
	/// Plays one variation of a sound group, e.g. ("sfx", "ufz_sfx_timer").
	/// </summary>
	public void PlayCustomSound(string a_soundGroup, string a_variation)
	{
		MasterAudio.PlaySound(a_soundGroup, 1.0f, null, 0.0f, a_variation);
	}

	/// <summary>
	/// Moves the music one clip on (the finishing moment of the fight).
	/// </summary>
	public void PlayNextClip()
	{
		PlayClip(m_currentClip + 1);
	}

	/// <summary>
	/// The player's health share (0..1) sets how intense the music is; it never goes back to a
	/// calmer clip.
	/// </summary>
	public void SetIntensityValue(float a_playerHealth)
	{
		int clip = Mathf.RoundToInt((1.0f - Mathf.Clamp01(a_playerHealth)) * (m_fightClips.Length - 1));
		if (clip > m_currentClip)
		{
			PlayClip(clip);
		}
	}
	#endregion PUBLIC_METHODS

	#region PRIVATE_METHODS
	private void PlayClip(int a_clip)
	{
		if (a_clip >= m_fightClips.Length)
		{
			return;
		}
		m_currentClip = a_clip;
		if (null != m_playListController)
		{
			m_playListController.TriggerPlaylistClip(m_fightClips[a_clip]);
		}
	}
	#endregion PRIVATE_METHODS
}
