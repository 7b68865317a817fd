using UnityEngine;

/// <summary>
/// Optional part of the level controller's object: makes the sound groups of both fighters'
/// zombies from their prefabs (one group a zombie, named after its key), as the menu does, so the
/// fighters' sounds can play.
/// </summary>
public class AudioSetupHandler : MonoBehaviour
{
	#region INSPECTOR_VARS
	/// <summary>
	/// Folder of the zombies' sound group prefabs, each named after the zombie's key.
	/// </summary>
	[SerializeField]
	private string m_soundGroupPath = "11_Audio/InGame/";
	#endregion INSPECTOR_VARS

	#region PUBLIC_METHODS
	public void SetupAudio(LevelController a_levelController)
	{
		LoadSoundGroup(a_levelController.P1Controller.MyZombieConfig.MyZombie.Key);
		LoadSoundGroup(a_levelController.P2Controller.MyZombieConfig.MyZombie.Key);
	}
	#endregion PUBLIC_METHODS

	#region PRIVATE_METHODS
	/// <summary>
	/// Two fighters of the same zombie share one group.
	/// </summary>
	private void LoadSoundGroup(string a_zombieKey)
	{
		string groupName = a_zombieKey.ToLower();
		if (MasterAudio.SoundGroupExists(groupName))
		{
			return;
		}

		Object groupPrefab = AssetBundles.LoadResource(m_soundGroupPath + a_zombieKey, typeof(GameObject));
		if (null == groupPrefab)
		{
			return;
		}

		// The instance is only the template of the new group.
		GameObject groupObject = Instantiate(groupPrefab) as GameObject;
		DynamicSoundGroup soundGroup = groupObject.GetComponent<DynamicSoundGroup>();
		if (null != soundGroup)
		{
			MasterAudio.CreateNewSoundGroup(soundGroup, groupName, true);
		}
		Destroy(groupObject);
	}
	#endregion PRIVATE_METHODS
}
