/*
 * Owns every achievement asset, grouped by kind, and routes game events to them. Init must run
 * first: it creates the lists, loads each kind from its resource folder, initializes each asset,
 * chains the manager's handlers onto its unlock delegate, then restores saved progress. Each check
 * method skips unlocked entries, forwards the event to the rest and, for most kinds, reports their
 * collected count to the game services. Unlocked keys are buffered in m_recentAchievements and
 * m_achievementReady fires once per batch until FetchRecentAchievements drains it; the two
 * registration paths switch between this buffering and direct callbacks.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementManager
{
	AcheievmentBoost[] m_boostAchievements;
	AcheievmentArmor[] m_armorAchievements;
	AcheievmentFights[] m_fightAchievements;
	AcheievmentHealth[] m_healthAchievements;
	AcheievmentMoves[] m_movesAchievements;
	AcheievmentWeapons[] m_weaponAchievements;
	AcheievmentZombies[] m_zombieDefAchievements;
	AcheievmentUpgrades[] m_upgradeAchievements;
	AcheievmentZombiesOwnership[] m_zombieOwnAchievements;
	AchievementBosses[] m_bossesAchievements;
	AchievementProgression[] m_progressionAchievements;
	AchievementTime[] m_timeAchievements;
		
	/// <summary>
	/// Every initialized achievement in load order (boosts, armor, health, weapons, zombie defeats,
	/// zombie ownership, moves, upgrades, fights, bosses, progression, time); null until Init.
	/// </summary>
	List<AchievementBase> m_allAchievements;
	/// <summary>
	/// Keys unlocked since the last FetchRecentAchievements, each held at most once.
	/// </summary>
	List<string> m_recentAchievements;
	
	/// <summary>
	/// True means the next unlock may fire m_achievementReady; it starts true so the first unlock
	/// after start-up fires it.
	/// </summary>
	bool m_isAchFetched = true;
	/// <summary>
	/// Parameterless listeners told that at least one achievement unlocked since the last fetch;
	/// EnableCallBackBuffering clears them.
	/// </summary>
	public MyDelegates.DelegateVoid m_achievementReady;
	
	public AcheievmentBoost[] BoostAchievements
	{ 
		get{ return m_boostAchievements; }
	}
	
	public AcheievmentArmor[] ArmorAchievements
	{
		get{ return m_armorAchievements; }
	}
	
	public AcheievmentFights[] FightAchievements
	{ 
		get{ return m_fightAchievements; }
	}
	
	public AcheievmentHealth[] HealthAchievements
	{
		get{ return m_healthAchievements; }
	}
	
	public AcheievmentMoves[] MovesAchievements
	{ 
		get{ return m_movesAchievements; }
	}
	
	public AcheievmentWeapons[] WeaponAchievements
	{
		get{ return m_weaponAchievements; }
	}
	
	public AcheievmentZombies[] ZombieDefAchievements
	{ 
		get{ return m_zombieDefAchievements; }
	}
	
	public AcheievmentUpgrades[] UpgradeAchievements
	{
		get{ return m_upgradeAchievements; }
	}
	
	public AcheievmentZombiesOwnership[] ZombieOwnAchievements
	{ 
		get{ return m_zombieOwnAchievements; }
	}
	
	public AchievementBosses[] BossesAchievements
	{
		get{ return m_bossesAchievements; }
	}
	
	public AchievementProgression[] ProgressionAcievements
	{ 
		get{ return m_progressionAchievements; }
	}

	public AchievementTime[] TimerAchievements
	{
		get{ return m_timeAchievements; }
	}

	public int AchievementCount
	{
		// Zero before Init has created the list.
		get{ return m_recentAchievements == null ? 0 : m_recentAchievements.Count; }	
	} 
	
	#region METHODS
	
	~AchievementManager()
	{

	}
	
	/* <summary>
	 * Creates the lists, loads the achievement definitions and their saved data.
	 */
	public void Init()
	{
		// The lists must exist before LoadAchievementDefinitions, because InitializeAchievements
		// appends to m_allAchievements; saved data loads last because each asset's Init sets the
		// key its values are stored under.
		m_allAchievements = new List<AchievementBase>();
		m_recentAchievements = new List<string>();

		LoadAchievementDefinitions();

		LoadAllAchievementData();
	}

	/* <summary>
	 * Loads all the different Achievements from the achievement configuration..
	 */
	void LoadAchievementDefinitions()
	{
		// Each kind loads every asset of its type from a folder named after its enum value, e.g.
		// 09_Achievements/BOSSES; a folder with no matching assets yields an empty array, which
		// the loops then pass over.
		m_boostAchievements = Resources.LoadAll<AcheievmentBoost>( "09_Achievements/" + eAchievementType.BOOSTS.ToString() );
		InitializeAchievements( m_boostAchievements );

		m_armorAchievements = Resources.LoadAll<AcheievmentArmor>( "09_Achievements/" + eAchievementType.ARMOR.ToString() );
		InitializeAchievements( m_armorAchievements );

		m_healthAchievements = Resources.LoadAll<AcheievmentHealth>( "09_Achievements/" + eAchievementType.HEALTH.ToString() );
		InitializeAchievements( m_healthAchievements );

		m_weaponAchievements = Resources.LoadAll<AcheievmentWeapons>( "09_Achievements/" + eAchievementType.WEAPON.ToString() );
		InitializeAchievements( m_weaponAchievements );

		m_zombieDefAchievements = Resources.LoadAll<AcheievmentZombies>( "09_Achievements/" + eAchievementType.ZOMBIEDEF.ToString() );
		InitializeAchievements( m_zombieDefAchievements );

		m_zombieOwnAchievements = Resources.LoadAll<AcheievmentZombiesOwnership>( "09_Achievements/" + eAchievementType.ZOMBIEOWN.ToString() );
		InitializeAchievements( m_zombieOwnAchievements );

		m_movesAchievements = Resources.LoadAll<AcheievmentMoves>( "09_Achievements/" + eAchievementType.MOVES.ToString() );
		InitializeAchievements( m_movesAchievements );

		m_upgradeAchievements = Resources.LoadAll<AcheievmentUpgrades>( "09_Achievements/" + eAchievementType.UPGRADES.ToString() );
		InitializeAchievements( m_upgradeAchievements );

		m_fightAchievements = Resources.LoadAll<AcheievmentFights>( "09_Achievements/" + eAchievementType.FIGHT.ToString() );
		InitializeAchievements( m_fightAchievements );

		m_bossesAchievements = Resources.LoadAll<AchievementBosses>( "09_Achievements/" + eAchievementType.BOSSES.ToString() );
		InitializeAchievements( m_bossesAchievements );

		m_progressionAchievements = Resources.LoadAll<AchievementProgression>( "09_Achievements/" + eAchievementType.PROGRESSION.ToString() );
		InitializeAchievements( m_progressionAchievements );

		m_timeAchievements = Resources.LoadAll<AchievementTime>( "09_Achievements/" + eAchievementType.TIME.ToString() );
		InitializeAchievements( m_timeAchievements );
	}
	
	/* <summarys>
	 * Method to save data for all the Achievements
	 */
	public void SaveAllAchievementData()
	{
		// Skips saving until Init has run; the typed arrays are filled in the same call that
		// creates this list.
		if( m_allAchievements == null )
        {
            return;
        }

		SaveAchievementData( m_boostAchievements );
		SaveAchievementData( m_armorAchievements );
		SaveAchievementData( m_healthAchievements );
		SaveAchievementData( m_weaponAchievements );
		SaveAchievementData( m_zombieDefAchievements );
		SaveAchievementData( m_zombieOwnAchievements );
		SaveAchievementData( m_movesAchievements );
		SaveAchievementData( m_upgradeAchievements );
		SaveAchievementData( m_fightAchievements );
		SaveAchievementData( m_bossesAchievements );
		SaveAchievementData( m_progressionAchievements );
		SaveAchievementData( m_timeAchievements );
	}
	/* <summary>
	 * Method to Load all the Achievement Data
	 */
	public void LoadAllAchievementData()
	{
		// Needs every typed array filled by LoadAchievementDefinitions first; Init calls the two
		// in that order.
		LoadAchievementData( m_boostAchievements );
		LoadAchievementData( m_armorAchievements );
		LoadAchievementData( m_healthAchievements );
		LoadAchievementData( m_weaponAchievements );
		LoadAchievementData( m_zombieDefAchievements );
		LoadAchievementData( m_zombieOwnAchievements );
		LoadAchievementData( m_movesAchievements );
		LoadAchievementData( m_upgradeAchievements );
		LoadAchievementData( m_fightAchievements );
		LoadAchievementData( m_bossesAchievements );
		LoadAchievementData( m_progressionAchievements );
		LoadAchievementData( m_timeAchievements );
	}

	/* <summary>
	 * Returns the list of all the Achievements
	 */
	public List<AchievementBase> GetAllAchievements()
	{
		// Returns the live list, not a copy, so callers see later additions and any change they
		// make affects the manager.
		return m_allAchievements;
	}


	/* <summary>
	 * Initalize the Achievement for callbacks and add to the list
	 */
	void InitializeAchievements( AchievementBase[] _achievements )
	{
		for (int i = 0; i < _achievements.Length; i++) 
		{
			// Init runs first so the achievement's own unlock handler heads the delegate chain and
			// marks it unlocked before the manager's handlers receive the key; it also sets the
			// key that later save and load calls use.
			_achievements[i].Init();
			_achievements[i].m_achievementUnlocked += new AchievementBase.AchievementUnlocked(OnAchievementUnllocked); 
			// Routes the unlock key into the recent-achievement buffer.
			_achievements[i].m_achievementUnlocked += new AchievementBase.AchievementUnlocked(OnAchievementUnlocked);
			m_allAchievements.Add( _achievements[i] );
		}

	}
	
	/* <summary>
	 * Save Data that is relevant to the Achievement Manager
	 */
	void SaveAchievementData ( AchievementBase[] _achievements )
	{
		// Each achievement writes its own flags and counts under its key; the arrays must already
		// be loaded.
		for (int i = 0; i < _achievements.Length; i++) 
			_achievements[i].SaveRelevantData();
	}
	
	/* <summary>
	 * Load Data that is relevant to the Achievement Manager
	 */
	void LoadAchievementData( AchievementBase[] _achievements )
	{
		for (int i = 0; i < _achievements.Length; i++) 
			_achievements[i].LoadRelevantData();
	}
	
	void OnAchievementUnllocked( string _achievementKey )
	{

	}
	

	/* <summary>
	 * Check for achievements using Zombie reference for Boss achievements.
	 */
	public void CheckAchievementsForBosses ( GalneLin.Zombie _myZombie )
	{
		// Boss checks have no FTUE or tutorial guard and report no progress here; the boss
		// achievement applies its own win, fight-type and league checks.
		for (int i = 0; i < m_bossesAchievements.Length; i++) 
		{
			// An achievement's own handler sets its delegate to null on unlock, so skipping
			// unlocked entries also keeps checks from invoking the cleared delegate.
			if ( m_bossesAchievements[i].IsAchievementUnlocked)
                continue;

			m_bossesAchievements[i].CheckForAchievement( _myZombie );
		}
	}
	
	/* <summary>
	 * Check for achievements using league progression
	 */
	public void CheckAchievementsForProgression( string _leagueKey, int _stars )
	{

		// Returns without checking during the in-game or result FTUE stages and in tutorial
		// fights, so these scripted fights never advance progression.
		if ( GalneLin.GameManager.Instance.MyFtueManager.CurrentStage == GalneLin.eFtuePhases.FTUE_INGAME || GalneLin.GameManager.Instance.MyFtueManager.CurrentStage == GalneLin.eFtuePhases.FTUE_RESULT || GalneLin.GameManager.Instance.CurrentFightMode.FightType == eFightType.TUTORIAL_FIGHT )
			return;
		
		for (int i = 0; i < m_progressionAchievements.Length; i++) 
		{
			
			if ( m_progressionAchievements[i].IsAchievementUnlocked)
                continue;

			m_progressionAchievements[i].CheckForAchievement( _leagueKey, _stars );
			// Progress is reported after every check, so the game services receive the current
			// collected count even when the achievement stays locked.
			GameServices.Instance.ReportProgress ( m_progressionAchievements[i].Key, m_progressionAchievements[i].ItemsCollected );
		}
	}
	
	/* <summary>
	 * Check for achievements using Using Boost
	 */
	public void CheckAchievementsForBoosts( string _type )
	{

		// Boost, armor, weapon and upgrade checks have no FTUE guard and run in every fight mode.
		for (int i = 0; i < m_boostAchievements.Length; i++) 
		{
			if ( m_boostAchievements[i].IsAchievementUnlocked)
                continue;

			m_boostAchievements[i].CheckForAchievement( _type );
			GameServices.Instance.ReportProgress ( m_boostAchievements[i].Key, m_boostAchievements[i].ItemsCollected );
		}
	}

	/* <summary>
	 * Check for achievements usng Armor Data
	 */
	public void CheckAchievementsForArmor( string _armorKey )
	{

		for (int i = 0; i < m_armorAchievements.Length; i++) 
		{
			if ( m_armorAchievements[i].IsAchievementUnlocked)
                continue;

			m_armorAchievements[i].CheckForAchievement( _armorKey );
			GameServices.Instance.ReportProgress ( m_armorAchievements[i].Key, m_armorAchievements[i].ItemsCollected );
		}
	}
	
	/* <summary>
	 * Check for achievements using Weapons data
	 */
	public void CheckAchievementsForWeapon( string _weaponKey )
	{

		for (int i = 0; i < m_weaponAchievements.Length; i++) 
		{
			if ( m_weaponAchievements[i].IsAchievementUnlocked)
                continue;

			m_weaponAchievements[i].CheckForAchievement( _weaponKey );
			GameServices.Instance.ReportProgress ( m_weaponAchievements[i].Key, m_weaponAchievements[i].ItemsCollected );
		}
	}
	
	/* <summary>
	 * Check for achievements using health data
	 */
	public void CheckAchievementsForHealth( float _healthVal )
	{
		// Same FTUE and tutorial guard as progression.
		if ( GalneLin.GameManager.Instance.MyFtueManager.CurrentStage == GalneLin.eFtuePhases.FTUE_INGAME || GalneLin.GameManager.Instance.MyFtueManager.CurrentStage == GalneLin.eFtuePhases.FTUE_RESULT || GalneLin.GameManager.Instance.CurrentFightMode.FightType == eFightType.TUTORIAL_FIGHT )
			return;
		for (int i = 0; i < m_healthAchievements.Length; i++) 
		{
			if ( m_healthAchievements[i].IsAchievementUnlocked)
                continue;

			m_healthAchievements[i].CheckForAchievement( _healthVal );
			GameServices.Instance.ReportProgress ( m_healthAchievements[i].Key, m_healthAchievements[i].ItemsCollected );
		}
	}
	
	/* <summary>
	 * Check for achievement using Zombie data
	 */
	public void CheckAchievementsForZombiesDefeated( GalneLin.Zombie _opponent, GalneLin.Zombie _myZombie )
	{
		if ( GalneLin.GameManager.Instance.MyFtueManager.CurrentStage == GalneLin.eFtuePhases.FTUE_INGAME || GalneLin.GameManager.Instance.MyFtueManager.CurrentStage == GalneLin.eFtuePhases.FTUE_RESULT || GalneLin.GameManager.Instance.CurrentFightMode.FightType == eFightType.TUTORIAL_FIGHT )
			return;
	
		for (int i = 0; i < m_zombieDefAchievements.Length; i++) 
		{
			if ( m_zombieDefAchievements[i].IsAchievementUnlocked)
                continue;

			// The opponent goes first and the player's zombie second, matching the two-zombie
			// overload.
			m_zombieDefAchievements[i].CheckForAchievement( _opponent, _myZombie );
			GameServices.Instance.ReportProgress ( m_zombieDefAchievements[i].Key, m_zombieDefAchievements[i].ItemsCollected );
		}
	}
	
	/* <summary>
	 * Check for achievements using Zombie data
	 */
	public void CheckAchievementsForZombiesOwned( GalneLin.Zombie _zombie )
	{
		if ( GalneLin.GameManager.Instance.MyFtueManager.CurrentStage == GalneLin.eFtuePhases.FTUE_INGAME || GalneLin.GameManager.Instance.MyFtueManager.CurrentStage == GalneLin.eFtuePhases.FTUE_RESULT || GalneLin.GameManager.Instance.CurrentFightMode.FightType == eFightType.TUTORIAL_FIGHT )
			return;
		for (int i = 0; i < m_zombieOwnAchievements.Length; i++) 
		{
			if ( m_zombieOwnAchievements[i].IsAchievementUnlocked)
                continue;

			m_zombieOwnAchievements[i].CheckForAchievement( _zombie );
			GameServices.Instance.ReportProgress ( m_zombieOwnAchievements[i].Key, m_zombieOwnAchievements[i].ItemsCollected );
		}
	}
	
	/* <summary>
	 * Check for achievement using the move set
	 */
	public void CheckAchievementsForMoves( CharacterController _playerController,	CharacterStateMonitor.eCharacterStates _state, bool _isEndOfMatch = false )
	{
		if ( GalneLin.GameManager.Instance.MyFtueManager.CurrentStage == GalneLin.eFtuePhases.FTUE_INGAME || GalneLin.GameManager.Instance.MyFtueManager.CurrentStage == GalneLin.eFtuePhases.FTUE_RESULT || GalneLin.GameManager.Instance.CurrentFightMode.FightType == eFightType.TUTORIAL_FIGHT )
			return;
        for (int i = 0; i < m_movesAchievements.Length; i++) 
		{
			// Move achievements are also skipped once their reward has been claimed.
			if ( m_movesAchievements[i].IsAchievementUnlocked || m_movesAchievements[i].IsRewardClaimed)
				continue;
			
			// The controller is set only while the reference is null, so each achievement keeps
			// the first controller it was given.
			if( null == m_movesAchievements[i].CharacterContRef)
				m_movesAchievements[i].CharacterContRef = _playerController;
			
			m_movesAchievements[i].CheckForAchievement( _state, _isEndOfMatch );
			GameServices.Instance.ReportProgress ( m_movesAchievements[i].Key, m_movesAchievements[i].ItemsCollected );
		}
	}
	
	/* <summary>
	 * Check for achievements using Fightmode
	 */
	public void CheckAchievementsForFights(  CharacterController _playerController,	bool _isWon )
	{
        for (int i = 0; i < m_fightAchievements.Length; i++) 
		{
			if ( m_fightAchievements[i].IsAchievementUnlocked)
                continue;
			if( null == m_fightAchievements[i].CharacterContRef)
				m_fightAchievements[i].CharacterContRef = _playerController;
			m_fightAchievements[i].CheckForAchievement(_isWon);
			// The check itself still runs in tutorial fights; only the progress report is skipped
			// there.
			if ( GalneLin.GameManager.Instance.CurrentFightMode.FightType != eFightType.TUTORIAL_FIGHT )
				GameServices.Instance.ReportProgress ( m_fightAchievements[i].Key, m_fightAchievements[i].ItemsCollected );
		}
	}
	
	/* <summary>
	 * Check for achievements Upgrades the zombies
	 */
	public void CheckAchievementsForUpgrades()
	{

		for (int i = 0; i < m_upgradeAchievements.Length; i++) 
		{
			if ( m_upgradeAchievements[i].IsAchievementUnlocked)
                continue;

			m_upgradeAchievements[i].CheckForAchievement();
			GameServices.Instance.ReportProgress ( m_upgradeAchievements[i].Key, m_upgradeAchievements[i].ItemsCollected );
		}
	}

	public void ChechAchievementForTime( float _timeElapsed, float _totalTime )
	{
		// Time checks skip the two FTUE stages but, unlike the others, not tutorial fights.
		if ( GalneLin.GameManager.Instance.MyFtueManager.CurrentStage == GalneLin.eFtuePhases.FTUE_INGAME || GalneLin.GameManager.Instance.MyFtueManager.CurrentStage == GalneLin.eFtuePhases.FTUE_RESULT )
			return;
		for (int i = 0; i < m_timeAchievements.Length; i++) 
		{
			if ( m_timeAchievements[i].IsAchievementUnlocked)
                continue;
			m_timeAchievements[i].CheckForAchievement( _timeElapsed, _totalTime );
			GameServices.Instance.ReportProgress ( m_timeAchievements[i].Key, m_timeAchievements[i].ItemsCollected );
		}
	}
	/* <summary>
	 * Get the count of acheiements completed
	 */
	public int GetCompleteCount()
	{
		int count = 0;

		// Counts unlocked entries across all kinds, whether or not their reward has been claimed.
		for (int i = 0; i < m_allAchievements.Count; i++) 
		{
			if( m_allAchievements[i].IsAchievementUnlocked ){
				count++;					
			}
		}

		return count;
	}
	
	/* <summary>
	 * Save All Full Completed Achievement for UI Animation Purpose.
	 */
	void OnAchievementUnlocked( string _achKey )
	{
		// m_isAchFetched limits the ready callback to one call per batch; e.g. unlocking A then B
		// before a fetch fires it once, at A, and buffers [A, B].
		if( m_achievementReady != null && m_isAchFetched )
		{
			m_isAchFetched = false;
			m_achievementReady ();
		}
			
		// Dropping duplicates keeps each key once per batch.
		if ( !m_recentAchievements.Contains( _achKey ) )
			m_recentAchievements.Add ( _achKey );
	}
	
	/* <summary>
	 * Get First List
	 */
	public List<string> FetchRecentAchievements()
	{
		// A copy is returned so that clearing the buffer below does not empty the caller's list;
		// setting m_isAchFetched re-arms the ready callback for the next unlock.
		List<string> achievements = new List<string>();
		
		foreach ( string key in m_recentAchievements )
			achievements.Add ( key );
		
		m_recentAchievements.Clear ();
		m_isAchFetched = true;
		return achievements;
	}
	
	/* <summary>
	 * Get the achievement for a specific key.
	 */
	public AchievementBase GetAchievementForKey( string _key )
	{
		// Linear scan returning the first match; keys come from the Android key assigned in Init,
		// and null means no achievement has that key.
		foreach ( AchievementBase ach in m_allAchievements )
		{
			if ( ach.Key == _key )
				return ach;
		}

		return null;
	}
	
	/* <summary> 
	 * Reregisters all achievements for callbacks
	 */
	public void RegisterForAchievementCallbacks( AchievementBase.AchievementUnlocked _callback  )
	{
		foreach ( AchievementBase ach in m_allAchievements )
		{
			// Removing a new delegate for the same method and instance drops the manager's
			// buffering handler, so unlocks now go straight to _callback and m_recentAchievements
			// stops filling.
			ach.m_achievementUnlocked -= new AchievementBase.AchievementUnlocked(OnAchievementUnlocked); 
			ach.m_achievementUnlocked += _callback;
		}
	}

	/* <summary> 
	 * Reregisters for parameterless callbacks
	 */
	public void RegisterForAchievementCallbacks( MyDelegates.DelegateVoid _callBack  )
	{
		 // Adds rather than replaces, so registering the same method twice makes it fire twice.
		 m_achievementReady += _callBack;
	}
	
	/* <summary>
	 * Enable call back buffering for achievements..
	 */
	public void EnableCallBackBuffering()
	{
		// Restores buffering: clears the ready listeners and rebuilds each chain with the
		// achievement's own handler first, so it is still marked unlocked before the manager
		// buffers the key.
		m_achievementReady = null;
		foreach ( AchievementBase ach in m_allAchievements )
		{
			// Assigning null first drops any callbacks added through
			// RegisterForAchievementCallbacks along with any duplicates.
			ach.m_achievementUnlocked = null;
			ach.m_achievementUnlocked += new AchievementBase.AchievementUnlocked(ach.OnAchievementUnlocked);
			ach.m_achievementUnlocked += new AchievementBase.AchievementUnlocked(OnAchievementUnlocked); 
			ach.m_achievementUnlocked += new AchievementBase.AchievementUnlocked( OnAchievementUnllocked );
		}
	}

	#endregion
}
