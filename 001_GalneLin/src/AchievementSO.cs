/*
 * Stores one AcheievmentHealth in a ScriptableObject asset; its Start and Update are empty.
 */
using UnityEngine;


public class AchievementSO : ScriptableObject{
    #region Inspector Variables
    public AcheievmentHealth m_achievement;

    #endregion Inspector Variables


    #region MonoBehaviour Functions

    void Start()
    {
    }

    void Update()
    {
    }

    #endregion MonoBehaviour Functions
}
