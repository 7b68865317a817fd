// Stand-in for the fighting engine (the studio's modified copy): its main component, added to the
// arena camera by the game's FightArenaManager with the global config. On Start it sets up the
// fight headlessly: the "(Game)" object with the fight camera, then for each fighter (the
// "Player1" and "Player2" objects the LevelController has given a CharacterController) the
// engine's scripts, the character model from the fighter's asset maker, and the input controller;
// then it tells the game it is ready (LevelController.IsDoneUfeInit, then each fighter's
// MyInitializationDone), all in the one call.
using UnityEngine;
using Custom.UFE;

public class UFE : MonoBehaviour
{
	/// <summary>
	/// The config of the running fight.
	/// </summary>
	public static GlobalInfo config;

	public GlobalInfo UFE_Config;

	private void Start()
	{
		config = UFE_Config;

		GameObject game = new GameObject("(Game)");
		game.AddComponent<CameraScript>();

		LevelController levelController = GameObject.Find("(Level Controller)").GetComponent<LevelController>();
		CharacterController player1 = levelController.P1Controller;
		CharacterController player2 = levelController.P2Controller;

		ControlsScript p1Controls = SpawnFighter(player1, config.roundOptions.p1XPosition, GetInputController<RalletecInputControllerPlayer1>("RalletecInputControllerPlayer1"));
		ControlsScript p2Controls = SpawnFighter(player2, config.roundOptions.p2XPosition, GetInputController<RalletecInputControllerPlayer2>("RalletecInputControllerPlayer2"));
		p1Controls.opControlsScript = p2Controls;
		p2Controls.opControlsScript = p1Controls;

		levelController.IsDoneUfeInit();
		player1.MyInitializationDone();
		player2.MyInitializationDone();
	}

	/// <summary>
	/// Puts the engine's scripts and the character model on the fighter's object, at x.
	/// </summary>
	private static ControlsScript SpawnFighter(CharacterController a_fighter, float a_xPosition, AbstractInputController a_inputController)
	{
		GameObject fighterObject = a_fighter.gameObject;
		CharacterInfo characterInfo = a_fighter.MyAssetMaker.MyCharacterInfo;
		fighterObject.transform.position = new Vector3(a_xPosition, 0f, 0f);

		ControlsScript controls = fighterObject.AddComponent<ControlsScript>();
		PhysicsScript physics = fighterObject.AddComponent<PhysicsScript>();
		MoveSetScript moveSet = fighterObject.AddComponent<MoveSetScript>();

		GameObject character = Instantiate(characterInfo.characterPrefab);
		character.name = characterInfo.characterName;
		character.transform.parent = fighterObject.transform;
		character.transform.SetAsFirstSibling();
		character.transform.localPosition = Vector3.zero;
		character.SetActive(true);

		controls.Init(a_fighter, characterInfo, character, moveSet, a_inputController);

		a_fighter.MyControlScript = controls;
		a_fighter.MyInputController = a_inputController;
		a_fighter.MyPhysicsScript = physics;
		a_fighter.MyMoveSetScript = moveSet;
		return controls;
	}

	/// <summary>
	/// The fighter's input controller: the scene's object of that name, else a new one.
	/// </summary>
	private static T GetInputController<T>(string a_objectName) where T : AbstractInputController
	{
		GameObject inputObject = GameObject.Find(a_objectName);
		if (null == inputObject)
		{
			inputObject = new GameObject(a_objectName);
		}
		T inputController = inputObject.GetComponent<T>();
		if (null == inputController)
		{
			inputController = inputObject.AddComponent<T>();
		}
		return inputController;
	}
}
