using UnityEngine;

[global::System.Serializable]
public class AchievementBase : ScriptableObject
{
	#region PROPERTIES..

	/// <summary>
	/// When true, boss checks only count a fight whose score manager reports a win.
	/// </summary>
	public bool m_isWinRequired;
	
	//not save
	[SerializeField] private FakeCurrency m_rewards;

	public AchievementUnlocked m_achievementUnlocked;
	/// <summary>
	/// Init copies this into the key, so it also prefixes every saved entry and is the id reported
	/// to the game service.
	/// </summary>
	public string m_androidKey = string.Empty;
	public string m_iOSKey = string.Empty;
	public string m_amazonKey = string.Empty;
	/// <summary>
	/// Appended to the key to build the saved flag name, so changing either constant orphans
	/// existing saves.
	/// </summary>
	public const string UNLOCK_KEY = "UNLOCK";
	public const string REWARD_KEY = "REWARD";

	
	//Save Data..
	public bool IsAchievementUnlocked{ get; set; }
	public bool IsRewardClaimed{ get; set; }
	public CharacterController CharacterContRef{ get; set; }

	//Save Data ENDS
	/// EO properties.......
	protected string m_key;
	[SerializeField] protected string m_name = string.Empty;
	[SerializeField] protected string m_desc = string.Empty;
	protected eAchievementType m_myType;
	protected int m_itemsToCollect;
	protected int m_itemsCollected;

	//Property getter and setters. 
	/* <summary>
	 * FETCH THE ACHIEVEMENT TYPE
	 */
	public eAchievementType MyType
	{
		get{return m_myType;}
	}
	
	
	public string Name
	{
		get{return m_name;}
	}
	
	public string Desc
	{
		get{ return m_desc; }
	}
	
	public FakeCurrency Rewards
	{
		get{ return m_rewards; }
	}
	
	public int ItemsToCollect
	{
		get{ return m_itemsToCollect; }
	}
	
	public int ItemsCollected
	{
		get{ return m_itemsCollected; }
	}

	public string Key
	{
		get{ return m_key; }
	}


	/// <summary>
	/// Removes only one handler instance; OnAchievementUnlocked already clears the whole delegate
	/// on unlock.
	/// </summary>
	~ AchievementBase()
	{
		m_achievementUnlocked -= new AchievementUnlocked(OnAchievementUnlocked);
	}

	#endregion
	#region METHOD..
	
	
	/* <summary>
	 * Function to help register for Achievement Unlocked callback..
	 */
	public void RegisterForCallbBack(AchievementUnlocked _callback)
	{
		m_achievementUnlocked += _callback;
	}

	/* <summary>
	 * Set the Relevant Achievement Params here.
	 */
	public virtual void Init()
	{
		// The Android key is used as the save and report key on every platform; the iOS and Amazon
		// keys are not read here.
		m_key = m_androidKey;
		// Subscribing the achievement itself means the first raise flips IsAchievementUnlocked and
		// logs analytics before later handlers run.
		m_achievementUnlocked += new AchievementUnlocked( OnAchievementUnlocked );
	}


	/* <summary>
	 * EMPTY FOR GENERAL USAGE..
	 */
	public virtual void CheckForAchievement(){}
	public virtual void CheckForAchievement(int val){}
	public virtual void CheckForAchievement(float val){}
	public virtual void CheckForAchievement(bool val){}
	public virtual void CheckForAchievement(string val){}
	public virtual void CheckForAchievement(int val1, int val2){}
	public virtual void CheckForAchievement(string val1,int val2){}
	public virtual void CheckForAchievement(int val1, float val2){}
	public virtual void CheckForAchievement(float val1, float val2){}
	public virtual void CheckForAchievement(float val1, string val2){}
	public virtual void CheckForAchievement(GalneLin.eBoostType _type){}
	public virtual void CheckForAchievement(CharacterStateMonitor.eCharacterStates _type, bool _bool){}
	public virtual void CheckForAchievement(GalneLin.Zombie _myZombie){}
	public virtual void CheckForAchievement(GalneLin.Zombie _myZombie, GalneLin.Zombie _myZombie2){}
	public virtual void Reset(){}

	/* <summary>
	 * Saving Data that is relevant to the specific Achievement. For save data use the SaveDataUtility class. 
	 */
	public virtual void SaveRelevantData()
	{
		// Saved names are the key plus a suffix, so two assets sharing a key overwrite each
		// other's progress.
		DataSaveUtility.Instance.SetBool( m_key + UNLOCK_KEY, IsAchievementUnlocked );
		DataSaveUtility.Instance.SetBool( m_key + REWARD_KEY, IsRewardClaimed );
		DataSaveUtility.Instance.SetInt( m_key + "CollectedItems", m_itemsCollected );
	}
	
	/* <summary>
	 * Loading Data that is relevant to the specific Achievement. For load data use the SaveDataUtility class.. 
	 */
	public virtual void LoadRelevantData()
	{
		//Work around to migrate data..
		IsAchievementUnlocked = DataSaveUtility.Instance.GetBool( m_key + UNLOCK_KEY );  
		IsRewardClaimed = DataSaveUtility.Instance.GetBool( m_key + REWARD_KEY );

		// A bare key set to true is treated as older save data: it marks both unlocked and
		// claimed, then the old entry is deleted so this runs only once.
		if( DataSaveUtility.Instance.GetBool( m_key, false ) ){
			IsAchievementUnlocked = true; 
			IsRewardClaimed = true;
			DataSaveUtility.Instance.DeletePrefKey( m_key ); //Migration.. 
		}
		
		// Defaults to zero when nothing was saved.
		m_itemsCollected = DataSaveUtility.Instance.GetInt( m_key + "CollectedItems", 0 ); 

		// Runs on every load, so the game service receives the stored count even when nothing
		// changed.
		GameServices.Instance.ReportProgress ( Key, ItemsCollected );

	}


	
	
	/* <summary>
	 * Callback that gets raised whenever some Achievement has been achieved..
	 */
	public void OnAchievementUnlocked( string _key )
	{
		// Guards against a second raise logging analytics twice.
		if( IsAchievementUnlocked )
			return;

		// Clearing the delegate drops every subscriber, including ones added after this handler in
		// the same invocation list, so later raises reach nobody.
		m_achievementUnlocked = null;
		IsAchievementUnlocked = true;
		// Zero gold is logged as soft currency, otherwise as combo; the reward is passed as silver
		// then gold, matching the constructor order.
		AnalyticsEventHandler.Achievement ( m_name, m_rewards.GoldCoins == 0 ? GalneLin.eCurrencyType.CURRENCY_SILVER_COINS : GalneLin.eCurrencyType.COMBO, new FakeCurrency ( m_rewards.SilverCoins, m_rewards.GoldCoins ) );
	}

	/*<delegate>
	 * Delegate declaration for the above delegate
	 */
	public delegate void AchievementUnlocked( string _key );
	#endregion
}

[global::System.Serializable]
public class FakeCurrency
{
	[SerializeField]private int m_goldCoins;
	/// <summary>
	/// Inspector default; the constructor overwrites it.
	/// </summary>
	[SerializeField]private int m_silverCoins = 100;

	/// <summary>
	/// Argument order is silver first, then gold.
	/// </summary>
	public FakeCurrency( int a_silver, int a_gold )
	{
		m_silverCoins = a_silver;
		m_goldCoins = a_gold;
	}

	public int GoldCoins
	{
		get{ return m_goldCoins; }
		set{ m_goldCoins = value; }
	}

	public int SilverCoins
	{
		get{ return m_silverCoins; }
		set{ m_silverCoins = value; }
	}
}
