/*
 * Loads all move lists from one XML asset into a nested lookup: animation class, then zombie type,
 * then an ordered list of (move type, move) pairs. Per-zombie queries are answered from that
 * lookup. Initialize must run before GetAllMovesForZombie finds anything; until then every move
 * type comes back with an empty list. PopulateMoveNameInfo builds on GetAllMovesForZombie, always
 * with the no-weapon animation class, and caches localised move names for the player or the
 * opponent by animation state.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using Custom.UFE;
using GalneLin;

/// <summary>
/// The move lists of the zombie classes, read from XMLData/Moves/MoveInfo:
/// root/&lt;eAnimationClass&gt;/&lt;eZombieType&gt;/move elements with the attributes type
/// (eMoveTypes), key, text_key, desc_text, animation_state (eAnimationMovesState) and input (two
/// eBasicInput names, MAX for none). It also keeps the move names of the two fighters of the next
/// fight.
/// </summary>
[System.Serializable]
public class MoveManager
{
    #region VARIABLE_DECLARATIONS
    private const string MOVE_INFO_FILE = "XMLData/Moves/MoveInfo";

    /// <summary>
    /// A list of pairs rather than a dictionary keeps file order and lets one move type hold many
    /// moves.
    /// </summary>
    private Dictionary<eAnimationClass, Dictionary<eZombieType, List<KeyValuePair<eMoveTypes, BasicMove>>>> m_moves;
    /// <summary>
    /// Both name tables stay empty until PopulateMoveNameInfo fills the matching one.
    /// </summary>
    private Dictionary<eAnimationMovesState, string> m_playerMoveNames;
    private Dictionary<eAnimationMovesState, string> m_opponentMoveNames;
    #endregion VARIABLE_DECLARATIONS

    public MoveManager()
    {
        m_moves = new Dictionary<eAnimationClass, Dictionary<eZombieType, List<KeyValuePair<eMoveTypes, BasicMove>>>>();
        m_playerMoveNames = new Dictionary<eAnimationMovesState, string>();
        m_opponentMoveNames = new Dictionary<eAnimationMovesState, string>();
    }
    ~MoveManager()
    {
    }

    /// <summary>
    /// Reads the move lists.
    /// </summary>
    public void Initialize()
    {
        // Clearing first lets a second call reload from scratch rather than mix old and new lists.
        m_moves.Clear();
        TextAsset l_asset = Resources.Load(MOVE_INFO_FILE) as TextAsset;
        XmlDocument l_xml = new XmlDocument();
        l_xml.XmlResolver = null;
        l_xml.LoadXml(l_asset.text);

        foreach (XmlNode l_classNode in l_xml.DocumentElement.ChildNodes)
        {
            if (l_classNode.NodeType != XmlNodeType.Element)
            {
                continue;
            }
            // Element names must match enum names exactly; Enum.Parse throws on any other name,
            // which stops the whole load.
            eAnimationClass l_animationClass = (eAnimationClass)Enum.Parse(typeof(eAnimationClass), l_classNode.Name);
            Dictionary<eZombieType, List<KeyValuePair<eMoveTypes, BasicMove>>> l_classMoves = new Dictionary<eZombieType, List<KeyValuePair<eMoveTypes, BasicMove>>>();
            foreach (XmlNode l_typeNode in l_classNode.ChildNodes)
            {
                if (l_typeNode.NodeType != XmlNodeType.Element)
                {
                    continue;
                }
                List<KeyValuePair<eMoveTypes, BasicMove>> l_typeMoves = new List<KeyValuePair<eMoveTypes, BasicMove>>();
                foreach (XmlNode l_moveNode in l_typeNode.SelectNodes("move"))
                {
                    l_typeMoves.Add(new KeyValuePair<eMoveTypes, BasicMove>(
                        (eMoveTypes)Enum.Parse(typeof(eMoveTypes), l_moveNode.Attributes["type"].Value),
                        ReadMove(l_moveNode)));
                }
                // Because this uses the indexer, a zombie type element repeated under one class
                // replaces the earlier one, just as a repeated class element does one level up.
                l_classMoves[(eZombieType)Enum.Parse(typeof(eZombieType), l_typeNode.Name)] = l_typeMoves;
            }
            m_moves[l_animationClass] = l_classMoves;
        }
    }

    /// <summary>
    /// The moves of the zombie's class for this animation class, in file order within each type.
    /// </summary>
    public MoveInfoReturnType GetAllMovesForZombie(eAnimationClass a_animationClass, Zombie a_zombie)
    {
        MoveInfoReturnType l_result = new MoveInfoReturnType();
        // Every type except MAX gets a list up front, so callers can index any move type without
        // checking, and an unknown class or zombie type yields all-empty lists.
        foreach (eMoveTypes l_type in Enum.GetValues(typeof(eMoveTypes)))
        {
            if (l_type != eMoveTypes.MAX)
            {
                l_result.m_collection[l_type] = new List<BasicMove>();
            }
        }

        Dictionary<eZombieType, List<KeyValuePair<eMoveTypes, BasicMove>>> l_classMoves;
        List<KeyValuePair<eMoveTypes, BasicMove>> l_typeMoves;
        if (m_moves.TryGetValue(a_animationClass, out l_classMoves) && l_classMoves.TryGetValue(a_zombie.Type, out l_typeMoves))
        {
            for (int i = 0; i < l_typeMoves.Count; i++)
            {
                // Example: a zombie's moves in file order a (type T1), b (T2), c (T1) give T1 =
                // [a, c] and T2 = [b].
                l_result.m_collection[l_typeMoves[i].Key].Add(l_typeMoves[i].Value);
            }
        }
        return l_result;
    }

    /// <summary>
    /// Keeps the localised move names of a fighter of the next fight: the player's (true) or the
    /// opponent's, by animation state.
    /// </summary>
    public void PopulateMoveNameInfo(AbstractZombieConfig a_config, bool a_isPlayer)
    {
        Dictionary<eAnimationMovesState, string> l_names = a_isPlayer ? m_playerMoveNames : m_opponentMoveNames;
        // Cleared first so a fighter's names never mix with those of the previous fighter on that
        // side.
        l_names.Clear();
        MoveInfoReturnType l_moves = GetAllMovesForZombie(eAnimationClass.WEAPON_CLASS_NO_WEAPON, a_config.MyZombie);
        foreach (KeyValuePair<eMoveTypes, List<BasicMove>> pair in l_moves.m_collection)
        {
            for (int i = 0; i < pair.Value.Count; i++)
            {
                // Two moves with the same animation state share one slot; whichever is visited
                // last keeps its name.
                l_names[pair.Value[i].AnimationState] = I2.Loc.ScriptLocalization.Get(pair.Value[i].TextKey);
            }
        }
    }

    private BasicMove ReadMove(XmlNode a_moveNode)
    {
        BasicMove l_move = new BasicMove();
        // Every attribute is required: a missing one makes the indexer return null and the read
        // throw.
        l_move.m_key = a_moveNode.Attributes["key"].Value;
        l_move.m_textKey = a_moveNode.Attributes["text_key"].Value;
        l_move.m_descText = a_moveNode.Attributes["desc_text"].Value;
        l_move.m_animationState = (eAnimationMovesState)Enum.Parse(typeof(eAnimationMovesState), a_moveNode.Attributes["animation_state"].Value);
        // The array gets one entry per comma-separated name, and each name is trimmed before
        // parsing, so "MAX, MAX" gives two MAX entries.
        string[] l_inputs = a_moveNode.Attributes["input"].Value.Split(',');
        l_move.m_inputSequence = new eBasicInput[l_inputs.Length];
        for (int i = 0; i < l_inputs.Length; i++)
        {
            l_move.m_inputSequence[i] = (eBasicInput)Enum.Parse(typeof(eBasicInput), l_inputs[i].Trim());
        }
        return l_move;
    }
}
