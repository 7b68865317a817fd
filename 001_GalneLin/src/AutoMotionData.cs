/*
 * Holds per-zombie spacing offsets as editable asset data and looks up the offset one zombie keeps
 * from a given opponent.
 */
using UnityEngine;
using System.Collections.Generic;

public class AutoMotionData : ScriptableObject {
	[SerializeField]
	private List<ZombieMotionData> m_zombieData;

	public List<string> m_keys;
	public List<ZombieMotionData> ZombieData
	{
		get
		{
			return m_zombieData;
		}
		set
		{
			m_zombieData = value;
		}
	}

	public float GetSeperationValueForZombie(string _zombieKey, string _oppZombie)
	{
		float _offSet = 0;
		// Scans entries in list order and returns the first offset whose name and opponent key
		// both match exactly; with no match, the result is 0.
		foreach(ZombieMotionData _data in m_zombieData)
		{
			if(_data.m_Name == _zombieKey)
			{
				foreach(OffsetData _offSetData in _data.MotionData)
				{
					if(_offSetData.m_zombieKey == _oppZombie)
					{
						return _offSetData.m_offsetValue;
					}
				}
			}
		}
		return _offSet;
	}


}

[System.Serializable]
public class ZombieMotionData 
{
	public string m_Name;
	[SerializeField]
	private List<OffsetData>  m_offsetData;

	public List<OffsetData> MotionData
	{
		get
		{
			return m_offsetData;
		}
		set
		{
			m_offsetData = value;
		}
	}
}

[System.Serializable]
public class OffsetData
{
	public string m_zombieKey;
	public float m_offsetValue;
}
