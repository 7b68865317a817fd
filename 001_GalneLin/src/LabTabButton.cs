/*
 * A tab button that exposes the store tab set for it in the inspector.
 */
using UnityEngine;
using GalneLin;

public class LabTabButton : TabButton
{
    [SerializeField]
    eStoreTab m_labItemType;

    public eStoreTab StoreTab { get { return m_labItemType; } }
}
