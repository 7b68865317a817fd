/*
 * Picks the boss portrait sprite for one of three league boss icon types; any other value leaves
 * the current sprite unchanged.
 */
using UnityEngine;

public class BossIconController : MonoBehaviour 
{

	[SerializeField]
	private UISprite m_bossIcon;
	
	public void SetBossIcon(FightTypeIconController.eFightIconType a_fightType)
	{
		switch(a_fightType)
		{
		case FightTypeIconController.eFightIconType.BossLeague1:
			m_bossIcon.spriteName = "league_boss_Jubalhaas";
			break;
			
		case FightTypeIconController.eFightIconType.BossLeague2:
			m_bossIcon.spriteName = "league_boss_lucrezia";
			break;
			
		case FightTypeIconController.eFightIconType.BossLeague3:
			m_bossIcon.spriteName = "league_boss_paparainbow";
			break;
		}
	}
}
