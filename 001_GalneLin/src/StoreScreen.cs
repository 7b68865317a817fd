/*
 * Builds a store screen from a product list by creating one item per product and splitting the
 * items between two grids. Each item is set up by its category. The screen hides itself on Awake
 * until something shows it. Once the play animation reports finished, a pending placement callback
 * receives this screen's tab type.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class StoreScreen : MonoBehaviour
{
    [SerializeField]
    private GameObject m_grid1 = null;
    [SerializeField]
    private GameObject m_grid2 = null;
    [SerializeField]
    private GameObject m_IAPProduct = null;

    [SerializeField]
    public PlayAnimation m_playAnimation = null;

    public eIAPTabs m_ScreenType;
    private List<GameObject> m_gameObjList = new List<GameObject>();
    /// <summary>
    /// Must be assigned through SetProductList before CreateList runs, because CreateList reads its
    /// Count directly.
    /// </summary>
    private List<UFZStroeProduct> m_productList = null;
    private bool m_isPlacementActive = false;

    public System.Action<eIAPTabs> CallPlacementAction = null;


    public List<UFZStroeProduct> SetProductList
    {
        set { m_productList = value; }
    }

    void Awake()
    {
        gameObject.SetActive( false );
    }

	// Use this for initialization
	void Start ()
    {
        m_playAnimation.OnInitialised();
	}

    void OnEnable()
    {
        // Start does the first initialisation. Later enables repeat it, and switch item colliders
        // back on, only when IsNotFirstTime is true.
        if ( m_playAnimation.IsNotFirstTime )
        {
            m_playAnimation.OnInitialised();
            EnabledCollider();
        }
    }

    void OnDisable()
    {

    }
	
	// Update is called once per frame
	void Update ()
    {
        if ( m_playAnimation.m_Animation.ISAnimationFinished )
        {
            if ( CallPlacementAction != null )
            {
                CallPlacementAction( m_ScreenType );
                // Cleared after the call so the callback fires once per assignment instead of
                // every frame after the animation ends.
                CallPlacementAction = null;
            }
        }
    }

    void OnDestroy()
    {
        Utility.DeleteChildObject( m_grid1.transform );
        Utility.DeleteChildObject( m_grid2.transform );
        m_gameObjList.Clear();
    }

    public void Remove()
    {
        Utility.DeleteChildObject( m_grid1.transform );
        Utility.DeleteChildObject( m_grid2.transform );
        m_gameObjList.Clear();
    }

    public void CreateList()
    {
        int _WholeSize = m_productList.Count;

        // Grid1 gets the larger half, rounded up. For example, 5 products give 5 >> 1 = 2, plus 1
        // = 3, so indices 0 to 2 go to grid1 and 3 to 4 to grid2.
        if ( _WholeSize % 2 == 0 )
        {
            _WholeSize = _WholeSize >> 1;
        }
        else
        {
            _WholeSize = ( _WholeSize >> 1 ) + 1;
        }

        for ( int _Index = 0; _Index < m_productList.Count; _Index++ )
        {
            GameObject _Instance = Instantiate( m_IAPProduct ) as GameObject;
            // Appended without clearing, so earlier instances stay listed until Remove runs.
            m_gameObjList.Add( _Instance );
            SetProductItem( m_productList[_Index], _Instance.GetComponent<StoreItem>() );

            if ( _Index < _WholeSize )
            {
                Utility.AddChildObject( m_grid1.gameObject, _Instance );
            }
            else
            {
                Utility.AddChildObject( m_grid2.gameObject, _Instance );
            }
        }
    }

    private void SetProductItem( UFZStroeProduct _Product, StoreItem _Item )
    {
        // Products of any other category are created but left unconfigured.
        if ( _Product.m_Category == Category.IAP )
        {
            _Item.SetSilverGoldItem( _Product );
        }
        else if ( _Product.m_Category == Category.FREE )
        {
            _Item.SetFreeItem( _Product );
        }
    }

    private void EnabledCollider()
    {
        for ( int _Index = 0; _Index < m_gameObjList.Count; _Index++ )
        {
            BoxCollider _Collider = m_gameObjList[_Index].gameObject.GetComponent<BoxCollider>();
            _Collider.enabled = true;
        }
    }
}
