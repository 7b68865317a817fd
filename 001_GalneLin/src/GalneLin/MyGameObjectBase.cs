/*
 * Base for keyed game entities. It stores a string key and an entity type, both settable after
 * construction, and leaves upgrade, battle-use, leveling and upgrade-timer handling to subclasses
 * through abstract methods.
 */
using System;

namespace GalneLin
{
	[Serializable]
	public abstract class MyGameObjectBase
	{
		protected string m_key;

		protected eEntityType m_entityType;

		public MyGameObjectBase()
		{
		}

		~MyGameObjectBase()
		{
		}

		public string Key
		{
			get
			{
				return this.m_key;
			}
			set
			{
				this.m_key = value;
			}
		}

		public eEntityType EntityType
		{
			get
			{
				return this.m_entityType;
			}
			set
			{
				this.m_entityType = value;
			}
		}

		public abstract void SetUpgradeFromKey(string a_key);

		public abstract void SaveUpgradeStatus();

		public abstract void SetBattleUseFromKey(string a_Key);

		public abstract void SaveBattleUseStatus();

		public abstract void IncrementSelfLevel(int a_valueToIncrement);

		public abstract void UpgradeTimerOver();

		public abstract void SetBattleUseOnWranglerLevelUp();
	}
}
