// Stand-in for the fighting engine (the studio's modified copy, namespace Custom.UFE): the
// engine's global config, a ScriptableObject asset (Resources/global_config/UFE_Config.json).
using UnityEngine;

namespace Custom.UFE
{
	public class GlobalInfo : ScriptableObject
	{
		/// <summary>
		/// Engine frames per second of game time; move frames count in these.
		/// </summary>
		public int fps = 60;

		/// <summary>
		/// Seconds an input is kept for a move link that opens a little later.
		/// </summary>
		public float executionBufferTime = 0.1f;

		public RoundOptions roundOptions = new RoundOptions();
		public StageOptions[] stages = new StageOptions[0];
		public StageOptions selectedStage;
	}
}
