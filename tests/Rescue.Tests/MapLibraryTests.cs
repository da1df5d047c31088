using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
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

        [Theory]
        [InlineData("RWA")]
        [InlineData("RWB")]
        public void Shipped_map_unpacks_to_a_field_pack_that_loads(string category)
        {
            RscSYS.RSCMapLib lib = (RscSYS.RSCMapLib)Archive.LoadObj(CSF.Get(CSFolder.MapLibRoot) + category + "\\DEF.ML", typeof(RscSYS.RSCMapLib), Archive.GetMap());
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
            MethodInfo load = typeof(PlatformSlectionForm).GetMethod("LoadMapLib", BindingFlags.NonPublic | BindingFlags.Instance);
            RscSYS.RSCMapLib lib = (RscSYS.RSCMapLib)load.Invoke(form, new object[] { "RWB\\DEF.ML", RscSYS.LanguageID.EN });
            Assert.Equal("RWB", lib.MapID);
            Assert.Equal("Preliminary Map 1", lib.Maps[0].Name);
            Assert.Null(load.Invoke(form, new object[] { "NONE\\DEF.ML", RscSYS.LanguageID.EN }));
        }

        [Fact]
        public void Registration_stays_refused_by_the_registration_server()
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "Stubs", "RegServer.exe");
            Process server = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" http://127.0.0.1:20521/") { UseShellExecute = false, RedirectStandardOutput = true });
            try
            {
                server.StandardOutput.ReadLine();
                Assert.Equal(RscSYS.RegStatus.Unregistered, RscSYS.GetRegStatus_MapLib("RWA"));
                Assert.Contains("Unregistered", RscSYS.GetRegInfo("RWA"));
            }
            finally
            {
                server.Kill();
            }
        }
    }
}
