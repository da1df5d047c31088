/*
 * Runs the repeated match-update steps for a robot rescue game with two worlds. Per robot, a gem
 * state machine collects and unloads treasure. Hazard tests slow a robot in swamp, flag it in a
 * blind area and take its carried gem score in a trap. Four mode-specific loops, one per match
 * mode, handle the switch from World1 to World2: each grants a one-time +100 teleport bonus,
 * places the virtual robots on Field2 over a few calls, runs their AI and ends the game when time
 * runs out. State such as the PlaceCount_*, TeleportPos_* and bUnloadObjectStart fields and the
 * GameInfo team flags persists between calls, so the counters and flags rely on the methods being
 * called again and again.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using CS.Base.Doc;
using CS.Math3D;
using ZALVETIA.Rescue.Lib;
using Microsoft.Win32;
using System.Runtime.InteropServices;
#region USE_AUDIO

using System.Media;

#endregion

namespace ZALVETIA.Rescue {
    public partial class RCJ_ControlForm : Form {
        #region GLOBAL_URDL

        /// <summary>
        /// Testing if the robot would steps into traps
        /// </summary>
        /// <param name="robot"></param>
        /// <param name="score"></param>
        /// <param name="GIR"></param>
        /// <param name="robID"></param>
        private void TestingTrap(DIY_WheelWithArm_RobotEntity robot, ref int score, GameRobot GIR, RobotID robID) {

            // Builds two corner probe points in field-relative coordinates and tests them against
            // the swamp, blind-area and trap regions of the current field. If either point is
            // inside a region, the whole robot counts as inside it.
            FieldDesigner field = AllEntities.CurField;

            float x1, x2, z1, z2; // rear, front
            // Each corner sits 0.066 from the robot centre, at +45 and -45 degrees from its Y
            // rotation. For rotation 0, half_length1 = half_length2 = com_length1 ≈ 0.0467 and
            // com_length2 ≈ -0.0467, so x1 is 0.0467 left of centre and x2 is 0.0467 right, both
            // 0.0467 forward in Z.
            float half_length1 = (float)(0.066 * Math.Cos((45f + robot.Rotation.Y) * 3.14159 / 180d));
            // Angles are in degrees, converted with 3.14159 for pi. Example at rotation 90:
            // half_length1 ≈ -0.0467, half_length2 ≈ 0.0467, com_length1 ≈ com_length2 ≈ 0.0467.
            // That gives (x1, z1) = (X+0.0467, Z+0.0467) and (x2, z2) = (X+0.0467, Z-0.0467), so
            // both points swing to the +X side.
            float half_length2 = (float)(0.066 * Math.Cos((-45f + robot.Rotation.Y) * 3.14159 / 180d));
            float com_length1 = (float)(0.066 * Math.Sin((45f + robot.Rotation.Y) * 3.14159 / 180d));
            float com_length2 = (float)(0.066 * Math.Sin((-45f + robot.Rotation.Y) * 3.14159 / 180d));
            
            // Subtracting the field position means the IsIn* tests below receive coordinates
            // relative to the field, not world coordinates.
            x1 = robot.Position.X + com_length2 - field.Position.X;
            z1 = robot.Position.Z + half_length2 - field.Position.Z;

            x2 = robot.Position.X + com_length1 - field.Position.X;
            z2 = robot.Position.Z + half_length1 - field.Position.Z;

            // Any robot ID other than Blue1 is labelled red in the scoreboard text.
            string team = "Red ";
            if (robID == RobotID.Blue1) team = "Blue ";

            // The speed ratio is set again on every call: 0.2 while either point is in swamp, and
            // back to 1 as soon as both leave. The message and sound fire only on the call where
            // GIR.bInSwampland goes from false to true, and the sound is also muted while
            // bCountDown is set.
            if (field.IsInSwampLand(x2, z2) || field.IsInSwampLand(x1, z1)) {
                robot.SpeedRatio = 0.2f;
                if (GIR.bInSwampland == false) {
                    AddSBInfo(robID, "In Swampland, Speed Resticted",
                        team + "team is driving in swampland. Speed restricted.");
                    if (!bCountDown)
                        PlaySound("Swampland.wav");
                }
                GIR.bInSwampland = true;
            }
            else {
                robot.SpeedRatio = 1f;
                GIR.bInSwampland = false;
            }

            // The blind-area test runs only on the RCJRescue platform. Its flag lives on the robot
            // entity rather than on GIR. On other platforms bInBlindArea is never changed here.
            if (RscSYS.curPltfm.AppID == RscSYS.RSCAppID.RCJRescue) {
                if (field.IsInBlindArea(x2, z2) || field.IsInBlindArea(x1, z1)) {
                    if (robot.bInBlindArea == false) {
                        AddSBInfo(robID, "Position info lost",
                            team + "team position info lost!");
                        if (!bCountDown)
                            PlaySound("BlindZone.wav");
                    }
                    robot.bInBlindArea = true;
                }
                else
                    robot.bInBlindArea = false;
            }

            // With no carried gem score the trap test is skipped entirely, so an empty robot
            // entering a trap loses nothing and produces no message.
            int gemScore = GIR.GetTotalGemScore();
            if (gemScore == 0)
                return;

            // The penalty is the full carried gem score. Example: score 120 while carrying gems
            // worth 30 gives 90 and the message "In Trap  -30". Clearing the on-board gems makes
            // gemScore 0 on the next call, so a robot that stays in the trap is charged only once.
            if (field.IsInTrap(x2, z2) || field.IsInTrap(x1, z1)) {
                score = score - gemScore;
                AddSBInfo(robID, "In Trap  " + (-gemScore).ToString(),
                    team + "team drove in trap. Lose " + (-gemScore).ToString() +
                    " points.");
                if (!bCountDown)
                    PlaySound("Trap.wav");
                // The log line reads the team score from GameInfo, not the ref score parameter.
                // Only Blue1 and Red1 are logged.
                if (robID == RobotID.Blue1)
                    myLog.Log.Add("BlueA " + " In Trap" + " : Blue Score = " + GameInfo.BlueTeam.Score + ";  --" + GameInfo.elapse_time);
                else if (robID == RobotID.Red1)
                    myLog.Log.Add("RedA" + " In Trap" + " : Red Score = " + GameInfo.RedTeam.Score + ";  --" + GameInfo.elapse_time);
                GIR.ClearOnBotGems();
            }
        }


        /// <summary>
        /// Advances one robot's gem-handling state machine and then its hazard checks. Nothing
        /// happens for a null robot or a team that has quit.
        /// </summary>
        private void RobotGameInfoUpdate(DIY_WheelWithArm_RobotEntity robot, ref int score, GameRobot GIR,
                                         RobotID robID, bool bQuit) {

            if (robot == null)
                return;
            if (bQuit)
                return;
            // On a super-team platform, the gem block is skipped for every robot until the blue
            // robot has teleported, whatever robID is. Hazard tests below still run in that phase.
            bool bSuperTeamPhase2 = RscSYS.curPltfm.bSuperTeam && !GameInfo.BlueTeam.RobA.bTeleported;
            if (!bSuperTeamPhase2) {
                int totalGemNum = GIR.GetTotalGemNum();
                // A find is recorded only while the robot carries fewer than MaxLoadGem gems. For
                // example, with a limit of 3 and 3 gems on board, the find is ignored. StartSearch
                // is called either way, so searching restarts after every check.
                if (robot.RobSearchState == DIY_WheelWithArm_RobotEntity.SearchState.STATE_SEARCHING) {
                    if (totalGemNum < AllEntities.CurField.field_info.MaxLoadGem)
                        FoundTreasure(robot, ref score, GIR, robID);
                    robot.StartSearch();
                }
                // This flag makes the unload start edge-triggered. It is re-armed on any call
                // where the robot is not unloading. On the first call in the unloading state it is
                // cleared and UnloadTreasureStart runs, so the start runs once per unloading
                // episode, not once per call.
                if (robot.RobSearchState != DIY_WheelWithArm_RobotEntity.SearchState.STATE_UNLOADING_OBJECT) {
                    bUnloadObjectStart[(int) robID] = true;
                }
                if (bUnloadObjectStart[(int) robID] &&
                    robot.RobSearchState == DIY_WheelWithArm_RobotEntity.SearchState.STATE_UNLOADING_OBJECT) {
                    bUnloadObjectStart[(int) robID] = false;
                    UnloadTreasureStart(robot, GIR, robID);
                }
                // A completed unload credits the score and puts the robot straight back into
                // searching.
                if (robot.RobSearchState == DIY_WheelWithArm_RobotEntity.SearchState.STATE_UNLOADED_OBJECT) {
                    UnloadTreasure(robot, ref score, GIR, robID);
                    robot.StartSearch();
                }
                // Both teams' unloaded scores are refreshed on every call, regardless of which
                // robot this call is for.
                UpdateUnLoadedScore(AllEntities.Virtual_Blue, GameInfo.BlueTeam.RobA, ref GameInfo.BlueTeam.Score,
                    RobotID.Blue1);
                UpdateUnLoadedScore(AllEntities.Virtual_Red, GameInfo.RedTeam.RobA, ref GameInfo.RedTeam.Score,
                    RobotID.Red1);
            }

            // Hazards are checked even in super-team phase 2. The outside-field test runs only on
            // the RCJRescue platform.
            TestingTrap(robot, ref score, GIR, robID);
            if (RscSYS.curPltfm.AppID == RscSYS.RSCAppID.RCJRescue)
                TestingOutsideField(robot, ref score, GIR, robID);
        }


        /// <summary>
        /// Drives World2 from teleport reports of the real robots, which are mirrored by virtual
        /// robots on Field2. In this variant, on a super-team platform, a first blue teleport also
        /// forces red to teleport.
        /// </summary>
        private void MyUpdate_RealToVirtualGame_Super() {

            // The total is in minutes. It is compared with elapse_time.Minutes, which is the
            // minutes component of the TimeSpan. Example: CS 5 + VR 10 = 15, so the game ends once
            // the clock reaches 15:00.
            int totalDuration = GameInfo.CompetitionDuration_VR + GameInfo.CompetitionDuration_CS;


            // The teleport reports are read before the grace-window check so that the reset below
            // can discard them.
            int teleportBlue = AllEntities.Real_Blue.GetTeleport();
            int teleportRed = AllEntities.Real_Red.GetTeleport();
            if (GameInfo.game_state == GameState.World2) {
                if (GameInfo.elapse_time.Minutes >= totalDuration) {
                    StopRobot_and_EndGame();
                }
                else {
                    // This is the grace window. Example: CS 5 and CS_Diff 1 give the first 240
                    // seconds. During it, all teleport state is cleared on every call, so
                    // teleports reported then are thrown away and placement counters start at 0
                    // afterwards.
                    if (GameInfo.elapse_time.TotalSeconds <
                        (GameInfo.CompetitionDuration_CS - GameInfo.CompetitionDuration_CS_Diff) * 60) {
                        PlaceCount_Blue = 0;
                        PlaceCount_Red = 0;
                        teleportBlue = 0;
                        teleportRed = 0;
                        TeleportPosBlue = 0;
                        TeleportPosRed = 0;
                        GameInfo.BlueTeam.RobA.bTeleported = false;
                        GameInfo.RedTeam.RobA.bTeleported = false;
                    }
                    // On a super-team platform, the first blue teleport sets red's report to 1.
                    // Red then teleports in the same call, using slot 1 of TeleportRed.
                    if (RscSYS.curPltfm.bSuperTeam) {
                        if (!GameInfo.BlueTeam.RobA.bTeleported && teleportBlue > 0) {
                            teleportRed = 1;
                        }
                    }
                    // The bTeleported guard grants +100 and the message only once. TeleportPosBlue
                    // keeps the value from GetTeleport, which later indexes TeleportBlue.
                    if (!GameInfo.BlueTeam.RobA.bTeleported && teleportBlue > 0) {
                        GameInfo.BlueTeam.RobA.bTeleported = true;
                        GameInfo.BlueTeam.Score += 100;
                        AddSBInfo(RobotID.Blue1, "Teleported", "Blue Teleports");
                        PlaySound("Teleport.wav");
                        TeleportPosBlue = teleportBlue;
                    }
                    if (!GameInfo.RedTeam.RobA.bTeleported && teleportRed > 0) {
                        GameInfo.RedTeam.RobA.bTeleported = true;
                        GameInfo.RedTeam.Score += 100;
                        AddSBInfo(RobotID.Red1, "Teleported", "Red Teleports");
                        PlaySound("Teleport.wav");
                        TeleportPosRed = teleportRed;
                    }
                    // After CS minutes both robots are treated as teleported, with no bonus.
                    // TeleportPos keeps its last value, which is 0 if nothing was reported after
                    // the grace window.
                    if (GameInfo.elapse_time.Minutes >= GameInfo.CompetitionDuration_CS) {
                        GameInfo.BlueTeam.RobA.bTeleported = true;
                        GameInfo.RedTeam.RobA.bTeleported = true;
                    }

                    FieldDesigner virtualField = AllEntities.Field2;
                    // bInGame is cleared on every call and set true only where the AI runs, so it
                    // reflects only the current call.
                    GameInfo.BlueTeam.RobA.bInGame = false;
                    GameInfo.RedTeam.RobA.bInGame = false;

                    // Whole seconds, without the hours part. Example: 2:15 gives 135.
                    int elapse_time = GameInfo.elapse_time.Minutes * 60 + GameInfo.elapse_time.Seconds;

                    if (GameInfo.BlueTeam.RobA.bTeleported) {
                        // Placement runs for the first two calls after teleporting (PlaceCount 0
                        // and 1). Both the real and virtual robot are stopped. The virtual robot
                        // is posed at the point FindNearestPoint_ForPlacing returns for the
                        // teleport target and the opponent's position, shifted by Field2's X and
                        // Z, with heading pB.W.
                        if (PlaceCount_Blue < 2) {
                            AllEntities.Virtual_Blue.SetSpeed(0, 0, false);
                            AllEntities.Real_Blue.Stop();
                            AllEntities.Real_Blue.SetSpeed(0, 0);

                            PlaceCount_Blue++;

                            Vector4 fieldOffset = new Vector4(AllEntities.Field2.Position.X, 0.03f,
                                AllEntities.Field2.Position.Z, 0f);
                            Vector4 pB = AllEntities.Field2.field_info.TeleportBlue[TeleportPosBlue];


                            CS.Math3D.Vector3 placePos = virtualField.FindNearestPoint_ForPlacing(
                                new CS.Math3D.Vector3(pB.X, pB.Y, pB.Z), GetOppoRobotPos(RobotID.Blue1));
                            // A team that has quit is parked far off the field at (1000, 0.01,
                            // 1000) instead of being placed.
                            if (GameInfo.BlueTeam.bQuit)
                                AllEntities.Virtual_Blue.SetPose(new CS.Math3D.Vector3(1000f, 0.01f, 1000f),
                                    new CS.Math3D.Vector3(0f, 0f, 0f));
                            else
                                AllEntities.Virtual_Blue.SetPose(
                                    new CS.Math3D.Vector3(placePos.X + fieldOffset.X, 0.028f, placePos.Z + fieldOffset.Z),
                                    new CS.Math3D.Vector3(0, pB.W, 0));
                        }
                        else if (GameInfo.BlueTeam.RobA.PenaltyTime > 0 || GameInfo.BlueTeam.bQuit) {
                            // Once placed, a penalised or quitting robot is held at zero speed
                            // every call.
                            AllEntities.Real_Blue.SetSpeed(0, 0);
                            AllEntities.Virtual_Blue.SetSpeed(0, 0, false);
                        }
                        else {
                            // This is the only path in this method that runs the blue AI. The
                            // third argument is 1 here in World2, where the World1 code of the
                            // virtual-to-virtual mode passes 0.
                            AllEntities.Virtual_Blue.ExeAI(elapse_time, 0, 1);
                            GameInfo.BlueTeam.RobA.bInGame = true;
                        }
                    }
                    // Red follows the same placement and execution sequence, using TeleportRed and
                    // PlaceCount_Red.
                    if (GameInfo.RedTeam.RobA.bTeleported) {
                        if (PlaceCount_Red < 2) {
                            AllEntities.Virtual_Red.SetSpeed(0, 0, false);
                            AllEntities.Real_Red.Stop();
                            AllEntities.Real_Red.SetSpeed(0, 0);

                            PlaceCount_Red++;

                            Vector4 fieldOffset = new Vector4(AllEntities.Field2.Position.X, 0.03f,
                                AllEntities.Field2.Position.Z, 0f);
                            Vector4 pR = AllEntities.Field2.field_info.TeleportRed[TeleportPosRed];
                            CS.Math3D.Vector3 placePos = virtualField.FindNearestPoint_ForPlacing(
                                new CS.Math3D.Vector3(pR.X, pR.Y, pR.Z), GetOppoRobotPos(RobotID.Red1));
                            if (!GameInfo.RedTeam.bQuit)
                                AllEntities.Virtual_Red.SetPose(
                                    new CS.Math3D.Vector3(placePos.X + fieldOffset.X, 0.028f, placePos.Z + fieldOffset.Z),
                                    new CS.Math3D.Vector3(0, pR.W, 0));
                            else
                                AllEntities.Virtual_Red.SetPose(new CS.Math3D.Vector3(1000f, 0.01f, 1000f),
                                    new CS.Math3D.Vector3(0f, 0f, 0f));
                        }
                        else if (GameInfo.RedTeam.RobA.PenaltyTime > 0 || GameInfo.RedTeam.bQuit) {
                            AllEntities.Real_Red.SetSpeed(0, 0);
                            AllEntities.Virtual_Red.SetSpeed(0, 0, false);
                        }
                        else {
                            AllEntities.Virtual_Red.ExeAI(elapse_time, 0, 1);
                            GameInfo.RedTeam.RobA.bInGame = true;
                        }
                    }
                    else if (GameInfo.RedTeam.RobA.PenaltyTime > 0 || GameInfo.RedTeam.bQuit) {
                        // A red robot that has not teleported but has a penalty or has quit is
                        // also held at zero speed.
                        AllEntities.Real_Red.SetSpeed(0, 0);
                        AllEntities.Virtual_Red.SetSpeed(0, 0, false);
                    }
                }
            }
        }

        /// <summary>
        /// Same sequence as the super-team variant, except that each team teleports only on its own
        /// real robot's report.
        /// </summary>
        private void MyUpdate_RealToVirtualGame() {

            int totalDuration = GameInfo.CompetitionDuration_VR + GameInfo.CompetitionDuration_CS;


            int teleportBlue = AllEntities.Real_Blue.GetTeleport();
            int teleportRed = AllEntities.Real_Red.GetTeleport();
            if (GameInfo.game_state == GameState.World2) {
                if (GameInfo.elapse_time.Minutes >= totalDuration) {
                    StopRobot_and_EndGame();
                }
                else {
                    if (GameInfo.elapse_time.TotalSeconds <
                        (GameInfo.CompetitionDuration_CS - GameInfo.CompetitionDuration_CS_Diff) * 60) {
                        PlaceCount_Blue = 0;
                        PlaceCount_Red = 0;
                        teleportBlue = 0;
                        teleportRed = 0;
                        TeleportPosBlue = 0;
                        TeleportPosRed = 0;
                        GameInfo.BlueTeam.RobA.bTeleported = false;
                        GameInfo.RedTeam.RobA.bTeleported = false;
                    }
                    // As above, the +100 bonus and TeleportPosBlue are set only on the first
                    // report after the grace window.
                    if (!GameInfo.BlueTeam.RobA.bTeleported && teleportBlue > 0) {
                        GameInfo.BlueTeam.RobA.bTeleported = true;
                        GameInfo.BlueTeam.Score += 100;
                        AddSBInfo(RobotID.Blue1, "Teleported", "Blue Teleports");
                        PlaySound("Teleport.wav");
                        TeleportPosBlue = teleportBlue;
                    }
                    if (!GameInfo.RedTeam.RobA.bTeleported && teleportRed > 0) {
                        GameInfo.RedTeam.RobA.bTeleported = true;
                        GameInfo.RedTeam.Score += 100;
                        AddSBInfo(RobotID.Red1, "Teleported", "Red Teleports");
                        PlaySound("Teleport.wav");
                        TeleportPosRed = teleportRed;
                    }
                    // After CS minutes a robot that never reported a teleport is still treated as
                    // teleported. It is placed from slot 0, or from its last slot, with no bonus.
                    if (GameInfo.elapse_time.Minutes >= GameInfo.CompetitionDuration_CS) {
                        GameInfo.BlueTeam.RobA.bTeleported = true;
                        GameInfo.RedTeam.RobA.bTeleported = true;
                    }

                    FieldDesigner virtualField = AllEntities.Field2;
                    GameInfo.BlueTeam.RobA.bInGame = false;
                    GameInfo.RedTeam.RobA.bInGame = false;

                    int elapse_time = GameInfo.elapse_time.Minutes * 60 + GameInfo.elapse_time.Seconds;

                    // PlaceCount_Blue below 2 means re-posing on two consecutive calls. After
                    // that, the robot is either held for a penalty or quit, or its AI runs.
                    if (GameInfo.BlueTeam.RobA.bTeleported) {
                        if (PlaceCount_Blue < 2) {
                            AllEntities.Virtual_Blue.SetSpeed(0, 0, false);
                            AllEntities.Real_Blue.Stop();
                            AllEntities.Real_Blue.SetSpeed(0, 0);

                            PlaceCount_Blue++;

                            Vector4 fieldOffset = new Vector4(AllEntities.Field2.Position.X, 0.03f,
                                AllEntities.Field2.Position.Z, 0f);
                            Vector4 pB = AllEntities.Field2.field_info.TeleportBlue[TeleportPosBlue];


                            CS.Math3D.Vector3 placePos = virtualField.FindNearestPoint_ForPlacing(
                                new CS.Math3D.Vector3(pB.X, pB.Y, pB.Z), GetOppoRobotPos(RobotID.Blue1));
                            if (GameInfo.BlueTeam.bQuit)
                                AllEntities.Virtual_Blue.SetPose(new CS.Math3D.Vector3(1000f, 0.01f, 1000f),
                                    new CS.Math3D.Vector3(0f, 0f, 0f));
                            else
                                AllEntities.Virtual_Blue.SetPose(
                                    new CS.Math3D.Vector3(placePos.X + fieldOffset.X, 0.028f, placePos.Z + fieldOffset.Z),
                                    new CS.Math3D.Vector3(0, pB.W, 0));
                        }
                        else if (GameInfo.BlueTeam.RobA.PenaltyTime > 0 || GameInfo.BlueTeam.bQuit) {
                            AllEntities.Real_Blue.SetSpeed(0, 0);
                            AllEntities.Virtual_Blue.SetSpeed(0, 0, false);
                        }
                        else {
                            AllEntities.Virtual_Blue.ExeAI(elapse_time, 0, 1);
                            GameInfo.BlueTeam.RobA.bInGame = true;
                        }
                    }
                    if (GameInfo.RedTeam.RobA.bTeleported) {
                        if (PlaceCount_Red < 2) {
                            AllEntities.Virtual_Red.SetSpeed(0, 0, false);
                            AllEntities.Real_Red.Stop();
                            AllEntities.Real_Red.SetSpeed(0, 0);

                            PlaceCount_Red++;

                            Vector4 fieldOffset = new Vector4(AllEntities.Field2.Position.X, 0.03f,
                                AllEntities.Field2.Position.Z, 0f);
                            Vector4 pR = AllEntities.Field2.field_info.TeleportRed[TeleportPosRed];
                            CS.Math3D.Vector3 placePos = virtualField.FindNearestPoint_ForPlacing(
                                new CS.Math3D.Vector3(pR.X, pR.Y, pR.Z), GetOppoRobotPos(RobotID.Red1));
                            if (!GameInfo.RedTeam.bQuit)
                                AllEntities.Virtual_Red.SetPose(
                                    new CS.Math3D.Vector3(placePos.X + fieldOffset.X, 0.028f, placePos.Z + fieldOffset.Z),
                                    new CS.Math3D.Vector3(0, pR.W, 0));
                            else
                                AllEntities.Virtual_Red.SetPose(new CS.Math3D.Vector3(1000f, 0.01f, 1000f),
                                    new CS.Math3D.Vector3(0f, 0f, 0f));
                        }
                        else if (GameInfo.RedTeam.RobA.PenaltyTime > 0 || GameInfo.RedTeam.bQuit) {
                            AllEntities.Real_Red.SetSpeed(0, 0);
                            AllEntities.Virtual_Red.SetSpeed(0, 0, false);
                        }
                        else {
                            AllEntities.Virtual_Red.ExeAI(elapse_time, 0, 1);
                            GameInfo.RedTeam.RobA.bInGame = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Simulates both robots virtually. World1 runs until each team has teleported or quit,
        /// after which the clock is rewound and World2 is entered. In World2 each robot appears at
        /// the moment it teleported in World1.
        /// </summary>
        private void MyUpdate_VirtualToVirtualGame() {
            int totalDuration = GameInfo.CompetitionDuration_VR + GameInfo.CompetitionDuration_CS;

            // The time limit is enforced only in World2. World1 ends through teleports or the CS
            // timeout below.
            if (GameInfo.game_state == GameState.World2 && GameInfo.elapse_time.Minutes >= totalDuration) {
                StopRobot_and_EndGame();
            }
            else {
                // With this option on, the game ends as soon as no gem in All_AIGems lies within 5
                // units of Field2's position in both X and Y. An empty All_AIGems list also ends
                // it.
                if (RscSYS.curPltfm.bStopWhenCollectedAllGem) {
                    float x = AllEntities.Field2.Position.X;
                    float y = AllEntities.Field2.Position.Y;
                    bool bPlay = false;
                    for (int it = 0; it < All_AIGems.Count; it++) {
                        if ((Math.Abs(x - All_AIGems[it].gem.Position.X) < 5) &&
                            (Math.Abs(y - All_AIGems[it].gem.Position.Y) < 5)) {
                            bPlay = true;
                            break;
                        }
                    }
                    if (!bPlay) {
                        StopRobot_and_EndGame();
                        return;
                    }
                }

                // Inside the grace window, World1 clears all teleport state on every call, as in
                // the real-robot modes.
                if (GameInfo.game_state == GameState.World1) {
                    if (GameInfo.elapse_time.TotalSeconds <
                        (GameInfo.CompetitionDuration_CS - GameInfo.CompetitionDuration_CS_Diff) * 60) {
                        GameInfo.BlueTeam.RobA.bTeleported = false;
                        GameInfo.RedTeam.RobA.bTeleported = false;
                        PlaceCount_Blue = 0;
                        PlaceCount_Red = 0;
                        TeleportPosBlue = 0;
                        TeleportPosRed = 0;
                    }
                    else {
                        // Here the teleport reports come from the virtual robots themselves.
                        int teleportBlue = AllEntities.Virtual_Blue.GetTeleport();
                        int teleportRed = AllEntities.Virtual_Red.GetTeleport();
#region --- Start World2 ---

                        // When both teams are done, the clock is set to the earlier teleport time
                        // minus 2 seconds, and GameStart_time is shifted to match. Example: red at
                        // 4:30 and blue at 4:50 restart the clock at 4:28. This test comes before
                        // the per-robot checks below, so a teleport reported in this call triggers
                        // the switch on a later call.
                        if ((GameInfo.BlueTeam.RobA.bTeleported || GameInfo.BlueTeam.bQuit) &&
                            (GameInfo.RedTeam.RobA.bTeleported || GameInfo.RedTeam.bQuit)) {
                            if (GameInfo.RedTeam.RobA.TeleportTime < GameInfo.BlueTeam.RobA.TeleportTime)
                                GameInfo.elapse_time = GameInfo.RedTeam.RobA.TeleportTime;
                            else
                                GameInfo.elapse_time = GameInfo.BlueTeam.RobA.TeleportTime;
                            GameInfo.GameStart_time = DateTime.Now - GameInfo.elapse_time +
                                                      new TimeSpan(0, 0, 2);
                            GameInfo.elapse_time -= new TimeSpan(0, 0, 2);

                            // Penalties from World1 are dropped before entering World2.
                            GameInfo.RedTeam.RobA.PenaltyTime = 0;
                            GameInfo.BlueTeam.RobA.PenaltyTime = 0;

                            Enter_World2();
                        }
#endregion

                        // On teleport the robot is parked off-field, and its time is recorded for
                        // the staged World2 entry. It also gets +100, and its slot is stored. If
                        // the clock passes CS*60 seconds without a report, the robot is parked and
                        // marked the same way, with no bonus and the current time as TeleportTime.
                        if (!GameInfo.BlueTeam.RobA.bTeleported) {
                            if (teleportBlue > 0) {
                                AllEntities.Virtual_Blue.SetPose(
                                    new CS.Math3D.Vector3(1000f, 0f, 1000f),
                                    new CS.Math3D.Vector3(0f, 0f, 0f));
                                GameInfo.BlueTeam.RobA.bTeleported = true;
                                GameInfo.BlueTeam.RobA.TeleportTime = GameInfo.elapse_time;

                                GameInfo.BlueTeam.Score += 100;
                                TeleportPosBlue = teleportBlue;
                                AddSBInfo(RobotID.Blue1, "Teleported", "Blue Teleports");
                                PlaySound("Teleport.wav");
                            }
                            else if (GameInfo.elapse_time.TotalSeconds > GameInfo.CompetitionDuration_CS*60) {
                                AllEntities.Virtual_Blue.SetPose(
                                    new CS.Math3D.Vector3(1000f, 0f, 1000f),
                                    new CS.Math3D.Vector3(0f, 0f, 0f));
                                GameInfo.BlueTeam.RobA.bTeleported = true;
                                GameInfo.BlueTeam.RobA.TeleportTime = GameInfo.elapse_time;
                            }
                        }
                        if (!GameInfo.RedTeam.RobA.bTeleported) {
                            if (teleportRed > 0) {
                                AllEntities.Virtual_Red.SetPose(
                                    new CS.Math3D.Vector3(1000f, 0f, 1000f),
                                    new CS.Math3D.Vector3(0f, 0f, 0f));
                                GameInfo.RedTeam.RobA.bTeleported = true;
                                GameInfo.RedTeam.RobA.TeleportTime = GameInfo.elapse_time;

                                GameInfo.RedTeam.Score += 100;
                                TeleportPosRed = teleportRed;
                                AddSBInfo(RobotID.Red1, "Teleported", "Red Teleports");
                                PlaySound("Teleport.wav");
                            }
                            else if (GameInfo.elapse_time.TotalSeconds > GameInfo.CompetitionDuration_CS*60) {
                                AllEntities.Virtual_Red.SetPose(
                                    new CS.Math3D.Vector3(1000f, 0f, 1000f),
                                    new CS.Math3D.Vector3(0f, 0f, 0f));
                                GameInfo.RedTeam.RobA.bTeleported = true;
                                GameInfo.RedTeam.RobA.TeleportTime = GameInfo.elapse_time;
                            }
                        }
                    }
                }

                // Whole seconds passed to ExeAI, as in the other modes.
                int elapse_time = GameInfo.elapse_time.Minutes * 60 + GameInfo.elapse_time.Seconds;

                if (GameInfo.game_state == GameState.World1) {
#region ---- World1 ----

                    // In World1, a robot that has teleported waits with zero speed until the other
                    // team finishes.
                    if (GameInfo.BlueTeam.RobA.bTeleported) {
                        AllEntities.Virtual_Blue.SetSpeed(0, 0, false);
                        GameInfo.BlueTeam.RobA.bInGame = false;
                    }
                    else if (GameInfo.BlueTeam.RobA.PenaltyTime > 0 || GameInfo.BlueTeam.bQuit) {
                        AllEntities.Virtual_Blue.SetSpeed(0, 0, false);
                        GameInfo.BlueTeam.RobA.bInGame = false;
                    }
                    else {
                        AllEntities.Virtual_Blue.ExeAI(elapse_time, 0, 0);
                        GameInfo.BlueTeam.RobA.bInGame = true;
                    }

                    // Red also zeroes Real_Red here, which the blue branch does not do for
                    // Real_Blue.
                    if (GameInfo.RedTeam.RobA.bTeleported) {
                        AllEntities.Real_Red.SetSpeed(0, 0);
                        AllEntities.Virtual_Red.SetSpeed(0, 0, false);
                        GameInfo.RedTeam.RobA.bInGame = false;
                    }
                    else if (GameInfo.RedTeam.RobA.PenaltyTime > 0 || GameInfo.RedTeam.bQuit) {
                        AllEntities.Real_Red.SetSpeed(0, 0);
                        AllEntities.Virtual_Red.SetSpeed(0, 0, false);
                        GameInfo.RedTeam.RobA.bInGame = false;
                    }
                    else {
                        AllEntities.Virtual_Red.ExeAI(elapse_time, 0, 0);
                        GameInfo.RedTeam.RobA.bInGame = true;
                    }
#endregion
                }
                else if (GameInfo.game_state == GameState.World2) {
#region ---- World2 ----

                    // Each robot is held back until the rewound clock reaches its own
                    // TeleportTime. Example: blue teleported at 4:50 and the clock restarts at
                    // 4:28. Blue stays parked off-field while more than 1 second remains, and is
                    // placed at its target during the last second. Its AI runs from 4:50.
                    // PlaceCount_Blue limits re-posing: parking while the count is below 1,
                    // placement while it is below 3.
                    if ((GameInfo.elapse_time - GameInfo.BlueTeam.RobA.TeleportTime).TotalSeconds < -1) {
                        GameInfo.BlueTeam.RobA.bInGame = false;
                        AllEntities.Virtual_Blue.SetSpeed(0, 0, false);
                        if (PlaceCount_Blue < 1) {
                            PlaceCount_Blue++;
                            AllEntities.Virtual_Blue.SetPose(
                                new CS.Math3D.Vector3(1000f, 0.01f, 1000f),
                                new CS.Math3D.Vector3(0f, 0f, 0f));
                        }
                    }
                    else if ((GameInfo.elapse_time - GameInfo.BlueTeam.RobA.TeleportTime).TotalSeconds < 0) {
                        AllEntities.Virtual_Blue.SetSpeed(0, 0, false);
                        GameInfo.BlueTeam.RobA.bInGame = false;
                        if (PlaceCount_Blue < 3) {
                            PlaceCount_Blue++;

                            FieldDesigner virtualField = AllEntities.Field2;
                            Vector4 fieldOffset = new Vector4(virtualField.Position.X, 0f, virtualField.Position.Z, 0f);
                            Vector4 pB = virtualField.field_info.TeleportBlue[TeleportPosBlue];
                            CS.Math3D.Vector3 placePos = virtualField.FindNearestPoint_ForPlacing(
                                new CS.Math3D.Vector3(pB.X, pB.Y, pB.Z), GetOppoRobotPos(RobotID.Blue1));
                            AllEntities.Virtual_Blue.SetPose(
                                new CS.Math3D.Vector3(placePos.X + fieldOffset.X, 0.022f, placePos.Z + fieldOffset.Z),
                                new CS.Math3D.Vector3(0, pB.W, 0));
                        }
                    }
                    else if (GameInfo.BlueTeam.RobA.PenaltyTime > 0 || GameInfo.BlueTeam.bQuit) {
                        AllEntities.Real_Blue.SetSpeed(0, 0);
                        AllEntities.Virtual_Blue.SetSpeed(0, 0, false);
                        GameInfo.BlueTeam.RobA.bInGame = false;
                    }
                    else {
                        AllEntities.Virtual_Blue.ExeAI(elapse_time, 0, 1);
                        GameInfo.BlueTeam.RobA.bInGame = true;
                    }

                    // Red uses inclusive bounds. It is parked while at least 1 second remains,
                    // with the count below 2. It is placed up to and including the exact
                    // TeleportTime, with the count below 3. Both steps share PlaceCount_Red, so
                    // placement gets the calls the parking step did not use.
                    if ((GameInfo.elapse_time - GameInfo.RedTeam.RobA.TeleportTime).TotalSeconds <= -1) {
                        AllEntities.Virtual_Red.SetSpeed(0, 0, false);
                        GameInfo.RedTeam.RobA.bInGame = false;
                        if (PlaceCount_Red < 2) {
                            PlaceCount_Red++;
                            AllEntities.Virtual_Red.SetPose(
                                new CS.Math3D.Vector3(1000f, 0.01f, 1000f),
                                new CS.Math3D.Vector3(0f, 0f, 0f));
                        }
                    }
                    else if (GameInfo.elapse_time <= GameInfo.RedTeam.RobA.TeleportTime) {
                        AllEntities.Virtual_Red.SetSpeed(0, 0, false);
                        GameInfo.RedTeam.RobA.bInGame = false;
                        if (PlaceCount_Red < 3) {
                            PlaceCount_Red++;

                            FieldDesigner virtualField = AllEntities.Field2;
                            Vector4 fieldOffset = new Vector4(virtualField.Position.X, 0f, virtualField.Position.Z, 0f);
                            Vector4 pR = virtualField.field_info.TeleportRed[TeleportPosRed];
                            CS.Math3D.Vector3 placePos = virtualField.FindNearestPoint_ForPlacing(
                                new CS.Math3D.Vector3(pR.X, pR.Y, pR.Z), GetOppoRobotPos(RobotID.Red1));
                            AllEntities.Virtual_Red.SetPose(
                                new CS.Math3D.Vector3(placePos.X + fieldOffset.X, 0.022f, placePos.Z + fieldOffset.Z),
                                new CS.Math3D.Vector3(0, pR.W, 0));
                        }
                    }
                    else if (GameInfo.RedTeam.RobA.PenaltyTime > 0 || GameInfo.RedTeam.bQuit) {
                        AllEntities.Real_Red.SetSpeed(0, 0);
                        AllEntities.Virtual_Red.SetSpeed(0, 0, false);
                        GameInfo.RedTeam.RobA.bInGame = false;
                    }
                    else {
                        AllEntities.Virtual_Red.ExeAI(elapse_time, 0, 1);
                        GameInfo.RedTeam.RobA.bInGame = true;
                    }
#endregion
                }
            }
        }

        /// <summary>
        /// Single-world variant: only World2 is handled. Each robot runs its AI unless penalised or
        /// quit, until the total duration in minutes is reached.
        /// </summary>
        private void MyUpdate_SingleVirtualGame() {

            int totalDuration = GameInfo.CompetitionDuration_VR + GameInfo.CompetitionDuration_CS;
            if (GameInfo.game_state == GameState.World2) {
                if (GameInfo.elapse_time.Minutes >= totalDuration) {
                    StopRobot_and_EndGame();
                }
                else {
                    int elapse_time = GameInfo.elapse_time.Minutes * 60 + GameInfo.elapse_time.Seconds;

                    // Blue and red are handled independently. A held robot has both its real and
                    // virtual speeds zeroed and counts as out of the game for this call.
                    if (GameInfo.BlueTeam.RobA.PenaltyTime > 0 || GameInfo.BlueTeam.bQuit) {
                        AllEntities.Real_Blue.SetSpeed(0, 0);
                        AllEntities.Virtual_Blue.SetSpeed(0, 0, false);
                        GameInfo.BlueTeam.RobA.bInGame = false;
                    }
                    else {
                        AllEntities.Virtual_Blue.ExeAI(elapse_time, 0, 1);
                        GameInfo.BlueTeam.RobA.bInGame = true;
                    }
                    if (GameInfo.RedTeam.RobA.PenaltyTime > 0 || GameInfo.RedTeam.bQuit) {
                        AllEntities.Real_Red.SetSpeed(0, 0);
                        AllEntities.Virtual_Red.SetSpeed(0, 0, false);
                        GameInfo.RedTeam.RobA.bInGame = false;
                    }
                    else {
                        AllEntities.Virtual_Red.ExeAI(elapse_time, 0, 1);
                        GameInfo.RedTeam.RobA.bInGame = true;
                    }
                }
            }
        }

        #endregion
    }
}
