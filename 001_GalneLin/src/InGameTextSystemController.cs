/*
 * Turns both fighters' in-fight events into HUD text and keeps player 1's combo count.
 * RegisterCallbacksToEventMgr(true) ties private handlers to the two event managers. It must come
 * after P1EventMgr, P2EventMgr and HUDController are set, because every handler writes through the
 * HUD controller's text handler without a null check. Damage numbers are credited to the fighter
 * who hit, while heal numbers go to the fighter who healed. The combo counter rises with each
 * clean hit on player 2. It is reset by a hit on player 1, by a blocked hit on player 2, or by
 * player 2 starting an attack, and only the largest value is kept.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Custom.UFE;
using GalneLin;

/// <summary>
/// Puts the fight's events on screen through the HUD's InGameTextHandler: the player's move names
/// and hit combo counter, damage and heal numbers, boost and passive names, a blocked special and
/// the knock-out. Added to "(Game)" by the fight mode, which hands it both fighters' event managers.
/// It also keeps the player's longest combo of the fight, which the scoring pays for.
/// </summary>
public class InGameTextSystemController : MonoBehaviour
{
    #region RUNTIME_VARIABLE_DECLARATIONS

    /// <summary>
    /// Set from outside through P1EventMgr; both unsubscription and the lazy move-name lookup read
    /// player 1's controller through it.
    /// </summary>
    private InGameEventManager m_p1EventMgr;
    private InGameEventManager m_p2EventMgr;
    private IngameHUDController m_hudController;

    /// <summary>
    /// The current run of clean hits on player 2; EndP1Combo puts it back to 0 but leaves the
    /// maximum alone.
    /// </summary>
    private int m_p1ComboCounter = 0;
    /// <summary>
    /// Updated only once the run reaches 2, so a fight in which player 1 never landed two clean
    /// hits in a row ends with 0 here.
    /// </summary>
    private int m_p1MaxComboCounter = 0;

    /// <summary>
    /// Player 1's move names by animation state, built on first use from the move list.
    /// </summary>
    private Dictionary<eAnimationMovesState, string> m_moveNames;

    #endregion RUNTIME_VARIABLE_DECLARATIONS

    #region DATA_ACCESSORS

    public InGameEventManager P1EventMgr
    {
        get { return m_p1EventMgr; }
        set { m_p1EventMgr = value; }
    }

    public InGameEventManager P2EventMgr
    {
        get { return m_p2EventMgr; }
        set { m_p2EventMgr = value; }
    }

    /// <summary>
    /// Must be assigned before the first event arrives, since TextHandler dereferences it on every
    /// handler call.
    /// </summary>
    public IngameHUDController HUDController
    {
        get { return m_hudController; }
        set { m_hudController = value; }
    }

    /// <summary>
    /// Most hits in a row player 1 landed this fight (0 without any combo).
    /// </summary>
    public int P1MaxComboCounter
    {
        get { return m_p1MaxComboCounter; }
    }

    /// <summary>
    /// Read fresh on each call rather than cached, so a replaced HUD controller is used at once.
    /// </summary>
    private InGameTextHandler TextHandler
    {
        get { return m_hudController.InGameTextHandler; }
    }

    #endregion DATA_ACCESSORS

    #region UNITY_METHODS

    void OnDestroy()
    {
        // Handlers are taken off only when both managers were assigned, matching the precondition
        // of the register call.
        if (null != m_p1EventMgr && null != m_p2EventMgr)
        {
            RegisterCallbacksToEventMgr(false);
        }
    }

    #endregion UNITY_METHODS

    #region PUBLIC_METHODS

    /// <summary>
    /// Each call with true adds every handler once more, so two such calls show each event twice
    /// until matched by two calls with false. The two branches must list the same pairs, or a
    /// handler stays attached to the event manager.
    /// </summary>
    public void RegisterCallbacksToEventMgr(bool _register)
    {
        if (_register)
        {
            // Move names come only from player 1's animations, and only player 2's attack starts
            // end player 1's combo.
            m_p1EventMgr.m_HandleNewAnimationInfo += OnP1NewAnimation;
            m_p1EventMgr.m_IAmDamagedOnHit += OnP1Damaged;
            m_p2EventMgr.m_IAmDamagedOnHit += OnP2Damaged;
            m_p2EventMgr.m_HandleConsecutiveAttacks += OnP2Attacking;
            m_p1EventMgr.m_MyHealthGained += OnP1HealthGained;
            m_p2EventMgr.m_MyHealthGained += OnP2HealthGained;
            m_p1EventMgr.m_BoostActivatedInFight += OnP1BoostActivated;
            m_p2EventMgr.m_BoostActivatedInFight += OnP2BoostActivated;
            m_p1EventMgr.m_BoostDeactivatedInFight += OnP1BoostDeactivated;
            m_p2EventMgr.m_BoostDeactivatedInFight += OnP2BoostDeactivated;
            m_p1EventMgr.m_MyPassiveActivated += OnP1PassiveActivated;
            m_p2EventMgr.m_MyPassiveActivated += OnP2PassiveActivated;
            m_p1EventMgr.m_MyPassiveDeactivated += OnP1PassiveDeactivated;
            m_p2EventMgr.m_MyPassiveDeactivated += OnP2PassiveDeactivated;
            m_p1EventMgr.m_MySpecialBlocked += OnSpecialBlocked;
            m_p2EventMgr.m_MySpecialBlocked += OnSpecialBlocked;
            // Both knock-out events share one handler, so the KO text does not say who fell.
            m_p1EventMgr.m_MyHealthIsZero += OnHealthZero;
            m_p2EventMgr.m_MyHealthIsZero += OnHealthZero;
        }
        else
        {
            m_p1EventMgr.m_HandleNewAnimationInfo -= OnP1NewAnimation;
            m_p1EventMgr.m_IAmDamagedOnHit -= OnP1Damaged;
            m_p2EventMgr.m_IAmDamagedOnHit -= OnP2Damaged;
            m_p2EventMgr.m_HandleConsecutiveAttacks -= OnP2Attacking;
            m_p1EventMgr.m_MyHealthGained -= OnP1HealthGained;
            m_p2EventMgr.m_MyHealthGained -= OnP2HealthGained;
            m_p1EventMgr.m_BoostActivatedInFight -= OnP1BoostActivated;
            m_p2EventMgr.m_BoostActivatedInFight -= OnP2BoostActivated;
            m_p1EventMgr.m_BoostDeactivatedInFight -= OnP1BoostDeactivated;
            m_p2EventMgr.m_BoostDeactivatedInFight -= OnP2BoostDeactivated;
            m_p1EventMgr.m_MyPassiveActivated -= OnP1PassiveActivated;
            m_p2EventMgr.m_MyPassiveActivated -= OnP2PassiveActivated;
            m_p1EventMgr.m_MyPassiveDeactivated -= OnP1PassiveDeactivated;
            m_p2EventMgr.m_MyPassiveDeactivated -= OnP2PassiveDeactivated;
            m_p1EventMgr.m_MySpecialBlocked -= OnSpecialBlocked;
            m_p2EventMgr.m_MySpecialBlocked -= OnSpecialBlocked;
            m_p1EventMgr.m_MyHealthIsZero -= OnHealthZero;
            m_p2EventMgr.m_MyHealthIsZero -= OnHealthZero;
        }
    }

    #endregion PUBLIC_METHODS

    #region EVENT_HANDLERS

    /// <summary>
    /// Player 1's attacks show their name.
    /// </summary>
    private void OnP1NewAnimation(eAnimationMovesState _state, float _timeStamp)
    {
        // Idle, walk and any other state outside GetAttackCategory's lists yield None and show no
        // name.
        if (GetAttackCategory(_state) == eAttackCategory.None)
        {
            return;
        }
        string moveName;
        // The name table is keyed by unarmed states, so an armed state is mapped first. A state
        // with no entry shows nothing and leaves the previous name in place.
        if (GetMoveNames().TryGetValue(GetNoWeaponState(_state), out moveName))
        {
            TextHandler.ChangeMoveName(Player.Player1, moveName);
        }
    }

    /// <summary>
    /// A hit on player 1 ends the player's combo.
    /// </summary>
    private void OnP1Damaged(float _damage, Transform _hitTransform, bool _isInBlock, eAnimationMovesState _attackState)
    {
        // The damage number of a hit on player 1 is spawned for Player2, the fighter who landed
        // it.
        EndP1Combo();
        ShowDamage(Player.Player2, _damage, _hitTransform, _isInBlock, _attackState);
    }

    /// <summary>
    /// Each clean hit on player 2 counts up the player's combo; a blocked one ends it.
    /// </summary>
    private void OnP2Damaged(float _damage, Transform _hitTransform, bool _isInBlock, eAnimationMovesState _attackState)
    {
        if (_isInBlock)
        {
            EndP1Combo();
        }
        else
        {
            // A combo is two hits or more in a row.
            m_p1ComboCounter++;
            // Trace: first clean hit, counter 1, nothing shown; second, counter 2, maximum 2, "2"
            // shown; third, counter 3, maximum 3.
            if (m_p1ComboCounter > 1)
            {
                m_p1MaxComboCounter = Mathf.Max(m_p1MaxComboCounter, m_p1ComboCounter);
                TextHandler.ChangeComboCounter(Player.Player1, m_p1ComboCounter);
            }
        }
        // Blocked hits still get a number; the block flag is passed on to the text handler.
        ShowDamage(Player.Player1, _damage, _hitTransform, _isInBlock, _attackState);
    }

    /// <summary>
    /// Player 2 attacking again means the player's combo is over.
    /// </summary>
    private void OnP2Attacking(bool _isAttacking)
    {
        // Ending only a running combo avoids erasing the HUD counter on every attack player 2
        // starts while no combo is shown.
        if (_isAttacking && m_p1ComboCounter > 0)
        {
            EndP1Combo();
        }
    }

    private void OnP1HealthGained(float _value)
    {
        TextHandler.SpawnDamageHealth(Player.Player1, _value);
    }

    private void OnP2HealthGained(float _value)
    {
        TextHandler.SpawnDamageHealth(Player.Player2, _value);
    }

    private void OnP1BoostActivated(string _boostID)
    {
        ShowBoostName(_boostID, m_p1EventMgr, Player.Player1);
    }

    private void OnP2BoostActivated(string _boostID)
    {
        ShowBoostName(_boostID, m_p2EventMgr, Player.Player2);
    }

    private void OnP1BoostDeactivated(string _boostID)
    {
        // The boost ID is not used; whatever boost name is shown for that player is removed.
        TextHandler.RemoveBoostName(Player.Player1);
    }

    private void OnP2BoostDeactivated(string _boostID)
    {
        TextHandler.RemoveBoostName(Player.Player2);
    }

    private void OnP1PassiveActivated(BaseCharacterPassive _passive)
    {
        TextHandler.ShowPassiveName(_passive.PassiveType, Player.Player1);
    }

    private void OnP2PassiveActivated(BaseCharacterPassive _passive)
    {
        TextHandler.ShowPassiveName(_passive.PassiveType, Player.Player2);
    }

    private void OnP1PassiveDeactivated(BaseCharacterPassive _passive)
    {
        TextHandler.RemovePassiveName(_passive.PassiveType, Player.Player1);
    }

    private void OnP2PassiveDeactivated(BaseCharacterPassive _passive)
    {
        TextHandler.RemovePassiveName(_passive.PassiveType, Player.Player2);
    }

    /// <summary>
    /// One handler serves both players, and the text handler gets no player to tell them apart.
    /// </summary>
    private void OnSpecialBlocked()
    {
        TextHandler.ShowBlocked();
    }

    private void OnHealthZero()
    {
        TextHandler.ShowKO();
    }

    #endregion EVENT_HANDLERS

    #region PRIVATE_METHODS

    private void EndP1Combo()
    {
        // The maximum is not touched here, so the longest combo survives the reset.
        m_p1ComboCounter = 0;
        TextHandler.EraseCounterProgress(Player.Player1);
    }

    /// <summary>
    /// The number rises from where the hit landed, for the fighter who hit.
    /// </summary>
    private void ShowDamage(Player _attacker, float _damage, Transform _hitTransform, bool _isInBlock, eAnimationMovesState _attackState)
    {
        // Mathf.Round rounds halves to the even integer, so 7.6 shows 8 and 2.5 shows 2.
        TextHandler.SpawnDamage(_attacker, Mathf.Round(_damage), _hitTransform.position, _isInBlock, GetAttackCategory(_attackState));
    }

    private void ShowBoostName(string _boostID, InGameEventManager _evtMgr, Player _player)
    {
        // The boost is looked up by ID in the boost manager of the fighter who fired it, and its
        // name is localised through its text key.
        BoostBase boost = _evtMgr.MyController.MyBoostMgr.GetBoostByStringID(_boostID);
        TextHandler.ChangeBoostName(I2.Loc.ScriptLocalization.Get(boost.TextKeyID), _player);
    }

    /// <summary>
    /// Localised names of player 1's moves, from the zombie's move list.
    /// </summary>
    private Dictionary<eAnimationMovesState, string> GetMoveNames()
    {
        // Built once per component from player 1's zombie as it is at the first attack. If two
        // moves share an animation state, the later one in the list overwrites the earlier.
        if (null == m_moveNames)
        {
            m_moveNames = new Dictionary<eAnimationMovesState, string>();
            // Only the unarmed class is loaded, which is why GetNoWeaponState maps armed states
            // onto these keys.
            MoveInfoReturnType moveList = GameManager.Instance.MoveMgr.GetAllMovesForZombie(eAnimationClass.WEAPON_CLASS_NO_WEAPON, m_p1EventMgr.MyController.MyZombieConfig.MyZombie);
            foreach (KeyValuePair<eMoveTypes, List<BasicMove>> moveType in moveList.m_collection)
            {
                foreach (BasicMove move in moveType.Value)
                {
                    m_moveNames[move.AnimationState] = I2.Loc.ScriptLocalization.Get(move.TextKey);
                }
            }
        }
        return m_moveNames;
    }

    /// <summary>
    /// The move list names the unarmed moves; an armed move has the unarmed one's name
    /// (comboAttack_4_weapon is comboAttack_4, sp1_weapon is sp1_noweapon).
    /// </summary>
    private eAnimationMovesState GetNoWeaponState(eAnimationMovesState _state)
    {
        eAnimationMovesState noWeaponState;
        string stateName = _state.ToString();
        // First the suffix is dropped, so comboAttack_4_weapon parses as comboAttack_4. If no such
        // member exists, the suffix becomes _noweapon, so sp1_weapon parses as sp1_noweapon. A
        // name without _weapon parses back to itself at the first try.
        if (Enum.TryParse(stateName.Replace("_weapon", string.Empty), out noWeaponState) ||
            Enum.TryParse(stateName.Replace("_weapon", "_noweapon"), out noWeaponState))
        {
            return noWeaponState;
        }
        // Reached only when neither rewritten name is a member; the state is then used as it is.
        return _state;
    }

    /// <summary>
    /// Light, medium, heavy and class attacks, specials and rip-offs, armed or not; None for any
    /// state that is not an attack.
    /// </summary>
    private eAttackCategory GetAttackCategory(eAnimationMovesState _state)
    {
        // The armed flag comes from the original name while the switch sees the unarmed state, so
        // each pair shares one case: sp1_weapon maps to sp1_noweapon and returns
        // SpecialAttackWeapon.
        bool isWeapon = _state.ToString().EndsWith("_weapon");
        switch (GetNoWeaponState(_state))
        {
            case eAnimationMovesState.basicAttack_1:
            case eAnimationMovesState.basicAttack_2:
            case eAnimationMovesState.basicAttack_3:
            case eAnimationMovesState.basicAttack_4:
            case eAnimationMovesState.basicAttack_5:
            case eAnimationMovesState.basicAttack_6:
                return isWeapon ? eAttackCategory.LightAttackWeapon : eAttackCategory.LightAttack;

            case eAnimationMovesState.comboAttack_1:
            case eAnimationMovesState.comboAttack_2:
            case eAnimationMovesState.comboAttack_3:
            case eAnimationMovesState.comboAttack_4:
            case eAnimationMovesState.comboAttack_9:
                return isWeapon ? eAttackCategory.MediumComboAttackWeapon : eAttackCategory.MediumComboAttack;

            case eAnimationMovesState.comboAttack_5_ShortCinematic:
            case eAnimationMovesState.comboAttack_6_Projectile:
            case eAnimationMovesState.comboAttack_7_CinematicBite:
            case eAnimationMovesState.comboAttack_8_KnockDown:
                return isWeapon ? eAttackCategory.HeavyComboAttackWeapon : eAttackCategory.HeavyComboAttack;

            case eAnimationMovesState.comboAttack_10:
            case eAnimationMovesState.comboAttack_11:
            case eAnimationMovesState.comboAttack_12:
            case eAnimationMovesState.comboAttack_13:
            case eAnimationMovesState.comboAttack_14:
                return isWeapon ? eAttackCategory.ClassComboAttackWeapon : eAttackCategory.ClassComboAttack;

            case eAnimationMovesState.sp1_noweapon:
            case eAnimationMovesState.sp2_noweapon:
            case eAnimationMovesState.sp3_noweapon:
                return isWeapon ? eAttackCategory.SpecialAttackWeapon : eAttackCategory.SpecialAttack;

            case eAnimationMovesState.ripoff_noweapon:
                return isWeapon ? eAttackCategory.RipOffWeapon : eAttackCategory.RipOff;
        }
        // Any state not listed above, armed or not, falls through to None, which OnP1NewAnimation
        // treats as no attack.
        return eAttackCategory.None;
    }

    #endregion PRIVATE_METHODS
}
