/*
 * Wraps an NGUI scroll view, a centering helper and a spring panel for a lab card list. It can
 * left-align a chosen card or reset the scroll fully.
 */
using ZalreLia;
using UnityEngine;

public class LabScrollController : MonoBehaviour 
{
	private int m_totalCards;

	private UIScrollView m_scrollView;

	[SerializeField]
	private  UICenterOnChild m_centerOnChild;
	
	[SerializeField]
  	private UIGrid m_grid;

	[SerializeField]
	private SpringPanel m_springPanel;

	private BetterList<Transform>m_itemsPool;

	private LabClassSelector m_classSelector;
	
	private float m_startX;

	private GameObject m_centerGO;
	
	public int TotalCards{ get{ return m_totalCards; } set{m_totalCards = value; } } 
	
	public BetterList<Transform> GridItemsTransform
	{ 
		set{ m_itemsPool = value; } 
	}
	
	public void InitScrollController(BetterList<Transform> a_gridItemsTransform, UIScrollView a_scrollView, LabClassSelector a_classSelector)
	{
		m_itemsPool = m_grid.GetChildList();
		m_scrollView = a_scrollView;
		m_classSelector = a_classSelector;
	}

	public void ReLeft()
	{
		m_centerOnChild.ReLeft();
	}
	
	public void SetCenterOnChild(GameObject a_centerGameObject)
	{
		if(a_centerGameObject != null)
		{
			m_centerGO = a_centerGameObject;
			// Alignment runs 0.1 seconds later, and m_centerGO is read only when the delayed call
			// fires, so each pending call aligns whatever object is stored at that moment.
			Invoke("SetChildOnLeft",0.1f);
		}
	}
	private void SetChildOnLeft()
	{
		m_centerOnChild.LeftOn(m_centerGO.transform);
	}

    public void ResetScroll()
    {
        if (m_scrollView != null)
        {
            // Position and clip offset are zeroed before ResetPosition, so the view restarts from
            // its origin.
            m_scrollView.transform.localPosition = Vector3.zero;
            if (m_scrollView.panel != null)
            {
                m_scrollView.panel.clipOffset = Vector2.zero;
            }
            m_scrollView.ResetPosition();
        }
		m_centerOnChild.ReLeft();

		if(m_springPanel!=null)
		{
			// The target goes to the origin and the strength to zero, so the spring panel no
			// longer pulls the view.
			m_springPanel.target = Vector3.zero;
			m_springPanel.strength = 0;
			
		}
    }
}
