/*
 * Stretches and rotates a UI sprite so that it spans from this object to a target object in local
 * space. It runs on enable when both references are set, and it can also be called directly. With
 * no target, the sprite is hidden.
 */
using UnityEngine;

public class CrackCorrector : MonoBehaviour
{
    public GameObject       m_targetObject;
    public UISprite         m_spriteToStretch;
    public Vector2          m_axis;
    public bool             m_invertFill;
    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        if(null != m_spriteToStretch && m_targetObject)
        {
            StretchTheDamnThing();
        }
    }

    public void StretchTheDamnThing()
    {
        if(null == m_targetObject)
        {
            m_spriteToStretch.gameObject.SetActive(false);
            return;
        }

        // The width becomes the local-space distance truncated to int, and the height is kept. For
        // example, positions (0,0) and (3,4) give a width of 5.
        m_spriteToStretch.SetDimensions((int)Vector3.Distance(m_targetObject.transform.localPosition, gameObject.transform.localPosition), m_spriteToStretch.height);
        float angle = Vector2.Angle((new Vector2(m_targetObject.transform.localPosition.x, m_targetObject.transform.localPosition.y) - new Vector2(transform.localPosition.x, transform.localPosition.y)).normalized, m_axis);

        // Vector2.Angle is unsigned (0 to 180), so the sign is flipped when the target lies below
        // this object. This lets the sprite turn toward targets both above and below.
        if(transform.localPosition.y > m_targetObject.transform.localPosition.y)
        {
            angle *= -1;
        }

        m_spriteToStretch.transform.localEulerAngles = new Vector3(0, 0, angle);
        m_spriteToStretch.invert = m_invertFill;
    }

    public void DoHack()
    {
        // Uses the same width as the stretch, scaled by 1.8, and leaves rotation and fill
        // unchanged.
        m_spriteToStretch.SetDimensions((int)(Vector3.Distance(m_targetObject.transform.localPosition, gameObject.transform.localPosition) * 1.8f), m_spriteToStretch.height);
    }
}
