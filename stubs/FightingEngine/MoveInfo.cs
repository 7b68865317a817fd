// Stand-in for the fighting engine (the studio's modified copy, namespace Custom.UFE): one move of
// a character. The engine runs a copy of it per execution, so currentFrame belongs to that run.
// There is no animation: a move lasts totalFrames engine frames and, when hitFrame is set, lands
// one hit on the opponent at that frame.
using UnityEngine;

namespace Custom.UFE
{
	public class MoveInfo : ScriptableObject
	{
		/// <summary>
		/// The button that executes the move (from idle, or through a frame link).
		/// </summary>
		public ButtonPress[] buttonExecution = new ButtonPress[0];

		/// <summary>
		/// The moves that can follow this one; the game reads the first link only, so a move keeps
		/// all its follow-ups there.
		/// </summary>
		public FrameLink[] frameLinks = new FrameLink[0];

		/// <summary>
		/// The game's name of the move's animation state.
		/// </summary>
		public eAnimationMovesState animState = eAnimationMovesState.none;

		public int totalFrames = 30;

		/// <summary>
		/// The frame on which the hit lands; -1 for a move without a hit.
		/// </summary>
		public int hitFrame = -1;

		/// <summary>
		/// The hit's damage as a percentage of the attacker's damage.
		/// </summary>
		public float damage;

		/// <summary>
		/// The reaction the opponent plays when the hit lands, for moves that take the opponent
		/// along (cinematic combos, specials, rip-offs); none for an ordinary hit.
		/// </summary>
		public eAnimationMovesState opponentOverride = eAnimationMovesState.none;

		/// <summary>
		/// The frame the running copy of the move is at.
		/// </summary>
		[HideInInspector]
		public int currentFrame;
	}
}
