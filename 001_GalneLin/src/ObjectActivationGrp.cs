/*
 * Pairs a scene object with the active state it should be given.
 */
using UnityEngine;
[System.Serializable]
public class ObjectActivationGrp
{
    public GameObject m_object;
    public bool m_enable = true;

    ~ObjectActivationGrp()
    {
    }
}
