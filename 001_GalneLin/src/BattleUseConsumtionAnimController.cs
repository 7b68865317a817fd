/*
 * Plays the animation of brain-power slots being used up for a battle. Slots empty one at a time
 * from the highest filled slot downward, and each gets a scale tween plus a cloned transform tween
 * that flies out from the slot. ConsumeBrainPower starts the run, and Update then steps to the
 * next lower slot on a timer while m_isInMiddleOfVFX is set. Each time PlayBlastAtEnd runs it
 * plays the blast. Once the emptied count reaches the number of slots to use, it stops the
 * stepping and schedules OnBrainPowerAnimFinish, which restores the slots and calls
 * CallBackOnAnimOver.
 */
using System.Linq;
using GalneLin;
using StateMachine;
using UnityEngine;

public class BattleUseConsumtionAnimController : MonoBehaviour
{
    [SerializeField]
    BattleUseStructure m_energy;
    [SerializeField]
    TweenScale[] m_tweenScaleAnim;
    [SerializeField]
    TweenAlpha[] m_tweenAlphaAnim;
    [SerializeField]
    TweenTransform m_tweenTransform;

    public float m_energyAnimTIme = 1f;
    private int m_totalEnergyUnitAnimation;
    public UnityEngine.ParticleSystem m_energyDepeleteVFX;
    public UnityEngine.ParticleSystem m_energyBlast;

    private bool m_isInMiddleOfVFX;
    private float m_timer;
    /// <summary>
    /// Seconds between slot steps in Update. Start sets it to 1 and ConsumeBrainPower divides it by
    /// the number of slots to use.
    /// </summary>
    private float m_maxTime;
    private int m_slotsEmptied;
    private int m_maxSLotstoUnfill;
    private int m_currentFilledSlots;

    public MyDelegates.DelegateVoid CallBackOnAnimOver { get; set; }

    void Start()
    {
        m_maxTime = 1f;
    }

    void Update()
    {
        if (!m_isInMiddleOfVFX)
        {
            return;
        }

        // Unscaled delta time keeps the stepping going even when Time.timeScale is changed, for
        // example set to 0.
        if (m_timer < m_maxTime)
        {
            m_timer += Time.unscaledDeltaTime;
            return;
        }
        else
        {
            m_timer = 0;
            // The post-decrement passes the current index and then moves the cursor one slot down
            // for the next step.
            ConsumeNextEnergySlot(m_currentFilledSlots--);
            return;

        }
    }


    public void ConsumeBrainPower()
    {
        int animCounter = 0;
        BattleUseSlot[] r_Slots = m_energy.Slots;
        m_maxSLotstoUnfill = GameManager.Instance.CurrentFightMode.ZombieBattleUse;



        m_totalEnergyUnitAnimation = m_maxSLotstoUnfill;
        // Example: with 5 filled slots and 3 to use, index 4 plays at once, and Update then plays
        // indices 3 and 2 about 1/3 s apart.
        m_currentFilledSlots = GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.MyZombie.BrainPowerFilledSlots - 1;
        m_isInMiddleOfVFX = true;

        ConsumeNextEnergySlot(m_currentFilledSlots--);

        // The division runs after the first slot has started, so only the later steps use the
        // shorter interval.
        m_maxTime /= m_maxSLotstoUnfill;
    }
    void OnBrainPowerAnimFinish()
    {
        int animCounter = 0;
        int maxHistory = GameManager.Instance.CurrentFightMode.ZombieBattleUse;
        int endUnit = GameManager.Instance.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.MyZombie.BrainPowerFilledSlots - 1;
        // Walks down from the top filled slot and resets at most ZombieBattleUse slots to full
        // scale and the purchased colour.
        for (int i = endUnit; i >= 0; i--)
        {
            m_tweenScaleAnim[i].enabled = false;
            m_tweenScaleAnim[i].gameObject.transform.localScale = new Vector3(1, 1, 1);
            m_energy.Slots[i].SetColor = m_energy.m_purchasedColor;
            animCounter++;
            if (animCounter == maxHistory)
            {
                break;
            }
        }
        if (CallBackOnAnimOver != null)
        {
            CallBackOnAnimOver();
        }
    }

    public void OnBrainPowerAnimOver()
    {
        m_totalEnergyUnitAnimation--;
        if (m_totalEnergyUnitAnimation == 0)
        {
            OnBrainPowerAnimFinish();
        }
    }

    /// <summary>
    /// Clones the template tween under the same parent, so every consumed slot gets its own flying
    /// effect object.
    /// </summary>
    TweenTransform GetNewPS()
    {
        GameObject newVFX = (GameObject)GameObject.Instantiate(m_tweenTransform.gameObject, Vector3.zero, Quaternion.identity);
        TweenTransform tweenTrans = newVFX.GetComponent<TweenTransform>();
        newVFX.transform.parent = m_tweenTransform.transform.parent;
        Debug.Log("name : " + newVFX.name);
        return tweenTrans;
    }

    void ConsumeNextEnergySlot(int index)
    {
        m_slotsEmptied++;
        m_tweenScaleAnim[index].PlayForward();
        PlayVFXFrom(m_tweenScaleAnim[index].transform, GetNewPS());
    }

    void PlayVFXAt(Vector3 _localPosition)
    {
        m_energyDepeleteVFX.transform.position = _localPosition;
        m_energyDepeleteVFX.Play();
    }

    void PlayVFXFrom(Transform _from, TweenTransform _tweenTranform)
    {
        _tweenTranform.from = _from;
        _tweenTranform.gameObject.transform.position = _from.position;
        _tweenTranform.enabled = true;
        _tweenTranform.gameObject.SetActive(true);
        _tweenTranform.PlayForward();
    }

    public void PlayBlastAtEnd()
    {
        m_energyBlast.Play();
        m_tweenTransform.ResetToBeginning();
        m_tweenTransform.gameObject.SetActive(false);

        if (m_slotsEmptied == m_maxSLotstoUnfill)
        {
            m_isInMiddleOfVFX = false;
            // Invoke finds the method by its name string, so renaming OnBrainPowerAnimFinish would
            // silently stop the finish step.
            Invoke("OnBrainPowerAnimFinish", m_energyAnimTIme);
        }
        else
        {

        }
    }
}
