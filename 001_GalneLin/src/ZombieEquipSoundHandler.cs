using UnityEngine;
using GalneLin;

/// <summary>
/// Plays the sound of equipping a zombie in the store; each zombie class has its own.
/// </summary>
public class ZombieEquipSoundHandler : MonoBehaviour
{
    [SerializeField]
    private AudioObject m_bruteEquipSound = new AudioObject();

    [SerializeField]
    private AudioObject m_maulerEquipSound = new AudioObject();

    [SerializeField]
    private AudioObject m_stalkerEquipSound = new AudioObject();

    /// <summary>
    /// A type other than the three classes plays nothing.
    /// </summary>
    public void PlayEquipSound(eZombieType a_zombieType)
    {
        switch (a_zombieType)
        {
            case eZombieType.BRUTE:
                m_bruteEquipSound.Play();
                break;
            case eZombieType.MAULER:
                m_maulerEquipSound.Play();
                break;
            case eZombieType.STALKER:
                m_stalkerEquipSound.Play();
                break;
        }
    }
}
