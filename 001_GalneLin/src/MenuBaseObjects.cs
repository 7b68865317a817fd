using System;
using GalneLin;
using UnityEngine;
/// <summary>
/// Used to Hold the data for all the menu states with there respective base game objects and there UI elements
/// </summary>
[Serializable]
public class MenuBaseObjects : IComparable
{
    #region Editor Editable Parameters
    /// <summary>
    /// Used to reference the Menu state which is associated with the game object menu state base
    /// </summary>
    public eMenuStates m_menuState = eMenuStates.LEAGUE_SELECTION;
    /// <summary>
    /// Used to References the game object which contains all the UI and controls for a sceen in the Menu
    /// </summary>
    public GameObject m_menuStateBaseGO = null;
    #endregion

    #region IComparable interface methods
    /// <summary>
    /// CompareTo
    /// </summary>
    /// <param name="a_object"></param>
    /// <returns></returns>
    public int CompareTo(object a_object)
    {
        // Sorts by the enum order of m_menuState. A non-MenuBaseObjects argument throws
        // InvalidCastException, and null throws NullReferenceException on the field access.
        MenuBaseObjects temp = (MenuBaseObjects)a_object;
        if (m_menuState < temp.m_menuState)
        {
            return -1;
        }
        else if (m_menuState > temp.m_menuState)
        {
            return +1;
        }
        else
        {
            return 0;
        }
    }
    #endregion
}
