/*
 * Starts the real program once for every test in the Program collection. ProgramFixture runs
 * Program.Main, found by reflection, on an STA background thread from the Bin folder. It answers
 * the platform dialog with rB_Open and the message box after it with No, then waits for the
 * control form to finish loading. Dispose stops the two timers on the window thread, kills the
 * simulator the main form started, closes messaging and restores the working directory.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CS.Base.Doc;
using ZALVETIA.Rescue.Lib;
using Xunit;
using Xunit.Abstractions;

[assembly: TestCollectionOrderer("ZALVETIA.Rescue.Tests.ProgramLast", "Rescue.Tests")]

namespace ZALVETIA.Rescue.Tests
{
    /// <summary>The program started as Program.Main starts it, from its own folder, with Advanced answered in the category dialog.</summary>
    public class ProgramFixture : IDisposable
    {
        public readonly CSRSimForm Main;
        public readonly RCJ_ControlForm Control;
        readonly string folder = Environment.CurrentDirectory;

        public ProgramFixture()
        {
            // The working directory is changed before Main runs because the program loads its
            // files relative to it, and it is restored in Dispose.
            Environment.CurrentDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "Bin");
            MethodInfo main = typeof(CSRSimForm).Assembly.GetType("ZALVETIA.Rescue.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            Thread ui = new Thread(() => main.Invoke(null, new object[] { new string[0] }));
            // Windows Forms needs an STA thread, and making it a background thread keeps it from
            // holding the test process open.
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            Ui.Answer("PlatformSlectionForm", f =>
            {
                Ui.Field<RadioButton>(f, "rB_Open").Checked = true;
                Ui.Field<Button>(f, "bt_OK").PerformClick();
            }).Wait();
            Ui.Answer("MessageBoxForm", "No").Wait();
            RCJ_ControlForm control = null;
            // Both checks sit in one condition so control is assigned before bLoaded is read from
            // it by reflection.
            Assert.True(Ui.Until(() => (control = Application.OpenForms.OfType<RCJ_ControlForm>().FirstOrDefault()) != null && Ui.Field<bool>(control, "bLoaded")));
            // An empty Invoke waits for the window thread to handle whatever was queued during
            // loading.
            control.Invoke(new Action(() => { }));
            Control = control;
            Main = Application.OpenForms.OfType<CSRSimForm>().Single();
        }

        public void Dispose()
        {
            Control.Invoke(new Action(() =>
            {
                Ui.Field<System.Windows.Forms.Timer>(Control, "MyUpdate").Stop();
                Ui.Field<System.Windows.Forms.Timer>(Control, "PosHis").Stop();
            }));
            Process sim = Ui.Field<Process>(Main, "process");
            sim.Kill();
            sim.WaitForExit();
            MSG_Manager.Close();
            Environment.CurrentDirectory = folder;
        }
    }

    [CollectionDefinition("Program")]
    public class ProgramCollection : ICollectionFixture<ProgramFixture>
    {
    }

    /// <summary>Runs the program's collection last: its window thread stays up to the end of the run, and under Mono a form shown on the test thread beside it shares the hover and other timers across two message loops.</summary>
    public class ProgramLast : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
        {
            // Sorting on the bool puts false before true, and OrderBy is stable, so the other
            // collections keep their order and "Program" goes last.
            return testCollections.OrderBy(c => c.DisplayName == "Program");
        }
    }

    [Collection("Program")]
    public class StartTests
    {
        readonly ProgramFixture program;

        public StartTests(ProgramFixture program)
        {
            this.program = program;
        }

        [Fact]
        public void The_start_runs_the_simulator_and_loads_the_map_of_the_category_answered()
        {
            Assert.False(Ui.Field<Process>(program.Main, "process").HasExited);
            // Answering rB_Open is expected to select the RWA platform, recorded as "RWA" in
            // SelectedPlatform.txt.
            Assert.Equal("RWA", File.ReadAllText(CSF.Get(CSFolder.MapLibRoot) + "SelectedPlatform.txt"));
            Assert.Equal(RscSYS.RSCAppID.RCJ_Rescue_2018, RscSYS.curPltfm.AppID);
            Assert.StartsWith("RWA", RscSYS.curMap.MapFile);
            Assert.True(File.Exists(CSF.Get(CSFolder.CLR_FieldPack) + "FieldB/Trap.bmp"));
            Assert.True(AllEntities.Field2.IsInTrap(0.85f, 0.05f));
            Assert.Equal("CsBot_Blue", AllEntities.Virtual_Blue.Name);
            Assert.True(program.Control.Visible);
        }
    }
}
