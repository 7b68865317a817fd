/*
 * Tab button tagged with a language chosen in the Unity inspector.
 */
using UnityEngine;

public class LanguageTabButton : TabButton
{
    [SerializeField]
    private eLanguages m_tabButton;
    /// <summary>
    /// Read-only; the value comes from the serialized field.
    /// </summary>
    public eLanguages TabButton { get { return m_tabButton;  } }
}
