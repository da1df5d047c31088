using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using CLR;
using CS.Base.Doc;
using Xunit;

namespace ZALVETIA.Rescue.Tests
{
    public class MapLibraryTests
    {
        [Fact]
        public void Encrypted_objects_round_trip_only_with_the_map_key()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ML");
            RscSYS.RSCMapLib lib = new RscSYS.RSCMapLib();
            lib.MapID = "RWX";
            lib.Name = "Test";
            lib.Maps = new System.Collections.Generic.List<RscSYS.RSCMap>();
            lib.Maps.Add(new RscSYS.RSCMap { MapFile = "RWX\\M.CFA", Name = "M" });
            string key = Archive.GetMap();
            Archive.InitString(ref key, 8);
            Archive.SaveObj(lib, lib.GetType(), file, key);

            RscSYS.RSCMapLib back = (RscSYS.RSCMapLib)Archive.LoadObj(file, typeof(RscSYS.RSCMapLib), Archive.GetMap());
            Assert.Equal("RWX", back.MapID);
            Assert.Equal("RWX\\M.CFA", back.Maps[0].MapFile);
            Assert.ThrowsAny<Exception>(() => Archive.LoadObj(file, typeof(RscSYS.RSCMapLib), "wrongkey"));
            File.Delete(file);
        }

        static RscSYS.RSCMapLib LoadMapLib(string category)
        {
            return (RscSYS.RSCMapLib)Archive.LoadObj(CSF.Get(CSFolder.MapLibRoot) + category + "\\DEF.ML", typeof(RscSYS.RSCMapLib), Archive.GetMap());
        }

        /// <summary>
        /// Starts a stub under mono with arguments from app settings. It blocks until the stub
        /// writes its first line, before any request goes to it.
        /// </summary>
        static Process Serve(string stub, string setting)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "Stubs", stub);
            Process server = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + ConfigurationManager.AppSettings[setting]) { UseShellExecute = false, RedirectStandardOutput = true });
            server.StandardOutput.ReadLine();
            return server;
        }

        [Fact]
        public void Shipped_map_unpacks_to_a_field_pack_that_loads()
        {
            RscSYS.RSCMapLib lib = LoadMapLib("RWA");
            string target = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()) + "/";
            Archive.UnZipFolder(CSF.Get(CSFolder.CLR_DataFolder) + lib.Maps[0].MapFile, target, Archive.GetMap());

            Map.VirtualEnv ve = (Map.VirtualEnv)Archive.Load_XMLObj(target + "Field.FD", typeof(Map.VirtualEnv));
            Assert.NotEmpty(ve.World2.FieldObjects);
            Assert.True(File.Exists(target + "FieldB/ObjectBox.bmp"));
            Directory.Delete(target, true);
        }

        [Fact]
        public void DEF_txt_renames_the_maps_of_a_library()
        {
            PlatformSlectionForm form = new PlatformSlectionForm();
            // A library with no file makes LoadMapLib return null instead of throwing.
            RscSYS.RSCMapLib lib = (RscSYS.RSCMapLib)Ui.Call(form, "LoadMapLib", "RWB\\DEF.ML", RscSYS.LanguageID.EN);
            Assert.Equal("RWB", lib.MapID);
            Assert.Equal("Preliminary Map 1", lib.Maps[0].Name);
            Assert.Null(Ui.Call(form, "LoadMapLib", "NONE\\DEF.ML", RscSYS.LanguageID.EN));
        }

        [Fact]
        public void Registration_asked_as_the_category_dialog_asks_stays_refused()
        {
            Process server = Serve("RegServer.exe", "RegServer");
            try
            {
                RscSYS.RSCMapLib lib = LoadMapLib("RWA");
                Assert.Equal(RscSYS.RegStatus.Unregistered, RscSYS.GetRegStatus_MapLib("RWA"));
                // RegMapLib shows a modal refusal on this thread, so the answer must be armed
                // before the call.
                Task refused = Ui.Answer("MessageBoxForm", "OK");
                RscSYS.RegMapLib(ref lib);
                refused.Wait();
                Assert.NotEqual(RscSYS.RegStatus.International, lib.Status);
            }
            finally
            {
                server.Kill();
            }
        }

        [Fact]
        public void The_category_dialog_lists_the_served_messages_and_an_opened_one_stays_read()
        {
            string file = CSF.Get(CSFolder.CurUser) + "MSG.DAT";
            // Starts with no saved file, so no message is already marked viewed.
            File.Delete(file);
            Process server = Serve("MsgServer.exe", "MsgServer");
            try
            {
                string[] listed = null;
                // Armed before Init_MSG, which shows MsgForm modally. The list is expected newest
                // first, and only the opened first item is saved as viewed.
                Task opened = Ui.Answer("MsgForm", f =>
                {
                    ListView list = Ui.Field<ListView>(f, "lv_MSG");
                    listed = list.Items.Cast<ListViewItem>().Select(i => ((MsgForm.MSG_Item)i.Tag).ID).ToArray();
                    list.Items[0].Selected = true;
                    Ui.Field<Button>(f, "bt_Open").PerformClick();
                });
                PlatformSlectionForm form = new PlatformSlectionForm();
                // Gives the form a window handle without showing it.
                Ui.Call(form, "CreateHandle");
                Ui.Call(form, "Init_MSG");
                opened.Wait();
                Assert.Equal(new[] { "EN-0103", "EN-0102", "EN-0101" }, listed);
                List<MsgForm.MSG_Item> saved = (List<MsgForm.MSG_Item>)Archive.Load_XMLObj(file, typeof(List<MsgForm.MSG_Item>));
                Assert.Equal(new[] { "EN-0103" }, saved.Where(m => m.bViewed).Select(m => m.ID));
            }
            finally
            {
                server.Kill();
                File.Delete(file);
            }
        }
    }
}
