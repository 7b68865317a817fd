// Stand-in for the fighting engine (the studio's modified copy, namespace Custom.UFE): the basic
// moves of a character's move set. Only the idle pose is played by name.
using System;

namespace Custom.UFE
{
	[Serializable]
	public class BasicMoves
	{
		public BasicMoveInfo idle = new BasicMoveInfo(eAnimationMovesState.idle);
	}
}
