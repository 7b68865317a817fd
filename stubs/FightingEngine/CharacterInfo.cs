// Stand-in for the fighting engine (the studio's modified copy, namespace Custom.UFE): a
// character asset: its model, physics and the moves it can start from a standing pose (combos are
// reached through those moves' frame links).
using UnityEngine;

namespace Custom.UFE
{
	public class CharacterInfo : ScriptableObject
	{
		public string characterName;
		public GameObject characterPrefab;
		public PhysicsData physics = new PhysicsData();
		public MoveInfo[] moves = new MoveInfo[0];
	}
}
