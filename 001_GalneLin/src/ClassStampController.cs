using UnityEngine;

/// <summary>
/// Control the visibility of non compatible stamp. Should be attached to character preview prefab.
/// </summary>
public class ClassStampController : MonoBehaviour
{
    /// <summary>
    /// Whether the non compatible stamp is enabled.
    /// </summary>
    [SerializeField]
    bool m_enableNonCompatibleStamp;

    /// <summary>
    /// Reference to non compatible stamp.
    /// </summary>
    [SerializeField]
    GameObject m_nonCompatibleStamp;

    /// <summary>
    /// Sets the value of non compatible stamp.
    /// </summary>
    public bool SetStamp
    {
        // Write-only; the stamp object follows the flag at once, so m_nonCompatibleStamp must be
        // assigned before this is set.
        set
        {
            m_enableNonCompatibleStamp = value;

            m_nonCompatibleStamp.SetActive(m_enableNonCompatibleStamp);
        }
    }
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start ()
    {
	}
	
    /// <summary>
    /// Raises the destroy event.
    /// </summary>
    void OnDestroy()
    {
    }
}
