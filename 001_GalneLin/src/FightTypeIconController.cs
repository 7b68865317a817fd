/*
 * Instantiates the icon prefab that matches a fight icon type as a child of the given object,
 * activating that object first. The three boss league types share one boss prefab, and SetBossIcon
 * passes the type on to its BossIconController. The stamp flag reaches only non-boss icons,
 * because the boss branch leaves the local icon null.
 */
using UnityEngine;
using GalneLin;

public class FightTypeIconController : MonoBehaviour {
	

	public enum eFightIconType
	{
		BruteClass,
		MaulerClass,
		StalkerClass,
		AnythingGoes,
		CharacterSpecific,
		BossLeague1,
		BossLeague2,
		BossLeague3
	}

	[SerializeField] private GameObject m_bruteClass;
	
	[SerializeField] private GameObject m_maulerClass;
	
	[SerializeField] private GameObject m_stalkerClass;

	[SerializeField] private GameObject m_anythingGoes;

	[SerializeField] private GameObject m_characterSpecific;
	
	[SerializeField] private GameObject m_bossFight;

	public void CreateIcon(eFightIconType a_type, GameObject a_object, bool _isShowStamp = false )
	{
		GameObject icon = null ;

		a_object.SetActive(true);

		switch(a_type)
		{
		case eFightIconType.BruteClass:
			icon = NGUITools.AddChild(a_object,m_bruteClass);
			break;

		case eFightIconType.MaulerClass:
			icon = NGUITools.AddChild(a_object,m_maulerClass) ;
			break;

		case eFightIconType.StalkerClass:
			icon = NGUITools.AddChild(a_object,m_stalkerClass) ;
			break;

		case eFightIconType.AnythingGoes:
			icon = NGUITools.AddChild(a_object,m_anythingGoes) ;
			break;

		case eFightIconType.CharacterSpecific:
			icon = NGUITools.AddChild(a_object,m_characterSpecific) ;
			break;
		case eFightIconType.BossLeague1:
		case eFightIconType.BossLeague2:
		case eFightIconType.BossLeague3:
			SetBossIcon(a_type,a_object);
			break;
		}
		if(icon != null)
		{
			ClassStampController _classStampController = icon.GetComponent<ClassStampController>();
			if(_classStampController != null)
			{
				_classStampController.SetStamp = _isShowStamp;
			}
		}
	}
	
	/// <summary>
	/// Adds the boss prefab under a_obj. If the prefab carries a BossIconController, that
	/// controller receives the league type; otherwise the plain prefab is left as it is.
	/// </summary>
	private void SetBossIcon(eFightIconType a_iconType, GameObject a_obj)
	{
		GameObject boss = NGUITools.AddChild(a_obj,m_bossFight);
		
		BossIconController bossCont = boss.GetComponent<BossIconController>();
		
		if(bossCont != null)
		{
			 bossCont.SetBossIcon(a_iconType);
		}
	}
}
