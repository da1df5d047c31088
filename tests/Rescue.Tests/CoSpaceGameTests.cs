/*
 * Plays a CoSpace game with two robots, each emulated on a pseudo-terminal, through the running
 * program's control window, then checks the game state and what each robot stub logged. Handlers
 * are fired by reflection on the window thread. Dialogs that those handlers show modally are
 * answered from background tasks through Ui.Answer, so a click that opens a dialog has to be
 * posted rather than invoked, or the test would block on it. Both tests share the one program
 * instance and switch the window back to the virtual game in finally.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using CS.Base.Doc;
using CS.Device;
using ZALVETIA.Rescue.Lib;
using Xunit;

namespace ZALVETIA.Rescue.Tests
{
    /// <summary>
    /// Being in the "Program" collection gives the class the shared ProgramFixture and keeps its
    /// tests from running alongside other tests that use the same window and static game state.
    /// </summary>
    [Collection("Program")]
    public class CoSpaceGameTests
    {
        /// <summary>
        /// These paths become links to pseudo-terminals that socat creates in RealRobotTests.Plug,
        /// and the test waits for both to be listed as USB ports before connecting.
        /// </summary>
        const string BluePort = "/tmp/rescue-tests-blue";
        const string RedPort = "/tmp/rescue-tests-red";
        readonly RCJ_ControlForm form;

        public CoSpaceGameTests(ProgramFixture program)
        {
            form = program.Control;
        }

        /// <summary>
        /// With bWait the handler runs to completion through Invoke. Without it, BeginInvoke only
        /// queues the handler, which is needed when it shows a modal dialog that a later Ui.Answer
        /// closes.
        /// </summary>
        void Click(string handler, bool bWait)
        {
            Action click = () => Ui.Call(form, handler, null, EventArgs.Empty);
            if (bWait)
                form.Invoke(click);
            else
                form.BeginInvoke(click);
        }

        /// <summary>
        /// Presses the given connect button in the config dialog, picks the port in the add-robot
        /// dialog that opens, then waits for the robot to report connected. Each Answer is awaited
        /// in turn because the second dialog only appears after the first button is pressed.
        /// </summary>
        static void Connect(string button, string port, WheelBot_Real robot)
        {
            Ui.Answer("RealbotConfigForm", f => Ui.Field<Button>(f, button).PerformClick()).Wait();
            Ui.Answer("AddRealRobotForm", f =>
            {
                Ui.Field<ComboBox>(f, "cb_Port").SelectedItem = port;
                Ui.Field<Button>(f, "bt_OK").PerformClick();
            }).Wait();
            Assert.True(Ui.Until(() => robot.bConnected));
        }

        static bool Listed(string port)
        {
            return ComPortInfo.GetUSBComPort().Any(p => p.PortName == port);
        }

        /// <summary>
        /// Requires a "P" entry, and requires both the first "S 0 0" and the last "T" to come after
        /// the first "P". The lock matches the one the stderr handler takes when appending, and
        /// each failure message shows the whole log.
        /// </summary>
        static void AssertStartSpeedStop(List<string> log)
        {
            lock (log)
            {
                int play = log.IndexOf("P");
                Assert.True(play >= 0, string.Join(" | ", log));
                Assert.True(log.IndexOf("S 0 0") > play, string.Join(" | ", log));
                Assert.True(log.LastIndexOf("T") > play, string.Join(" | ", log));
            }
        }

        [Fact]
        public void A_CoSpace_game_plays_both_real_robots_takes_a_teleport_request_and_stops_them()
        {
            // Registers and configures the first platform so the CoSpace game accepts real robots;
            // the finally block resets bSuperTeam and bRegRCJ.
            RscSYS.bRegRCJ = true;
            RscSYS.curPltfm = RscSYS.getSI().platforms[0];
            RscSYS.curPltfm.bSuperTeam = true;
            RscSYS.curPltfm.bHasRealBot = true;
            List<string> blueLog = new List<string>(), redLog = new List<string>();
            // Only the blue stub gets the short "0.5" teleportAfter argument, and only blue's log
            // is later expected to contain "teleport requested".
            Process blue = RealRobotTests.PlugRobot(BluePort, "0.5", blueLog);
            Process red = RealRobotTests.PlugRobot(RedPort, "200", redLog);
            try
            {
                Assert.True(Ui.Until(() => Listed(BluePort) && Listed(RedPort)));
                Click("lb_GameCoSpace_Click", true);
                // Posted rather than invoked because Play opens the modal RealbotConfigForm that
                // the two Connect calls below answer.
                Click("pB_GamePlay_Click", false);
                Connect("bt_ConnectBlue", BluePort, AllEntities.Real_Blue);
                Connect("bt_ConnectRed", RedPort, AllEntities.Real_Red);
                // OK closes the config dialog once both robots are connected, after which the game
                // is expected to reach World2.
                Ui.Answer("RealbotConfigForm", "OK").Wait();
                Assert.True(Ui.Until(() => GameInfo.game_state == GameState.World2));
                Assert.True(Ui.Until(() => GameInfo.elapse_time.TotalSeconds >= 1));
                // The flag is read through Invoke so it is taken on the window thread.
                Assert.False((bool)form.Invoke(new Func<bool>(() => GameInfo.RedTeam.RobA.bInGame)));
                int score = GameInfo.BlueTeam.Score;
                // GameStart_time becomes now plus (Diff - CS) minutes, so the elapsed time jumps
                // to CompetitionDuration_CS - CompetitionDuration_CS_Diff minutes. The test then
                // expects both teams teleported, blue's score up by 100, and the virtual blue
                // robot between Z 9 and 11.
                form.Invoke(new Action(() => GameInfo.GameStart_time = DateTime.Now.AddMinutes(GameInfo.CompetitionDuration_CS_Diff - GameInfo.CompetitionDuration_CS)));
                Assert.True(Ui.Until(() => GameInfo.BlueTeam.RobA.bTeleported && AllEntities.Virtual_Blue.Position.Z < 100));
                Assert.Equal(score + 100, GameInfo.BlueTeam.Score);
                Assert.True(GameInfo.RedTeam.RobA.bTeleported);
                Assert.InRange(AllEntities.Virtual_Blue.Position.Z, 9f, 11f);

                // Posted because Stop asks for confirmation in a MessageBoxForm, which is answered
                // on the next line.
                Click("pB_GameStop_Click", false);
                Ui.Answer("MessageBoxForm", "Yes").Wait();
                Assert.True(Ui.Until(() => !AllEntities.Real_Blue.bConnected && !AllEntities.Real_Red.bConnected));
                Assert.Equal(GameState.Ready, GameInfo.game_state);
                Assert.Contains("teleport requested", string.Join(" ", blueLog));
                AssertStartSpeedStop(blueLog);
                AssertStartSpeedStop(redLog);
            }
            finally
            {
                // Unplugging removes the port links, and the wait until neither port is listed
                // keeps a later test from seeing stale ports.
                RealRobotTests.Unplug(blue);
                RealRobotTests.Unplug(red);
                Assert.True(Ui.Until(() => !Listed(BluePort) && !Listed(RedPort)));
                RscSYS.curPltfm.bSuperTeam = false;
                RscSYS.bRegRCJ = false;
                // Switching back to the virtual game restores the mode the other Program tests
                // start from.
                Click("lb_GameVirtual_Click", true);
            }
        }

        /// <summary>
        /// With bRegRCJ left false, pressing connect shows a message box instead of the add-robot
        /// dialog. After OK and Cancel, no robot may be connected and the game must not be in
        /// World2.
        /// </summary>
        [Fact]
        public void Unregistered_the_real_robots_dialog_connects_no_robot()
        {
            try
            {
                Click("lb_GameCoSpace_Click", true);
                Click("pB_GamePlay_Click", false);
                Ui.Answer("RealbotConfigForm", f => Ui.Field<Button>(f, "bt_ConnectBlue").PerformClick()).Wait();
                Ui.Answer("MessageBoxForm", "OK").Wait();
                Ui.Answer("RealbotConfigForm", "Cancel").Wait();
                // The Answer tasks only queue their clicks, so this empty Invoke waits for the
                // window thread to drain its queue before the state is read.
                form.Invoke(new Action(() => { }));
                Assert.False(AllEntities.Real_Blue.bConnected);
                Assert.NotEqual(GameState.World2, GameInfo.game_state);
            }
            finally
            {
                Click("lb_GameVirtual_Click", true);
            }
        }
    }
}
