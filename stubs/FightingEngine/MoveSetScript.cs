// Stand-in for the fighting engine (the studio's modified copy, namespace Custom.UFE): a
// character's move set, beside its ControlsScript: the basic moves and the moves a button starts.
using UnityEngine;

namespace Custom.UFE
{
	public class MoveSetScript : MonoBehaviour
	{
		public BasicMoves basicMoves = new BasicMoves();

		private ControlsScript m_controlsScript;
		private MoveInfo[] m_moves = new MoveInfo[0];

		/// <summary>
		/// Plays a basic move at once, dropping whatever the character was doing.
		/// </summary>
		public void PlayBasicMove(BasicMoveInfo basicMove)
		{
			m_controlsScript.PlayBasicState(basicMove.animState);
		}

		internal void Init(ControlsScript a_controlsScript, MoveInfo[] a_moves)
		{
			m_controlsScript = a_controlsScript;
			m_moves = a_moves;
		}

		/// <summary>
		/// The move the button starts from a standing pose, or null.
		/// </summary>
		internal MoveInfo GetMove(ButtonPress a_button)
		{
			foreach (MoveInfo move in m_moves)
			{
				if (move.buttonExecution.Length > 0 && move.buttonExecution[0] == a_button)
				{
					return move;
				}
			}
			return null;
		}
	}
}
