/*
 * At scene start, this component finds the level controller and registers itself with it. It then
 * builds the stage settings for the salvage arena from the loaded global config and attaches a UFE
 * component carrying that config to the camera. Next it applies a randomly chosen lighting set and
 * shaders to materials, and only then reports to the level controller that the arena has finished
 * loading.
 */
using UnityEngine;

namespace Custom.UFE
{
	public class FightArenaManager : MonoBehaviour 
	{
		public LightSettingLoader m_lightSettingLoader;
	    private	LevelController m_levelController;
		public GameObject m_myCamera;
		public GameObject m_arenaRef;
		[Range(0,360)]
		public float[] m_cameraAngles;
		// Use this for initialization
		void Start () 
		{   
            Utility.PrintDebugMsg("UZF Debug : Fight Arena Manage Start Started " + Time.realtimeSinceStartup);

            // GameObject.Find returns null when no object has this exact name, and the
            // GetComponent call on it then throws, so Start stops before any arena setup.
            m_levelController = GameObject.Find("(Level Controller)").GetComponent<LevelController>();
			m_levelController.ArenaManager = this;

			// MyGlobalInfo is loaded inside this call, so it runs before IsDoneLoadingArena below.
			ChangeNewLevelSpecificAttributes (eScene.ARENA_SALVAGE);

            ABUtility.ApplyShadersToMaterials();

            m_levelController.IsDoneLoadingArena();

            Utility.PrintDebugMsg("UZF Debug : Fight Arena Manage Start End " + Time.realtimeSinceStartup);

        }

        void OnDestroy()
        {
        }

        void ChangeNewLevelSpecificAttributes(eScene a_eSceneID)
		{
			m_levelController.MyGlobalInfo = (GlobalInfo)AssetBundles.LoadResource("global_config/UFE_Config",typeof(ScriptableObject));
			// The new stage copies the boundaries, music and screenshot from stage 0 and then
			// replaces entry 0. The prefab is not copied from the old entry.
			StageOptions newSelectedStage = new StageOptions();
			newSelectedStage.stageName = SceneIdentifier.GetSceneString(a_eSceneID);
			newSelectedStage.leftBoundary = m_levelController.MyGlobalInfo.stages[0].leftBoundary;
			newSelectedStage.rightBoundary = m_levelController.MyGlobalInfo.stages[0].rightBoundary;
			newSelectedStage.music = m_levelController.MyGlobalInfo.stages[0].music;
			newSelectedStage.screenshot = m_levelController.MyGlobalInfo.stages[0].screenshot;
			m_levelController.MyGlobalInfo.stages[0] = newSelectedStage;

			m_levelController.MyGlobalInfo.selectedStage = newSelectedStage;
			m_levelController.MyGlobalInfo.selectedStage.prefab = newSelectedStage.prefab;

			// A new UFE component is added on every call, so calling this more than once leaves
			// several on the camera.
			global::UFE mySettings = m_myCamera.AddComponent<global::UFE>();
			mySettings.UFE_Config = m_levelController.MyGlobalInfo;

			ChangeLightMaps();
		}

		void RotateArena()
		{
            // When either reference is missing, the rotation is skipped instead of throwing.
            if (m_arenaRef!=null && m_cameraAngles!=null)
			{
                m_arenaRef.transform.Rotate(new Vector3(0f, Random.Range(0f, m_cameraAngles.Length), 0f));
            }
		}

		void ChangeLightMaps()
		{
			if(null == m_lightSettingLoader)
			{
				return;
			}
			// The int overload of Random.Range excludes its upper bound, so the index runs from 0
			// to Count-1. An empty list gives 0, and the lookup below then fails.
			int randomIndex = Random.Range(0,m_lightSettingLoader.lightingDataList.Count);
			// The same randomly picked entry drives both the shader parameters and the prefabs, so
			// they stay matched.
			m_lightSettingLoader.SetShaderParams(m_lightSettingLoader.lightingDataList[randomIndex], true);
			m_lightSettingLoader.SetPrefabs(m_lightSettingLoader.lightingDataList[randomIndex]);
		}
    }
}
