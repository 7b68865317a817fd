using UnityEngine;
using System.Collections.Generic;
using RG.POPUP;
using GalneLin;
using Custom.UFE;
using I2.Loc;

/// <summary>
/// Handles Move popup.
/// </summary>
public class MoveControlsController : PopUp
{
    /// <summary>
    /// Reference to MoveGroupName prefab.
    /// </summary>
    [SerializeField]
    private GameObject m_moveGroupNamePrefab;

    /// <summary>
    /// Reference of MoveListRow prefab.
    /// </summary>
    [SerializeField]
    private GameObject m_moveInfoRowPrefAbs;

    /// <summary>
    /// Reference of controlsRoot gameObject.
    /// </summary>
    [SerializeField]
    private GameObject m_controlsRoot;

    /// <summary>
    /// Reference of top heading label.
    /// </summary>
    [SerializeField]
    private UILabel m_topHeading;

    /// <summary>
    /// Reference of zombie name.
    /// </summary>
    [SerializeField]
    private UILabel m_zombieName;

    /// <summary>
    /// Reference of scroll view bar.
    /// </summary>
    [SerializeField]
    private UIScrollView m_scrollView;

    /// <summary>
    /// Reference of scroll view bar.
    /// </summary>
    [SerializeField]
    public GameObject m_spPrefab;

    /// <summary>
    /// Reference to BackButton.
    /// </summary>
    public GameObject m_backBtn;

    /// <summary>
    /// Reference to closeBtn.
    /// </summary>
    public GameObject m_closeBtn;

    /// <summary>
    /// Holds list of moves.
    /// </summary>
    private MoveInfoReturnType m_moveList;

    /// <summary>
    /// Holds the configuration of Zombie.
    /// </summary>
    private Zombie m_zombie;

    /// <summary>
    /// Holds refrence of MoveListRowController.
    /// </summary>
    private MoveListRowController m_moveListRowController;

    /// <summary>
    /// Holds the scale of arrow.
    /// </summary>
    public Vector3 m_arrowSpritrScale;

    /// <summary>
    /// Holds scale of tap.
    /// </summary>
    public Vector3 m_tapSpriteScale;

    /// <summary>
    /// Holds the scale of plus sign.
    /// </summary>
    public Vector3 m_plusCommaScale;

    /// <summary>
    /// Holds the scale of label.
    /// </summary>
    public Vector3 m_labelScale;

    /// <summary>
    /// Gap between two control.
    /// </summary>
    [SerializeField]
    private float m_gapInTwoControls;

    /// <summary>
    /// Height of heading.
    /// </summary>
    [SerializeField]
    private float m_headingHeight;

    //-----------------------------------------------------------------------------------------------
    // Don't make member variable Non Public Becuase it is changed from Game Manger when some Global 
    // Event occour And if some event is coming from non public or user not fill the value
    // it will take ext and we changed the color in Text mesh Rich text so it will not be
    // shown propertly so keep it serialized.
    //-----------------------------------------------------------------------------------------------

    /// <summary>
    /// Holds color for locked move.
    /// </summary>
    [SerializeField]
    public string m_lockMoveColor;

    /// <summary>
    /// Initial value for arrow direction left.
    /// </summary>
    public Vector3 Left = new Vector3(0, 0, 0);

    /// <summary>
    /// Initial value for arrow direction right.
    /// </summary>
    public Vector3 Right = new Vector3(0, 0, 180);

    /// <summary>
    /// Initial value for arrow direction up.
    /// </summary>
    public Vector3 Up = new Vector3(0, 0, 90);

    /// <summary>
    /// Initial value for arrow direction down.
    /// </summary>
    public Vector3 Down = new Vector3(0, 0, 270);

    /// <summary>
    /// Initial value for plus;
    /// </summary>
    public string m_plus = "+";

    /// <summary>
    /// Initial value for comma.
    /// </summary>
    public string m_comma = ",";

    /// <summary>
    /// Bool to ignore the popupProps.
    /// </summary>
    public bool m_ignorePopupProps;

    /// <summary>
    /// Holding currentY cordinates.
    /// </summary>
    private float m_currentY;

    /// <summary>
    /// This variable is used to get or set the value for the top heading.
    /// </summary>
    public string TopHeading
    {
        get
        {
            return m_topHeading.text;
        }

        set
        {
            m_topHeading.text = value;
        }
    }

    /// <summary>
    /// This method is used to start the popup.
    /// </summary>
    void Start()
    {
        // With m_ignorePopupProps set, the base popup setup is skipped for this controller.
        if (!m_ignorePopupProps)
        {
            base.Start();
        }

        // Rows are laid out top-down from y = 0, each taking space below the previous one.
        m_currentY = 0;
    }

    /// <summary>
    /// This method is used to set the popup.
    /// </summary>
    /// <param name="a_zombie">Holding referrence of zombie from Zombie library.</param>
    public void SetPopup(Zombie a_zombie)
    {

        m_zombie = a_zombie;

        m_myGameManager = GameManager.Instance;
        // Moves are always listed for the no-weapon class, whatever the zombie holds.
        m_moveList = m_myGameManager.MoveMgr.GetAllMovesForZombie(eAnimationClass.WEAPON_CLASS_NO_WEAPON, m_zombie);

        this.TopHeading = ScriptLocalization.Get("KEY_ATTACK_LIST");

        if (null != m_zombieName)
        {
            m_zombieName.text = ScriptLocalization.Get(a_zombie.Name);
        }

        List<BasicMove> movesList;
        if (m_moveList != null && m_moveList.m_collection != null)
        {

            // Only the first seven move types are listed, and GRAPPLE is skipped.
            for (int i = 0; i < 7; i++)
            {
                // If a type is missing movesList is null and the inner loop throws; every listed
                // type is expected to exist.
                m_moveList.m_collection.TryGetValue((eMoveTypes)i, out movesList);
                if (i == (int)eMoveTypes.GRAPPLE)
                {
                    continue;
                }
                AddGroupName((eMoveTypes)i);

                for (int j = 0; j < movesList.Count; j++)
                {
                    AddMoveRow();
                    if (m_moveListRowController != null)
                    {
                        // Even rows get the background, giving alternating row shading.
                        m_moveListRowController.SetRow(movesList[j], (j % 2 == 0), this, IsMoveIsLocked(a_zombie, movesList[j]));
                    }
                }
            }
            m_scrollView.ResetPosition();
        }
    }

    /// <summary>
    /// Method which will be used to add group name.
    /// </summary>
    /// <param name="a_moveType">Holding move type.</param>
    private void AddGroupName(eMoveTypes a_moveType)
    {
        if (a_moveType == eMoveTypes.BLOCK)
        {
            // BLOCK moves are listed without a heading.
            return;
        }

        GameObject moveGroupNameInstance = Instantiate(m_moveGroupNamePrefab) as GameObject;
        MoveGroupNameController moveGroupNameController = moveGroupNameInstance.GetComponent<MoveGroupNameController>();
        if (moveGroupNameController != null)
        {
            // KEY_MOVE_TYPE_NAME must have an entry for every move type index used.
            moveGroupNameController.MovesGroupName = ScriptLocalization.Get(StringIdentifier.KEY_MOVE_TYPE_NAME[(int)a_moveType]);
            Utility.AddChildObject(m_controlsRoot.gameObject, moveGroupNameInstance);
            // The heading is centred in its band: with m_headingHeight 40 and label height 20 at
            // currentY 0, it sits at y = 10.
            moveGroupNameInstance.transform.localPosition = new Vector3(0, m_currentY + (m_headingHeight / 2) - (moveGroupNameController.Height / 2), 0);
            m_currentY = m_currentY - m_headingHeight;
        }
    }

    /// <summary>
    /// Method which will be used to add move row.
    /// </summary>
    private void AddMoveRow()
    {
        GameObject moveListRow = Instantiate(m_moveInfoRowPrefAbs) as GameObject;
        m_moveListRowController = moveListRow.GetComponent<MoveListRowController>();

        Utility.AddChildObject(m_controlsRoot.gameObject, moveListRow);
        // A row sits at the middle of its band: with gap 60 at currentY -40, it sits at y = -10
        // and the next row starts at -100.
        moveListRow.transform.localPosition = new Vector3(0, m_currentY + (m_gapInTwoControls / 2), 0);
        m_currentY = m_currentY - m_gapInTwoControls;
    }

    /// <summary>
    /// Method which is used to set Attack list popup for BIO.
    /// </summary>
    public void SetAttackListPopupForBIO()
    {
        m_backBtn.SetActive(false);
        m_closeBtn.SetActive(true);
    }

    /// <summary>
    /// Method for checking whether the move is locked or not
    /// </summary>
    /// <param name="a_zombie">The Zombie</param>
    /// <param name="a_basicMove">The Basic Move</param>
    /// <returns>True if the move is locked else false.</returns>
    private bool IsMoveIsLocked(Zombie a_zombie, BasicMove a_basicMove)
    {
        Dictionary<eAnimationMovesState, bool> storeLockList;
        // Lock status comes from the profile's lock list for the zombie's type; a move not listed
        // there counts as unlocked.
        storeLockList = m_myGameManager.PlayerProfile.Inventory.ZombieMgr.GetLockListOfType(a_zombie.Type);
        if (storeLockList.ContainsKey(a_basicMove.AnimationState))
        {
            if (storeLockList[a_basicMove.AnimationState])
            {
                List<BasicMove> lockList;
                lockList = a_zombie.LockedMoveList;
                // Both branches return the stored flag.
                return storeLockList[a_basicMove.AnimationState];
            }
            else
            {
                return storeLockList[a_basicMove.AnimationState];
            }
        }
        else
        {
            return false;
        }
    }
}
