/*
 * Owns the fixed list of QTE components, finds the level controller at start, registers itself
 * with it and routes each QTE's done callback back here. StartQTEOfType activates one QTE by enum
 * value and slows time for every type but RIP. OnQTEDone resets and hides all QTEs and restores
 * normal time on both players. The enum value is used directly as an index into m_qteList, so the
 * list's order must match eQTEType.
 */
using UnityEngine;
using System.Collections.Generic;

public class QTEManager : MonoBehaviour
{
	private LevelManager m_levelManager;
	
	public List<QTEbase> m_qteList;
	
	private List<string> m_keyList;

	public LevelManager LevelMgr
	{
		get{ return m_levelManager; }
	}
	
	public List<string> KeyList
	{
		get{ return m_keyList; }
		
		set{ m_keyList = value; }
	}
	
	public QTEbase ActiveQTE { get; set; }
	
	// Use this for initialization
	void Start ()
	{
		// The controller is looked up by scene object name. If it is absent, m_levelManager stays
		// null and Init is skipped.
		GameObject go = GameObject.Find ("(Level Controller)");
		if(null != go)
		{
			m_levelManager = go.GetComponent<LevelController>().LevelMgr;
			m_levelManager.m_levelController.QTEMgr = this;
		}
		
		if(null != m_levelManager)
		{
			Init();
		}

		foreach(QTEbase qt in m_qteList)
		{
			qt.gameObject.SetActive(false);
		}
	}
	
	public void Init()
	{
		if(null != KeyList && KeyList.Count > 0)
		{
			ReadFileData();
		}

		foreach(QTEbase qte in m_qteList)
		{
			qte.Init (this);

			if(qte.MyType == eQTEType.QTEDOUBLETAP)
			{
				// DoubleTap and every other type except RIP get the same int-result handler. RIP
				// reports through CallBackOnFinMove instead.
				qte.CallBackOnDone += OnQTEDone;
			}
			else if(qte.MyType == eQTEType.RIP)
			{
			}
			else
			{
				qte.CallBackOnDone += OnQTEDone;
			}
		}
	}

	private void ReadFileData()
	{
		// Each key's type string picks a reader and a fixed list slot: SP1 uses slot 0, SP2 slot
		// 1, SP3 slot 2, projectile slot 4 and double tap slot 5. Any other type string falls to
		// the RIP reader with slot 3.
		QteXmlParser parser = new QteXmlParser("QTE/QTEInfoXml",GalneLin.eParserType.GAME_VAR_DATA,true,false);
		
		foreach(string key in KeyList)
		{
			if(parser.GetTypeForKey(key) == eQTEType.SP3QTE.ToString())
			{
				parser.ReadForSP3(key,(QTEClosestTap)m_qteList[2]);

			}else if(parser.GetTypeForKey(key) == eQTEType.SP2QTE.ToString())
			{

				parser.ReadForSP2(key,(QTEToken)m_qteList[1]);

			}else if(parser.GetTypeForKey(key) == eQTEType.SP1QTE.ToString())
			{

				parser.ReadForSP1(key,(QTETap)m_qteList[0]);


			}
			else if(parser.GetTypeForKey(key) == eQTEType.PROJECTILE.ToString())
			{

				parser.ReadForQTEProjectile(key,(QTESingleSwipe)m_qteList[4]);

			}
			else if(parser.GetTypeForKey(key) == eQTEType.QTEDOUBLETAP.ToString())
			{
				parser.ReadForDoubleTapQTE(key,(QTEDoubleTap)m_qteList[5]);
			}
			else
			{

				parser.ReadForQTERIP(key,(QTESwipe)m_qteList[3]);
			}
		}
	}
	
	
	/// <summary>
	/// Registers the call back for the qte with a vanilla fn
	/// </summary>
	/// <param name="_type">QTE type</param>
	/// <param name="_callBackOnDone">Callback on qte done, for vanilla fn</param>
	public void RegisterCallBackForQTE(eQTEType _type, MyDelegates.DelegateVoidSingleParam<int> _callBackOnDone)
	{
		if(_type == eQTEType.RIP)
		{
			return;
		}
		
		m_qteList[(int)_type].CallBackOnDone += _callBackOnDone;
	}
	
	public void RegisterCallBackForQTE(eQTEType _type, MyDelegates.DelegateVoidSingleParam<eFinishingMoves> _callBackOnFinMove)
	{
		if(_type != eQTEType.RIP)
		{
			return;
		}
		
		m_qteList[(int)_type].CallBackOnFinMove += _callBackOnFinMove;
	}
	
	public void StartQTEOfType(eQTEType _type)
	{
		if(eQTEType.RIP != _type)
		{
			// At a 0.1 time scale the fixed step becomes 0.002, so physics keeps the same number
			// of steps per second of game time.
			Time.timeScale = 0.1f;
			Time.fixedDeltaTime = 0.02f * Time.timeScale;
		}

		// The object is activated before StartQTE is called on it.
		m_qteList[(int)_type].gameObject.SetActive (true);
		
		m_qteList[(int)_type].StartQTE();
		
		ActiveQTE = m_qteList[(int)_type];
	}
	
	private void ResetAllQTE()
	{
		foreach(QTEbase qteBase in m_qteList)
		{
			qteBase.ResetQTE();
			qteBase.gameObject.SetActive(false);
		}
	}
	
	private void OnQTEDone(int result)
	{
		// Every QTE is reset and hidden, not just the one that finished.
		ResetAllQTE();
		
		Time.timeScale = 1.0f;
		Time.fixedDeltaTime = 0.02f * Time.timeScale;
		
		m_levelManager.m_levelController.P1Controller.MyControlScript.ResetTimeScale();
		m_levelManager.m_levelController.P2Controller.MyControlScript.ResetTimeScale();
		
		ActiveQTE = null;
	}
	
	private void OnQTEDone(eQTEFinishState _state)
	{
		ResetAllQTE();
		
		Time.timeScale = 1.0f;
		Time.fixedDeltaTime = 0.02f * Time.timeScale;
		
		m_levelManager.m_levelController.P1Controller.MyControlScript.ResetTimeScale();
		m_levelManager.m_levelController.P2Controller.MyControlScript.ResetTimeScale();
		
		ActiveQTE = null;
	}
	
	private void OnDestroy()
	{
		foreach(QTEbase qte in m_qteList)
		{
			qte.CallBackOnDone = null;
		}
		
		m_qteList.Clear();
		m_qteList = null;
	}
	
	//this is for employing AI reflexes
	public void ConfigureQTEReflexes(float _fQTEAddtionalTime)
	{
		for (int QTECounter =0; QTECounter < m_qteList.Count; ++QTECounter)
		{
			// Adds to the current value, so calling this twice adds the time twice.
			m_qteList[QTECounter].m_maxQTETime+= _fQTEAddtionalTime;
		}
	}
}
