/*
 * Tests two framework pieces directly. The first is an in-game state machine built by hand with
 * two registered states. The second is a fight's saved finished flag, written to the data file and
 * read back through a fresh DataSaveUtility, both from the same folder and from a new one.
 */
using System.Collections.Generic;
using System.Reflection;
using GalneLin;
using UnityEngine;
using Xunit;

/// <summary>The game's framework as the first-commit code uses it: state machines and saving.</summary>
public class FrameworkTests
{
    [Fact]
    public void TheInGameStateMachineChangesStateAndKeepsThePreviousOne()
    {
        using (GameSession session = GameSession.FirstLaunch())
        {
            // A LevelController object is put in the scene before InitStates creates the machine's
            // state objects.
            Scene.Add<LevelController>("(Level Controller)");
            InGameStateMachineBase machine = new InGameStateMachineBase();
            // Only INIT and PLAYER1_COMBO4_QTE are registered, which is why FIGHT below has no
            // state object.
            machine.PopulateMyStateMachine(eInGameStates.INIT, eInGameStates.PLAYER1_COMBO4_QTE);
            machine.InitStates();

            machine.ChangeState(eInGameStates.INIT);
            Assert.Equal(eInGameStates.INIT, machine.CurrentStateId);
            Assert.IsType<InGameStateInit>(machine.CurrentState);

            machine.ChangeState(eInGameStates.PLAYER1_COMBO4_QTE);
            Assert.Equal(eInGameStates.PLAYER1_COMBO4_QTE, machine.CurrentStateId);
            Assert.IsType<InGameStatePlayer1Combo4QTE>(machine.CurrentState);
            // PreviousState is a uint, so the enum is cast before comparing.
            Assert.Equal((uint)eInGameStates.INIT, machine.PreviousState);

            // A change to the current state does nothing; one to a state never registered moves
            // the machine there, CurrentState then has no state to give, and the next change
            // leaves it without a state to leave.
            machine.ChangeState(eInGameStates.PLAYER1_COMBO4_QTE);
            Assert.Equal((uint)eInGameStates.INIT, machine.PreviousState);
            machine.ChangeState(eInGameStates.FIGHT);
            Assert.Equal(eInGameStates.FIGHT, machine.CurrentStateId);
            Assert.Throws<KeyNotFoundException>(() => machine.CurrentState);
            machine.ChangeState(eInGameStates.INIT);
            // The change from the unregistered FIGHT to INIT still succeeds and yields the INIT
            // state object.
            Assert.IsType<InGameStateInit>(machine.CurrentState);
        }
    }

    [Fact]
    public void AFightsSavedStateIsReadBackFromTheDataFileOnlyInItsOwnFolder()
    {
        using (GameSession session = GameSession.FirstLaunch())
        {
            FightModeBase fight = session.Game.CurrentGameModeManager.ModeList[0].AllFights[0];
            fight.IsFinished = true;
            new FightModeDataManager((FightMode)fight).SaveFinishedStatus();
            // The flag is written through the data manager and flushed to the file. Clearing the
            // private static m_instance by reflection then makes the next read build a new
            // DataSaveUtility that loads from that file.
            DataSaveUtility.Instance.WriteAllDataToFile();

            FieldInfo instance = typeof(DataSaveUtility).GetField("m_instance", BindingFlags.Static | BindingFlags.NonPublic);
            instance.SetValue(null, null);
            Assert.True(new FightModeDataManager((FightMode)fight).GetFinishedStatus());

            // Pointing GAME_PERSISTENT_DATA at a new empty folder and clearing the instance again
            // means no saved flag is found, so the read returns false.
            System.Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA", GameSession.NewDataFolder());
            instance.SetValue(null, null);
            Assert.False(new FightModeDataManager((FightMode)fight).GetFinishedStatus());
        }
    }
}
