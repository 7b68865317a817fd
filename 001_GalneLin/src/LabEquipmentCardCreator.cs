/*
 * Fills lab equipment cards from Equipment data and wires their buttons. LabMgrController,
 * EquipmentPool and OnItemSelected are set through write-only properties before use.
 * SetEquipmentItem works out each card's store state, then draws the name, level, stat bar, cost
 * or slot meter, offer and click events. Equip and unequip clicks change the manager's selection,
 * then redraw the affected cards through the same method. Upgrade-delivery callbacks registered on
 * purchased equipment redraw matching pool cards when an upgrade arrives; RemoveTimerCallBack
 * clears them across the pool.
 */
using UnityEngine;
using ZalreLia;
using ZalreLia.ADS;

public class LabEquipmentCardCreator 
{
    private LabManagerController m_labMgrController;
    private BetterList<Transform> m_equipItemPool;
    /// <summary>
    /// The card last drawn in the Equiped state; OnEquipClicked uses it to redraw the previously
    /// equipped card.
    /// </summary>
    private GameObject m_equipObject;
    private MyDelegates.DelegateVoidSingleParam<LabItemStructure> m_onItemSelected;
    public LabManagerController LabMgrController
    {
        set 
        {
            m_labMgrController = value;
        }
    }
    public BetterList<Transform> EquipmentPool
    {
        set
        {
            m_equipItemPool = value;
        }
    }
    public MyDelegates.DelegateVoidSingleParam<LabItemStructure> OnItemSelected
    {
        set
        {
            m_onItemSelected = value;
        }
    }
   /// <summary>
   /// Locked wins over everything. For purchased items, an exact key match with the equipped item
   /// for the tab gives Equiped. Otherwise the manager's compatibility check chooses
   /// OwnedCompatible or OwnedNonCompatible. Unpurchased, unlocked items are NonPurchased.
   /// </summary>
   private eStoreItemState SetEquipmentState(Equipment a_equipment,eStoreTab a_tab)
    {
        eStoreItemState l_zombieState = eStoreItemState.NonPurchased;
        if (a_equipment.IsLocked)
        {
            l_zombieState = eStoreItemState.Locked;
        }
        else
        {
            if (a_equipment.IsPurchased)
            {
                if (m_labMgrController.LabManager.GetEquippedZombiesSelectedEquippment(a_tab) == a_equipment.Key)
                {
                    l_zombieState = eStoreItemState.Equiped;
                }
                else if (m_labMgrController.LabManager.IsSelectedEquipmentCompatibilityWithEquippedZombie(a_equipment.Key, a_tab))
                {
                    l_zombieState = eStoreItemState.OwnedCompatible;
                }
                else
                {
                    l_zombieState = eStoreItemState.OwnedNonCompatible;
                }
            }
            else if (!a_equipment.IsPurchased)
            {
                l_zombieState = eStoreItemState.NonPurchased;
            }
        }
        return l_zombieState;
    }
    /// <summary>
    /// Safe to call again on the same card object to redraw it after a state change; the equip
    /// handlers and UpdateItem rely on this.
    /// </summary>
    public LabEquipmentItemStructure SetEquipmentItem(GameObject a_equipmentPref, Equipment a_equipment, eStoreTab a_storeTab)
    {
        LabEquipmentItemStructure l_structure = a_equipmentPref.GetComponent<LabEquipmentItemStructure>();
        eStoreItemState l_zombieState = SetEquipmentState(a_equipment,a_storeTab);
        l_structure.Key = a_equipment.Key;
        l_structure.Equipment = a_equipment;
        l_structure.CardType = a_storeTab;
        l_structure.SetItem(l_zombieState);
		l_structure.SetBgGlowColor(m_labMgrController, l_zombieState);
        a_equipmentPref.SetActive(true);
        l_structure.Icon = m_labMgrController.LabManager.GetSelectedEquipmentTexture(a_equipment,a_storeTab);        
        l_structure.Name = I2.Loc.ScriptLocalization.Get(a_equipment.Name).ToUpper();
        // LevelIndex is zero-based, so an index of 2 shows as the uppercased level word followed
        // by "3".
        l_structure.LVL = I2.Loc.ScriptLocalization.Get("KEY_LVL").ToUpper()+" "+(a_equipment.CurrentUpgrade.LevelIndex+1);
        // Weapons show a damage bar with no zombie name. Every other tab shows the owning zombie's
        // name and a protection bar, each bar scaled by its own maximum from the menu config.
        if (a_storeTab == eStoreTab.Weapons)
        {
            l_structure.SetZombieName(null);
            l_structure.GetUpgradeBar(0).SetProgressBar(GalneLin.GameManager.Instance.MenuConfigObj.MaxValueForWeaponDamageBar, a_equipment.TotalValue, a_equipment.MaxUpgradeValue, a_equipment.NextUpgradeValue);
            ((LabEquipmentUpgradeStructure)l_structure.GetUpgradeBar(0)).SetBarLabel = I2.Loc.ScriptLocalization.Get("KEY_DAMAGE");
        }
        else
        {
            l_structure.SetZombieName(m_labMgrController.LabManager.GetZombieConfig(a_equipment.ZombieKey).MyZombie);
            l_structure.GetUpgradeBar(0).SetProgressBar(GalneLin.GameManager.Instance.MenuConfigObj.MaxValueForArmorProgressBar, a_equipment.TotalValue, a_equipment.MaxUpgradeValue, a_equipment.NextUpgradeValue);
            ((LabEquipmentUpgradeStructure)l_structure.GetUpgradeBar(0)).SetBarLabel = I2.Loc.ScriptLocalization.Get("KEY_PROTECTION");
        }

        switch (l_zombieState)
        {
            case eStoreItemState.Locked:
                {
                    // Locked cards show the wrangler level requirement and the direct cost;
                    // non-purchased cards show the normal Cost.
                    l_structure.UnlockMessage = a_equipment.WranglerLevelReq.ToString();
                    l_structure.SetCostOnCard(m_labMgrController, a_equipment.DirectCost);
                }
                break;
            case eStoreItemState.NonPurchased:
                {
                    l_structure.SetCostOnCard(m_labMgrController, a_equipment.Cost);
                }
                break;
            case eStoreItemState.OwnedCompatible:
                {
                    l_structure.GetBattleUse(0).SetBattleUseProgressMeter(a_equipment.CurrentLevelTotalSlots, a_equipment.BattleSlots);
                    l_structure.RegisterEquipEvent(OnEquipClicked);
                }
                break;
            case eStoreItemState.Equiped:
                {
                    l_structure.GetBattleUse(0).SetBattleUseProgressMeter(a_equipment.CurrentLevelTotalSlots, a_equipment.BattleSlots);
                    // Remembering this card lets a later equip on another card redraw this one out
                    // of its equipped look.
                    m_equipObject = a_equipmentPref;
                    // The unequip button appears only while the item has battle slots; the unequip
                    // handler is registered regardless.
                    if (a_equipment.BattleSlots > 0)
                    {
                        l_structure.SetUnEquipBtn();
                    }
                    l_structure.RegisterEquipEvent(OnUnEquipClicked);
                }
                break;
            case eStoreItemState.OwnedNonCompatible:
                {
                    l_structure.GetBattleUse(0).SetBattleUseProgressMeter(a_equipment.CurrentLevelTotalSlots, a_equipment.BattleSlots);
                }
                break;
        }
		CheckAndSetOffer(l_structure, a_equipment); 
        l_structure.RegisterItemClickedEvent(m_onItemSelected);
        // Only purchased items can have a pending upgrade delivery, so only they get the delivery
        // callback.
        if (a_equipment.IsPurchased)
        {
            SetUpgradeDeliveryTimerCallBack(a_equipment);
        }
        return l_structure;
    }

    
    private void OnEquipClicked(LabItemStructure a_structure)
    {        
        
        // The old equipped card is captured now because redrawing the newly equipped card below
        // overwrites m_equipObject.
        GameObject temp = m_equipObject;        
        Equipment l_equipment = m_labMgrController.LabManager.GetEquipment(a_structure.Key, a_structure.CardType);
        // Nothing changes unless the manager's durability check returns true.
        if (m_labMgrController.LabManager.CheckForEquipmentDurabilityPopup(l_equipment,a_structure.CardType))
        {
            m_labMgrController.LabManager.SelectedEquipment = l_equipment;
            m_labMgrController.LabManager.EquipEquipment(a_structure.CardType);
                                        
            SetEquipmentItem(a_structure.gameObject, m_labMgrController.LabManager.SelectedEquipment, a_structure.CardType);
            // The previous card is looked up again by key and tab so it is redrawn with its new
            // non-equipped state.
            if (temp != null)
            {
                LabItemStructure l_obj = temp.GetComponent<LabItemStructure>();
                if (l_obj != null)
                {
                    Equipment l_zombie = m_labMgrController.LabManager.GetEquipment(l_obj.Key, l_obj.CardType);
                    SetEquipmentItem(temp, l_zombie, a_structure.CardType);
                }
            }
        }      
    }

    /// <summary>
    /// Only the clicked card is redrawn; m_equipObject is not cleared here.
    /// </summary>
    private void OnUnEquipClicked(LabItemStructure a_structure)
    {
        m_labMgrController.LabManager.SelectedEquipment = m_labMgrController.LabManager.GetEquipment(a_structure.Key, a_structure.CardType);
        m_labMgrController.LabManager.UnEquipEquipment(a_structure.CardType);
                
        SetEquipmentItem(a_structure.gameObject, m_labMgrController.LabManager.SelectedEquipment, a_structure.CardType);
    }

    private void CheckAndSetOffer(LabItemStructure a_structure, Equipment a_equipment)
    {
		// Offers show only on unlocked, unpurchased items with a positive percent; 20 appears as
		// "20%" in the manager's offer colour.
		if (!a_equipment.IsPurchased && !a_equipment.IsLocked &&a_equipment.OfferPercent > 0)
        {
            a_structure.OfferText = a_equipment.OfferPercent + "%";
            a_structure.SetOfferOnCard(m_labMgrController.OfferColor);
        }
    }

    /// <summary>
    /// Registers only while the next upgrade is bought but not yet delivered. The callback
    /// overwrites any earlier one on that equipment.
    /// </summary>
    private void SetUpgradeDeliveryTimerCallBack(Equipment a_equipment)
    {
        if (a_equipment.NextUpgrade != null && a_equipment.NextUpgrade.IsPurchased && !a_equipment.NextUpgrade.IsDelivered)
        {
            a_equipment.UpgradeDeliveredCallback = UpdateItem;
        }
    }

    /// <summary>
    /// Skips pool entries without a card component or without equipment, so unused pool objects are
    /// tolerated.
    /// </summary>
    public void RemoveTimerCallBack()
    {
        for (int i = 0; i < m_equipItemPool.size; i++)
        {
            LabEquipmentItemStructure l_structure = m_equipItemPool[i].gameObject.GetComponent<LabEquipmentItemStructure>();
            if (l_structure != null && l_structure.Equipment != null)
            {
                l_structure.Equipment.UpgradeDeliveredCallback = null;
            }
        }
    }

    /// <summary>
    /// Every pool card whose key matches the delivered one is redrawn using the manager's currently
    /// selected tab.
    /// </summary>
    private void UpdateItem(string a_key)
    {
          for (int i = 0; i < m_equipItemPool.size; i++)
        {
            LabEquipmentItemStructure l_structure = m_equipItemPool[i].gameObject.GetComponent<LabEquipmentItemStructure>();
            if (l_structure.Key == a_key)
            {
                SetEquipmentItem(m_equipItemPool[i].gameObject, l_structure.Equipment, m_labMgrController.LabManager.SelectedTab);
            }
        }
    }
}
