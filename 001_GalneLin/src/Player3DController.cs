using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GalneLin;

/// <summary>
/// The player's zombie shown in 3D in the menus (pre-fight, store, zombie bio, result), with its
/// weapon and armour. Nothing is rendered in this build: each loaded model is a child object
/// named after its asset, the controller sits at the scene's spot for the screen and the zombie's
/// class, and the demo move plays nothing but ends after its time.
/// </summary>
public class Player3DController : MonoBehaviour
{
    /// <summary>
    /// Where the zombie stands on one screen, one position per zombie class (eZombieType order).
    /// </summary>
    [Serializable]
    public class CharacterLocation
    {
        public pelroTixCharLocation m_location;
        public Vector3[] m_positions;
    }

    #region SerializedFields
    [SerializeField]
    private List<CharacterLocation> m_characterLocations = new List<CharacterLocation>();

    [SerializeField]
    private float m_demoMoveTime = 2.0f;

    [SerializeField]
    private Color m_notPurchasedTint = new Color(0.3f, 0.3f, 0.3f, 1f);

    [SerializeField]
    private Color m_noEnergyTint = new Color(0.6f, 0.6f, 0.6f, 1f);
    #endregion

    private AbstractZombieConfig m_zombieConfig;
    private pelroTixCharLocation m_location = pelroTixCharLocation.Prefight;
    private pelroTixCharLocation m_bioStartLocation = pelroTixCharLocation.Store;

    private GameObject m_zombieModel;
    private GameObject m_weaponModel;
    private GameObject m_armorModel;
    private Color m_tint = Color.white;

    #region Properties
    /// <summary>
    /// The loaded weapon's object, or null when no weapon is loaded.
    /// </summary>
    public GameObject Weapon
    {
        get { return m_weaponModel; }
    }

    public bool SetVisible
    {
        set { gameObject.SetActive(value); }
    }
    #endregion

    #region Load_Unload
    /// <summary>
    /// Replaces whatever is loaded with the config's zombie and the weapon and armour it wears,
    /// and moves to the zombie's spot for a_location.
    /// </summary>
    public void LoadZombie(AbstractZombieConfig a_zombieConfig, pelroTixCharLocation a_location)
    {
        UnloadAll();

        m_zombieConfig = a_zombieConfig;
        m_location = a_location;
        m_zombieModel = CreateModel(a_zombieConfig.MyZombie.AssetName, transform);

        if (a_zombieConfig.MyWeapon != null)
        {
            LoadWeapon(a_zombieConfig.MyWeapon);
            EquipWeapon();
        }
        if (a_zombieConfig.MyArmor != null)
        {
            m_armorModel = CreateModel(a_zombieConfig.MyArmor.Key, m_zombieModel.transform);
        }

        UpdateTint(a_zombieConfig.MyZombie);
        transform.localPosition = GetCharacterPosition(a_zombieConfig);
    }

    /// <summary>
    /// Replaces the loaded weapon. It is held by the zombie only after EquipWeapon; until then it
    /// is shown on its own.
    /// </summary>
    public void LoadWeapon(Equipment a_weapon)
    {
        UnloadWeapon();

        m_weaponModel = CreateModel(a_weapon.Key, transform);
    }

    /// <summary>
    /// Puts the loaded weapon in the zombie's hand, when a zombie is loaded.
    /// </summary>
    public void EquipWeapon()
    {
        if (m_weaponModel != null && m_zombieModel != null)
        {
            m_weaponModel.transform.parent = m_zombieModel.transform;
        }
    }

    public void UnloadWeapon()
    {
        DestroyModel(m_weaponModel);
        m_weaponModel = null;
    }

    public void UnloadArmor()
    {
        DestroyModel(m_armorModel);
        m_armorModel = null;
    }

    public void UnloadAll()
    {
        UnloadWeapon();
        UnloadArmor();
        DestroyModel(m_zombieModel);
        m_zombieModel = null;
        m_zombieConfig = null;
    }
    #endregion

    #region Position
    /// <summary>
    /// The zombie's spot on the screen it was last loaded for. A screen or class the scene gives
    /// no spot for keeps the controller where it is.
    /// </summary>
    public Vector3 GetCharacterPosition(AbstractZombieConfig a_zombieConfig)
    {
        return GetPosition(m_location, a_zombieConfig.MyZombie.Type);
    }

    /// <summary>
    /// Loads the config's zombie for a_fromLocation if another one is shown, then moves it to its
    /// a_toLocation spot. Nothing is animated here, so the curve is not used and the move is done
    /// at once.
    /// </summary>
    public void SetZombieBioTweenPositionAnimation(AbstractZombieConfig a_zombieConfig, pelroTixCharLocation a_fromLocation, pelroTixCharLocation a_toLocation, AnimationCurve a_curve)
    {
        if (m_zombieConfig != a_zombieConfig)
        {
            LoadZombie(a_zombieConfig, a_fromLocation);
        }

        m_bioStartLocation = a_fromLocation;
        m_location = a_toLocation;
        transform.localPosition = GetCharacterPosition(a_zombieConfig);
    }

    /// <summary>
    /// Moves the zombie back to where the bio move started.
    /// </summary>
    public void PlayZombieBioReverseAnimation()
    {
        m_location = m_bioStartLocation;
        if (m_zombieConfig != null)
        {
            transform.localPosition = GetCharacterPosition(m_zombieConfig);
        }
    }

    private Vector3 GetPosition(pelroTixCharLocation a_location, eZombieType a_type)
    {
        for (int i = 0; i < m_characterLocations.Count; i++)
        {
            CharacterLocation location = m_characterLocations[i];
            if (location.m_location == a_location && location.m_positions != null && (int)a_type < location.m_positions.Length)
            {
                return location.m_positions[(int)a_type];
            }
        }
        return transform.localPosition;
    }
    #endregion

    #region Tint_Demo
    /// <summary>
    /// A zombie not owned is shown dark, an owned one with no brain power left greyed, any other
    /// in its own colours.
    /// </summary>
    public void UpdateTint(Zombie a_zombie)
    {
        if (!a_zombie.IsPurchased)
        {
            m_tint = m_notPurchasedTint;
        }
        else if (a_zombie.BrainPowerFilledSlots <= 0)
        {
            m_tint = m_noEnergyTint;
        }
        else
        {
            m_tint = Color.white;
        }

        if (m_zombieModel != null)
        {
            Renderer[] renderers = m_zombieModel.GetComponentsInChildren<Renderer>();
            for (int i = 0; i < renderers.Length; i++)
            {
                renderers[i].material.color = m_tint;
            }
        }
    }

    /// <summary>
    /// a_onDone runs when the demo move is over, m_demoMoveTime seconds later, never within this
    /// call. The controller must be visible, since the wait runs on it.
    /// </summary>
    public void PlayDemoMove(MyDelegates.DelegateVoid a_onDone)
    {
        StartCoroutine(WaitForDemoMove(a_onDone));
    }

    private IEnumerator WaitForDemoMove(MyDelegates.DelegateVoid a_onDone)
    {
        yield return new WaitForSeconds(m_demoMoveTime);
        if (a_onDone != null)
        {
            a_onDone();
        }
    }
    #endregion

    #region Models
    private GameObject CreateModel(string a_assetName, Transform a_parent)
    {
        GameObject model = new GameObject(a_assetName);
        model.transform.parent = a_parent;
        model.transform.localPosition = Vector3.zero;
        return model;
    }

    private void DestroyModel(GameObject a_model)
    {
        if (a_model != null)
        {
            Destroy(a_model);
        }
    }
    #endregion
}
