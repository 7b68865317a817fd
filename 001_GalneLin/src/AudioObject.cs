/*
 * Plays a MasterAudio sound from a serialized group name, also passing the clip name when one is
 * set; without a group name nothing plays.
 */
using UnityEngine;

[System.Serializable]
public class AudioObject
{
    public string m_groupName;
    public string m_clipName;

    public void Play()
    {
        if (m_groupName != null)
        {
            if (m_clipName != null)
            {
                MasterAudio.PlaySound(m_groupName,1f,null,0,m_clipName);
            }
            else
            {
                MasterAudio.PlaySound(m_groupName);
            }
        }
    }
}
