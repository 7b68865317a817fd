#region Using Directives

using Custom.UFE;
using System.Collections.Generic;
using UnityEngine;

// This class will handle all the text's being displayed in the gameplay

#endregion Using Directives

#region Public Classes

public class InGameTextHandler : MonoBehaviour
{
    #region Public Variables

    public AnimatedText m_comboHitP1; // Combo hit count label for p1

    public AnimatedText m_comboHitP2; // Combo hit count label for p2

    public AnimatedText m_comboNameP1; // Combo name label for p1

    public AnimatedText m_comboNameP2; // Combo name label for p2

    public AnimatedText m_boostNameP1; // Boost(passive) name label for p1

    // Boost name label for p2
    public AnimatedText m_boostNameP2;

    /// <summary>
    /// Passives can be like venom, rage, etc. - any text related to those passive skills..
    /// </summary>

    public AnimatedText m_venomPGO;

    public AnimatedText m_spDrainGO;

    public AnimatedText m_ragePGO;

    /// <summary>
    /// EndIt, ..
    /// Basically anything that is said by the opponent in this game just before death(victory)
    /// example - opponent death text before the zombie hits is RIP - here it is set so a text comes up EndIt - then RIPNow then RIP
    /// Again we got to be changed based on model
    /// </summary>
    public AnimatedText m_enditRIP; // Before hit message by opponent by zombie

    // Following up msg by zombie if the hit lands properly
    public AnimatedText m_nowRIP;

    public AnimatedText m_RIP; // Final death message by the opponent after the zombie has hit

    public AnimatedText m_fightLabel; // UI text for FIGHT at the very beginning of the game

    /// <summary>
    /// Win Lose Texts.
    /// </summary>
    ///

    public AnimatedText m_wintext;

    public AnimatedText m_losttext;

    public AnimatedText m_KOtext; // UI text for K.O at the very end of the game

    /// <summary>
    /// The label that gets displayed when theres  block, critical or miss (dodge)
    /// </summary>
    ///
    public AnimatedText m_blockedImage;

    public AnimatedText m_missedImage;

    public AnimatedText m_criticalImage;

    /// <summary>
    /// The label that gets displayed when theres  damage , the gameobject is stored and filled with the damage value
    /// which is given and is i8nstantiated with a tween that makes it move horizontally
    /// </summary>
    public GameObject m_damageLabel;

    public Camera m_guiCam;
#endregion Public Variables

    #region Private Variables

    private int test;

    private TempPool m_tempPool;

    private ePassiveType m_currActivePassiveP1 = ePassiveType.NONE;

    private ePassiveType m_currActivePassiveP2 = ePassiveType.NONE;

    private Color32 m_labelColorP1;

    private Color32 m_labelColorP2;

    private bool m_isInRageMode = false;

    private LevelController m_levelController;
    private Camera m_activeCamera;
    private GestureDisplayHandler m_gestureDisplay;
#endregion Private Variables

    #region Public Functions
    /// <summary>
    /// Displays the damage given by a move. This is called by the callbacks in UIManager script which is called from the engine at
    /// opportune moments so that we can do so many things using this. We should Instantiate everywhere.
    /// </summary>
    /// <param name="_pType">The player who has hit</param>
    /// <param name="_val">the damage value of the move</param>
    /// <param name="_spawnPos">position to spawn at</param>
    public void SpawnDamage(Player _pType,float _val, Vector3 _spawnPos, bool _isInBlock, eAttackCategory _category) // Show damage
    {
        m_activeCamera = Camera.main;
        // Without a main camera the opponent's camera is used, e.g. damage by player 2 lands on
        // player 1 and is projected through P1's SpCamera.
        if (null == m_activeCamera)
        {
            //we dont want screen position, we wanna tell exactly where model exist
            if (Player.Player2 == _pType)
            {
                m_activeCamera = m_levelController.P1Controller.MyControlScript.SpCamera;
            }
            else
            {
                m_activeCamera = m_levelController.P2Controller.MyControlScript.SpCamera;
            }
        }

        if (null == m_activeCamera)
        {
            return;
        }
        Vector2 temp = m_activeCamera.WorldToScreenPoint(_spawnPos); // Position of the label

        // Pooled labels are reused, so the colour and font size set below override whatever the
        // previous damage number had.
        GameObject tempDamageLabel = m_tempPool.SpawnPool(m_damageLabel);
        UIDamageText tempLabel = tempDamageLabel.GetComponent<UIDamageText>();

        tempDamageLabel.transform.parent = gameObject.transform;

        // The screen point from the world camera is turned back into GUI world space, so the label
        // appears over the hit position.
        tempDamageLabel.transform.position = m_guiCam.ScreenToWorldPoint(temp);

        if (tempLabel != null) // Animate the label and move towards the corresponding players directions
        {
            tempLabel.Label.text = _val.ToString();

            if (Player.Player1 == _pType)
            {
                // Player 1 labels drift left and player 2 labels drift right.
                tempLabel.TweenPos.to.x = -220f;

                // The colour check reads the pooled label's previous colour, so the purple tint
                // depends on what the label showed last as well as on _isInBlock.
                if (tempLabel.Label.color.g == 1f && _isInBlock) // Logic for critical color
                {
                    tempLabel.Label.color = new Color32(188, 0, 255, 255);
                }
                else
                {
                    tempLabel.Label.color = m_labelColorP1; // Default color
                }
            }
            else
            {
                tempLabel.TweenPos.to.x = 220f;

                if (tempLabel.Label.color.g == 1f && _isInBlock) // Logic for critical color
                {
                    tempLabel.Label.color = new Color32(188, 0, 255, 255);
                }
                else
                {
                    tempLabel.Label.color = m_labelColorP2; // Default color
                }
            }
            tempLabel.PlayTween.Play(true);

            ///////////////LOGIC FOR HIT SIZES///////////////////////////
            switch (_category)
            {
                case eAttackCategory.LightAttack:
                case eAttackCategory.LightAttackWeapon:
                    {
                        tempLabel.Label.fontSize = 40;
                        break;
                    }
                // Font size grows with attack weight: 40, 52, 64, and 24 for unlisted categories.
                case eAttackCategory.MediumComboAttack:
                case eAttackCategory.MediumComboAttackWeapon:
                    {
                        tempLabel.Label.fontSize = 52;
                        break;
                    }
                case eAttackCategory.HeavyComboAttack:
                case eAttackCategory.HeavyComboAttackWeapon:
                    {
                        tempLabel.Label.fontSize = 64;
                        break;
                    }
                case eAttackCategory.ClassComboAttack:
                case eAttackCategory.ClassComboAttackWeapon:
                    {
                        tempLabel.Label.fontSize = 64;
                        // Class combos also roll for the critical text, which ShowCritical shows
                        // in about 71 of 100 rolls.
                        ShowCritical(_pType, tempDamageLabel.transform.position);
                        break;
                    }
                default:
                    {
                        tempLabel.Label.fontSize = 24;
                        break;
                    }
            }                        
        }
    }

    /// <summary>
    /// For HP restoration or increment
    /// </summary>
    /// <param name="_pType"></param>
    /// <param name="_val"></param>
    public void SpawnDamageHealth(Player _pType, float _val) // Show damage
    {

        m_activeCamera = Camera.main;
        Vector3 goOutPos;
        goOutPos = (Player.Player2 == _pType ? m_levelController.P2Controller.MyControlScript.MyPelvisTransform.position : m_levelController.P1Controller.MyControlScript.MyPelvisTransform.position);
        // goOutPos is the healed player's pelvis position, whichever camera projects it.
        if (null == m_activeCamera)
        {
            //we dont want screen position, we wanna tell exactly where model exist
            if (Player.Player2 == _pType)
            {
                m_activeCamera = m_levelController.P1Controller.MyControlScript.SpCamera;
                goOutPos = m_levelController.P2Controller.MyControlScript.MyPelvisTransform.position;
            }
            else
            {
                m_activeCamera = m_levelController.P2Controller.MyControlScript.SpCamera;
                goOutPos = m_levelController.P1Controller.MyControlScript.MyPelvisTransform.position;
            }
        }
        if (null == m_activeCamera)
        {
            return;
        }
        Vector2 temp = m_activeCamera.WorldToScreenPoint(goOutPos);

        GameObject tempDamageLabel = m_tempPool.SpawnPool(m_damageLabel);
        UIDamageText tempLabel = tempDamageLabel.GetComponent<UIDamageText>();

        tempDamageLabel.transform.parent = gameObject.transform;

        tempDamageLabel.transform.position = m_guiCam.ScreenToWorldPoint(temp);

        if (tempLabel != null) // Animate the label and move towards the corresponding players directions
        {
            tempLabel.Label.text = _val.ToString();
            tempLabel.Label.color = Color.green;
            if (_pType == Player.Player1)
            {
                tempLabel.TweenPos.to.x = -72.0f;
            }
            else
            {
                tempLabel.TweenPos.to.x = 72.0f;
            }

            tempLabel.PlayTween.Play(true);
        }
    }

    /// <summary>
    /// Helps in combo count
    /// </summary>
    /// <param name="_pTYpe"></param>
    /// <param name="_hitCounterVal"></param>
    public void ChangeComboCounter(Player _pTYpe,int _hitCounterVal)
    {
        // Only player 1 gets a combo counter; calls for player 2 are ignored.
        if (Player.Player1 == _pTYpe)
        {
            ChangeComboCounter(m_comboHitP1, m_boostNameP1, _hitCounterVal);
        }
    }

    #region Private Functions

    /// <summary>
    /// Refactors the combo portion
    /// </summary>
    /// <param name="_combo"></param>
    /// <param name="_boost"></param>
    /// <param name="_hitCounterVal"></param>
    private void ChangeComboCounter(AnimatedText _combo, AnimatedText _boost, int _hitCounterVal)
    {
        // Activating the combo counter hides the boost name, since they appear to share the same
        // place.
        if (false == _combo.m_gameObject.activeInHierarchy)
        {
            _combo.m_gameObject.SetActive(true);
            _boost.m_gameObject.SetActive(false);
        }
        _combo.m_label.text = "x" + _hitCounterVal.ToString();
        _combo.m_playTween.Play(true);
    }
    #endregion Private Functions

    /// <summary>
    /// Changes the move name
    /// </summary>
    /// <param name="_pType"></param>
    /// <param name="_name"></param>
    public void ChangeMoveName(Player _pType, string _name)
    {
        if (null == m_gestureDisplay && null != m_levelController)
        {
            m_gestureDisplay = m_levelController.UIManager.GestureDispHandler;
        }

        // Move names follow the gesture feedback setting; when m_gestureDisplay is still null this
        // throws.
        if(false == m_gestureDisplay.IsEnabled)
        {
            return;
        }

        if (Player.Player1 == _pType)
        {
            ChangeMoveName(_name, m_comboHitP1, m_boostNameP1, m_comboNameP1);
        }
    }

    /// <summary>
    /// Changes the boost name
    /// </summary>
    /// <param name="_name"></param>
    /// <param name="_pType"></param>
    public void ChangeBoostName(string _name, Player _pType)
    {
        if (Player.Player1 == _pType)
        {
            m_comboHitP1.m_gameObject.SetActive(true);
            m_boostNameP1.m_gameObject.SetActive(true);

            m_boostNameP1.m_playTween.Play(true);
            m_boostNameP1.m_label.text = _name;
        }
        else
        {
            m_comboHitP2.m_gameObject.SetActive(true);
            m_boostNameP2.m_gameObject.SetActive(true);

            m_boostNameP2.m_playTween.Play(true);
            m_boostNameP2.m_label.text = _name;
        }
    }

    /// <summary>
    /// Removes the boost name
    /// </summary>
    /// <param name="_pType"></param>
    public void RemoveBoostName(Player _pType)
    {
        if (Player.Player1 == _pType)
        {
            m_boostNameP1.m_gameObject.SetActive(false);
        }
        else
        {
            m_boostNameP2.m_gameObject.SetActive(false);
        }
    }

    #region Passive Centered
    /// <summary>
    /// Shows a passives name, Shows a respective passives texts based on the passive type
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_pType"></param>
    public void ShowPassiveName(ePassiveType _type, Player _pType)
    {
        // Passive texts are never shown in tutorial fights; removal is not gated the same way.
        if (GalneLin.GameManager.Instance.CurrentFightMode.FightType != eFightType.TUTORIAL_FIGHT)
        {
            switch (_type)
            {
                case ePassiveType.SPVENOM:
                    ShowSpVenomPassive(_pType);
                    break;
                case ePassiveType.VENOM:
                    ShowVenomPassive(_pType);
                    break;
                case ePassiveType.RAGE:
                    ShowRagePassive(_pType);
                    break;
            }
        }
    }
    /// <summary>
    /// Removes a passive
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_pType"></param>
    public void RemovePassiveName(ePassiveType _type, Player _pType)
    {
        switch (_type)
        {
            case ePassiveType.SPVENOM:
                m_spDrainGO.m_gameObject.SetActive(false);
                ResetColor(_pType);
                break;
            case ePassiveType.VENOM:
                m_venomPGO.m_gameObject.SetActive(false);
                ResetColor(_pType);
                break;
            case ePassiveType.RAGE:
                m_ragePGO.m_gameObject.SetActive(false);
                ResetColor(_pType);
                break;
        }
    }

    /// <summary>
    /// Two parts , before rip and after rip
    /// In this feature EndIt then followed by RIPNow then RIP
    /// These needs to be changed based on the model itself, doesnt makesense to tell someone its about to end and most of the models 
    /// doesnt have that voice over so ill keep it aside and modify later - as of some informations on this
    /// </summary>
    public void ShowEndIt()
    {
        m_levelController.VoiceOverHandler.FireVo(eVOType.FINISHHIM);
        m_levelController.AudioInGameController.PlayNextClip();
        m_enditRIP.m_playTween.Play(true);
    }
    /// <summary>
    /// Hmm... just give it a rest
    /// </summary>
    public void ShowRIPNow()
    {
        m_enditRIP.m_gameObject.SetActive(false);     
    }
    public void ShowRIP()
    {
        m_RIP.m_gameObject.SetActive(true);
        m_RIP.m_playTween.Play(true);
    }
    
    /// <summary>
    /// Fight let it happen somebody says here
    /// </summary>
    public void ShowFight()
    {
        m_fightLabel.m_playTween.Play(true);
    }
    public void StartFightNow()
    {
        m_levelController.CurrentInGameFightMode.ContinueToFight();
    }
    /// <summary>
    /// Either you or you 
    /// </summary>
    /// <param name="_isWin"></param>
    public void ShowWinLose(bool _isWin)
    {
        if (_isWin)
        {
            m_wintext.m_playTween.Play(true);
        }
        else
        {
            m_losttext.m_playTween.Play(true);
        }
    }
    /// <summary>
    /// Hmm...
    /// </summary>
    public void ShowKO()
    {
        m_KOtext.m_playTween.Play(true);
    }

    /// <summary>
    /// Move got blocked
    /// </summary>
    public void ShowBlocked()
    {
        m_blockedImage.m_playTween.Play(true);
    }
    /// <summary>
    /// Move missed
    /// </summary>
    public void ShowMissed()
    {
        m_missedImage.m_playTween.Play(true);
    }

    /// <summary>
    /// calculates the odds of a critical hit happening and makes the correct spawn, moves in the correct direction 
    /// when a critical was to be displayed
    /// </summary>
    /// <param name="_pType">Player requesting a critical text</param>
    /// <param name="_spawnPos"> Spawning position</param>
    public void ShowCritical(Player _pType, Vector3 _spawnPos)
    {
        // Random.Range with ints excludes 100, so the roll is 0 to 99 and 71 of 100 values go on
        // to show the text.
        int okey = Random.Range(0, 100); // Rough calculation for showing curtical hit
        // The critical text is skipped for rolls above 70.
        if (okey > 70)
        {
            return;
        }

       // _spawnPos is the damage label's world position but is written as local position here.
       m_criticalImage.m_gameObject.transform.localPosition = _spawnPos;

       TweenPosition MText = m_criticalImage.m_label.GetComponent<TweenPosition>();
       if (null != MText)
       {
           if (_pType == Player.Player1)
           {
               MText.to.x = -220.0f;
           }
           else
           {
               MText.to.x = 220.0f;
           }
       }

        m_criticalImage.m_playTween.Play(true);
    }
    #endregion Passive Centered

    #region Private Functions

    #region Passive Centered
    /// <summary>
    /// Helps in changing the move name
    /// </summary>
    /// <param name="_name"></param>
    /// <param name="_comboHit"></param>
    /// <param name="_boostName"></param>
    /// <param name="_comboName"></param>
    private void ChangeMoveName(string _name, AnimatedText _comboHit, AnimatedText _boostName, AnimatedText _comboName)
    {
        if (false == _comboHit.m_gameObject.activeInHierarchy)
        {
            _comboHit.m_gameObject.SetActive(true);
            _boostName.m_gameObject.SetActive(false);
        }

        _comboName.m_gameObject.SetActive(true);
        _comboName.m_label.text = _name;
        _comboName.m_playTween.Play(true);
    }

    /// <summary>
    /// Shows venom passive
    /// </summary>
    /// <param name="_pType"></param>
    private void ShowVenomPassive(Player _pType)
    {
        TweenPosition MLabel = m_venomPGO.m_gameObject.GetComponent<TweenPosition>();
        // Venom is shown on the opposing side from the player that triggered it.
        _pType = (_pType == Player.Player1 ? Player.Player2 : Player.Player1);
        if (null != MLabel)
        {
            ToggleToPositionForPlayer(_pType, MLabel);
        }
       m_venomPGO.m_playTween.Play(true);
    }
    

    /// <summary>
    /// Shows the sp drain/venom passive
    /// </summary>
    /// <param name="_pType"></param>
    private void ShowSpVenomPassive(Player _pType)
    {
        TweenPosition MLabel = m_spDrainGO.m_gameObject.GetComponent<TweenPosition>();
        _pType = (_pType == Player.Player1 ? Player.Player2 : Player.Player1);
        if (null != MLabel)
        {
            ToggleToPositionForPlayer(_pType, MLabel);
        }
        m_spDrainGO.m_playTween.Play(true);
    }

    /// <summary>
    /// Shows rage passive
    /// </summary>
    /// <param name="_pType"></param>
    private void ShowRagePassive(Player _pType)
    {
        TweenPosition MLabel = m_ragePGO.m_gameObject.GetComponent<TweenPosition>();
        if (null != MLabel)
        {
            ToggleToPositionForPlayer(_pType, MLabel);
        }

        // If the rage label has no TweenPosition, MLabel is null and this throws.
        if (_pType == Player.Player1)
        {
            MLabel.gameObject.transform.eulerAngles = new Vector3(0.0f, 0.0f, 26.0f);
        }
        else
        {
            MLabel.gameObject.transform.eulerAngles = new Vector3(0.0f, 0.0f, -26.0f);
        }

        m_ragePGO.m_playTween.Play(true);
        DoColorMe(ePassiveType.RAGE, _pType);
         
    }
    private void ToggleToPositionForPlayer(Player _pType, TweenPosition _tweenPos)
    {
        if (_pType == Player.Player2)
        {
            // Only the sign of to.x changes: player 2 gets a positive value and player 1 a
            // negative one, so repeated calls are stable.
            _tweenPos.to.x = (_tweenPos.to.x > 0 ? _tweenPos.to.x : (_tweenPos.to.x * -1));
        }
        else
        {
            _tweenPos.to.x = (_tweenPos.to.x < 0 ? _tweenPos.to.x : (_tweenPos.to.x * -1));
        }
    }

    /// <summary>
    /// Kills a counter
    /// </summary>
    /// <param name="_player"></param>
    public void EraseCounterProgress(Player _player)
    {
        if (Player.Player1 == _player)
        {
            m_comboHitP1.m_gameObject.SetActive(false);
        }
        else
        {
            // Player 2 also hides its move name label, which player 1 keeps.
            m_comboNameP2.m_label.gameObject.SetActive(false);
            m_comboHitP2.m_gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// changes the text color based on the passive type
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_pType"></param>
    private void DoColorMe(ePassiveType _type, Player _pType)
    {
        if (_pType == Player.Player1)
        {
            switch (_type)
            {
                case ePassiveType.RAGE:
                    m_labelColorP1 = new Color32(238, 213, 11, 255);
                    break;
                case ePassiveType.NONE:
                    m_labelColorP1 = new Color32(255, 255, 255, 255);
                    break;
            }
        }
        else
        {
            switch (_type)
            {
                case ePassiveType.RAGE:
                    m_labelColorP2 = new Color32(238, 213, 11, 255);
                    break;
                case ePassiveType.NONE:
                    m_labelColorP2 = new Color32(255, 255, 255, 255);
                    break;
            }
        }
    }

    private void ResetColor(Player _pType)
    {
        if (_pType == Player.Player1)
        {
            m_labelColorP1 = Color.white;
        }
        else
        {
            m_labelColorP2 = Color.white;
        }
    }
    #endregion Passive Centered

    #endregion Private Functions

    #endregion Public Functions

    #region Monobehaviour Functions

    /// <summary>
    /// Inits the variables
    /// </summary>
    /// <param name="_lvlController">Game Controller, as this is very small second dependency, we dont mind/care thats why new logic gets applied here..</param>
    public void Init(LevelController _lvlController)
    {
        if (null != _lvlController)
        {
            m_levelController = _lvlController;
        }

        m_comboHitP1.Init();
        m_comboHitP2.Init();

        m_comboNameP1.Init();
        m_comboNameP2.Init();

        m_boostNameP1.Init();
        m_boostNameP2.Init();

        m_venomPGO.Init();
        m_spDrainGO.Init();
        m_ragePGO.Init();

        m_enditRIP.Init();
        m_nowRIP.Init();
        m_RIP.Init();

        // Damage labels are pooled under this object; a fresh pool is made on each Init.
        m_tempPool = new TempPool();
        m_tempPool.m_parent = gameObject;

        // Damage colours start white for both players until a passive changes them.
        ResetColor(Player.Player1);
        ResetColor(Player.Player2);
    }

    void Update()
    {
        
    }
#endregion Monobehaviour Functions
}

[System.Serializable]
public class AnimatedText
{
    #region Public Variables

    public GameObject m_gameObject;

    public UILabel m_label; // which text to animate

    public UIPlayTween m_playTween; // animation object

    #endregion Public Variables

    #region Public Functions

    /// <summary>
    /// some common initialization for this data
    /// </summary>
    public void Init()
    {
        if (null != m_label)
        {
            // A tween on the label takes priority over one on the object itself.
            m_playTween = m_label.gameObject.GetComponent<UIPlayTween>();
        }

        if (null == m_playTween)
        {
            m_playTween = m_gameObject.GetComponent<UIPlayTween>();
        }

        // If neither object has a UIPlayTween this throws; resetOnPlay makes each Play restart
        // from the start so repeated texts animate again.
        m_playTween.resetOnPlay = true;
    }
#endregion Public Functions
}
/// <summary>
/// This class will help us retrieve the inactive Gameobjects, example a damage label.. this contains a decent count of
/// monobehaviours so we dont wanna Destroy and create a new game object, lets reuse it by deactivating/activating only...
/// </summary>
public class TempPool
{
    #region Public Variables

    public List<GameObject> m_pool; // pool of game objects

    public GameObject m_parent;     // parent to be attached to

    #endregion Public Variables

    #region Constructors

    /// <summary>
    /// COnstructor :) creates the pool
    /// </summary>
    public TempPool()
    {
        m_pool = new List<GameObject>();
    }

    #endregion Constructors

    #region Public Functions

    /// <summary>
    /// Gets the inactive gameobject from the Temp Pool , used in damage display before it was manually added as a single gameObject and was moved/animated,
    /// for move it was animating only if the last animation was over or else it just stacks up the damage in single place - if added in complex games, 
    /// we need to add multiple damage numbers and they should stack a little widely...
    /// </summary>
    /// <param name="_prefab">The prefab to be created addressed as child of m_parent</param>
    /// <returns></returns>
    public GameObject SpawnPool(GameObject _prefab)
    {
        // Despite its name, this returns an inactive object; the pool only grows when every pooled
        // label is still active.
        GameObject result = GetActiveGoFromPool();

        if (null == result)
        {
            // New labels are added under m_parent, which must be set before the first spawn.
            result = NGUITools.AddChild(m_parent, _prefab);
            m_pool.Add(result);
        }

        result.SetActive(true);
        return result;
    }

    #endregion Public Functions

    #region Private Functions

    /// <summary>
    /// Well obvious.. gets the inactive gameobject
    /// </summary>
    /// <returns></returns>
    private GameObject GetActiveGoFromPool()
    {
        // Return the first pooled object that is not active.
        foreach (GameObject currObject in m_pool)
        {
            if (false == currObject.activeInHierarchy)
            {
                return currObject;
            }
        }

        return null;
    }

    #endregion Private Functions
}
#endregion Public Classes
