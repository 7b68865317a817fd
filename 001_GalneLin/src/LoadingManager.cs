using System.Collections;
using UnityEngine;

/// <summary>
/// Loads the game's scenes in the engine's four ways (eLoadStyle), either at once or behind the
/// loading scene. One load runs at a time: a request made while another is under way is ignored.
/// The loads run as coroutines on the game's start object, which outlives every scene load.
/// </summary>
public class LoadingManager
{
    #region class_members
    private const string COROUTINE_HOST_NAME = "(GameManagerController)";

    private bool m_isLoading;
    private MonoBehaviour m_coroutineHost;
    #endregion

    #region class_properties
    private MonoBehaviour CoroutineHost
    {
        get
        {
            if (m_coroutineHost == null)
            {
                m_coroutineHost = GameObject.Find(COROUTINE_HOST_NAME).GetComponent<GameController>();
            }
            return m_coroutineHost;
        }
    }
    #endregion

    public LoadingManager()
    {
        m_isLoading = false;
    }

    #region LOADS
    public void LoadScene(eScene a_scene, eLoadStyle a_loadStyle)
    {
        if (IsRequestIgnored(a_scene))
        {
            return;
        }
        CoroutineHost.StartCoroutine(LoadSceneRoutine(a_scene, a_loadStyle));
    }

    /// <summary>
    /// Replaces the current scene with a_loadingScene, then loads a_targetScene in the given way.
    /// An additive target is loaded on top of the loading scene, whose root object the target
    /// scene removes once it is up.
    /// </summary>
    public void LoadSceneWithLoading(eScene a_targetScene, eLoadStyle a_loadStyle, eScene a_loadingScene)
    {
        if (IsRequestIgnored(a_targetScene))
        {
            return;
        }
        CoroutineHost.StartCoroutine(LoadSceneWithLoadingRoutine(a_targetScene, a_loadStyle, a_loadingScene));
    }
    #endregion

    #region ROUTINES
    private IEnumerator LoadSceneRoutine(eScene a_scene, eLoadStyle a_loadStyle)
    {
        m_isLoading = true;

        AsyncOperation operation = StartLoading(a_scene, a_loadStyle);
        if (operation == null)
        {
            // A direct load completes at the end of this frame.
            yield return null;
        }
        else
        {
            while (!operation.isDone)
            {
                yield return null;
            }
        }

        m_isLoading = false;
    }

    private IEnumerator LoadSceneWithLoadingRoutine(eScene a_targetScene, eLoadStyle a_loadStyle, eScene a_loadingScene)
    {
        m_isLoading = true;

        // The loading scene replaces the current scene at the end of this frame; the target scene
        // is requested once it is up.
        Application.LoadLevel(SceneIdentifier.GetSceneString(a_loadingScene));
        yield return null;

        AsyncOperation operation = StartLoading(a_targetScene, a_loadStyle);
        if (operation == null)
        {
            yield return null;
        }
        else
        {
            while (!operation.isDone)
            {
                yield return null;
            }
        }

        m_isLoading = false;
    }
    #endregion

    #region HELPERS
    private bool IsRequestIgnored(eScene a_scene)
    {
        if (m_isLoading)
        {
            Debug.Log("LoadingManager : a scene load is under way, " + a_scene + " is not loaded");
        }
        return m_isLoading;
    }

    /// <summary>
    /// Starts the engine's load of a_scene; the asynchronous ways give their operation, the direct
    /// ones null.
    /// </summary>
    private AsyncOperation StartLoading(eScene a_scene, eLoadStyle a_loadStyle)
    {
        string sceneName = SceneIdentifier.GetSceneString(a_scene);
        switch (a_loadStyle)
        {
            case eLoadStyle.LOAD_DIRECT:
                Application.LoadLevel(sceneName);
                return null;
            case eLoadStyle.LOAD_ASYNC:
                return Application.LoadLevelAsync(sceneName);
            case eLoadStyle.LOAD_ADDITIVE:
                Application.LoadLevelAdditive(sceneName);
                return null;
            case eLoadStyle.LOAD_ASYNC_ADDITIVE:
                return Application.LoadLevelAdditiveAsync(sceneName);
            default:
                Debug.LogError("LoadingManager : no load style " + a_loadStyle + " for " + sceneName);
                return null;
        }
    }
    #endregion
}
