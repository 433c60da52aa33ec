/*
 * Exercises the settings layer the way a calling program would. It covers per-module constant
 * objects, CRegistry values under HKEY_LOCAL_MACHINE, CINIManager INI files, and GetPath, which
 * combines all three to decide where a path setting is read. Each INI test writes into its own
 * fresh temporary folder from NewFolder, so INI files never carry over between tests. Registry
 * values under the application's key do persist, so each registry-dependent test first sets or
 * deletes exactly what it relies on. Only the GetPath test touches the database, for the
 * SystemParam row that selects the INI store for non-"A" lookups.
 */
using System;
using System.IO;
using EhastaksharCommon;
using Xunit;

namespace EhastaksharCommon.Tests
{
    /// <summary>EhastaksharConstant, CRegistry and CINIManager (J13-J15) as a calling program uses them.</summary>
    public class SettingsTests
    {
        /// <summary>
        /// Root of this class's own registry subtree. J14 deletes it whole at its start, so keys
        /// left by an earlier run cannot change what GetSubKeyNames or GetKeysName return.
        /// </summary>
        private const string TestKey = @"SOFTWARE\EhastaksharCommonTests";

        private static string NewFolder()
        {
            // A new GUID formatted with "N" (32 hex digits, no dashes) gives each call a folder
            // that no other test or run shares.
            string l_sFolder = Path.Combine(Path.GetTempPath(), "EhastaksharCommonTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(l_sFolder);
            return l_sFolder;
        }

        [Fact]
        public void J13_ConstantsArePerModule()
        {
            EhastaksharConstant l_objMain = EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar);
            // A second module value, cast from an int, gives that module's own constants object;
            // setting different branch codes on the two shows they are separate instances.
            EhastaksharConstant l_objOther = EhastaksharConstant.MyConstants((EhastaksharCommonModules)2);
            l_objMain.BranchCode = "MUM";
            l_objOther.BranchCode = "DEL";
            // MyConstants hands back the same cached object on a later call for the same module,
            // so a value set on it is seen by every later caller.
            Assert.Same(l_objMain, EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar));
            Assert.Equal("MUM", EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).BranchCode);
            Assert.Equal("EhastaksharTests", l_objMain.ApplicationName);
            // Both samples are made only of letters and digits, yet only "aB3" passes, so the
            // check is narrower than its name; these two cases pin its behaviour for callers.
            Assert.True(EhastaksharConstant.CheckAlphanumeric("aB3"));
            Assert.False(EhastaksharConstant.CheckAlphanumeric("abc1"));
        }

        [Fact]
        public void J13_GetPathPicksRegistryOrIni()
        {
            // Touching TestDb runs its static constructor, which recreates the database file
            // before this test inserts into SystemParam further down.
            TestDb.Open();
            string l_sBase = NewFolder();
            string l_sRegPath = EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).EhastaksharRegPath;
            string l_sPathsKey = l_sRegPath + "Paths";
            string l_sIni = Path.Combine(l_sBase, "EHASTAKSHAR.INI");
            // CRegistry calls return 0 on success; the Paths subkey is created first so that
            // SetKeyValue can write into it.
            Assert.Equal(0, CRegistry.CreateSubKeys(l_sPathsKey));
            // GetPath reads Installation Directory as the base folder, so pointing it at the temp
            // folder makes GetPath look for EHASTAKSHAR.INI there and sets the BaseDir checked
            // below.
            Assert.Equal(0, CRegistry.SetKeyValue(l_sRegPath, "Installation Directory", l_sBase));
            Assert.Equal(0, CRegistry.SetKeyValue(l_sPathsKey, "Download", "/reg/download"));
            // Different values for the same entry in registry and INI show which store each
            // GetPath call actually read.
            CINIManager.IniWriteValue(l_sIni, "Paths", "Download", "/ini/download");
            string l_sName = "";

            // Type "A" takes the storage flag from EHASTAKSHAR.INI; none there means the registry.
            Assert.Equal(0, EhastaksharConstant.GetPath(l_sPathsKey, "Paths", "Download", ref l_sName, "N", "A"));
            // With no REG_INI flag in the INI yet, the value comes from the registry.
            Assert.Equal("/reg/download", l_sName);
            // GetPath also records the Installation Directory as the module's BaseDir.
            Assert.Equal(l_sBase, EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).BaseDir);
            // In "R" mode the call returns 1 while the registry is the store, and -1 once the INI
            // flag selects the INI below; the "N" calls return 0 either way.
            Assert.Equal(1, EhastaksharConstant.GetPath(l_sPathsKey, "Paths", "Download", ref l_sName, "R", "A"));

            CINIManager.IniWriteValue(l_sIni, "SysParamValue911", "REG_INI", "I");
            // Reset, so the next assertion proves that this call filled the name.
            l_sName = "";
            Assert.Equal(0, EhastaksharConstant.GetPath(l_sPathsKey, "Paths", "Download", ref l_sName, "N", "A"));
            Assert.Equal("/ini/download", l_sName);
            Assert.Equal(-1, EhastaksharConstant.GetPath(l_sPathsKey, "Paths", "Download", ref l_sName, "R", "A"));

            // Other types take the flag from SystemParam 911; an empty INI path gets its default, stored.
            TestDb.Insert("SystemParam", "SysParamNo", 911, "SysParamName", "REG_INI", "SysParamValue", "I");
            l_sName = "";
            // Upload exists in neither store. With the INI selected through SystemParam, type "U"
            // builds BaseDir + "\Upload", returns it and writes it into the INI, which the next
            // two assertions read back.
            Assert.Equal(0, EhastaksharConstant.GetPath(l_sPathsKey, "Paths", "Upload", ref l_sName, "N", "U"));
            Assert.Equal(l_sBase + @"\Upload", l_sName);
            Assert.Equal(l_sBase + @"\Upload", CINIManager.IniReadValue(l_sIni, "Paths", "Upload"));
        }

        [Fact]
        public void J13_GetPathStopsWhenTheInstallationDirectoryCannotBeRead()
        {
            string l_sRegPath = EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).EhastaksharRegPath;
            Assert.Equal(0, CRegistry.CreateSubKeys(l_sRegPath + "Paths"));
            Assert.Equal(0, CRegistry.SetKeyValue(l_sRegPath + "Paths", "Download", "/reg/download"));
            // Only Installation Directory is removed (DeleteKeyValue returns 0L) while the Paths
            // value stays, so the missing base folder is the only reason GetPath can fail.
            Assert.Equal(0L, CRegistry.DeleteKeyValue(l_sRegPath, "Installation Directory"));
            string l_sName = "";
            int l_iResult = 0;

            // The failure shows a message box. AnswerMessageBox clicks it away and returns its
            // text, while the lambda captures GetPath's result into l_iResult.
            Assert.Equal("Invalid Registry Value: Installation Directory", UserInput.AnswerMessageBox(
                () => l_iResult = EhastaksharConstant.GetPath(l_sRegPath + "Paths", "Paths", "Download", ref l_sName, "N", "A")));
            // Application.Exit posted a quit message: take it here, so that it ends no later test's message box
            System.Windows.Forms.Application.DoEvents();
            // On this failure GetPath returns -1 and leaves the name as it was.
            Assert.Equal(-1, l_iResult);
            Assert.Equal("", l_sName);
        }

        [Fact]
        public void J14_RegistryKeysAndValues()
        {
            string l_sKey = TestKey + @"\Registry";
            // With false as the second argument, DeleteSubKeyTree does nothing when the key is
            // absent, so a first run and a rerun start from the same empty subtree.
            Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(TestKey, false);
            string l_sValue = "";
            string[] l_asNames = null;
            Assert.Equal(0, CRegistry.CreateSubKeys(l_sKey));
            Assert.Equal(0, CRegistry.SetKeyValue(l_sKey, "Server", "127.0.0.1"));
            Assert.Equal(0, CRegistry.SetKeyValue(l_sKey, "Database", "Ehastakshar"));
            Assert.Equal(0, CRegistry.GetKeyValue(l_sKey, "Server", ref l_sValue));
            Assert.Equal("127.0.0.1", l_sValue);
            // GetKeysData returns the data of the key's values except those whose names are
            // passed; excluding Server leaves only Database's data.
            Assert.Equal(0, CRegistry.GetKeysData(l_sKey, new[] { "Server" }, ref l_asNames));
            Assert.Equal(new[] { "Ehastakshar" }, l_asNames);
            // A DWORD written directly shows that GetKeysData returns non-string data as text:
            // 1433 comes back as "1433".
            Microsoft.Win32.Registry.LocalMachine.OpenSubKey(l_sKey, true).SetValue("Port", 1433, Microsoft.Win32.RegistryValueKind.DWord);
            Assert.Equal(0, CRegistry.GetKeysData(l_sKey, new[] { "Server", "Database" }, ref l_asNames));
            Assert.Equal(new[] { "1433" }, l_asNames);
            // Removed again so that the later GetKeysName check sees only Database.
            Microsoft.Win32.Registry.LocalMachine.OpenSubKey(l_sKey, true).DeleteValue("Port");
            Assert.Equal(0, CRegistry.CreateSubKey(l_sKey, "Versions"));
            Assert.Equal(0, CRegistry.GetSubKeyNames(l_sKey, ref l_asNames));
            // The third argument makes the comparison ignore case.
            Assert.Equal("Versions", Assert.Single(l_asNames), true); // Mono's registry keeps key names in lower case

            Assert.Equal(0L, CRegistry.DeleteKeyValue(l_sKey, "Server"));
            // Reading a value that has been deleted gives -1.
            Assert.Equal(-1, CRegistry.GetKeyValue(l_sKey, "Server", ref l_sValue));
            Assert.Equal(0, CRegistry.GetKeysName(l_sKey, ref l_asNames));
            Assert.Equal(new[] { "Database" }, l_asNames);
            // DeleteSubKey takes the full path of the subkey, whereas CreateSubKey above took
            // parent and name separately.
            Assert.Equal(0L, CRegistry.DeleteSubKey(l_sKey + @"\Versions"));
            Assert.Equal(0, CRegistry.GetSubKeyNames(l_sKey, ref l_asNames));
            Assert.Empty(l_asNames);
        }

        [Fact]
        public void J15_IniWriteAndRead()
        {
            string l_sIni = Path.Combine(NewFolder(), "Settings.ini");
            // The file does not exist yet; the first write creates it inside the fresh folder.
            CINIManager.IniWriteValue(l_sIni, "Mail", "Server", "127.0.0.1");
            CINIManager.IniWriteValue(l_sIni, "Mail", "Port", "25");
            // A second write to the same key replaces the value rather than adding another entry,
            // so "2525" is read back below.
            CINIManager.IniWriteValue(l_sIni, "Mail", "Port", "2525");

            Assert.Equal("127.0.0.1", CINIManager.IniReadValue(l_sIni, "Mail", "Server"));
            Assert.Equal("2525", CINIManager.IniReadValue(l_sIni, "Mail", "Port"));
            // The fourth argument is what IniReadValue returns when the key is absent.
            Assert.Equal("30", CINIManager.IniReadValue(l_sIni, "Mail", "Timeout", "30"));
        }
    }
}
