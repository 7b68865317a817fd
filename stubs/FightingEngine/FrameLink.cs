// Stand-in for the fighting engine (the studio's modified copy, namespace Custom.UFE): a window of
// a move's frames in which the moves it lists can be chained on with their button.
using System;

namespace Custom.UFE
{
	[Serializable]
	public class FrameLink
	{
		public int activeFramesBegins;
		public int activeFramesEnds;
		public MoveInfo[] linkableMoves = new MoveInfo[0];
	}
}
