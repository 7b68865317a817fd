using System.Collections.Generic;
using GalneLin;
using UnityEngine;
using Xunit;

/// <summary>The tutorials a new player is taken through, from the first launch.</summary>
public class TutorialTests
{
    /// <summary>Each lesson's moves, one gesture sequence after the other (its second gesture inside the combo's link).</summary>
    private static readonly Dictionary<SWIP_ARROW_DIRCTION, FingerGestures.SwipeDirection[][]> s_lessonMoves = new Dictionary<SWIP_ARROW_DIRCTION, FingerGestures.SwipeDirection[][]>
    {
        { SWIP_ARROW_DIRCTION.LEFT, new[] { new[] { FingerGestures.SwipeDirection.Left }, new[] { FingerGestures.SwipeDirection.Right }, new[] { FingerGestures.SwipeDirection.Up }, new[] { FingerGestures.SwipeDirection.Down } } },
        { SWIP_ARROW_DIRCTION.DOWN_DOWN, new[] { new[] { FingerGestures.SwipeDirection.Down, FingerGestures.SwipeDirection.Down }, new[] { FingerGestures.SwipeDirection.Left, FingerGestures.SwipeDirection.Left }, new[] { FingerGestures.SwipeDirection.Up, FingerGestures.SwipeDirection.Up }, new[] { FingerGestures.SwipeDirection.Right, FingerGestures.SwipeDirection.Right } } },
        { SWIP_ARROW_DIRCTION.RIGTH_LEFT, new[] { new[] { FingerGestures.SwipeDirection.Right, FingerGestures.SwipeDirection.Left }, new[] { FingerGestures.SwipeDirection.Up, FingerGestures.SwipeDirection.Down }, new[] { FingerGestures.SwipeDirection.Down, FingerGestures.SwipeDirection.Up } } },
    };

    /// <summary>The first launch, up to the tutorial fight's first dialog.</summary>
    private static FightScene EnterTutorialFight(GameSession a_session)
    {
        Random.seed = 7;
        FightScene fight = FightScene.Enter(a_session, eInGameStates.FTUE_LUCREZIA_POPUP);
        Assert.Equal(eInGameStates.FTUE_LUCREZIA_POPUP, fight.State);
        Assert.Equal(eFightType.TUTORIAL_FIGHT, a_session.Game.CurrentFightMode.FightType);
        Assert.IsType<InGameFtueMode>(fight.Mode);
        return fight;
    }

    /// <summary>Presses the dialog's OK (or cancel) button once it is shown.</summary>
    private static void Answer(FightScene a_fight, FtuePhaseBase a_dialog, string a_button)
    {
        GameObject button = Scene.Get<GameObject>(a_dialog, a_button);
        Assert.True(a_fight.RunUntil(() => a_fight.Press(button)));
    }

    /// <summary>Follows one lesson with its moves until the next lesson starts.</summary>
    private static void FollowLesson(FightScene a_fight, BasicAttack a_lesson)
    {
        SWIP_ARROW_DIRCTION gesture = Scene.Get<SWIP_ARROW_DIRCTION>(a_lesson, "_dirction");
        int frame = 0;
        Assert.True(a_fight.RunUntil(() =>
        {
            if (a_fight.Lesson != a_lesson)
                return true;
            int step = frame++ % 30;
            if (gesture == SWIP_ARROW_DIRCTION.TAP_2FINGER)
            {
                if (step == 0)
                    a_fight.Input.OnLongPress(new LongPressGesture());
            }
            else if (step == 0 || step == 6)
            {
                FingerGestures.SwipeDirection[] move = s_lessonMoves[gesture][frame / 30 % s_lessonMoves[gesture].Length];
                if (step / 6 < move.Length)
                    a_fight.Swipe(move[step / 6]);
            }
            return false;
        }, 3000), gesture + " lesson not finished");
    }

    [Fact]
    public void TheFirstLaunchTeachesTheTutorialFightLessonByLessonAndItsSpecialWinsIt()
    {
        using (GameSession session = GameSession.FirstLaunch())
        {
            FightScene fight = EnterTutorialFight(session);
            FightModeBase tutorial = session.Game.CurrentFightMode;
            int silver = session.Game.PlayerProfile.Currency.SilverCoins;

            Assert.True(fight.RunUntil(() => fight.Lesson is LucreziPhase));
            FtuePhaseBase first = fight.Lesson;
            Answer(fight, first, "m_OkButton");
            Answer(fight, first, "m_OkButton");

            foreach (SWIP_ARROW_DIRCTION gesture in new[] { SWIP_ARROW_DIRCTION.LEFT, SWIP_ARROW_DIRCTION.DOWN_DOWN, SWIP_ARROW_DIRCTION.RIGTH_LEFT, SWIP_ARROW_DIRCTION.TAP_2FINGER })
            {
                Assert.True(fight.RunUntil(() => fight.Lesson is BasicAttack));
                Assert.Equal(gesture, Scene.Get<SWIP_ARROW_DIRCTION>(fight.Lesson, "_dirction"));
                FollowLesson(fight, (BasicAttack)fight.Lesson);
            }

            Assert.True(fight.Lesson is ExcellentFtueMessage);
            Answer(fight, fight.Lesson, "m_OkButton");
            Assert.True(fight.RunUntil(() => fight.Lesson is SpecialAttackFtue));
            fight.Hud.PauseScreen.Resume();

            Assert.True(fight.PlayUntil(() => fight.State == eInGameStates.RESULT_SCREEN, 4000, 2));
            fight.Frames(5);
            Assert.Contains(eInGameStates.PLAYER1_SPMOVE3, fight.States);
            Assert.True(session.Game.ScoreMgr.IsWin);
            Assert.True(tutorial.IsFinished);
            Assert.Equal(eFtuePhases.FTUE_RESULT, session.Game.MyFtueManager.CurrentStage);
            Assert.True(session.Game.PlayerProfile.Currency.SilverCoins > silver);
            Assert.Equal(1, session.Count("level 'MENU_SCENE' loaded additively"));
        }
    }

    [Fact]
    public void ATutorialFightSkippedAtTheFirstQuestionIsFoughtWithoutLessonsAndWon()
    {
        using (GameSession session = GameSession.FirstLaunch())
        {
            FightScene fight = EnterTutorialFight(session);
            Assert.True(fight.RunUntil(() => fight.Lesson is LucreziPhase));
            FtuePhaseBase first = fight.Lesson;
            Answer(fight, first, "m_OkButton");
            Answer(fight, first, "m_cancelButton");

            Assert.True(fight.RunUntil(() => fight.State == eInGameStates.FIGHT));
            Assert.IsType<InGameFtueSkip>(fight.Level.CurrentFTUEMgr);
            Assert.True(fight.PlayUntil(() => fight.State == eInGameStates.RESULT_SCREEN, 4000, 2));
            Assert.DoesNotContain(eInGameStates.PLAYER1_LOSE_FIGHT, fight.States);
            Assert.True(session.Game.ScoreMgr.IsWin);
            Assert.True(session.Game.CurrentFightMode.IsFinished);
        }
    }
}
