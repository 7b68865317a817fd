// Stand-in for the MasterAudio package: no sound is played. The static MasterAudio keeps the
// volumes, mute and pause flags, the sound groups (a GameObject each) and the playlist started.
// A group that the game grabs but that no scene here defines is made on demand.
using System.Collections.Generic;
using UnityEngine;

public class MasterAudio : MonoBehaviour
{
    private static readonly Dictionary<string, MasterAudioGroup> s_groups = new Dictionary<string, MasterAudioGroup>();

    public static float MasterVolumeLevel { get; set; } = 1f;
    public static float PlaylistMasterVolume { get; set; } = 1f;
    public static bool PlaylistsMuted { get; set; }
    private static bool s_mixerPaused, s_everythingPaused;
    private static string s_playlistName;

    public static bool SoundGroupExists(string sType) { return Group(sType) != null; }

    public static MasterAudioGroup GrabGroup(string sType, bool logIfMissing = true)
    {
        MasterAudioGroup group = Group(sType);
        if (group != null) return group;
        if (logIfMissing) Debug.Log("MasterAudio: no Sound Group '" + sType + "' in this scene; one is made.");
        return MakeGroup(sType);
    }

    public static Transform CreateNewSoundGroup(DynamicSoundGroup aGroup, string groupName, bool errorOnExisting = true)
    {
        if (Group(groupName) != null)
        {
            if (errorOnExisting) Debug.LogError("MasterAudio: Sound Group '" + groupName + "' already exists.");
            return null;
        }
        return MakeGroup(groupName).transform;
    }

    public static void RemoveSoundGroup(Transform groupTrans)
    {
        if (groupTrans == null) return;
        s_groups.Remove(groupTrans.name);
        Destroy(groupTrans.gameObject);
    }

    public static void PauseSoundGroup(string sType)
    {
        MasterAudioGroup group = Group(sType);
        if (group != null) group.isPaused = true;
    }

    /// <summary>No sound is played; says whether the group exists and is audible.</summary>
    public static bool PlaySound(string sType, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f,
                                 string variationName = null, bool isChaining = false, bool isSingleSubscribedPlay = false)
    {
        MasterAudioGroup group = Group(sType);
        return group != null && !group.isMuted && !group.isPaused && !s_mixerPaused && !s_everythingPaused;
    }

    public static void StartPlaylist(string playlistName) { s_playlistName = playlistName; }
    public static void PauseMixer() { s_mixerPaused = true; }
    public static void UnpauseMixer() { s_mixerPaused = false; }
    public static void PauseEverything() { s_everythingPaused = true; }
    public static void UnpauseEverything() { s_everythingPaused = false; }

    private static MasterAudioGroup Group(string name)
    {
        return name != null && s_groups.TryGetValue(name, out MasterAudioGroup g) && g != null ? g : null;
    }

    private static MasterAudioGroup MakeGroup(string name)
    {
        GameObject go = new GameObject(name);
        DontDestroyOnLoad(go);
        return s_groups[name] = go.AddComponent<MasterAudioGroup>();
    }
}

/// <summary>A sound group: its mute and pause flags.</summary>
public class MasterAudioGroup : MonoBehaviour
{
    public bool isMuted;
    public bool isPaused;
}

/// <summary>The template of a sound group carried by a loaded prefab.</summary>
public class DynamicSoundGroup : MonoBehaviour
{
}

/// <summary>A playlist player: it keeps the playlist, the clip asked for and its volume.</summary>
public class PlaylistController : MonoBehaviour
{
    public float playlistVolume = 1f;

    private string m_clipName;
    private bool m_isPlaying;

    public string PlaylistName { get; private set; }
    public float PlaylistVolume { get { return playlistVolume; } set { playlistVolume = value; } }

    public void ChangePlaylist(string playlistName, bool playFirstClip = true)
    {
        PlaylistName = playlistName;
        m_clipName = null;
        m_isPlaying = playFirstClip;
    }

    public bool TriggerPlaylistClip(string clipName)
    {
        m_clipName = clipName;
        m_isPlaying = true;
        return true;
    }

    public void StopPlaylist(bool onlyFadingClip = false) { m_isPlaying = false; }

    public void UpdateMasterVolume() { }
}
