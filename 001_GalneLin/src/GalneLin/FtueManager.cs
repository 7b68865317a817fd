/*
 * Tracks the player's first-time tutorial phase and saves it through FtueDataHandler whenever it
 * changes. On launch, CheckForFtueAction routes by phase: into a scripted tutorial fight, to the
 * lab menu, or to forced completion. Call order is constructor (which reads the saved phase), then
 * Initialize. Reaching FTUE_COMPLET, through the setter or forced completion, clears the handler's
 * tutorial flags and re-initializes it.
 */
using UnityEngine;
using GalneLin;

namespace GalneLin
{
    [System.Serializable]
    public class FtueManager
    {
        private GameManager m_gameManager;
        private eFtuePhases m_currentStage;
        private FtueDataHandler m_dataHandler;

        /// <summary>
        /// The saved stage is read here, before Initialize is called on the data handler.
        /// </summary>
        public FtueManager(GameManager a_gameManager)
        {
            m_gameManager = a_gameManager;
            m_dataHandler = new FtueDataHandler(a_gameManager);
            m_currentStage = m_dataHandler.CurrentStage;
        }

        public eFtuePhases CurrentStage
        {
            get { return m_currentStage; }
            // The stage is saved first. For FTUE_COMPLET, CompleteFtue then writes the field
            // directly, so the setter is not re-entered.
            set { m_currentStage = value; SaveCurrentStage(); if(m_currentStage == eFtuePhases.FTUE_COMPLET) { CompleteFtue(); } }
        }
        public FtueDataHandler FtuePrefData
        {
            get { return m_dataHandler; }
        }
        
        ~FtueManager()
        {
        }

        public void Initialize()
        {
            m_dataHandler.Initialize();
        }

        /// <summary>
        /// Returns true only for FTUE_INGAME, where a fight scene load has been started. The other
        /// phases load the menu scene, or only set menu config, or do nothing, and return false.
        /// </summary>
        public bool CheckForFtueAction()
        {
            bool isArenaSet = false;

            switch (m_currentStage)
            {
                case eFtuePhases.FTUE_INGAME:
                    SetTutorialFight(true);
                    isArenaSet = true;
                    break;
                case eFtuePhases.FTUE_RESULT:
                    // A relaunch on the result screen goes on as its Next button does: to the
                    // store tutorial in the lab.
                    CurrentStage = eFtuePhases.FTUE_ZOMBIE_STORE;
                    // The store sub-state is set before the menu loads, so the lab opens on the
                    // store tutorial.
                    m_dataHandler.SetGetZombieStoreFtueState = ZombieStoreFtueState.ZOMBIE_STORE;
                    ShowStore();
                    break;
                    case eFtuePhases.FTUE_ZOMBIE_STORE:
                    ShowStore();
                    break;
                // The upgrade phase only fills menu config and starts no scene load here.
                case eFtuePhases.FTUE_ZOMBIE_UPGRADE:
                    ShowZombieUpGrade();
                    break;
                case eFtuePhases.FTUE_ZOMBIE_WEAPON:
                    ShowZombieWeapon();
                    break;
                case eFtuePhases.FTUE_ZOMBIE_ARMOR:
                    ShowZombieArmor();
                    break;
                case eFtuePhases.FTUE_FORCE_COMPLETE:
                    FoeceFtueComplete();
                    break;
                default:
                    break;
            }

            return isArenaSet;
        }

        /// <summary>
        /// Points the current fight at the first fight of the first mode. The player's selected
        /// config is kept in TemporaryZombieConfig and replaced by a fixed-level mauler_2. The
        /// method then switches to league mode, prepares objectives and move names, and loads the
        /// fight scene.
        /// </summary>
        public void SetTutorialFight(bool _FirstTime = false)
        {
            // Set tutorial fight ref
            m_gameManager.CurrentGameMode.CurrentFight = m_gameManager.CurrentGameModeManager.ModeList[0].AllFights[0];

            PlayerZombieConfig currentConfig = m_gameManager.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig;
            m_gameManager.PlayerProfile.ZombieConfigMgr.TemporaryZombieConfig = currentConfig;

            // Set Mauler config for tutorial
            Zombie maulerZombie = (Zombie)m_gameManager.WareHouse.ZombieMgr.GetZombieByKey("mauler_2");
            // Keys are built from the zombie key, for example "mauler_2_HealthUpgrade_level_15".
            maulerZombie.SetUpgradeFromKey(maulerZombie.Key + "_HealthUpgrade_level_15");
            maulerZombie.SetUpgradeFromKey(maulerZombie.Key + "_DamageUpgrade_level_15");
            maulerZombie.SetBattleUseFromKey(maulerZombie.Key + "_battleUse_level_6");
            // Requires at least three specials. Each one gets its parent before its upgrade is
            // set.
            maulerZombie.SpecialList[0].Parent = maulerZombie;
            maulerZombie.SpecialList[1].Parent = maulerZombie;
            maulerZombie.SpecialList[2].Parent = maulerZombie;
            // There is no separator before "level", so the key reads
            // "mauler_2_Special_moves_sp_1level_15", the same pattern OpponentInfoLoader builds.
            maulerZombie.SpecialList[0].SetUpgradeFromKey(maulerZombie.Key + "_Special_moves_sp_1level_15");
            maulerZombie.SpecialList[1].SetUpgradeFromKey(maulerZombie.Key + "_Special_moves_sp_2level_15");
            maulerZombie.SpecialList[2].SetUpgradeFromKey(maulerZombie.Key + "_Special_moves_sp_3level_15");
            PlayerZombieConfig tutorialZombieconfig = new PlayerZombieConfig(maulerZombie);
            m_gameManager.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig = tutorialZombieconfig;
            m_gameManager.SetCurrentGameModeManager(eGameMode.LEAGUE);

            // Secondary objectives are skipped for wrangler fights.
            if (m_gameManager.CurrentGameMode.CurrentFight.FightType != eFightType.WRANGLER_FIGHT)
            {
                m_gameManager.InitializeSecondaryObjectivesForFight();
            }

            //Set move names
            m_gameManager.MoveMgr.PopulateMoveNameInfo(tutorialZombieconfig, true);
            m_gameManager.MoveMgr.PopulateMoveNameInfo(m_gameManager.CurrentGameMode.CurrentFight.OppZombieConfig, false);


            // Load the arena
            m_gameManager.LoadManager.LoadSceneWithLoading(eScene.FIGHT_SCENE, eLoadStyle.LOAD_ASYNC_ADDITIVE, eScene.LOADING_SCENE);
        }

        private void SaveCurrentStage()
        {
            m_dataHandler.CurrentStage = m_currentStage;
        }
        private void ShowStore()
        {
            m_gameManager.MenuConfigObj.StartStateForMenu = eMenuStates.LAB;
            m_gameManager.LoadManager.LoadSceneWithLoading(eScene.MENU_SCENE, eLoadStyle.LOAD_ASYNC_ADDITIVE, eScene.LOADING_SCENE);
        }


        /// <summary>
        /// Only sets menu config for the lab stats screen. When no zombie is selected, it falls
        /// back to the stalker_1 config.
        /// </summary>
        public void ShowZombieUpGrade()
        {
            m_gameManager.MenuConfigObj.StartStateForMenu = eMenuStates.LAB;
            m_gameManager.MenuConfigObj.m_zombieLabState = LabZombieScreenController.eZombieLabStates.StatsScreen;

            if (GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig == null)
            {
                GameManager.Instance.MenuConfigObj.m_selectedZombieConfig = GameManager.Instance.PlayerProfile.ZombieConfigMgr.GetZombieConfigByKey("stalker_1");
            }
            else
            {
                GameManager.Instance.MenuConfigObj.m_selectedZombieConfig = GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig;
            }
        }

        private void ShowZombieWeapon()
        {
            string weaponKey = m_dataHandler.SelectedWeaponKey;
            m_gameManager.MenuConfigObj.StartStateForMenu = eMenuStates.LAB;
            m_gameManager.MenuConfigObj.SelectTabInStore = eStoreTab.Weapons;

            // Nothing happens unless GameManager's weapon tutorial flag is set. Phase 0 loads the
            // menu scene; any other phase only points the stats screen at the saved weapon key.
            if (m_gameManager.ISZombieWeaponFTUE)
            {
                if (m_dataHandler.ZombieWeaponPhase == 0)
                {
                    m_gameManager.LoadManager.LoadSceneWithLoading(eScene.MENU_SCENE, eLoadStyle.LOAD_ASYNC_ADDITIVE, eScene.LOADING_SCENE);
                }
                else
                {
                    m_gameManager.MenuConfigObj.m_equipmentState = LabEquipmentController.eEquipmentStates.StatsScreen;
                    m_gameManager.MenuConfigObj.m_selectedEquipment = m_gameManager.PlayerProfile.Inventory.WeaponMgr.GetWeaponFromKey(weaponKey);

                }
            }
        }

        private void ShowZombieArmor()
        {
            string armorKey = m_dataHandler.SelectedArmorKey;
            m_gameManager.MenuConfigObj.StartStateForMenu = eMenuStates.LAB;
            m_gameManager.MenuConfigObj.SelectTabInStore = eStoreTab.Armors;

            // Mirrors the weapon branch, using the armor flag, phase and key.
            if (m_gameManager.ISZombieArmorFTUE )
            {
                if( m_dataHandler.ZombieArmorPhase == 0)
                {
                    m_gameManager.LoadManager.LoadSceneWithLoading(eScene.MENU_SCENE, eLoadStyle.LOAD_ASYNC_ADDITIVE, eScene.LOADING_SCENE);
                }
                else
                {
                    m_gameManager.MenuConfigObj.m_equipmentState = LabEquipmentController.eEquipmentStates.StatsScreen;
                    m_gameManager.MenuConfigObj.m_selectedEquipment = m_gameManager.PlayerProfile.Inventory.ArmorMgr.GetArmorFromKey(armorKey);
                }
            }
        }

        /// <summary>
        /// Unlocks and marks stalker_1 as purchased, selects its config, and saves all player data
        /// before the tutorial state is cleared.
        /// </summary>
        private void FoeceFtueComplete()
        {

            PlayerProfile playerProfile = m_gameManager.PlayerProfile;
            Zombie stalker = (Zombie)playerProfile.Inventory.ZombieMgr.GetZombieByKey("stalker_1");
            stalker.IsLocked = false;
            stalker.IsPurchased = true;
            playerProfile.ZombieConfigMgr.SelectedZombieConfig = playerProfile.ZombieConfigMgr.GetZombieConfigByKey(stalker.Key);
            playerProfile.SaveAllPlayerData();
            CompleteFtue();

        }

        /// <summary>
        /// Resets the in-game, result and store flags and the store sub-state, then re-initializes
        /// the handler.
        /// </summary>
        private void CompleteFtue()
        {

            m_currentStage = eFtuePhases.FTUE_COMPLET;
            SaveCurrentStage();
            m_dataHandler.SetGetIngameFtue = false;
            m_dataHandler.SetGetResultFtue = false;
            m_dataHandler.SetGetZombieStoreState = false;
            m_dataHandler.SetGetZombieStoreFtueState = ZombieStoreFtueState.NONE;
            m_dataHandler.Initialize();
        }
    }
}
