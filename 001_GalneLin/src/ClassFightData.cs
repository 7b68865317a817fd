/*
 * Shows one reward line of a fight result. SetReward stores the silver-coin amount as a target and
 * chooses which of the two star sprites are visible. Each OnUpdateValue call then moves the shown
 * number one step toward that target through Utility.OnUpdateCoinGold. OnEnable takes the starting
 * number from the label's current text, so the count runs from whatever the label showed. Update
 * is empty, so the count only advances while some caller keeps invoking OnUpdateValue.
 */
using System;
using UnityEngine;

public class ClassFightData : MonoBehaviour
{
	
    [SerializeField]
    private UISprite m_star1;

    [SerializeField]
    private UISprite m_star2;

    [SerializeField]
    private UISprite m_goldCoin;

    [SerializeField]
    private UILabel m_valueLabel;

    [SerializeField]
    private UILabel m_valueName;


    /// <summary>
    /// Target amount set by SetReward; OnUpdateValue counts toward it.
    /// </summary>
    private int m_textValue;
    /// <summary>
    /// Number currently shown in m_valueLabel.
    /// </summary>
    private int m_currentValue;
    private float m_timer;
    private float m_TimerMax = 0.01f;

    // Use this for initialization
    void Start()
    {
    }

    void OnEnable()
    {
        // TryParse sets m_currentValue to 0 when the text is not a whole number, so a label
        // reading "abc" is rewritten as "0" and the count starts from zero.
        Int32.TryParse(m_valueLabel.text, out m_currentValue);
        m_valueLabel.text = m_currentValue.ToString();
    }

    // Update is called once per frame
    void Update()
    {
    }


    public UISprite Star1
    {
        get
        {
            return m_star1;
        }
    }

    public UISprite Star2
    {
        get
        {
            return m_star2;
        }
    }

    public UISprite GoldCoin
    {
        get
        {
            return m_goldCoin;
        }
    }

    public UILabel ValueLabel
    {
        get
        {
            return m_valueLabel;
        }
        set
        {
            m_valueLabel = value;
        }
    }

    public UILabel NameLabel
    {
        get
        {
            return m_valueName;
        }
        set
        {
            m_valueName = value;
        }
    }

    public void SetReward(Reward _reward)
    {
        if (_reward == null)
            return;

        m_textValue = (int)_reward.CurrencyReward.SilverCoins;
        // Grind fights hide both stars regardless of StarReward.
        if( GalneLin.GameManager.Instance.CurrentFightMode.FightType == eFightType.GRIND_FIGHT )
        {
            Star1.enabled = false;
            Star2.enabled = false;
        }
        else
        switch (_reward.StarReward)
        {
            // A single star shows Star2 and hides Star1. Two stars show both, and any other value,
            // such as 0 or 3, hides both.
            case 1:
                Star1.enabled = false;
                Star2.enabled = true;
                break;
            case 2:
                Star1.enabled = true;
                Star2.enabled = true;
                break;
            default:
                Star1.enabled = false;
                Star2.enabled = false;
                break;
        }
    }

    public void OnUpdateValue()
    {
        if (m_currentValue != m_textValue)
        {
            // Each call advances one step, so the label reaches the target only after enough
            // calls; once the two values are equal, calls do nothing.
            m_currentValue =  Utility.OnUpdateCoinGold(m_currentValue,m_textValue);

            m_valueLabel.text = m_currentValue.ToString();
            m_timer = 0;
            m_timer += Time.deltaTime;
        }
    }
}
