using UnityEngine;

/// <summary>
/// The game's start object. GameManager puts it on "(GameManagerController)" and, since GameManager
/// is not a MonoBehaviour, this hands it the engine's callbacks. It is kept across scene loads.
/// </summary>
public class GameController : MonoBehaviour
{
    void Awake()
    {
        // Awake runs inside GameManager's constructor (AddComponent), before GameManager.Instance
        // is set, so it must not be read here: that would build a second GameManager.
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        GalneLin.GameManager.Instance.Start();
    }

    void Update()
    {
        GalneLin.GameManager.Instance.Update();
    }

    void OnDestroy()
    {
        GalneLin.GameManager.Instance.OnDestroy();
    }

    void OnApplicationPause(bool a_pauseStatus)
    {
        GalneLin.GameManager.Instance.OnApplicationPause(a_pauseStatus);
    }

    void OnApplicationFocus(bool a_focusStatus)
    {
        GalneLin.GameManager.Instance.OnApplicationFocus(a_focusStatus);
    }

    void OnApplicationQuit()
    {
        GalneLin.GameManager.Instance.OnApplicationQuit();
    }
}
