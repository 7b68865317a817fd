/*
 * Shows the moves unlocked for a zombie in a popup. SetPopup stores the zombie and its
 * LockedMoveList, then fills the heading with the zombie's class name, draws the first move's
 * inputs and shows that move's localized name. The swipe angles used for the arrow sprite are kept
 * in this class.
 */
using UnityEngine;
using System.Collections.Generic;
using GalneLin;
using I2.Loc;
using RG.POPUP;

public class MoveUnlockPopupController : PopUp 
{
    [SerializeField]
    private UISprite m_sprInput1;

    [SerializeField]
    private UISprite m_sprInput2;

    [SerializeField]
    private UILabel m_labPlus;

    [SerializeField]
    private UILabel m_popupMsg;

    [SerializeField]
    private UILabel m_moveName;

    [SerializeField]
    private UIGrid m_grid;

    private GalneLin.Zombie m_currentZombie = null;

	private List<BasicMove> m_unlockMoveList = null;

    private ColumnSection m_columnSection;

    /// <summary>
    /// Z-axis rotations in degrees applied to the arrow sprite for each swipe direction.
    /// </summary>
    private readonly Vector3 Left = new Vector3(0, 0, 0);
	private readonly Vector3 Right = new Vector3(0, 0, 180);
	private readonly Vector3 Up = new Vector3(0, 0, 270);
	private readonly Vector3 Down = new Vector3(0, 0, 90);

    void Start()
    {
        base.Start();
    }

    void Update()
    {

    }

    public void SetPopup(Zombie a_zombie)
    {
        m_currentZombie = a_zombie;
        // The popup keeps the zombie's own list reference; a null list throws in SetAllInput.
        m_unlockMoveList = m_currentZombie.LockedMoveList;

        SetTopMsg();
        SetAllInput();
        SetMoveName();
    }

    private void SetAllInput()
    {
        // Only the first move's inputs are shown, since the two sprites hold a single move
        // and the name always comes from the first move. An empty list throws in SetMoveName.
        for (int i = 0; i < Mathf.Min(1, m_unlockMoveList.Count); i++)
        {
            // MAX marks an empty slot. An empty second slot hides the second sprite and the "+"
            // label.
            if (m_unlockMoveList[i].InputSequence[0] != eBasicInput.MAX)
            {
                SetInput(m_sprInput1, m_unlockMoveList[i].InputSequence[0]);
            }

            if (m_unlockMoveList[i].InputSequence[1] != eBasicInput.MAX)
            {
                SetInput(m_sprInput2, m_unlockMoveList[i].InputSequence[1]);
            }
            else
            {
                m_sprInput2.gameObject.SetActive(false);
                m_labPlus.gameObject.SetActive(false);
            }
        }

        // Repositioning after the show and hide steps lets the grid close the gaps left by hidden
        // sprites.
        m_grid.Reposition();
    }

    /// <summary>
    /// Each call activates the sprite and resets it to "button_back". Swipes then rotate that
    /// sprite, TAP swaps in the tap sprite, and any other input hides it again.
    /// </summary>
    private void SetInput(UISprite a_spr1, eBasicInput a_input)
	{
        a_spr1.gameObject.SetActive(true);
        a_spr1.spriteName = "button_back";

		switch (a_input)
		{
			case eBasicInput.SWIPE_DOWN:
				a_spr1.gameObject.transform.eulerAngles = Down;
				break;

			case eBasicInput.SWIPE_RIGHT:
                a_spr1.gameObject.transform.eulerAngles = Right;
				break;

			case eBasicInput.SWIPE_UP:
                a_spr1.gameObject.transform.eulerAngles = Up;
				break;

			case eBasicInput.SWIPE_LEFT:
                a_spr1.gameObject.transform.eulerAngles = Left;
				break;

			case eBasicInput.TAP:
                a_spr1.spriteName = "tap_icon";
				break;

            default:
                a_spr1.gameObject.SetActive(false);
                break;
		}
        
        a_spr1.MakePixelPerfect();
	}

    private void SetMoveName()
    {
        m_moveName.text = ScriptLocalization.Get(m_unlockMoveList[0].TextKey);
    }

    private void SetTopMsg()
    {
        // The label's current text acts as the format template and is overwritten, so a second
        // call would format the already-filled text.
        string l_text = m_popupMsg.text;

        m_popupMsg.text = string.Format(l_text, ScriptLocalization.Get(StringIdentifier.ZOMBIE_CLASS_KEY[(int)m_currentZombie.Type]));
    }
}
