/*
 * Daily bonus screen controller. On the first enable it instantiates the slot prefab under the
 * spinning root, points m_spinningRoot and SpinRoot at that new child, and caches its
 * SpinningWheel. The enter and leave tweens share m_tweenAnim, and the leave handler deactivates
 * the screen. The close button requests a state change and shows the top bar again.
 */
using System.Collections.Generic;
using UnityEngine;

public class DailyBonusController : GalneLin.UIControllerBase
{
    [SerializeField]
    UIPlayTween m_tweenAnim;

    [SerializeField]
    GameObject m_slotPrefAbs;

    [SerializeField]
    UIGrid m_grid;

    [SerializeField]
    GameObject m_spinningRoot;

    [SerializeField]
    GameObject m_btnClose;

    int m_silverDay = 5;
    int m_goldDay = 10;

    SpinningWheel m_spinningWheel;

    public GameObject SpinRoot { get { return m_spinningRoot; }}

    private void Start()
    {
        UIEventListener.Get(m_btnClose).onClick = OnCloseClicked;
    }

    private void Update()
    {
      
    }

    private void OnDestroy()
    {
        UIEventListener.Get(m_btnClose).onClick = null;
    }

    private void OnEnable()
    {
        // The cached wheel guards this, so later enables reuse the spawned instance.
        if (m_spinningWheel == null)
        {
            // From here on, m_spinningRoot refers to the spawned child, not the original root.
            m_spinningRoot = NGUITools.AddChild(m_spinningRoot, m_slotPrefAbs);
            m_spinningWheel = m_spinningRoot.GetComponent<SpinningWheel>();
        }
    }

    private void Initialise()
    {

    }

    public override void OnEnterAnimationStart()
    {
        // The handler is added before playing and removed when it fires, so it runs once per
        // enter.
        EventDelegate.Add(m_tweenAnim.onFinished, OnEnterAnimationEnd);
        m_tweenAnim.Play(true);
    }

    public override void OnEnterAnimationEnd()
    {
        EventDelegate.Remove(m_tweenAnim.onFinished, OnEnterAnimationEnd);
    }
    public override void OnLeaveAnimationStart()
    {
        EventDelegate.Add(m_tweenAnim.onFinished, OnLeaveAnimationEnd);
        m_tweenAnim.Play(false);
    }

    public override void OnLeaveAnimationEnd()
    {
        EventDelegate.Remove(m_tweenAnim.onFinished, OnLeaveAnimationEnd);
        // Deactivating ends the leave sequence and hides the screen.
        gameObject.SetActive(false);
    }


    void OnCloseClicked(UnityEngine.GameObject a_obj)
    {
        // The top bar is shown again only when a state-change callback is registered.
        if (m_onChangeState != null)
        {
            m_onChangeState(4);
            ((MainMenuUIController)m_stateBase.MenuController).TopBarController.SetActive(true);
        }
    }


    public void PopulateSpin(params List<Texture>[] a_textureList)
    {
    }
}
