/*
 * Builds and shows the achievement list. Start fetches every achievement from the game manager,
 * clears the grid and creates one hidden item per achievement in Init. SetAchivementData then
 * gives each item a state, sorts the items by object name, and has GridReset prepare their tweens.
 * Half a second later GridShort shows the grid, plays the item tweens and enables item colliders;
 * from then on each OnEnable runs SetAchivementData again. Update waits for the tween set to
 * finish before turning the scroll view and label back on.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchievementController : GalneLin.UIControllerBase
{
    [SerializeField]
    UIPlayTween m_tweenAnim;
    [SerializeField]
    UIPanel m_panel;
    [SerializeField]
    UIScrollView m_scroll;
    [SerializeField]
    GameObject m_grid;
    [SerializeField]
    GameObject m_achievementObj;
    [SerializeField]
    UILabel m_LabelObj;

    /// <summary>
    /// Duration in seconds written to every collected item tweener, but only when m_ISanimationPlay
    /// is set.
    /// </summary>
    [SerializeField]
    float m_animationTime = 0.2f;    
    [SerializeField]
    bool m_ISanimationPlay = true;

    [SerializeField]
    UITweener.Method m_TweenMethod;
    /// <summary>
    /// Copied into the TweenAnimation's m_IsPlayAll before each reset in GridReset.
    /// </summary>
    [SerializeField]
    bool m_IsPlayAllAnimation;

    TweenAnimation m_Animation;



    /// <summary>
    /// Holds one item per achievement. Init fills it once, SetAchivementData reorders it by name,
    /// and the resulting index sets each item's tween position.
    /// </summary>
    List<AchievementObj> m_AchievmentArr;
    List<AchievementBase> m_allAchievemnts;
    GalneLin.GameManager m_manger;
    MainMenuUIController m_uiController;

    /// <summary>
    /// Set by GridShort. Unity runs OnEnable before Start on the first activation, so this flag
    /// keeps that first OnEnable from running SetAchivementData ahead of Start.
    /// </summary>
    bool m_IsAmiationReady = false;

    void Start()
    {
        m_manger = GalneLin.GameManager.Instance;
        if (m_manger != null)
        {
            m_allAchievemnts = m_manger.AchievementMgr.GetAllAchievements();
        }
        // Clears whatever already sits under the grid, so only the items Init creates remain.
        Utility.DeleteChildObject(m_grid.transform);
        m_AchievmentArr = new List<AchievementObj>();
        m_Animation = new TweenAnimation();
        // Init must run first, because SetAchivementData iterates the items that Init creates.
        Init();
        SetAchivementData();
    }

    private void OnEnable()
    {
        // The label stays hidden while items animate; Update shows it again once the tween set
        // reports finished.
        m_LabelObj.enabled = false;
        m_scroll.ResetPosition();
        m_panel.Refresh();
        if (m_IsAmiationReady)
        {
            SetAchivementData();
        }
    }
    private void OnDisable()
    {
        if(m_Animation != null)
            m_Animation.RemoveEvent();
    }

    // Update is called once per frame
    void Update ()
    {
        // The checks on the disabled label and scroll view make this block run once per finished
        // animation, not every frame.
        if(m_Animation.ISAnimationFinished && !m_LabelObj.enabled && !m_scroll.enabled)
        {
            m_LabelObj.enabled = true;
            m_scroll.enabled = true;
            m_scroll.ResetPosition();
        }
	}

    private void OnDestroy()
    {

    }

    public override void OnEnterAnimationStart()
    {
        // The handler is added just before playing forward and removed in OnEnterAnimationEnd, so
        // it fires only once.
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
        // Deactivating the object triggers OnDisable, which removes the TweenAnimation event.
        gameObject.SetActive(false);
    }

    void Init()
    {

        m_AchievmentArr.Clear();
        // Throws InvalidCastException if the state's menu controller is not a
        // MainMenuUIController.
        m_uiController = (MainMenuUIController)m_stateBase.MenuController;
        // The grid stays hidden until GridShort reactivates it.
        m_grid.SetActive(false);
        for (int i = 0; i < m_allAchievemnts.Count; i++)
        {
            GameObject newObj = (GameObject)GameObject.Instantiate(m_achievementObj);
            AchievementObj achBtn = newObj.GetComponent<AchievementObj>();
            achBtn.SetAchivmentBase = m_allAchievemnts[i];
            m_AchievmentArr.Add(achBtn);
            // Items start inactive; GridReset activates them.
            newObj.SetActive(false);
            Utility.AddChildObject(m_grid, newObj);
        }
    }

    void SetAchivementData()
    {
        // States are checked in priority order. A claimed reward gives Complete even when
        // unlocked; unlocked but unclaimed gives Active; locked with ItemsCollected above zero
        // gives InProgress; anything else gives Normal. For example, a locked achievement with 3
        // items collected becomes InProgress.
        for(int i = 0; i < m_AchievmentArr.Count; i++)
        {
            AchievementObj achObj = m_AchievmentArr[i];
            if (achObj.SetAchivmentBase.IsRewardClaimed)
            {
                achObj.CurrentState = AchievementObj.AcievementStateNum.Complete;
            }
            else if (achObj.SetAchivmentBase.IsAchievementUnlocked)
            {
                achObj.CurrentState = AchievementObj.AcievementStateNum.Active;
            }
            else if (!achObj.SetAchivmentBase.IsAchievementUnlocked && achObj.SetAchivmentBase.ItemsCollected > 0)
            {
                achObj.CurrentState = AchievementObj.AcievementStateNum.InProgress;    
            }
            else
            {                
                achObj.CurrentState = AchievementObj.AcievementStateNum.Normal;
            }
            achObj.init(m_uiController);

        }


        // string.CompareTo is a culture-aware comparison, not a numeric one, so "Ach10" sorts
        // before "Ach2".
        m_AchievmentArr.Sort(delegate (AchievementObj x, AchievementObj y)
        {
            return x.gameObject.name.CompareTo(y.gameObject.name);
        });


        // GridReset prepares the tweens while the grid is still inactive. GridShort is then
        // invoked by name 0.5 s later, so renaming that method silently breaks this call.
        GridReset();
        Invoke("GridShort", 0.5f);


    }


    void GridReset()
    {
        // The scroll view is off during the animation; Update turns it back on.
        m_scroll.enabled = false;
        for (int i = 0; i < m_AchievmentArr.Count; i++)
        {
            AchievementObj obj = m_AchievmentArr[i];
            obj.gameObject.SetActive(true);
            // The shared TweenAnimation list is what playAnimationTime configures and GridShort
            // plays.
            m_Animation.m_tweener.Add(obj.m_Tweener);
            // Index i is the item's position after the name sort.
            obj.SetTweenPosition(i);

        }
        if (m_ISanimationPlay)
        {
            m_Animation.m_IsPlayAll = m_IsPlayAllAnimation;
            // The reset happens before the tween durations and methods are written.
            m_Animation.Reset(true);
            playAnimationTime();
        }

    }

    void GridShort()
    {
        m_grid.SetActive(true);
        if (m_ISanimationPlay)
        {
            m_Animation.PlayAnimation(true);
        }
        // From here on, OnEnable refreshes the data on each activation.
        m_IsAmiationReady = true;


        // Colliders are enabled only once the grid is shown.
        EnabledCollider();
    }

    void playAnimationTime()
    {
        for (int i = 0; i < m_Animation.m_tweener.Count; i++)
        {
            // Null entries in the tweener list are skipped rather than configured.
            if (m_Animation.m_tweener[i] != null)
            {
                m_Animation.m_tweener[i].duration = m_animationTime;
                m_Animation.m_tweener[i].method = m_TweenMethod;
            }
        }
    }

    void EnabledCollider()
    {
        for (int i = 0; i < m_AchievmentArr.Count; i++ )
        {
            // Each item needs a BoxCollider; otherwise GetComponent returns null and the next line
            // throws.
            BoxCollider achBtnCollider = m_AchievmentArr[i].gameObject.GetComponent<BoxCollider>();
            achBtnCollider.enabled = true;
        }
    }
}
