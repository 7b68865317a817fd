/*
 * Plays the result-screen star and reward sequence and credits the rewards partway through.
 * CallAnimation activates every object in m_obj, starts the PlayAnimationSet and refreshes the
 * result grid. Update then follows the set's tweens in order, hiding each object when its tween
 * finishes. After the fifth, sixth or seventh finished tween, it adds gold, silver and XP through
 * ResultController, guarded by three flags so the credit happens once. Start returns the objects
 * to their tween start positions and hides them.
 */
using UnityEngine;
using GalneLin;

public class StarMove : MonoBehaviour
{
    [SerializeField]
    private UISprite[] m_fillStar = null;

	[SerializeField]
	private GameObject[] m_obj = null;

    [SerializeField]
    private PlayAnimationSet m_Animation = null;

    private bool m_isAnimationStart;

    public bool IsAnimationStart
    {
        get
        {
            return m_isAnimationStart;
        }
    }

	public bool IsAnimationDone
	{
		get
		{
			return m_Animation.ISFinish;
		}
	}

    public PlayAnimationSet AnimationSet
    {
        get { return m_Animation; }
    }

	/// <summary>
	/// Next tween Update waits on; reset to 0 only in Start.
	/// </summary>
	int currentIndex = 0;

    public bool bGoldAdded
    {
        get;
        set;
    }
    public bool bSilverAdded
    {
        get;
        set;
    }
    public bool bXpAdded
    {
        get;
        set;
    }

    public ResultScreenController ResultController
    {
        get;
        set;
    }

    void OnEnable()
    {
    }

	void OnDestroy()
	{
	}

    void OnDisable()
	{
	}

    void OnReset()
    {
        for (int i = 0; i < m_obj.Length; ++i)
        {
            TweenTransform tween = m_obj[i].GetComponent<TweenTransform>();
            if (tween != null)
            {
                // Puts each object back at its TweenTransform's from position, so the next play
                // starts there.
                m_obj[i].transform.localPosition = tween.from.localPosition;
            }
            m_obj[i].SetActive(false);
        }

        if (ResultController != null)
        {
            ResultController.UpdateGrid();
        }
    }

    void Start()
    {
		currentIndex = 0;
        m_isAnimationStart = false;
        if (!GameManager.Instance.ISResultFTUE)
        {
            m_Animation.OnReset();
        }
        this.OnReset();
    }

    void Update()
    {
		// m_obj needs at least GetTweenLenght entries, since each finished tween hides the object
		// at the same index.
		if (currentIndex < m_Animation.GetTweenLenght)
		{
			if (m_Animation.ISAnimationFinish(currentIndex))
			{
				m_obj[currentIndex++].SetActive(false);
                // currentIndex has already been advanced, so case 5 fires after tween index 4
                // finishes. Each case adds all three rewards and sets all three flags, so
                // whichever case comes first credits everything and the others do nothing. The
                // flags are public and never cleared here, so a caller that sets one beforehand
                // changes which case credits.
                switch (currentIndex)
                {
                    case 5:
                    {
                        if (!bGoldAdded)
                        {
                            // Unlike OnReset and CallAnimation, this calls ResultController
                            // without a null check, so it must be set by this point.
                            ResultController.AddGoldCoinsToPlayerData();
                            ResultController.AddSilverCoinsToPlayerData();
                            ResultController.AddXpToPlayerData();
                            bGoldAdded = true;
                            bSilverAdded = true;
                            bXpAdded = true;
                        }
                    }
                        break;
                    case 6:
                    {
                        if (!bSilverAdded)
                        {
                            ResultController.AddGoldCoinsToPlayerData();
                            ResultController.AddSilverCoinsToPlayerData();
                            ResultController.AddXpToPlayerData();
                            bGoldAdded = true;
                            bSilverAdded = true;
                            bXpAdded = true;
                        }
                    }
                        break;
                    case 7:
                    {
                        if (!bXpAdded)
                        {
                            ResultController.AddGoldCoinsToPlayerData();
                            ResultController.AddSilverCoinsToPlayerData();
                            ResultController.AddXpToPlayerData();
                            bGoldAdded = true;
                            bSilverAdded = true;
                            bXpAdded = true;
                        }
                    }
                        break;
                }
			}
		}
    }

    public void CallAnimation()
    {
        for (int i = 0; i < m_obj.Length; ++i)
        {
            m_obj[i].SetActive(true);
        }

        m_Animation.ISPlayStart = true;
        m_isAnimationStart = true;
        if (ResultController != null)
        {
            ResultController.UpdateGrid();
        }
    }

    public void SetStarValue(int a_value)
    {
        int starValues = a_value;
        for (int i = 0; i < m_fillStar.Length; i++)
        {
            // Each star is refilled and put at depth 66 before being shown or hidden, so earlier
            // fill changes do not carry over.
            m_fillStar[i].fillAmount = 1;
            m_fillStar[i].depth = 66;
            if (starValues > 0)
            {
                starValues--;
                m_fillStar[i].enabled = true;
            }
            else
            {
                m_fillStar[i].enabled = false;
            }
        }
    }
}
