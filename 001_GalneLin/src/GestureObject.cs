#region Using Directives

using Custom.UFE;
using UnityEngine;

#endregion Using Directives

#region Public Classes
/// <summary>
/// This class holds the gesture objects or buttons ( one or more animations would be required for one move )
/// </summary>
[System.Serializable]
public class GestureObject
{
    #region Public Variables

    public string m_nameOfObject;

    public GameObject[] m_tweenObjects; // Array of animation objects

    public ButtonPress m_gestureType; // Which gesture is it
    #endregion Public Variables

    #region Private Variables

    private Color m_baseColor = Color.white;

    private UISprite[] m_tweenSprites;

    #endregion Private Variables

    #region Public Functions

    /// <summary>
    /// Gets the object which has been deactivated in hierarchy, means that this object has finished animating
    /// </summary>
    /// <returns></returns>
    public GameObject GetAvailableObject()
    {
        // Returns the first inactive object, so a gesture can be on screen once per entry in
        // m_tweenObjects; when all are active, null is returned and nothing is shown.
        for (int tweenObjectIndex = 0; tweenObjectIndex < m_tweenObjects.Length; tweenObjectIndex++)
        {
            if (true == m_tweenObjects[tweenObjectIndex].activeInHierarchy)
            {
                continue;
            }

            //I will return that object which is inactive
            return (m_tweenObjects[tweenObjectIndex]);
        }

        return null;
    }

    /// <summary>
    /// Resets by deactivating all the gestures objects if they are active - This is mainly used when engine calls again for a fresh move but
    /// if some objects are active, this will clear all and do the job.
    /// </summary>
    public void Clear()
    {
        // Only active objects are reset, which restores tween group, position and base colour
        // before hiding them so a reused object starts clean.
        for (int tweenObjectIndex = 0; tweenObjectIndex < m_tweenObjects.Length; tweenObjectIndex++)
        {
            if (true == m_tweenObjects[tweenObjectIndex].activeInHierarchy)
            {
                var tweenComp = m_tweenObjects[tweenObjectIndex].GetComponent<TweenPosition>();

                if (null != tweenComp)
                {
                    tweenComp.tweenGroup = 0;
                }

                m_tweenObjects[tweenObjectIndex].transform.localPosition = Vector3.zero;
                // m_tweenSprites is filled by Init; Clear and ChangeActiveToColor throw if Init
                // has not run first.
                m_tweenSprites[tweenObjectIndex].color = m_baseColor;
                m_tweenObjects[tweenObjectIndex].SetActive(false);
            }
        }
    }

    /// <summary>
    /// When the combo is found a locked combo, we can show it in red color
    /// </summary>
    public void ChangeActiveToColor(Color? _color = null)
    {
        for (int tweenObjectIndex = 0; tweenObjectIndex < m_tweenObjects.Length; tweenObjectIndex++)
        {
            if (true == m_tweenObjects[tweenObjectIndex].activeInHierarchy)
            {
                if(null == _color)
                {
                    // With no colour given, active sprites are tinted red to mark a locked combo.
                    m_tweenSprites[tweenObjectIndex].color = Color.red;
                }
                else
                {
                    m_tweenSprites[tweenObjectIndex].color = (Color)_color;
                }
            }
        }
    }

    /// <summary>
    /// Some initialisation, pretty useful if the inspector is not enough
    /// </summary>
    public void Init()
    {
        m_tweenSprites = new UISprite[m_tweenObjects.Length];
        // Get references ( animations )

        for (int tweenObjectIndex = 0; tweenObjectIndex < m_tweenObjects.Length; tweenObjectIndex++)
        {
            m_tweenSprites[tweenObjectIndex] = m_tweenObjects[tweenObjectIndex].GetComponent<UISprite>();
            // Overwritten on each pass, so the last sprite's colour becomes the base colour that
            // Clear restores for all objects.
            m_baseColor = m_tweenSprites[tweenObjectIndex].color;
        }
    }
#endregion Public Functions
}
#endregion Public Classes
