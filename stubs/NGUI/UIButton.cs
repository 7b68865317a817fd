// Stand-in for the NGUI UI package: UIButton, a clickable widget's button. A click (the OnClick
// message) runs its onClick delegates while it is enabled; it holds its colours and sprite name.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public Color disabledColor = Color.grey;

    [SerializeField] private Color m_defaultColor = Color.white;
    [SerializeField] private string m_normalSprite = "";

    /// <summary>The colour of the button at rest, given to its widget at once.</summary>
    public Color defaultColor
    {
        get { return m_defaultColor; }
        set
        {
            m_defaultColor = value;
            UIWidget widget = GetComponent<UIWidget>();
            if (widget != null && enabled) widget.color = value;
        }
    }

    /// <summary>The sprite of the button at rest, given to its sprite at once.</summary>
    public string normalSprite
    {
        get { return m_normalSprite; }
        set
        {
            m_normalSprite = value;
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null) sprite.spriteName = value;
        }
    }

    private void OnClick()
    {
        if (enabled) EventDelegate.Execute(onClick);
    }
}
