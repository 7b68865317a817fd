/*
 * Saves one fight's finished flag and star count through DataUtility and reads them back,
 * defaulting to false and 0 when nothing is stored.
 */
using UnityEngine;
using System.Security.Cryptography;

[System.Serializable]
public class FightDataManager : DataHandlerBase 
{ 
	private string m_isFinished;
	private string m_starsWon;
	
	private FightModeBase m_fightBase;
	
	public FightDataManager(FightModeBase a_fight) 
	{
		m_fightBase = a_fight;

		// Prefixing with the fight's Key keeps each fight's saved values under separate keys.
		m_isFinished 		= a_fight.Key + "_isFinished";
		m_starsWon 		= a_fight.Key + "_starsWon";
	}

	~FightDataManager()	
	{
	}
	
	/// <summary>
	/// Writes the fight's current value, so call this after the fight updates it.
	/// </summary>
	public void SaveFinishedStatus()
	{
		DataUtility.SetBool(m_isFinished,m_fightBase.IsFinished);
	}

	public void SaveStarsWon()
	{
		DataUtility.SetInt(m_starsWon,m_fightBase.StarsWon);
	}

	public bool GetFinishedStatus()
	{
		return DataUtility.GetBool(m_isFinished,false);
	}
	public int GetStarsWon()
	{
		return DataUtility.GetInt(m_starsWon,0);
	}
}
