using System.Collections.Generic;
using Custom.UFE;
using GalneLin;

/// <summary>
/// Builds the two fighters' assets for a fight (through a ZombieAssetMaker each) and fills in the
/// opponent override sections: the reaction each fighter's cinematic moves (cinematic combos,
/// specials, rip-off) make the other fighter play.
/// </summary>
public class ZombieFactory
{
	/// <summary>
	/// Player 1's assets, from the player's zombie configuration.
	/// </summary>
	public ZombieAssetMaker PopulatePlayerDummyAsset(AbstractZombieConfig a_playerConfig, AbstractZombieConfig a_opponentConfig)
	{
		return new ZombieAssetMaker(a_playerConfig);
	}

	/// <summary>
	/// Player 2's assets, from the opponent's zombie configuration.
	/// </summary>
	public ZombieAssetMaker PopulateOpponentDummyAsset(AbstractZombieConfig a_playerConfig, AbstractZombieConfig a_opponentConfig)
	{
		return new ZombieAssetMaker(a_opponentConfig);
	}

	/// <summary>
	/// Each fighter's cinematic moves get the reaction the other fighter plays when they land (the
	/// reaction state that follows the move's own state).
	/// </summary>
	public static void PopulateOpponentOverrideSectionInfo(ZombieAssetMaker a_playerAssetMaker, ZombieAssetMaker a_opponentAssetMaker)
	{
		SetOpponentOverrides(a_playerAssetMaker.MyCharacterInfo.moves);
		SetOpponentOverrides(a_opponentAssetMaker.MyCharacterInfo.moves);
	}

	private static void SetOpponentOverrides(MoveInfo[] a_moves)
	{
		List<MoveInfo> toVisit = new List<MoveInfo>(a_moves);
		List<MoveInfo> visited = new List<MoveInfo>();
		while (toVisit.Count > 0)
		{
			MoveInfo move = toVisit[toVisit.Count - 1];
			toVisit.RemoveAt(toVisit.Count - 1);
			if (visited.Contains(move))
			{
				continue;
			}
			visited.Add(move);

			if (IsCinematicMove(move.animState))
			{
				move.opponentOverride = move.animState + 1;
			}
			foreach (FrameLink link in move.frameLinks)
			{
				toVisit.AddRange(link.linkableMoves);
			}
		}
	}

	/// <summary>
	/// The moves that take the opponent along into a reaction of their own.
	/// </summary>
	private static bool IsCinematicMove(eAnimationMovesState a_state)
	{
		switch (a_state)
		{
			case eAnimationMovesState.comboAttack_5_ShortCinematic:
			case eAnimationMovesState.comboAttack_5_ShortCinematic_weapon:
			case eAnimationMovesState.comboAttack_7_CinematicBite:
			case eAnimationMovesState.comboAttack_7_CinematicBite_weapon:
			case eAnimationMovesState.sp1_noweapon:
			case eAnimationMovesState.sp1_weapon:
			case eAnimationMovesState.sp2_noweapon:
			case eAnimationMovesState.sp2_weapon:
			case eAnimationMovesState.sp3_noweapon:
			case eAnimationMovesState.sp3_weapon:
			case eAnimationMovesState.ripoff_noweapon:
			case eAnimationMovesState.ripoff_weapon:
				return true;
		}
		return false;
	}
}
