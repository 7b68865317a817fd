/*
 * Holds one zombie's catalogue values and, once Initialize has run on a zombie whose
 * IsWarehouseZombie is cleared, its saved progress. Health and damage each keep a dictionary of
 * UpgradeBase levels ordered by LevelIndex and a current key. Brain power keeps a dictionary
 * ordered by enumeration, whose current level sets the slot count. A delivered upgrade comes back
 * through UpgradeTimerOver, which moves the current key and the zombie level. Emptied slots are
 * refilled one per timer event through OnRefillTimerOver and the BrainPowerFilledSlots setter.
 * Saving goes through a ZombieDataManager that Initialize creates, so on a player zombie
 * Initialize must run before any saving setter.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GalneLin
{
    /// <summary>
    /// One zombie: its catalogue data (read from its ZombieSO by ZombieInfoReader) and, for the
    /// player's own zombies, its progress: ownership, health and damage upgrade levels, brain-power
    /// level and filled slots (refilled one by one on a timer), special moves and level. Catalogue
    /// (warehouse) zombies are used for opponents and the tutorial and never save anything.
    /// </summary>
    [System.Serializable]
    public class Zombie : ZombieBase
    {
        #region VARIABLE_DECLARATIONS
        private ZombieManager m_zombieManager;
        /// <summary>
        /// Created in Initialize. Every save through it sits behind a check of m_isWarehouseZombie,
        /// so a catalogue zombie never touches it.
        /// </summary>
        private ZombieDataManager m_dataManager;
        /// <summary>
        /// Starts true so that a zombie built for the catalogue saves nothing unless it is marked
        /// as the player's.
        /// </summary>
        private bool m_isWarehouseZombie = true;

        private string m_name;
        private string m_assetName;
        private eZombieType m_type;
        private string m_meshName;
        private string m_textureName;
        private string m_iconName;
        private CurrencyHolder m_cost;
        private CurrencyHolder m_directCost;
        private int m_baseHealth;
        private int m_baseDamage;
        private int m_reqWranglerLevel;
        private int m_xpGained;
        private float m_zombieSpeed;
        private int m_zombieLevel;
        private int m_tryOutCount;
        private int m_offerPercent;
        private bool m_isToUnlockOnDefeat;
        private Color[] m_colorValues;
        private string m_favWeaponKey;
        private string m_projectileMoveKey;
        private string m_ripMoveKey;
        private string m_infoKey;

        /// <summary>
        /// Keyed by LevelIdentifier. The order among levels comes from LevelIndex, not from the
        /// dictionary.
        /// </summary>
        private Dictionary<string, ZombieHealthUpgrade> m_healthUpgradesCollection;
        private Dictionary<string, ZombieDamageUpgrade> m_damageUpgradesCollection;
        /// <summary>
        /// Brain-power levels carry no index used here: their order is the dictionary's enumeration
        /// order.
        /// </summary>
        private Dictionary<string, ZombieBattleUse> m_battleUseCollection;
        private List<SpecialMove> m_specialList;
        private List<BasicMove> m_lockedMoveList;
        private List<PassiveData> m_passiveList;
        private List<PassiveData> m_immuneList;
        private List<BaseCharacterPassive> m_activePassiveList;

        private bool m_isPurchased;
        /// <summary>
        /// Starts locked. Initialize replaces it with the saved status, then unlocks it when the
        /// wrangler level is high enough.
        /// </summary>
        private bool m_isLocked = true;
        /// <summary>
        /// "NULL" stands for no current level until a collection is set; in the empty dictionaries
        /// made by the constructor it finds nothing.
        /// </summary>
        private string m_currentHealthUpgradeKey = "NULL";
        private string m_currentDamageUpgradeKey = "NULL";
        private string m_currentBrainPowerKey = "NULL";
        private int m_brainPowerFilledSlots;
        /// <summary>
        /// Stops a second refill timer from being registered while one runs; it is cleared when the
        /// timer fires.
        /// </summary>
        private bool m_isRefillTimerOn;

        private MyDelegates.DelegateVoidSingleParam<string> m_upgradeDeliveredCallback;
        private MyDelegates.DelegateVoidSingleParam<string> m_refillTimerCallback;
        #endregion VARIABLE_DECLARATIONS

        #region CONSTRUCTOR_DESTRUCTOR
        /// <summary>
        /// Collections start empty so that lookups and loops work before a reader assigns them.
        /// </summary>
        public Zombie(ZombieManager a_zombieManager)
        {
            m_zombieManager = a_zombieManager;
            m_entityType = eEntityType.TYPE_ZOMBIE;
            m_cost = new CurrencyHolder();
            m_directCost = new CurrencyHolder();
            m_healthUpgradesCollection = new Dictionary<string, ZombieHealthUpgrade>();
            m_damageUpgradesCollection = new Dictionary<string, ZombieDamageUpgrade>();
            m_battleUseCollection = new Dictionary<string, ZombieBattleUse>();
            m_specialList = new List<SpecialMove>();
            m_lockedMoveList = new List<BasicMove>();
            m_activePassiveList = new List<BaseCharacterPassive>();
        }
        ~Zombie()
        {
        }
        #endregion CONSTRUCTOR_DESTRUCTOR

        #region DATA_ACCESSORS
        /// <summary>
        /// True for a catalogue zombie; ZombieManager.InitializeAllZombies clears it for the
        /// player's own ones, which are the only ones that save.
        /// </summary>
        public bool IsWarehouseZombie
        {
            get { return m_isWarehouseZombie; }
            set { m_isWarehouseZombie = value; }
        }

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public string AssetName
        {
            get { return m_assetName; }
            set { m_assetName = value; }
        }

        public eZombieType Type
        {
            get { return m_type; }
            set { m_type = value; }
        }

        public string MeshName
        {
            get { return m_meshName; }
            set { m_meshName = value; }
        }

        public string TextureName
        {
            get { return m_textureName; }
            set { m_textureName = value; }
        }

        public string IconName
        {
            get { return m_iconName; }
            set { m_iconName = value; }
        }

        /// <summary>
        /// Price once unlocked.
        /// </summary>
        public CurrencyHolder Cost
        {
            get { return m_cost; }
        }

        /// <summary>
        /// Price while still locked.
        /// </summary>
        public CurrencyHolder DirectCost
        {
            get { return m_directCost; }
        }

        public int BaseHealth
        {
            get { return m_baseHealth; }
            set { m_baseHealth = value; }
        }

        public int BaseDamage
        {
            get { return m_baseDamage; }
            set { m_baseDamage = value; }
        }

        public int ReqWranglerLevel
        {
            get { return m_reqWranglerLevel; }
            set { m_reqWranglerLevel = value; }
        }

        public int XpGained
        {
            get { return m_xpGained; }
            set { m_xpGained = value; }
        }

        public float ZombieSpeed
        {
            get { return m_zombieSpeed; }
            set { m_zombieSpeed = value; }
        }

        /// <summary>
        /// The zombie's rating: its catalogue level plus what its upgrades gained.
        /// </summary>
        public int ZombieLevel
        {
            get { return m_zombieLevel; }
            set { m_zombieLevel = value; }
        }

        public int TryOutCount
        {
            get { return m_tryOutCount; }
            set { m_tryOutCount = value; }
        }

        public int OfferPercent
        {
            get { return m_offerPercent; }
            set { m_offerPercent = value; }
        }

        public bool IsToUnlockOnDefeat
        {
            get { return m_isToUnlockOnDefeat; }
            set { m_isToUnlockOnDefeat = value; }
        }

        public Color[] ColorValues
        {
            get { return m_colorValues; }
            set { m_colorValues = value; }
        }

        public string FavWeaponKey
        {
            get { return m_favWeaponKey; }
            set { m_favWeaponKey = value; }
        }

        public string ProjectileMoveKey
        {
            get { return m_projectileMoveKey; }
            set { m_projectileMoveKey = value; }
        }

        public string RipMoveKey
        {
            get { return m_ripMoveKey; }
            set { m_ripMoveKey = value; }
        }

        public string InfoKey
        {
            get { return m_infoKey; }
            set { m_infoKey = value; }
        }

        /// <summary>
        /// Setting the levels makes the lowest one current until a saved or given key replaces it.
        /// </summary>
        public Dictionary<string, ZombieHealthUpgrade> HealthUpgradesCollection
        {
            get { return m_healthUpgradesCollection; }
            set
            {
                m_healthUpgradesCollection = value;
                // Example: levels with LevelIndex 0, 1 and 2 make the index-0 key current, mark
                // that level bought and delivered and the other two not. An empty dictionary gives
                // "NULL" and no current level.
                m_currentHealthUpgradeKey = GetFirstUpgradeKey(m_healthUpgradesCollection);
                SetUpgradeStatuses(m_healthUpgradesCollection, m_currentHealthUpgradeKey);
            }
        }

        public Dictionary<string, ZombieDamageUpgrade> DamageUpgradesCollection
        {
            get { return m_damageUpgradesCollection; }
            set
            {
                m_damageUpgradesCollection = value;
                m_currentDamageUpgradeKey = GetFirstUpgradeKey(m_damageUpgradesCollection);
                // Same rule as the health levels: the lowest LevelIndex becomes current.
                SetUpgradeStatuses(m_damageUpgradesCollection, m_currentDamageUpgradeKey);
            }
        }

        /// <summary>
        /// Levels in the order the asset lists them; the first is current until another is bought.
        /// </summary>
        public Dictionary<string, ZombieBattleUse> BattleUseCollection
        {
            get { return m_battleUseCollection; }
            set
            {
                m_battleUseCollection = value;
                // Reset first so that an empty dictionary leaves no current level; the loop takes
                // only the first enumerated key.
                m_currentBrainPowerKey = "NULL";
                foreach (KeyValuePair<string, ZombieBattleUse> pair in m_battleUseCollection)
                {
                    m_currentBrainPowerKey = pair.Key;
                    break;
                }
                SetBattleUseStatuses();
                // A fresh collection starts with every slot of its first level filled. The field
                // is set directly, so nothing is saved and no timer starts.
                m_brainPowerFilledSlots = CurrentLevelTotalSlots;
            }
        }

        public List<SpecialMove> SpecialList
        {
            get { return m_specialList; }
            set
            {
                m_specialList = value;
                // Each move gets this zombie as its parent; Initialize sets it again before
                // loading the moves' upgrades.
                for (int i = 0; i < m_specialList.Count; i++)
                {
                    m_specialList[i].Parent = this;
                }
            }
        }

        /// <summary>
        /// Moves the player only gets by buying this zombie.
        /// </summary>
        public List<BasicMove> LockedMoveList
        {
            get { return m_lockedMoveList; }
            set { m_lockedMoveList = value; }
        }

        public List<PassiveData> PassiveList
        {
            get { return m_passiveList; }
            set { m_passiveList = value; }
        }

        public List<PassiveData> ImmuneList
        {
            get { return m_immuneList; }
            set { m_immuneList = value; }
        }

        /// <summary>
        /// The fight-time passives built from PassiveList and ImmuneList.
        /// </summary>
        public List<BaseCharacterPassive> ActivePassiveLists
        {
            get { return m_activePassiveList; }
        }

        public bool IsPurchased
        {
            get { return m_isPurchased; }
            set
            {
                m_isPurchased = value;
                // Only player zombies save, and m_dataManager exists only after Initialize.
                if (!m_isWarehouseZombie)
                {
                    m_dataManager.SavePurchaseStatus();
                }
            }
        }

        public bool IsLocked
        {
            get { return m_isLocked; }
            set
            {
                m_isLocked = value;
                if (!m_isWarehouseZombie)
                {
                    m_dataManager.SaveLockStatus();
                }
            }
        }

        public string CurrentHealthUpgradeKey
        {
            get { return m_currentHealthUpgradeKey; }
        }

        public string CurrentDamageUpgradeKey
        {
            get { return m_currentDamageUpgradeKey; }
        }

        public string CurrentBrainPowerKey
        {
            get { return m_currentBrainPowerKey; }
        }

        public ZombieHealthUpgrade CurrentHealthUpgradeLevel
        {
            // Null when the current key is "NULL" or is not in the collection.
            get { return GetUpgradeForKey(m_healthUpgradesCollection, m_currentHealthUpgradeKey); }
        }

        public ZombieDamageUpgrade CurrentDamageUpgradeLevel
        {
            get { return GetUpgradeForKey(m_damageUpgradesCollection, m_currentDamageUpgradeKey); }
        }

        public ZombieBattleUse CurrentBrainPower
        {
            get
            {
                ZombieBattleUse l_battleUse;
                // TryGetValue leaves null for a missing key, so having no current level raises no
                // exception.
                m_battleUseCollection.TryGetValue(m_currentBrainPowerKey, out l_battleUse);
                return l_battleUse;
            }
        }

        /// <summary>
        /// Null when the zombie has its last health level.
        /// </summary>
        public UpgradeBase NextHealthUpgrade
        {
            get { return GetNextUpgrade(m_healthUpgradesCollection, m_currentHealthUpgradeKey); }
        }

        public UpgradeBase NextDamageUpgrade
        {
            get { return GetNextUpgrade(m_damageUpgradesCollection, m_currentDamageUpgradeKey); }
        }

        public BattleUseBase NextBattleUse
        {
            get { return GetNextBrainPower(m_currentBrainPowerKey); }
        }

        public int Health
        {
            // Example: a base of 100 with a current boost of 25.7 gives 125, because GetBoost
            // truncates. With no current level the base alone is returned.
            get { return m_baseHealth + GetBoost(CurrentHealthUpgradeLevel); }
        }

        public int Damage
        {
            get { return m_baseDamage + GetBoost(CurrentDamageUpgradeLevel); }
        }

        /// <summary>
        /// Health after the next level; the current health when there is none.
        /// </summary>
        public int NextHealthUpgradeValue
        {
            get { return NextHealthUpgrade != null ? m_baseHealth + GetBoost(NextHealthUpgrade) : Health; }
        }

        public int NextDamageUpgradeValue
        {
            // Same rule as health: the base plus the next level's boost, or the current damage
            // when no level follows.
            get { return NextDamageUpgrade != null ? m_baseDamage + GetBoost(NextDamageUpgrade) : Damage; }
        }

        /// <summary>
        /// Health at the last level.
        /// </summary>
        public int MaxHealthUpgradeValue
        {
            // Takes the largest boost among all levels, not the boost of the highest LevelIndex.
            // An empty collection gives the base value.
            get { return m_baseHealth + GetMaxBoost(m_healthUpgradesCollection); }
        }

        public int MaxDamageUpgradeValue
        {
            get { return m_baseDamage + GetMaxBoost(m_damageUpgradesCollection); }
        }

        /// <summary>
        /// Slots still holding brain power; setting it saves and starts the refill timer when
        /// some are empty.
        /// </summary>
        public int BrainPowerFilledSlots
        {
            get { return m_brainPowerFilledSlots; }
            set
            {
                // The value is not clamped to the level's slot count. StartRefillTimer(false) does
                // nothing when every slot is full or a timer already runs.
                m_brainPowerFilledSlots = value;
                if (!m_isWarehouseZombie)
                {
                    m_dataManager.SaveBrainPowerSlotsCount();
                    StartRefillTimer(false);
                }
            }
        }

        /// <summary>
        /// Slots of the current brain-power level.
        /// </summary>
        public int CurrentLevelTotalSlots
        {
            // 0 when no brain-power level is current, so any non-negative filled count counts as
            // full.
            get { return CurrentBrainPower != null ? CurrentBrainPower.BattleUseSlot : 0; }
        }

        /// <summary>
        /// Slots of the last brain-power level.
        /// </summary>
        public int MaxBattleSlots
        {
            get
            {
                int l_maxSlots = 0;
                foreach (KeyValuePair<string, ZombieBattleUse> pair in m_battleUseCollection)
                {
                    // The result does not depend on order; it is 0 when there are no levels.
                    l_maxSlots = Mathf.Max(l_maxSlots, pair.Value.BattleUseSlot);
                }
                return l_maxSlots;
            }
        }

        /// <summary>
        /// Called with the zombie's key when an upgrade has been delivered.
        /// </summary>
        public MyDelegates.DelegateVoidSingleParam<string> UpgradeDeliveredCallback
        {
            get { return m_upgradeDeliveredCallback; }
            set { m_upgradeDeliveredCallback = value; }
        }

        /// <summary>
        /// Called with the zombie's key each time the refill timer fills a slot.
        /// </summary>
        public MyDelegates.DelegateVoidSingleParam<string> RefillTimerCallback
        {
            get { return m_refillTimerCallback; }
            set { m_refillTimerCallback = value; }
        }

        private string RefillTimerKey
        {
            // Built from the zombie's key, so zombies with different keys keep separate refill
            // timers.
            get { return m_key + "_RefillTimer"; }
        }
        #endregion DATA_ACCESSORS

        #region ZOMBIE_METHODS
        /// <summary>
        /// Loads the player's saved state of this zombie. A zombie the player's wrangler level
        /// already allows is unlocked.
        /// </summary>
        public void Initialize()
        {
            // Must come first: every later read goes through the data manager, and the saving
            // setters need it too.
            m_dataManager = new ZombieDataManager(this);
            m_isPurchased = m_dataManager.GetPurchaseStatus();
            m_isLocked = m_dataManager.GetLockStatus();
            m_isToUnlockOnDefeat = m_dataManager.GetUnlockOnDefeatStatus();
            m_tryOutCount = m_dataManager.GetTryOutCount(m_tryOutCount);
            m_zombieLevel = m_dataManager.GetZombieLevel(m_zombieLevel);

            // Keys are restored before the slots and pending upgrades because both read the
            // current levels. A saved key missing from the collection is ignored, which leaves the
            // lowest level current.
            SetCurrentHealthKey(m_dataManager.GetCurrentHealthUpgradeKey());
            SetCurrentDamageKey(m_dataManager.GetCurrentDamageUpgradeKey());
            SetCurrentBrainPowerKey(m_dataManager.GetCurrentBrainPowerKey());
            m_brainPowerFilledSlots = m_dataManager.GetBrainPowerSlotsCount(CurrentLevelTotalSlots);

            // Only the level after the current one is checked for a purchase waiting for delivery.
            // This matches UpgradeTimerOver, which promotes only that level.
            LoadPendingUpgrade(NextHealthUpgrade);
            LoadPendingUpgrade(NextDamageUpgrade);

            for (int i = 0; i < m_specialList.Count; i++)
            {
                m_specialList[i].Parent = this;
                m_specialList[i].LoadUpgrade();
            }

            // Written to the field, not the property, so this unlock is not saved here. It is
            // worked out again on each load.
            if (m_isLocked && m_reqWranglerLevel <= (int)GameManager.Instance.PlayerProfile.WranglerInfo.WranglerLevel)
            {
                m_isLocked = false;
            }

            // Runs last so the timer sees the loaded slot count and brain-power level. With the
            // loading flag, a running timer is registered again with the time it has left.
            StartRefillTimer(true);
        }

        public int GetZombieLevel()
        {
            return m_zombieLevel;
        }

        /// <summary>
        /// Makes the zombie the player's, unlocked, and saves it.
        /// </summary>
        public void PurchaseZombie()
        {
            // Both setters save for a player zombie; a catalogue one changes only in memory.
            IsLocked = false;
            IsPurchased = true;
        }

        public void SaveTryOutCount()
        {
            if (!m_isWarehouseZombie)
            {
                m_dataManager.SaveTryOutCount();
            }
        }

        public void SaveUnlockOnDefeatStatus()
        {
            if (!m_isWarehouseZombie)
            {
                m_dataManager.SaveUnlockOnDefeatStatus();
            }
        }

        /// <summary>
        /// Builds the fight-time passive of each entry.
        /// </summary>
        public void TypeCastPassives(List<PassiveData> a_passives)
        {
            for (int i = 0; i < a_passives.Count; i++)
            {
                // Each call appends, so calling it twice with the same list adds every passive
                // twice.
                m_activePassiveList.Add(new BaseCharacterPassive(a_passives[i]));
            }
        }

        /// <summary>
        /// The level before the one with the given key; null for the first.
        /// </summary>
        public UpgradeBase GetPreviousHealthUpgrade(string a_key)
        {
            ZombieHealthUpgrade l_upgrade = GetUpgradeForKey(m_healthUpgradesCollection, a_key);
            ZombieHealthUpgrade l_previous = null;
            if (l_upgrade == null)
            {
                return null;
            }
            foreach (KeyValuePair<string, ZombieHealthUpgrade> pair in m_healthUpgradesCollection)
            {
                // Keeps the largest LevelIndex below the given level's. Example: with indexes 0, 1
                // and 3, the key of index 3 gives the index-1 level.
                if (pair.Value.LevelIndex < l_upgrade.LevelIndex && (l_previous == null || pair.Value.LevelIndex > l_previous.LevelIndex))
                {
                    l_previous = pair.Value;
                }
            }
            return l_previous;
        }

        /// <summary>
        /// The brain-power level listed after the given one; null after the last.
        /// </summary>
        public BattleUseBase GetNextBrainPower(string a_currentKey)
        {
            bool l_isCurrentFound = false;
            // Walks in enumeration order and returns the entry right after the match. Example:
            // with keys A, B, C and current B, A leaves the flag false, B sets it, and C is
            // returned. A key that matches nothing gives null.
            foreach (KeyValuePair<string, ZombieBattleUse> pair in m_battleUseCollection)
            {
                if (l_isCurrentFound)
                {
                    return pair.Value;
                }
                l_isCurrentFound = (pair.Key == a_currentKey);
            }
            return null;
        }

        /// <summary>
        /// Newly bought slots come filled.
        /// </summary>
        public void UpdateSlotsOnBattleUsePurchase(int a_slotsAdded)
        {
            // Example: 3 of 3 slots filled, a level with 5 slots bought, and 2 added gives 5. The
            // setter saves, and since no slot is empty it starts no timer.
            BrainPowerFilledSlots = m_brainPowerFilledSlots + a_slotsAdded;
        }

        /// <summary>
        /// Seconds until the next slot is refilled; 0 when all are full.
        /// </summary>
        public float GetRefilTimerRemaining()
        {
            // This also covers having no current level, where the total is 0.
            if (m_brainPowerFilledSlots >= CurrentLevelTotalSlots)
            {
                return 0f;
            }
            return Mathf.Max(0f, GameManager.Instance.TimerMgr.GetTimeRemainingInSeconds(RefillTimerKey));
        }

        /// <summary>
        /// Seconds until every slot is refilled.
        /// </summary>
        public int GetTimeToFillAllSlots()
        {
            int l_emptySlots = CurrentLevelTotalSlots - m_brainPowerFilledSlots;
            if (l_emptySlots <= 0)
            {
                return 0;
            }
            // Example: 5 slots with 2 filled, 40 s left on the running timer and a 60 s refill
            // give 40 + 2 × 60 = 160. The cast drops any fraction.
            return (int)(GetRefilTimerRemaining() + (l_emptySlots - 1) * CurrentBrainPower.RefilTimer);
        }

        /// <summary>
        /// Sum of the current boosts of all special moves.
        /// </summary>
        public float GetCurrentValueForAllSP()
        {
            float l_value = 0f;
            for (int i = 0; i < m_specialList.Count; i++)
            {
                // Moves with no current level add nothing.
                if (m_specialList[i].CurrentUpgrade != null)
                {
                    l_value += m_specialList[i].CurrentUpgrade.Boost;
                }
            }
            return l_value;
        }

        /// <summary>
        /// Sum of the last-level boosts of all special moves.
        /// </summary>
        public float GetMaxValueForAllSpecials()
        {
            float l_value = 0f;
            for (int i = 0; i < m_specialList.Count; i++)
            {
                l_value += m_specialList[i].GetMaxUpgradeBoost();
            }
            return l_value;
        }
        #endregion ZOMBIE_METHODS

        #region MyGameObjectBase
        /// <summary>
        /// Makes the health or damage level with this key current, raising the zombie's level by
        /// what it gains over the level it replaces.
        /// </summary>
        public override void SetUpgradeFromKey(string a_key)
        {
            // A key found in the health levels is applied there and never checked against damage.
            // A key in neither collection changes nothing.
            if (m_healthUpgradesCollection.ContainsKey(a_key))
            {
                // LevelGain counts the level gained up to that level, so only the difference is
                // added. Example: a current gain of 2 and a new gain of 5 give +3. With no current
                // level, the whole new gain is added.
                int l_previousGain = CurrentHealthUpgradeLevel != null ? CurrentHealthUpgradeLevel.LevelGain : 0;
                SetCurrentHealthKey(a_key);
                // Not null here, because the key was just found in the collection and made
                // current.
                IncrementSelfLevel(CurrentHealthUpgradeLevel.LevelGain - l_previousGain);
            }
            else if (m_damageUpgradesCollection.ContainsKey(a_key))
            {
                int l_previousGain = CurrentDamageUpgradeLevel != null ? CurrentDamageUpgradeLevel.LevelGain : 0;
                SetCurrentDamageKey(a_key);
                IncrementSelfLevel(CurrentDamageUpgradeLevel.LevelGain - l_previousGain);
            }
        }

        public override void SaveUpgradeStatus()
        {
            if (!m_isWarehouseZombie)
            {
                m_dataManager.SaveCurrentHealthUpgradeLevel();
                m_dataManager.SaveCurrentDamageUpgradeLevel();
            }
        }

        /// <summary>
        /// Makes the brain-power level with this key current.
        /// </summary>
        public override void SetBattleUseFromKey(string a_key)
        {
            // An unknown key is ignored. The slot count is left unchanged and nothing is saved
            // here; SaveBattleUseStatus does the saving.
            SetCurrentBrainPowerKey(a_key);
        }

        public override void SaveBattleUseStatus()
        {
            if (!m_isWarehouseZombie)
            {
                m_dataManager.SaveCurrentBrainPowerKey();
            }
        }

        public override void IncrementSelfLevel(int a_valueToIncrement)
        {
            // A negative value lowers the level. The sum is saved only for player zombies.
            m_zombieLevel += a_valueToIncrement;
            if (!m_isWarehouseZombie)
            {
                m_dataManager.SaveZombieLevel();
            }
        }

        /// <summary>
        /// A health or damage level was delivered: it becomes current, is saved, and the
        /// delivery is reported.
        /// </summary>
        public override void UpgradeTimerOver()
        {
            // UpgradeBase.ForceUpgrade marks its level delivered before calling this, so the
            // delivered one is the level just past the current one. Both kinds are checked because
            // the call does not say which one was delivered.
            UpgradeBase l_nextHealth = NextHealthUpgrade;
            if (l_nextHealth != null && l_nextHealth.IsDelivered)
            {
                // This re-marks statuses through SetUpgradeStatuses: the delivered level and those
                // below count as delivered, those above as not, without saving.
                SetUpgradeFromKey(l_nextHealth.LevelIdentifier);
            }
            UpgradeBase l_nextDamage = NextDamageUpgrade;
            if (l_nextDamage != null && l_nextDamage.IsDelivered)
            {
                SetUpgradeFromKey(l_nextDamage.LevelIdentifier);
            }
            // Saves both current keys even when only one changed.
            SaveUpgradeStatus();
            if (m_upgradeDeliveredCallback != null)
            {
                m_upgradeDeliveredCallback(m_key);
            }
        }

        /// <summary>
        /// Brain-power levels are bought, not given by the wrangler level, so nothing changes.
        /// </summary>
        public override void SetBattleUseOnWranglerLevelUp()
        {
        }
        #endregion MyGameObjectBase

        #region PRIVATE_METHODS
        private void SetCurrentHealthKey(string a_key)
        {
            // An unknown key leaves the current level and all statuses as they were.
            if (m_healthUpgradesCollection.ContainsKey(a_key))
            {
                m_currentHealthUpgradeKey = a_key;
                SetUpgradeStatuses(m_healthUpgradesCollection, a_key);
            }
        }

        private void SetCurrentDamageKey(string a_key)
        {
            if (m_damageUpgradesCollection.ContainsKey(a_key))
            {
                m_currentDamageUpgradeKey = a_key;
                SetUpgradeStatuses(m_damageUpgradesCollection, a_key);
            }
        }

        private void SetCurrentBrainPowerKey(string a_key)
        {
            if (m_battleUseCollection.ContainsKey(a_key))
            {
                m_currentBrainPowerKey = a_key;
                SetBattleUseStatuses();
            }
        }

        /// <summary>
        /// Levels up to the current one count as bought and delivered, the rest as not.
        /// </summary>
        private static void SetUpgradeStatuses<T>(Dictionary<string, T> a_collection, string a_currentKey) where T : UpgradeBase
        {
            T l_current = GetUpgradeForKey(a_collection, a_currentKey);
            foreach (KeyValuePair<string, T> pair in a_collection)
            {
                // When no level is current, every level is marked not bought. SetDeliveredStatus
                // writes no save.
                pair.Value.SetDeliveredStatus(l_current != null && pair.Value.LevelIndex <= l_current.LevelIndex);
            }
        }

        private void SetBattleUseStatuses()
        {
            // Entries up to and including the current one in enumeration order are marked bought,
            // and those after it not. If the current key matches no entry, all stay marked bought.
            bool l_isPurchased = true;
            foreach (KeyValuePair<string, ZombieBattleUse> pair in m_battleUseCollection)
            {
                pair.Value.SetPurchasedStatus(l_isPurchased);
                if (pair.Key == m_currentBrainPowerKey)
                {
                    l_isPurchased = false;
                }
            }
        }

        private static T GetUpgradeForKey<T>(Dictionary<string, T> a_collection, string a_key) where T : UpgradeBase
        {
            T l_upgrade;
            // A missing key leaves default(T), which is null because T is a class.
            a_collection.TryGetValue(a_key, out l_upgrade);
            return l_upgrade;
        }

        private static string GetFirstUpgradeKey<T>(Dictionary<string, T> a_collection) where T : UpgradeBase
        {
            string l_key = "NULL";
            T l_first = null;
            foreach (KeyValuePair<string, T> pair in a_collection)
            {
                // The strict comparison keeps the first enumerated level when two share the lowest
                // LevelIndex.
                if (l_first == null || pair.Value.LevelIndex < l_first.LevelIndex)
                {
                    l_first = pair.Value;
                    l_key = pair.Key;
                }
            }
            return l_key;
        }

        private static UpgradeBase GetNextUpgrade<T>(Dictionary<string, T> a_collection, string a_currentKey) where T : UpgradeBase
        {
            T l_current = GetUpgradeForKey(a_collection, a_currentKey);
            T l_next = null;
            if (l_current == null)
            {
                return null;
            }
            foreach (KeyValuePair<string, T> pair in a_collection)
            {
                // Finds the smallest LevelIndex above the current one, so gaps in the indexes are
                // skipped. Returns null when the current level is missing or is the last.
                if (pair.Value.LevelIndex > l_current.LevelIndex && (l_next == null || pair.Value.LevelIndex < l_next.LevelIndex))
                {
                    l_next = pair.Value;
                }
            }
            return l_next;
        }

        private static int GetBoost(UpgradeBase a_upgrade)
        {
            // The boost is truncated toward zero, so 12.9 adds 12.
            return a_upgrade != null ? (int)a_upgrade.Boost : 0;
        }

        private static int GetMaxBoost<T>(Dictionary<string, T> a_collection) where T : UpgradeBase
        {
            int l_maxBoost = 0;
            foreach (KeyValuePair<string, T> pair in a_collection)
            {
                // Starting at 0 makes negative boosts count as 0; the result is the largest
                // truncated boost.
                l_maxBoost = Mathf.Max(l_maxBoost, (int)pair.Value.Boost);
            }
            return l_maxBoost;
        }

        /// <summary>
        /// A level bought before the game was left and not yet delivered gets its timer back.
        /// </summary>
        private void LoadPendingUpgrade(UpgradeBase a_upgrade)
        {
            if (a_upgrade != null)
            {
                a_upgrade.LoadPurchaseStatus();
            }
        }

        /// <summary>
        /// Runs the refill timer while slots are empty. On load the timer is registered again with
        /// the time it still has; otherwise a new one starts only when none is running.
        /// </summary>
        private void StartRefillTimer(bool a_isLoading)
        {
            // Returns when every slot is full, or when a timer already runs and this is not a
            // load. A load registers again even over a running timer.
            if (m_brainPowerFilledSlots >= CurrentLevelTotalSlots || (m_isRefillTimerOn && !a_isLoading))
            {
                return;
            }
            float l_seconds = CurrentBrainPower.RefilTimer;
            // A negative reading from the timer manager counts as no saved timer, so the full
            // refill time is used instead.
            if (a_isLoading && GameManager.Instance.TimerMgr.GetTimeRemainingInSeconds(RefillTimerKey) >= 0f)
            {
                l_seconds = GameManager.Instance.TimerMgr.GetTimeRemainingInSeconds(RefillTimerKey);
            }
            m_isRefillTimerOn = true;
            // Seconds round up, so 12.3 s registers as 13.
            GameManager.Instance.TimerMgr.RegisterTimeEvent(RefillTimerKey, OnRefillTimerOver, TimerManager.eUnitType.SECONDS, Mathf.CeilToInt(l_seconds), true);
        }

        /// <summary>
        /// Fills one slot; the next timer starts from the slot count setter while any is empty.
        /// </summary>
        private void OnRefillTimerOver()
        {
            // Cleared first so that the setter below can register the next timer.
            m_isRefillTimerOn = false;
            if (m_brainPowerFilledSlots < CurrentLevelTotalSlots)
            {
                // Goes through the setter, so the count is saved and the next timer starts while
                // slots are still empty; a catalogue zombie gets neither.
                BrainPowerFilledSlots = m_brainPowerFilledSlots + 1;
                if (m_refillTimerCallback != null)
                {
                    // Reported after the new count is saved, so a listener reads the updated
                    // value.
                    m_refillTimerCallback(m_key);
                }
            }
        }
        #endregion PRIVATE_METHODS
    }
}
