// Stand-in for the fighting engine (the studio's modified copy, namespace Custom.UFE): a basic
// (non-attack) move of a character's move set.
using System;

namespace Custom.UFE
{
	[Serializable]
	public class BasicMoveInfo
	{
		public eAnimationMovesState animState;

		public BasicMoveInfo()
		{
		}

		public BasicMoveInfo(eAnimationMovesState animState)
		{
			this.animState = animState;
		}
	}
}
