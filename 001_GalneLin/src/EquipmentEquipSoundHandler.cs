using UnityEngine;

/// <summary>
/// Plays the sound of equipping a weapon or an armour in the store.
/// </summary>
public class EquipmentEquipSoundHandler : MonoBehaviour
{
    [SerializeField]
    private AudioObject m_weaponEquipSound = new AudioObject();

    [SerializeField]
    private AudioObject m_armorEquipSound = new AudioObject();

    /// <summary>
    /// The armour tab plays the armour sound; any other tab equips a weapon, as in
    /// LabManager.EquipEquipment.
    /// </summary>
    public void PlayEquipSound(eStoreTab a_tab)
    {
        if (a_tab == eStoreTab.Armors)
        {
            m_armorEquipSound.Play();
        }
        else
        {
            m_weaponEquipSound.Play();
        }
    }
}
