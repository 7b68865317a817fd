/*
 * Exposes the label on an SP button prefab through SPName for reading and writing.
 */
using UnityEngine;

public class SPControlsPrefController : MonoBehaviour
{
    [SerializeField]
    private UILabel m_spName;

    public string SPName
    {
        get
        {
            return m_spName.text;
        }
        set
        {
            m_spName.text = value;
        }
    }
}
