/*
 * Applies stored active states to a serialized list of objects.
 */
using UnityEngine;
[System.Serializable]
public class ObjectActivationHandler
{
    public ObjectActivationGrp[] m_myObjects;

    public void ExecuteAction()
    {
	    // A null list is skipped, and an empty one does nothing.
	    if(m_myObjects != null)
	    {
            for (int i = 0; i < m_myObjects.Length; i++)
            {
                m_myObjects[i].m_object.SetActive(m_myObjects[i].m_enable);
            }
	    }
    }

	public void OnObjState(bool flage)
	{
		if(m_myObjects != null)
		{
			for (int i = 0; i < m_myObjects.Length; i++)
			{
				// The stored flag is overwritten, so a later ExecuteAction repeats this value.
				m_myObjects[i].m_enable = flage;
				m_myObjects[i].m_object.SetActive(m_myObjects[i].m_enable);
			}
		}
	}
}
