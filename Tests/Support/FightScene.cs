/*
 * Runs a fight frame by frame inside a session. Whenever the loaded level name changes, it builds
 * that level's objects by hand and wires them into the game's components through Scene's field
 * setters. RunUntil is the one loop: it tests the condition, advances a frame, builds any newly
 * asked level, picks up the fight mode from the level controller once it exists, and records each
 * change of state. The touch methods act through the built objects: swipes go to player 1's input
 * controller, presses to the HUD's and QTEs' objects, and PlayUntil combines them on every frame.
 * Level, Hud, Qte and RipQte stay null until their level is built.
 */
using System.Collections.Generic;
using Custom.UFE;
using RG.POPUP;
using UnityEngine;

/// <summary>
/// The fight's three scenes as they hold their objects: FIGHT_SCENE (the level controller with its
/// audio, auto-movement and voice-over, the two fighters' objects, the on-screen controls),
/// INGAME_UI (the HUD with its specials, boosts, timer and pause screen, the fight texts with the
/// FIGHT tween ending in StartFightNow, the QTEs in eQTEType order, the gesture display, the walk
/// buttons, the challenge notification, the tutorial managers) and the arena (its manager and
/// camera). Each is built when the game asks for its level, between frames.
/// </summary>
internal sealed class FightScene
{
    private readonly GameSession m_session;
    /// <summary>
    /// A level is built only when the loaded name differs from this one, so a level that stays
    /// loaded is built once. It starts null, so the first level seen is always considered.
    /// </summary>
    private string m_lastLevel;

    /// <summary>
    /// Set when FIGHT_SCENE is built; Lesson and Input dereference it, so they need that level
    /// first.
    /// </summary>
    public LevelController Level;
    /// <summary>The fight's mode, kept after its scene is gone.</summary>
    public GalneLin.InGameFightModeBase Mode;
    /// <summary>Every state the fight was seen in after a frame, in order.</summary>
    public readonly List<eInGameStates> States = new List<eInGameStates>();

    /// <summary>The tutorial's lesson on now, null when none is.</summary>
    public FtuePhaseBase Lesson
    {
        get
        {
            FtueManagerBase manager = Level.CurrentFTUEMgr;
            if (null == manager || !manager.gameObject.activeSelf)
                return null;
            // Find returns the first active phase in list order, or null when every phase is
            // hidden.
            return Scene.Get<List<FtuePhaseBase>>(manager, "m_phaseList").Find(a_phase => a_phase.gameObject.activeSelf);
        }
    }
    public IngameHUDController Hud;
    public QTEManager Qte;
    public QTESwipe RipQte;
    public GameObject PauseButton;

    private FightScene(GameSession a_session)
    {
        m_session = a_session;
    }

    /// <summary>
    /// State reads Mode, which is null until the fight mode is found; Enter's condition therefore
    /// tests Mode before State.
    /// </summary>
    public eInGameStates State { get { return Mode.CurrentStateId; } }
    /// <summary>
    /// The cast throws if player 1's controller uses another input type.
    /// </summary>
    public RalletecInputControllerPlayer1 Input { get { return (RalletecInputControllerPlayer1)Level.P1Controller.MyInputController; } }

    /// <summary>Runs frames from a fight's request until it is in a_state (or a_frames have run).</summary>
    public static FightScene Enter(GameSession a_session, eInGameStates a_state = eInGameStates.FIGHT, int a_frames = 600)
    {
        FightScene scene = new FightScene(a_session);
        // At most a_frames frames run, and the returned scene may not have reached a_state if none
        // of them got there.
        scene.RunUntil(() => scene.Mode != null && scene.State == a_state, a_frames);
        return scene;
    }

    /// <summary>Runs frames, building each level the game asks for, until a_done holds; false if it never did.</summary>
    public bool RunUntil(System.Func<bool> a_done, int a_frames = 600)
    {
        for (int i = 0; i < a_frames; i++)
        {
            // The condition is tested before each frame, so one that already holds runs no frame
            // at all.
            if (a_done())
                return true;
            m_session.Frames(1);
            // The level is built right after its frame, so its objects exist before the condition
            // is next tested.
            BuildAskedLevel();
            if (Mode == null && Level != null)
                Mode = Level.CurrentInGameFightMode;
            // Only changes are kept: seeing FIGHT, FIGHT, then PAUSE records FIGHT and PAUSE.
            if (Mode != null && (States.Count == 0 || States[States.Count - 1] != State))
                States.Add(State);
        }
        // One last test after the final frame, so a condition met on that frame still returns
        // true.
        return a_done();
    }

    public void Frames(int a_count)
    {
        // The condition never holds, so exactly a_count frames run, each still building asked
        // levels and recording states.
        RunUntil(() => false, a_count);
    }

    private void BuildAskedLevel()
    {
        string level = Application.loadedLevelName;
        if (level == m_lastLevel)
            return;
        m_lastLevel = level;
        if (level == "FIGHT_SCENE")
            BuildFightLevel();
        else if (level == "INGAME_UI")
            BuildUILevel();
        else if (level.StartsWith("ARENA_"))
            BuildArena();
    }

    private void BuildFightLevel()
    {
        GameObject controller = new GameObject("(Level Controller)");
        // AddComponent on an inactive object delays Awake until activation, so every field set
        // below is in place when the components wake.
        controller.SetActive(false);
        Level = controller.AddComponent<LevelController>();
        controller.AddComponent<AutoMovementPlayerNew>();
        controller.AddComponent<AudioControllerInGame>();
        Level.m_goControls = new GameObject("Controls");
        Scene.Set(Level, "m_voiceOverHandler", Scene.Add<VoiceOverHandler>("VoiceOver"));
        foreach (string player in new[] { "Player1", "Player2" })
            new GameObject(player, typeof(HealthManager), typeof(GaugeManager), typeof(VFXHandler), typeof(AudioSFXControllerInGame));
        controller.SetActive(true);
    }

    private void BuildUILevel()
    {
        GameObject root = new GameObject("(InGame UI)");
        // The UI root stays inactive until the end of this method, for the same reason as the
        // fight level's controller.
        root.SetActive(false);

        InGameTextHandler texts = Scene.Add<InGameTextHandler>("Texts", root);
        // Every public AnimatedText field of the text handler gets a label object named after the
        // field.
        foreach (System.Reflection.FieldInfo field in typeof(InGameTextHandler).GetFields())
            if (field.FieldType == typeof(AnimatedText))
                field.SetValue(texts, Text(field.Name, texts.gameObject));
        texts.m_damageLabel = new GameObject("DamageLabel");
        texts.m_damageLabel.AddComponent<UILabel>();
        // When the FIGHT text's tween finishes, it calls StartFightNow. The fight therefore only
        // starts once that tween has played.
        EventDelegate.Add(texts.m_fightLabel.m_playTween.onFinished, texts.StartFightNow);

        Hud = Scene.Add<IngameHUDController>("HUD", root);
        Hud.enabled = false;
        PauseButton = new GameObject("PauseButton");
        PauseButton.transform.parent = Hud.transform;
        PauseButton.AddComponent<BoxCollider>();
        Scene.Set(Hud, "m_inGameTextHandler", texts);
        Scene.Set(Hud, "m_pauseButton", PauseButton);
        PopUpManager popups = Popups(root);
        Scene.Set(Hud, "m_popupManager", popups);
        Scene.Set(Hud, "m_playerSP", Specials("PlayerSP", root));
        Scene.Set(Hud, "m_opponentSP", Specials("OpponentSP", root));
        Scene.Set(Hud, "m_playerBoost", Boosts("PlayerBoost", root));
        Scene.Set(Hud, "m_opponentBoost", Boosts("OpponentBoost", root));
        Scene.Fill(Hud, 1);

        Qte = Scene.Add<QTEManager>("QTE", root);
        Qte.m_qteList = new List<QTEbase>();
        QTETap taps = QteOf<QTETap>(eQTEType.SP1QTE);
        taps.m_minScale = new Vector2(100f, 100f);
        taps.m_maxScale = new Vector2(200f, 200f);
        // Two tap levels, each needing 3 taps, worth 50 and 100 damage.
        taps.m_qteValues = new[] { new QTETapData { m_damageVal = 50, m_tapVal = 3 }, new QTETapData { m_damageVal = 100, m_tapVal = 3 } };
        // The collider and the button message make a press on the tap image call OnTap on the QTE,
        // which is how PlayUntil taps it.
        taps.m_tapImage.gameObject.AddComponent<BoxCollider>();
        UIButtonMessage tapButton = taps.m_tapImage.gameObject.AddComponent<UIButtonMessage>();
        tapButton.target = taps.gameObject;
        tapButton.functionName = "OnTap";
        tapButton.trigger = UIButtonMessage.Trigger.OnPress;
        Qte.m_qteList.Add(taps);
        Qte.m_qteList.Add(QteOf<QTEToken>(eQTEType.SP2QTE));
        QTEClosestTap slider = QteOf<QTEClosestTap>(eQTEType.SP3QTE);
        // The thumb ping-pongs between y -100 and 100. PlayUntil presses when it is within 15 of
        // the centre.
        TweenPosition thumb = slider.m_thumb.AddComponent<TweenPosition>();
        thumb.from = new Vector3(0f, -100f, 0f);
        thumb.to = new Vector3(0f, 100f, 0f);
        thumb.style = UITweener.Style.PingPong;
        Qte.m_qteList.Add(slider);
        Qte.m_qteList.Add(RipQte = QteOf<QTESwipe>(eQTEType.RIP));
        Qte.m_qteList.Add(QteOf<QTESingleSwipe>(eQTEType.PROJECTILE));
        Qte.m_qteList.Add(QteOf<QTEDoubleTap>(eQTEType.QTEDOUBLETAP));
        // Four prompts in Left, Right, Up, Down order. AnswerRipPrompt parses an object's name
        // back into a swipe direction, so these names must stay valid SwipeDirection names.
        RipQte.m_swipeArray = new UITweener[4];
        string[] directions = { "Left", "Right", "Up", "Down" };
        for (int i = 0; i < directions.Length; i++)
        {
            GameObject swipe = new GameObject(directions[i]);
            swipe.transform.parent = RipQte.transform;
            swipe.AddComponent<TweenFill>();
            RipQte.m_swipeArray[i] = swipe.AddComponent<TweenScale>();
            // Each prompt's timer ending calls OnSwipeTimerOver on the rip QTE.
            EventDelegate.Add(RipQte.m_swipeArray[i].onFinished, RipQte.OnSwipeTimerOver);
            swipe.SetActive(false);
        }

        Scene.Fill(Scene.Add<SecondaryObjectiveNotification>("ChallengeCompletionNotification", root));

        GestureDisplayHandler gestures = Scene.Fill(Scene.Add<GestureDisplayHandler>("Gestures", root), 1);
        gestures.m_gestureObjects = new List<GestureObject>();
        // Six gestures, each with two hidden sprites that carry a position tween.
        foreach (ButtonPress button in new[] { ButtonPress.Button1_Tap, ButtonPress.Button2_LeftSwipe, ButtonPress.Button3_RightSwipe, ButtonPress.Button4_UpSwipe, ButtonPress.Button5_DownSwipe, ButtonPress.Button8_TwoFingerHold })
            gestures.m_gestureObjects.Add(Gesture(button, gestures.gameObject));

        InGameFightUIManager ui = Scene.Add<InGameFightUIManager>("(InGame UI Manager)", root);
        Scene.Set(ui, "m_gestureDisplayHandler", gestures);
        // The popup manager refers back to the UI manager, closing the link the HUD's
        // m_popupManager opened.
        Scene.Set(popups, "m_MyUIMgr", ui);
        Scene.Set(ui, "m_hudController", Hud);
        Scene.Set(ui, "m_inGameTextHandler", texts);
        Scene.Set(ui, "m_inGameFtue", BuildTutorial(root));
        Scene.Set(ui, "m_ripOfFtue", BuildRipOffTutorial(root));
        Scene.Fill(ui, 2);
        // Activating the root wakes every component built above at once.
        root.SetActive(true);
    }

    /// <summary>
    /// The tutorial fight's manager, off until the fight asks for it, with its lessons in order:
    /// the first dialog (taught or skipped), the countdown, the light, medium, heavy and block
    /// lessons, the "excellent" dialog over the pause screen, and the special. The skip's manager
    /// holds only the countdown.
    /// </summary>
    private InGameFtueManager BuildTutorial(GameObject a_root)
    {
        InGameFtueManager tutorial = Scene.Add<InGameFtueManager>("InGameFtueManager", a_root);
        // The manager stays hidden until the fight activates it. Its phases are added hidden as
        // well.
        tutorial.gameObject.SetActive(false);
        foreach (string field in new[] { "m_PlayerBoost", "m_EnemyBoost", "m_sunshineObj" })
            Scene.Set(tutorial, field, Scene.Child(tutorial.gameObject, field));
        Scene.Set(tutorial, "m_Animation", Animation("Animation", tutorial.gameObject, 3, 1));

        InGameFtueSkip skip = Scene.Add<InGameFtueSkip>("InGameFtueSkip", a_root);
        skip.gameObject.SetActive(false);
        foreach (string field in new[] { "m_PlayerBoost", "m_EnemyBoost", "m_sunshineObj" })
            Scene.Set(skip, field, Scene.Child(skip.gameObject, field));
        FightCountDown skipCountDown = Phase<FightCountDown>("CountDown", skip);
        Scene.Set(skipCountDown, "m_inGameSkipFtue", skip);
        // The tutorial manager holds the skip manager, whose only phase is its own countdown.
        Scene.Set(tutorial, "m_SkipFtue", skip);

        // Phase appends to the manager's list, so the order of these calls is the lessons' order:
        // dialog, countdown, four gestures, excellent, special.
        LucreziPhase first = Phase<LucreziPhase>("Lucrezia", tutorial);
        Scene.Set(first, "m_inGameFtue", tutorial);
        Dialog(first, true);
        Scene.Set(first, "m_okLabel", Scene.Add<UILabel>("OkLabel", first.gameObject));
        Scene.Set(first, "m_cancelLable", Scene.Add<UILabel>("CancelLabel", first.gameObject));
        Scene.Set(first, "m_colliderBox", Scene.Child(first.gameObject, "ColliderBox"));

        FightCountDown countDown = Phase<FightCountDown>("CountDown", tutorial);
        Scene.Set(countDown, "m_inGameFtue", tutorial);

        // One lesson per gesture, in this order.
        foreach (SWIP_ARROW_DIRCTION lesson in new[] { SWIP_ARROW_DIRCTION.LEFT, SWIP_ARROW_DIRCTION.DOWN_DOWN, SWIP_ARROW_DIRCTION.RIGTH_LEFT, SWIP_ARROW_DIRCTION.TAP_2FINGER })
            BuildLesson(tutorial, lesson);

        ExcellentFtueMessage excellent = Phase<ExcellentFtueMessage>("Excellent", tutorial);
        Scene.Set(excellent, "m_inGameFtue", tutorial);
        Scene.Set(excellent, "m_hudController", Hud);
        Scene.Set(excellent, "m_ftueMessage", "KEY_FTUE_EXCELLENT");
        Scene.Set(excellent, "m_okLabel", Scene.Add<UILabel>("OkLabel", excellent.gameObject));
        Dialog(excellent, false);

        SpecialAttackFtue special = Phase<SpecialAttackFtue>("Special", tutorial);
        Scene.Set(special, "m_inGameFtue", tutorial);
        Scene.Set(special, "m_ftueMessage", "KEY_FTUE_SPECIAL");
        // Both buttons are passed as null, so every slot of this dialog's animation gets its own
        // object.
        Scene.Set(special, "m_displayMessage", DialogBox(special.gameObject, null, null));
        CallToAction pointer = Scene.Add<CallToAction>("CallToAction", special.gameObject);
        // The pointer's scale tween is added to the call-to-action's tweener list.
        pointer.m_tweener.m_tweener.Add(Scene.Add<TweenScale>("PointerTween", pointer.gameObject));
        Scene.Set(special, "m_callToAction", pointer);
        return tutorial;
    }

    /// <summary>A lesson of one gesture: its two messages, its moves' board, its arrows and its tap hint.</summary>
    private static BasicAttack BuildLesson(InGameFtueManager a_tutorial, SWIP_ARROW_DIRCTION a_gesture)
    {
        BasicAttack lesson = Phase<BasicAttack>(a_gesture.ToString(), a_tutorial);
        Scene.Set(lesson, "m_inGameFtue", a_tutorial);
        Scene.Set(lesson, "_dirction", a_gesture);
        Scene.Set(lesson, "m_attacklistDisableIndex", 7);
        Scene.Set(lesson, "m_messageEnableIndex", 8);
        Scene.Set(lesson, "m_buttonClick", Scene.Child(lesson.gameObject, "Next"));
        Scene.Set(lesson, "m_messageWithLabel", new[] { Message("Message0", lesson.gameObject), Message("Message1", lesson.gameObject) });
        MessageTexture board = Scene.Add<MessageTexture>("Moves", lesson.gameObject);
        Scene.Set(board, "m_label1", Scene.Add<UILabel>("Label1", board.gameObject));
        Scene.Set(board, "m_label2", Scene.Add<UILabel>("Label2", board.gameObject));
        Scene.Set(board, "m_Animation", Animation("Animation", board.gameObject, 9, 2));
        Scene.Set(lesson, "m_messageWithTexture", board);
        // The two-finger lesson gets a tap hint, with single and double tap objects; every other
        // lesson gets swipe arrows.
        if (a_gesture == SWIP_ARROW_DIRCTION.TAP_2FINGER)
        {
            FtueTap hint = Scene.Add<FtueTap>("Tap", lesson.gameObject);
            Scene.Set(hint, "m_singleTapObj", Scene.Child(hint.gameObject, "SingleTap"));
            Scene.Set(hint, "m_doubleTapObj", Scene.Child(hint.gameObject, "DoubleTap"));
            Scene.Set(hint, "m_Animation", Animation("Animation", hint.gameObject, 3, 0));
            Scene.Set(lesson, "m_ftueTap", hint);
        }
        else
        {
            SwipArrow arrows = Scene.Add<SwipArrow>("Arrows", lesson.gameObject);
            // One arrow animation per direction value below MAX, named after that value and
            // indexed by it, so sets[(int)d] is d's arrow.
            PlayAnimationSet[] sets = new PlayAnimationSet[(int)SWIP_ARROW_DIRCTION.MAX];
            for (int i = 0; i < sets.Length; i++)
                sets[i] = Animation(((SWIP_ARROW_DIRCTION)i).ToString(), arrows.gameObject, 1, 1);
            Scene.Set(arrows, "m_arrows", sets);
            Scene.Set(lesson, "m_swipArrow", arrows);
        }
        return lesson;
    }

    /// <summary>A message of two labels (and a gesture count), brought in by its animation's first two slots.</summary>
    private static MessageWith2Label Message(string a_name, GameObject a_parent)
    {
        MessageWith2Label message = Scene.Add<MessageWith2Label>(a_name, a_parent);
        foreach (string label in new[] { "m_label1", "m_label2", "m_GestureCountLabel" })
            Scene.Set(message, label, Scene.Add<UILabel>(label, message.gameObject));
        Scene.Set(message, "m_Animation", Animation("Animation", message.gameObject, 5, 2));
        return message;
    }

    /// <summary>
    /// The rip-off's tutorial, off until the fight asks for it: its first message, then the
    /// second, after which the rip-off's QTE starts.
    /// </summary>
    private static RipPopFtueManager BuildRipOffTutorial(GameObject a_root)
    {
        RipPopFtueManager tutorial = Scene.Add<RipPopFtueManager>("RipPopFtueManager", a_root);
        tutorial.gameObject.SetActive(false);
        // The rip-off tutorial's two phases, in order; each gets a reference back to its manager
        // and its own message.
        foreach (FtuePhaseBase phase in new FtuePhaseBase[] { Phase<RipPopPhase1>("RipOffMessage", tutorial), Phase<RipPopPhase2>("RipOffQte", tutorial) })
        {
            Scene.Set(phase, "m_RipPopMgr", tutorial);
            Scene.Set(phase, "m_message", Message("Message", phase.gameObject));
        }
        return tutorial;
    }

    /// <summary>A phase's dialog box with its OK button (and its cancel button), shown by the dialog's slots 3 and 4.</summary>
    private static void Dialog(FtuePhaseBase a_phase, bool a_withCancel)
    {
        GameObject ok = Scene.Child(a_phase.gameObject, "OkButton");
        // The buttons get colliders so they can be pressed, and start hidden until the dialog's
        // animation slots show them.
        ok.AddComponent<BoxCollider>();
        ok.SetActive(false);
        Scene.Set(a_phase, "m_OkButton", ok);
        GameObject cancel = null;
        if (a_withCancel)
        {
            cancel = Scene.Child(a_phase.gameObject, "CancelButton");
            cancel.AddComponent<BoxCollider>();
            cancel.SetActive(false);
            Scene.Set(a_phase, "m_cancelButton", cancel);
        }
        // The cancel button may be null; Animation then gives slot 4 an object of its own.
        Scene.Set(a_phase, "m_displayMessage", DialogBox(a_phase.gameObject, ok, cancel));
    }

    /// <summary>The dialog: slots 0 and 1 bring it in with its text, 2 takes it away, 3 and 4 bring in the buttons.</summary>
    internal static FTUEMessage DialogBox(GameObject a_parent, GameObject a_ok, GameObject a_cancel)
    {
        FTUEMessage box = Scene.Add<FTUEMessage>("Dialog", a_parent);
        Scene.Set(box, "m_message", Scene.Add<UILabel>("Message", box.gameObject));
        Scene.Set(box, "m_TapLable", Scene.Add<UILabel>("Tap", box.gameObject));
        Scene.Set(box, "m_npcTexture", Scene.Add<UITexture>("Npc", box.gameObject));
        // With targets null, null, null, ok, cancel: slots 0 to 2 tween new children Tween0 to
        // Tween2, slot 3 tweens the OK button, and slot 4 tweens the cancel button or Tween4 when
        // it is null. Only slots 0 and 1 play with the set.
        Scene.Set(box, "m_Animation", Animation("Animation", box.gameObject, 5, 2, null, null, null, a_ok, a_cancel));
        return box;
    }

    /// <summary>A phase of a_manager, hidden, next in its list.</summary>
    internal static T Phase<T>(string a_name, FtueManagerBase a_manager) where T : FtuePhaseBase
    {
        GameObject phase = Scene.Child(a_manager.gameObject, a_name);
        phase.SetActive(false);
        T component = phase.AddComponent<T>();
        // The phase is appended to the manager's list, so its position there follows the order of
        // the calls.
        Scene.Get<List<FtuePhaseBase>>(a_manager, "m_phaseList").Add(component);
        return component;
    }


    private void BuildArena()
    {
        // The arena's manager gets a camera object built for it.
        FightArenaManager arena = Scene.Add<FightArenaManager>("(Arena)");
        arena.m_myCamera = new GameObject("Camera");
        arena.m_myCamera.AddComponent<Camera>();
    }

    /// <summary>The pause screen's prefab, registered with the HUD's popup manager.</summary>
    private static PopUpManager Popups(GameObject a_root)
    {
        PopUpManager popups = Scene.Fill(Scene.Add<PopUpManager>("PopUps", a_root), 1);
        GameObject prefab = new GameObject("PausePopup");
        // The prefab stays inactive. It is registered below under the name PausePopup, the id the
        // HUD's popup manager looks it up by.
        prefab.SetActive(false);
        Scene.Fill(prefab.AddComponent<PausePopup>(), 2);
        PopUpManager.PopUpType pause = new PopUpManager.PopUpType();
        Scene.Set(pause, "m_PopUpGO", prefab);
        Scene.Set(pause, "m_popupID", typeof(PausePopup).Name);
        Scene.Get<List<PopUpManager.PopUpType>>(popups, "m_popUpType").Add(pause);
        return popups;
    }

    private static AnimatedText Text(string a_name, GameObject a_parent)
    {
        AnimatedText text = new AnimatedText();
        text.m_label = Scene.Add<UILabel>(a_name, a_parent);
        text.m_gameObject = text.m_label.gameObject;
        TweenAlpha tween = text.m_label.gameObject.AddComponent<TweenAlpha>();
        // A half-second fade, disabled until the text's play tween starts it.
        tween.duration = 0.5f;
        tween.enabled = false;
        text.m_playTween = text.m_label.gameObject.AddComponent<UIPlayTween>();
        return text;
    }

    private static GestureObject Gesture(ButtonPress a_button, GameObject a_parent)
    {
        // The gesture's object name is its button's enum name; its two sprites are named that name
        // plus 0 and 1.
        GestureObject gesture = new GestureObject { m_gestureType = a_button, m_nameOfObject = a_button.ToString() };
        gesture.m_tweenObjects = new GameObject[2];
        for (int i = 0; i < gesture.m_tweenObjects.Length; i++)
        {
            gesture.m_tweenObjects[i] = Scene.Add<UISprite>(a_button.ToString() + i, a_parent).gameObject;
            gesture.m_tweenObjects[i].AddComponent<TweenPosition>();
            gesture.m_tweenObjects[i].SetActive(false);
        }
        return gesture;
    }

    private static SP_Button Specials(string a_name, GameObject a_root)
    {
        SP_Button specials = new SP_Button();
        GameObject parent = new GameObject(a_name);
        parent.transform.parent = a_root.transform;
        // FillFields gives sp_1 to sp_3 their objects first, so the colliders below have somewhere
        // to go.
        FillFields(specials, parent);
        specials.m_Animation = new[] { Animation("Animation1", parent), Animation("Animation2", parent), Animation("Animation3", parent) };
        specials.m_SparkAnimation = new[] { Animation("Spark1", parent), Animation("Spark2", parent), Animation("Spark3", parent) };
        foreach (GameObject button in new[] { specials.sp_1, specials.sp_2, specials.sp_3 })
            button.AddComponent<BoxCollider>();
        return specials;
    }

    /// <summary>
    /// An animation set of a_slots slots, each one tween on a_targets[i] (on an object of its own
    /// where there is none); the first a_withSet slots play when the set starts.
    /// </summary>
    internal static PlayAnimationSet Animation(string a_name, GameObject a_parent, int a_slots = 1, int a_withSet = 1, params GameObject[] a_targets)
    {
        PlayAnimationSet set = Scene.Add<PlayAnimationSet>(a_name, a_parent);
        PlayAnimationSet.AnimationSlot[] slots = new PlayAnimationSet.AnimationSlot[a_slots];
        for (int i = 0; i < a_slots; i++)
        {
            // A target is used only when a_targets has one at index i that is not null; otherwise
            // slot i gets a new child named Tween plus i.
            GameObject target = i < a_targets.Length && null != a_targets[i] ? a_targets[i] : Scene.Child(set.gameObject, "Tween" + i);
            slots[i] = new PlayAnimationSet.AnimationSlot();
            // Slots below a_withSet play when the set starts; with 5 slots and a_withSet 2, only
            // slots 0 and 1 do.
            slots[i].m_IsPlayWithSet = i < a_withSet;
            slots[i].m_Animation.m_tweener.Add(target.AddComponent<TweenScale>());
        }
        Scene.Set(set, "m_animations", slots);
        return set;
    }

    private static Boost_Button Boosts(string a_name, GameObject a_root)
    {
        // Two boost items, each with its own object, a collider so it can be pressed, and a single
        // sprite.
        Boost_Button boosts = new Boost_Button { Boost_1 = new Boost_Button.BoostItem(), Boost_2 = new Boost_Button.BoostItem() };
        GameObject parent = new GameObject(a_name);
        parent.transform.parent = a_root.transform;
        for (int i = 0; i < 2; i++)
        {
            Boost_Button.BoostItem item = i == 0 ? boosts.Boost_1 : boosts.Boost_2;
            item.Boost_GameObj = new GameObject("Boost" + (i + 1));
            item.Boost_GameObj.transform.parent = parent.transform;
            item.Boost_GameObj.AddComponent<BoxCollider>();
            item.sprite = new[] { item.Boost_GameObj.AddComponent<UISprite>() };
        }
        return boosts;
    }

    /// <summary>Gives each GameObject and widget field of a plain serialized class an object of its own.</summary>
    private static void FillFields(object a_target, GameObject a_parent)
    {
        // GetFields returns public fields only. Abstract component types are skipped because
        // AddComponent cannot create them.
        foreach (System.Reflection.FieldInfo field in a_target.GetType().GetFields())
        {
            if (field.FieldType == typeof(GameObject))
            {
                GameObject go = new GameObject(field.Name);
                go.transform.parent = a_parent.transform;
                field.SetValue(a_target, go);
            }
            else if (typeof(Component).IsAssignableFrom(field.FieldType) && !field.FieldType.IsAbstract)
            {
                GameObject go = new GameObject(field.Name);
                go.transform.parent = a_parent.transform;
                field.SetValue(a_target, go.AddComponent(field.FieldType));
            }
        }
    }

    private T QteOf<T>(eQTEType a_type) where T : QTEbase
    {
        // The QTE's object is named after its type and parented under the QTE manager.
        T qte = Scene.Fill(Scene.Add<T>(a_type.ToString(), Qte.gameObject), 2);
        qte.m_myType = a_type;
        return qte;
    }

    #region the player's touches
    public void Swipe(FingerGestures.SwipeDirection a_direction)
    {
        // Each swipe is one drag gesture in that direction, sent to player 1's input controller.
        Input.OnDrag(new DragGesture { Direction = a_direction });
    }

    /// <summary>The HUD's special button a_index (0..2).</summary>
    public bool PressSpecial(int a_index)
    {
        SP_Button specials = Scene.Get<SP_Button>(Hud, "m_playerSP");
        // An index outside 0 to 2 throws on the array.
        return Scene.Press(new[] { specials.sp_1, specials.sp_2, specials.sp_3 }[a_index]);
    }

    /// <summary>The HUD's boost button a_index (0 normal, 1 special).</summary>
    public bool PressBoost(int a_index)
    {
        Boost_Button boosts = Scene.Get<Boost_Button>(Hud, "m_playerBoost");
        // Any index other than 0 presses the second boost.
        return Scene.Press((a_index == 0 ? boosts.Boost_1 : boosts.Boost_2).Boost_GameObj);
    }

    /// <summary>
    /// Plays as a player would until a_done: the knock-down combo (down, then up inside its link)
    /// about once a second, slow enough not to count as spam; the special a_special whenever its
    /// gauge is full, its slider QTE stopped near the middle, its tap QTE tapped as fast as it goes.
    /// </summary>
    public bool PlayUntil(System.Func<bool> a_done, int a_frames = 3000, int a_special = 0)
    {
        // The frame counter advances on every frame, not only fight frames, so the 36-frame cycle
        // keeps running through QTEs and pauses.
        int frame = 0;
        return RunUntil(() =>
        {
            if (a_done())
                return true;
            if (State == eInGameStates.FIGHT)
            {
                // On frame 0 of each cycle the special is tried first; the down swipe goes only
                // when that press fails. The up swipe follows 6 frames later.
                if (frame % 36 == 0 && !PressSpecial(a_special))
                    Swipe(FingerGestures.SwipeDirection.Down);
                else if (frame % 36 == 6)
                    Swipe(FingerGestures.SwipeDirection.Up);
            }
            else if (Qte.ActiveQTE is QTEClosestTap slider && slider.m_buttonCollider.enabled && Mathf.Abs(slider.m_thumb.transform.localPosition.y) < 15f)
                Scene.Press(slider.m_buttonCollider.gameObject);
            else if (Qte.ActiveQTE is QTETap taps && taps.gameObject.activeSelf)
                Scene.Press(taps.m_tapImage.gameObject);
            frame++;
            return false;
        }, a_frames);
    }

    /// <summary>Answers the rip-off QTE's prompt on screen with a_right or the wrong direction.</summary>
    public void AnswerRipPrompt(bool a_right)
    {
        // Only the first active prompt is answered; when none is active, nothing is sent.
        foreach (UITweener prompt in RipQte.m_swipeArray)
        {
            if (!prompt.gameObject.activeSelf)
                continue;
            FingerGestures.SwipeDirection direction = (FingerGestures.SwipeDirection)System.Enum.Parse(typeof(FingerGestures.SwipeDirection), prompt.name);
            // A wrong answer is Up, or Down when the prompt is Up. For example, a wrong answer to
            // Left sends Up.
            Swipe(a_right ? direction : (direction == FingerGestures.SwipeDirection.Up ? FingerGestures.SwipeDirection.Down : FingerGestures.SwipeDirection.Up));
            return;
        }
    }
    #endregion
}
