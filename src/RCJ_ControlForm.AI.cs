/*
 * Click handlers for the AI buttons on the control form, which act only when one of the two
 * virtual robots is selected. pB_AI maps that robot to its team's RobA record and picks a library
 * through LoadAIForm. It then stores the path and has the robot entity load it, reporting any
 * failure. pB_AIDebug shows the shared debug window aimed at that robot.
 */
using System;
using System.Windows.Forms;
using ZALVETIA.Rescue.Lib;
using CS.Base.Doc;

namespace ZALVETIA.Rescue
{
    public partial class RCJ_ControlForm : Form
    {
        private void pB_AI_Click(object sender, EventArgs e)
        {
            if (!pB_AI.Enabled)
                return;
            GameRobot GIR;
            string title;
            // A real robot or no selection falls through to the message, so only virtual robots
            // can take an AI.
            if (AllEntities.SelectedRobot != null && AllEntities.SelectedRobot == AllEntities.Virtual_Blue)
            {
                GIR = GameInfo.BlueTeam.RobA;
                title = RscSYS.Get("Load AI --- Virtual Blue", "加载AI --- 虚拟蓝队");
            }
            else if (AllEntities.SelectedRobot != null && AllEntities.SelectedRobot == AllEntities.Virtual_Red)
            {
                GIR = GameInfo.RedTeam.RobA;
                title = RscSYS.Get("Load AI --- Virtual Red", "加载AI --- 虚拟红队");
            }
            else
            {
                RscSYS.Show("Please select a virtual robot", "请选择一个虚拟机器人");
                return;
            }
            // The dialog opens on the current path, and cancelling leaves GIR.AIFile untouched.
            LoadAIForm form = new LoadAIForm(GIR.AIFile);
            form.SetTitle(title);
            if (form.ShowDialog() != DialogResult.OK)
                return;
            // The path is saved before loading, so it is kept even when LoadAI then fails.
            GIR.AIFile = form.AIFile;
            // The selection matched a virtual robot above, and this cast takes that robot to be a
            // DIY_WheelWithArm_RobotEntity.
            if (!((DIY_WheelWithArm_RobotEntity)AllEntities.SelectedRobot).LoadAI(GIR.AIFile))
                RscSYS.Show("Cannot load the AI library \"" + GIR.AIFile + "\": the file is missing, is not a library for this system or does not export AI_Run.",
                    "无法加载AI库 \"" + GIR.AIFile + "\"：文件不存在、不是本系统的库或没有导出 AI_Run。");
        }

        private void pB_AIDebug_Click(object sender, EventArgs e)
        {
            int debugRobot;
            if (AllEntities.SelectedRobot != null && AllEntities.SelectedRobot == AllEntities.Virtual_Blue)
                debugRobot = 11;
            else if (AllEntities.SelectedRobot != null && AllEntities.SelectedRobot == AllEntities.Virtual_Red)
                debugRobot = 21;
            else
            {
                RscSYS.Show("Please select a virtual robot", "请选择一个虚拟机器人");
                return;
            }
            // A modeless form that has been closed is disposed, so reopening it needs a new
            // instance.
            if (RobotDebugForm.IsDisposed)
                RobotDebugForm = new RobotDebugInfoForm();
            // 11 selects the blue virtual robot and 21 the red one, as set above.
            RobotDebugForm.DebugRobot = debugRobot;
            RobotDebugForm.Show();
            RobotDebugForm.BringToFront();
        }
    }
}
