/*
 * Writes and reads INI values through the Win32 profile-string functions in kernel32. The write
 * passes its arguments straight through. The two reads each fill a 255-character buffer. The one
 * without a default treats a blank result as an error, so it logs the error through CCommon and
 * shows the user a message. The overload with a default substitutes that default instead. Both
 * return whatever the buffer holds afterwards.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EhastaksharCommon;
namespace EhastaksharCommon
{
    public class CINIManager
    {
        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
        private static extern long WritePrivateProfileString(
            string section,
            string key,
            string val,
            string filePath);
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(
            string section,
            string key,
            string def,
            System.Text.StringBuilder retVal,
            int size,
            string filePath);

        public static void IniWriteValue(string INIPath,
            string Section, string Key, string Value)
        {
            WritePrivateProfileString(Section,Key,Value,INIPath);
        }

        public static string IniReadValue(string INIPath
            , string Section, string Key)
        {
            System.Text.StringBuilder result = new System.Text.StringBuilder(255);
            try
            {
                // The default passed to Win32 is empty, so a missing file, section or key all look
                // the same as a blank value; the size of 255 includes the terminating null, so at
                // most 254 characters come back.
                GetPrivateProfileString(Section, Key, "", result, 255, INIPath);
                if (result.ToString().Trim().Length == 0)
                {
                    // Throwing sends a blank value into the catch, which logs it and warns the
                    // user; the method then still returns the blank text rather than failing.
                    throw new Exception();
                }
                
            }
            catch (Exception ex)
            {
                CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog("CINIManager", "IniReadValue", "", "", "Exception in IniReadValue", ex);
                MessageBox.Show("INI path/keys not found", "INIReadValue", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            return result.ToString();
        }

        public static string IniReadValue(string INIPath
            , string Section, string Key, string Default)
        {
            System.Text.StringBuilder result = new System.Text.StringBuilder(255);
            try
            {
                GetPrivateProfileString(Section, Key, "", result, 255, INIPath);
                if (result.ToString().Trim().Length == 0)
                {
                    // The default replaces a blank or whitespace-only value, so "  " with default
                    // "10" returns "10".
                    result.Length = 0;
                    result.Append(Default);
                }
            }
            catch (Exception ex)
            {
                CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog("CINIManager", "IniReadValue", "", "", "Exception in IniReadValue", ex);
                MessageBox.Show("INI path/keys not found", "INIReadValue", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            return result.ToString();
        }
    }
}
