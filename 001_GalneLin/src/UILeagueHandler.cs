/*
 * Holds one league's serialized layout and runtime flags. This covers the main, grind and wrangler
 * fights, the start, end and current scroll values, and the background used for horizontal bounds.
 * The lock, unlock and finish flags are read and written by the selection and unlock code.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[Serializable]
public class UILeagueHandler {
	[SerializeField]
	private FightInfo[] m_fightsInLeague;
	[SerializeField]
	private FightInfo[] m_grindFightsInLeague;
	[SerializeField]
	private FightInfo[] m_wranglerFightsInLeague;
	private int m_index;
	private string m_key;
	public FightInfo[] FightsInLeague {
		get {
			return m_fightsInLeague; 
		}
		set {
			m_fightsInLeague = value;
		}
	}

	public FightInfo[] GrindFightsInLeague {
		get {
			return m_grindFightsInLeague; 
		}
		set {
			m_grindFightsInLeague = value;
		}
	}
	
	public FightInfo[] WranglerFightsInLeague {
		get {
			return m_wranglerFightsInLeague; 
		}
		set {
			m_wranglerFightsInLeague = value;
		}
	}

	public string Key {
		get {
			return m_key;
		}
		set {
			m_key = value;
		}
	}

	public int Index {
		get {
			return m_index;
		}
		set {
			m_index = value;
		}
	}

	private float m_leftBound;
	private float m_rightBound;
	[SerializeField]
	private float m_scrollVal;
	[SerializeField]
	private float m_startScrollVal;
	[SerializeField]
	private float m_endScrollVal;
	[SerializeField]
	private GameObject m_leagueBG;

	public List<FightContainer> m_fightContainers;

	public float StartScrollVal {
		get {
			return m_startScrollVal;
		}
	}
	
	public float EndScrollVal {
		get {
			return m_endScrollVal;
		}
	}
	
	public float ScrollVal {
		get {
			return m_scrollVal;
		}
		set {
			m_scrollVal = value;
		}
	}
	
	public float LeftBound {
		get {
			return m_leftBound;
		}
	}
	
	public float RightBound {
		get {
			return m_rightBound;
		}
	}
	
	public bool IsLocked { get; set; }
	public bool CanBeUnlocked { get; set; }
	public bool IsFinished { get; set; }
	
	/// <summary>
	/// The finalizer only drops the three fight array references.
	/// </summary>
	~UILeagueHandler() {
		m_fightsInLeague = null;
		m_grindFightsInLeague = null;
		m_wranglerFightsInLeague = null;
		
	}
	/// <summary>
	/// Each bound is the background's centre x plus or minus half its x scale. A centre of 100 with
	/// a scale of 400 gives -100 and 300. Both stay 0 until this runs.
	/// </summary>
	public void CalculateBounds() {
		m_leftBound = m_leagueBG.transform.localPosition.x - m_leagueBG.transform.localScale.x * 0.5f;
		m_rightBound = m_leagueBG.transform.localPosition.x + m_leagueBG.transform.localScale.x * 0.5f;
	}


	/// <summary>
	/// Only fights in the main array at index 4 or later move the scroll to their x. Earlier main
	/// fights, and all grind and wrangler fights, leave it unchanged.
	/// </summary>
	public void AdjustScrollVal(FightInfo _fightInfo) {
		for(int i = 0; i < FightsInLeague.Length; i++) {
			if(FightsInLeague[i] == _fightInfo && i > 3) {
				m_scrollVal = _fightInfo.transform.localPosition.x;
			}
		}
	}

	public void SetScrollVal(float a_scrollVal) {
		m_scrollVal = a_scrollVal;
		Debug.Log("Scroll Value.." + a_scrollVal);
	}
	

}
