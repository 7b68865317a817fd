/*
 * Holds the owning LevelController and loads the in-game UI scene and arena scenes additively
 * through the game manager's load manager.
 */
using UnityEngine;

[System.Serializable]
public class LevelManager  
{	
	public	LevelController	m_levelController;

	public	LevelManager(LevelController a_levelController)
	{
		m_levelController	= a_levelController;
	}
    GalneLin.GameManager GameMgr
    {
        get { return GalneLin.GameManager.Instance; }
    }

	~LevelManager()
    {
        
    }

    #region Loads
    public void LoadUI()
    {
        GalneLin.GameManager.Instance.LoadManager.LoadScene(eScene.INGAME_UI, eLoadStyle.LOAD_ASYNC_ADDITIVE);
    }

    public void LoadArena(eScene a_eSceneID)
    {
        // Records the arena on the controller before its load starts.
        m_levelController.m_LoadedArena = a_eSceneID;
        GalneLin.GameManager.Instance.LoadManager.LoadScene(a_eSceneID, eLoadStyle.LOAD_ASYNC_ADDITIVE);
    }
    #endregion
}
