/*
 * Builds and refreshes the zombie cards of the lab grid. SetZombieState derives a card's store
 * state from the zombie's lock, purchase and equip status, and SetZombieItem redraws the whole
 * card for that state: name, icon, stat bars, price or battle-use meter, offer badge and handlers.
 * AddMellePack adds one card per melee pack of a zombie not yet owned, reusing grid items by index
 * before creating new ones. Equipping from a card redraws both the new and the previously equipped
 * card. Purchased zombies get timer callbacks that redraw their cards until RemoveTimerCallBack
 * detaches them. The collaborators come in through write-only properties and must be set before
 * any card is built.
 */
using UnityEngine;
using System.Collections.Generic;
using GalneLin;

    #region Class Zombie_Card_Creator

    public class LabZombieCardCreator
    {

        /// <summary>
        /// State checks, colours, melee pack lookups and equipping all read this, so it must be set
        /// before the first card is built.
        /// </summary>
        private LabManagerController m_labMgrController;
        BetterList<Transform> m_gridItemsTransform;
        UIGrid m_grid;
        GameObject m_zombiePrefAbs;
        MyDelegates.DelegateVoidSingleParam<LabItemStructure> m_onItemSelected;
        /// <summary>
        /// Holds the card last drawn as Equiped. OnEquipClicked uses it to redraw that card after
        /// another zombie is equipped.
        /// </summary>
        GameObject m_equipGameObject;

        public LabManagerController LabMgrController 
        {
            set{m_labMgrController=value;}
        }
        public BetterList<Transform> GridItemsTransform 
        {
            set{m_gridItemsTransform = value;}
        }
        public UIGrid Grid 
        {
            set{m_grid = value;}
        }
        public GameObject ZombiePrefAB 
        {
            set{m_zombiePrefAbs = value;}
        }
        public MyDelegates.DelegateVoidSingleParam<LabItemStructure> OnItemSelected 
        {
            set{m_onItemSelected = value;}
        }


        /// <summary>
        /// Locked takes precedence, even over purchased. A purchased zombie is Equiped only when
        /// its config is == to the player's equipped config, and otherwise OwnedCompatible;
        /// everything else stays NonPurchased. The melee pack key is not read.
        /// </summary>
        private eStoreItemState SetZombieState(AbstractZombieConfig a_config , string a_meleePackKey = null)
        {
            eStoreItemState state = eStoreItemState.NonPurchased;

            if(a_config.MyZombie.IsLocked)
            {
                state = eStoreItemState.Locked;
            }
            else if(a_config.MyZombie.IsPurchased)
            {
                if(a_config == m_labMgrController.LabManager.PlayerEquippedZombieConfig)
                {
                    state = eStoreItemState.Equiped;
                }
                else
                {
                    state = eStoreItemState.OwnedCompatible;
                }
                
            }
            else if(!a_config.MyZombie.IsPurchased)
            {
                state = eStoreItemState.NonPurchased;
            }

            return state;
        }

        /// <summary>
        /// Redraws a card from scratch for one config, so the same object can be passed again to
        /// refresh it after an equip, a refill or a delivery.
        /// </summary>
        public LabZombieItemStructure SetZombieItem(GameObject a_zombiePref , AbstractZombieConfig a_zombieConfig , string a_meleepackKey = null)
        {
            eStoreItemState state = SetZombieState(a_zombieConfig , a_meleepackKey);
            LabZombieItemStructure item = a_zombiePref.GetComponent<LabZombieItemStructure>();
            item.CardType = eStoreTab.Zombies;
            item.Key = a_zombieConfig.MyZombie.Key;
            item.Config = a_zombieConfig;
            item.SetItem(state);
            item.SetBgGlowColor(m_labMgrController,state);
            item.SetInfoBgColor = m_labMgrController.ZombieLevelBgUnEquippedColor;
            a_zombiePref.SetActive(true);

            item.Name = I2.Loc.ScriptLocalization.Get(a_zombieConfig.MyZombie.Name).ToUpper();
            item.Icon = StringIdentifier.GetZombieTexturePath(a_zombieConfig);
            item.HealthBar.SetProgressBar(GalneLin.GameManager.Instance.MenuConfigObj.MaxHealthProgressBarValue,
                                      a_zombieConfig.MyZombie.Health,
                                      a_zombieConfig.MyZombie.MaxHealthUpgradeValue);
            item.DamageBar.SetProgressBar(GalneLin.GameManager.Instance.MenuConfigObj.MaxDamageProgressBarValue,
                                      a_zombieConfig.MyZombie.Damage,
                                      a_zombieConfig.MyZombie.MaxDamageUpgradeValue);
            item.SpecialBar.SetProgressBar(GalneLin.GameManager.Instance.MenuConfigObj.MaxSPProgressBarValue,
                                       a_zombieConfig.MyZombie.GetCurrentValueForAllSP(),
                                       a_zombieConfig.MyZombie.GetMaxValueForAllSpecials());
            item.ZombieLevel = a_zombieConfig.MyZombie.GetZombieLevel().ToString();

            // Non-pack cards clear the key and the pack flag, so a reused grid object loses any
            // earlier pack look.
            if(a_meleepackKey != null)
            {
                item.MeleePackKey = a_meleepackKey;
                item.SetMeleePaackActive = true;
                item.MellePackGlowColor = m_labMgrController.MeleePackBgColor;
                item.BorderColor = m_labMgrController.MeleePackBorderColor;
            }
            else
            {
                item.MeleePackKey = null ;
                item.SetMeleePaackActive =false;
                item.BorderColor = new Color(255.0f , 255.0f, 255.0f, 255.0f);
            }

            // Locked and NonPurchased cards show a price: the pack's price when a key was given,
            // otherwise DirectCost when locked and Cost when unpurchased. Owned and equipped cards
            // show the battle-use meter instead.
            switch(state)
            {
            case eStoreItemState.Locked:
                item.UnlockMessage = a_zombieConfig.MyZombie.ReqWranglerLevel.ToString();
                bool isMeleePack_locked = SetPriceIfMeleePack(state,a_meleepackKey,item);
                if(!isMeleePack_locked)
                {
                    item.SetCostOnCard(m_labMgrController , a_zombieConfig.MyZombie.DirectCost);
                }
                break;

            case eStoreItemState.OwnedCompatible:
                item.RegisterEquipEvent(new MyDelegates.DelegateVoidSingleParam<LabItemStructure>(OnEquipClicked));
                item.BattleUse.SetBattleUseProgressMeter(a_zombieConfig.MyZombie.CurrentLevelTotalSlots , 
                                                        a_zombieConfig.MyZombie.BrainPowerFilledSlots);
                break;

            case eStoreItemState.NonPurchased:
                bool isMeleePack_nonpurchased = SetPriceIfMeleePack(state,a_meleepackKey,item);
                if(!isMeleePack_nonpurchased )
                {
                    item.SetCostOnCard(m_labMgrController , a_zombieConfig.MyZombie.Cost);
                }
                break;

            case eStoreItemState.Equiped:
                m_equipGameObject = a_zombiePref;
                item.BattleUse.SetBattleUseProgressMeter(a_zombieConfig.MyZombie.CurrentLevelTotalSlots , 
                                                        a_zombieConfig.MyZombie.BrainPowerFilledSlots);
                item.SetInfoBgColor = m_labMgrController.ZombieLevelBgEquippedColor;
                break;
            }

            CheckAndSetOffer(item , a_zombieConfig.MyZombie);

            item.RegisterItemClickedEvent(m_onItemSelected);
            // Only purchased zombies get timer callbacks pointing at UpdateZombieItem.
            if(a_zombieConfig.MyZombie.IsPurchased)
            {
                SetBattleUseRefillTimerCallBack(a_zombieConfig);
                SetUpgradeDeliveryTimerCallBack(a_zombieConfig);
            }

            return item;
        }

        /// <summary>
        /// A badge appears only for zombies that are neither purchased nor locked and have a
        /// positive OfferPercent; for example, 25 becomes the text "25%". Nothing here hides a
        /// badge shown earlier.
        /// </summary>
        private void CheckAndSetOffer(LabItemStructure a_structure , GalneLin.Zombie a_zombie)
        {
            if(!a_zombie.IsPurchased && !a_zombie.IsLocked && a_zombie.OfferPercent > 0)
            {
                a_structure.OfferText = a_zombie.OfferPercent + "%";
                a_structure.SetOfferOnCard(m_labMgrController.OfferColor);
            }
        }


        /// <summary>
        /// Pack cards are added only for the NonPurchased, Locked and Offer states. Each pack fills
        /// the item at a_usedObjectIndex, or a new grid child once the index passes the end of
        /// m_gridItemsTransform, and the index moves on by one per pack. With 5 items and index 4,
        /// two packs reuse item 4, create a child for index 5, and return 6 as the next free index.
        /// </summary>
        public int AddMellePack(AbstractZombieConfig a_config, BetterList<Transform> a_gridItemsTransform , int a_usedObjectIndex)
        {

           eStoreItemState a_currentState = SetZombieState(a_config);

           switch(a_currentState)
           {
                case eStoreItemState.NonPurchased:
                case eStoreItemState.Locked:
                case eStoreItemState.Offer: 
                    
                    Dictionary<string , AbstractZombieConfig> meleePacks = m_labMgrController.MeleePackManager.GetConfigsForZombieKey(a_config.MyZombie.Key);
                    foreach(KeyValuePair<string , AbstractZombieConfig> meleePack in meleePacks)
                    {
                        GameObject _placeholder;
                        
                        if (a_usedObjectIndex > m_gridItemsTransform.size -1)
                        {   
                             _placeholder = AddItemInGrid();
                        }
                        else
                        {
                            _placeholder = m_gridItemsTransform[a_usedObjectIndex].gameObject;
                        }
                        SetZombieItem( _placeholder , meleePack.Value, a_meleepackKey : meleePack.Key);
                        ++ a_usedObjectIndex;
                    }
                    break;
           }

            return a_usedObjectIndex;
        }

    

        /// <summary>
        /// Returns false and leaves the card untouched when there is no pack key, so the caller
        /// shows the zombie's own price. With a key, Locked shows the pack's DirectCost and other
        /// states show its Cost.
        /// </summary>
        bool SetPriceIfMeleePack(eStoreItemState _state , string a_meleepackKey , LabZombieItemStructure a_structure)
        {
            if(a_meleepackKey != null)
            {
                GalneLin.MeleePackDefination meleePackDef;

                m_labMgrController.MeleePackManager.MeleePackContainer.TryGetValue(a_meleepackKey , out meleePackDef);
                if(_state == eStoreItemState.Locked)
                {
                
                    a_structure.SetCostOnCard(m_labMgrController , meleePackDef.DirectCost);
                }
                else
                {
                    a_structure.SetCostOnCard(m_labMgrController , meleePackDef.Cost);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// The new child is returned but not added to m_gridItemsTransform here, so
        /// UpdateZombieItem and RemoveTimerCallBack reach it only if a caller adds it.
        /// </summary>
        public GameObject AddItemInGrid()
        {
            return NGUITools.AddChild( m_grid.gameObject , m_zombiePrefAbs);
        }

        #region EVENT_CALLBACKS


        /// <summary>
        /// The equip in LabManager comes before the redraw, so SetZombieState sees the clicked
        /// zombie as equipped and draws it Equiped, which overwrites m_equipGameObject. The old
        /// object is copied first so it can then be redrawn from its own config, no longer as
        /// Equiped. The choice is also saved in the player profile and the top bar icon is
        /// reloaded.
        /// </summary>
        private void OnEquipClicked(LabItemStructure a_structure)
        {
            GameObject _prevEquippedGameObject = m_equipGameObject;

            AbstractZombieConfig _prevEquippedZombieConfig = m_labMgrController.LabManager.GetZombieConfig(a_structure.Key);
            m_labMgrController.LabManager.SelectedZombieConfigOnScreen = _prevEquippedZombieConfig;
            m_labMgrController.LabManager.EquipZombie();

            GalneLin.GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig = (PlayerZombieConfig)m_labMgrController.LabManager.GetZombieConfig(a_structure.Key);
            GalneLin.GameManager.Instance.PlayerProfile.ZombieConfigMgr.SaveSelectedZombie();
            SetZombieItem(a_structure.gameObject , m_labMgrController.LabManager.SelectedZombieConfigOnScreen);
            if(_prevEquippedGameObject != null)
            {
                LabItemStructure _prevZombieItem = _prevEquippedGameObject.GetComponent<LabItemStructure>();
                if(_prevZombieItem != null)
                {
                    AbstractZombieConfig _zombieConfig = m_labMgrController.LabManager.GetZombieConfig(_prevZombieItem.Key);
                    SetZombieItem(_prevEquippedGameObject , _zombieConfig);
                }
            }
            
            m_labMgrController.TopBarController.LoadSeletedZombieIcon();
        }

        #endregion




         #region TIMER_SETUP

        private void SetBattleUseRefillTimerCallBack(AbstractZombieConfig a_zombieConfig)
        {
            a_zombieConfig.MyZombie.RefillTimerCallback = new MyDelegates.DelegateVoidSingleParam<string>(UpdateZombieItem);
        }

        private void SetUpgradeDeliveryTimerCallBack(AbstractZombieConfig a_zombieConfig)
        {
             // Only a purchased but undelivered next health upgrade gets a delivery callback;
             // otherwise any earlier callback is left in place.
             if(a_zombieConfig.MyZombie.NextHealthUpgrade != null && 
                                        a_zombieConfig.MyZombie.NextHealthUpgrade.IsPurchased && 
                                        !a_zombieConfig.MyZombie.NextHealthUpgrade.IsDelivered)
            {
                a_zombieConfig.MyZombie.UpgradeDeliveredCallback = new MyDelegates.DelegateVoidSingleParam<string>(UpdateZombieItem);
            }
        }

        /// <summary>
        /// Detaches both callbacks from the zombie of every listed card so timers stop redrawing
        /// cards. Items without a structure or a config are skipped.
        /// </summary>
        public void RemoveTimerCallBack()
        {
            for(int _gridIndex = 0; _gridIndex < m_gridItemsTransform.size ; ++_gridIndex)
            {
                LabZombieItemStructure _structure = m_gridItemsTransform[_gridIndex].gameObject.GetComponent<LabZombieItemStructure>();
                if(_structure != null && _structure.Config != null)
                {
                    _structure.Config.MyZombie.RefillTimerCallback  = null;
                    _structure.Config.MyZombie.UpgradeDeliveredCallback = null;
                }
                
            }
        }

        /// <summary>
        /// Redraws every card whose key matches a_key, but only while the lab is on the Zombies
        /// screen; elsewhere the callback does nothing.
        /// </summary>
        private void UpdateZombieItem(string a_key)
        {
            if(m_labMgrController.LabStateMachine.CurrentState == LabManagerController.eLabScreenStates.Zombies)
            {
                for(int _gridIndex = 0; _gridIndex < m_gridItemsTransform.size ; ++_gridIndex)
                {
                    LabZombieItemStructure _structure = m_gridItemsTransform[_gridIndex].gameObject.GetComponent<LabZombieItemStructure>();
                    if(_structure.Key == a_key)
                    {
                        SetZombieItem(m_gridItemsTransform[_gridIndex].gameObject , _structure.Config);
                    }
                }
            }
        }


        #endregion
    }


    #endregion
