using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using LogHandler;

namespace EhastaksharCommon
{
    public class CRegistry
    {
        private static RegistryKey reg;
        private static CLogHandler m_objClogHandlerType = null;

        /// <summary>
        /// Get Default Path for Key Value from Registry
        /// </summary>
        public static int GetDefaultPath(string strPath, ref string strReturnValue)
        {
            try
            {
                reg = Registry.LocalMachine.OpenSubKey(strPath);
                strReturnValue = reg.GetValue("").ToString();
            }
            catch (Exception eGeneralEX)
            {
                MyLogHandler.WriteLog("GetDefaultPath()", "CRegsitry.cs", "High", "", "Could not obtain default path to Key in Registry\n" + eGeneralEX.Message, null);
                return -1;
                
            }
            return 0;
        }

        /// <summary>
        /// Get List of Keys Name from registry
        /// </summary>
        public static int GetKeysName(string strPath, ref string[] strReturnKeysArray)
        {
            try
            {
                reg = Registry.LocalMachine.OpenSubKey(strPath);
                strReturnKeysArray = reg.GetValueNames();
            }
            catch (Exception eGeneralEX)
            {
                MyLogHandler.WriteLog("GetKeysName()", "CRegsitry.cs", "High", "", "Could not obtain Key Names from Registry\n" + eGeneralEX.Message, null);
                return -1;
                
            }
            return 0;
        }

        /// <summary>
        /// This function returns all the names and data of Key names stored in Registry at particular path except the ones specified in 'strNotRequiredKeysArray' string parameter
        /// </summary>
        public static int GetKeysData(string strPath, string[] strNotRequiredKeysArray, ref string[] strReturnValueArray)
        {
            try
            {
                reg = Registry.LocalMachine.OpenSubKey(strPath);
                string[] strKeyValConfigAll = reg.GetValueNames();
                List<string> strKeyValConfigList = new List<string>();
                strKeyValConfigList.AddRange(strKeyValConfigAll);
                if (strNotRequiredKeysArray != null && strNotRequiredKeysArray.Length > 0)
                {
                    foreach (string strKeyToDelete in strNotRequiredKeysArray)
                    {
                        //Remove unwanted key
                        strKeyValConfigList.Remove(strKeyToDelete);
                    }
                }
                string[] strReturnValues = new string[strKeyValConfigList.Count];
                int i = 0;
                foreach (string strDataKey in strKeyValConfigList)
                {
                    strReturnValues.SetValue(reg.GetValue(strDataKey).ToString(), i);
                    ++i;
                }
                strReturnValueArray = strReturnValues;

            }
            catch (Exception eGeneralEX)
            {
                MyLogHandler.WriteLog("GetKeysData()", "CRegsitry.cs", "High", "", "Could not obtain NAmeData Values from Registry\n" + eGeneralEX.Message, null);
                return -1;
                
            }
            return 0;
        }

        /// <summary>
        /// Get Key Value from Registry for particular Key name
        /// </summary>
        public static int GetKeyValue(string strPath, string strKey, ref string strReturnValue)
        {
            try
            {
                reg = Registry.LocalMachine.OpenSubKey(strPath);
                strReturnValue = reg.GetValue(strKey).ToString();
            }
            catch
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Set new Key value for particular Key name in Registry
        /// </summary>
        public static int SetKeyValue(string strPath, string strKey, string strValue)
        {
            try
            {
                reg = Registry.LocalMachine.OpenSubKey(strPath, true);
                reg.SetValue(strKey, strValue);
            }
            catch
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Get List of SubKeys from Registry for particular path
        /// </summary>
        public static int GetSubKeyNames(string strPath, ref string[] strReturnKeysName)
        {
            try
            {
                reg = Registry.LocalMachine.OpenSubKey(strPath);
                strReturnKeysName = reg.GetSubKeyNames();
            }
            catch (Exception eGeneralEX)
            {
                MyLogHandler.WriteLog("GetSubKeyNames()", "CRegsitry.cs", "High", "", "Could not obtain SubKey Names from Registry\n" + eGeneralEX.Message, null);
                return -1;
                
            }
            return 0;
        }

        /// <summary>
        /// Delete Sub Key from registry
        /// </summary>
        public static long DeleteSubKey(string strPath)
        {
            try
            {
                Registry.LocalMachine.DeleteSubKey(strPath);
            }
            catch (Exception eGeneralEX)
            {
                MyLogHandler.WriteLog("DeleteSubKey()", "CRegsitry.cs", "High", "", "Could not Delete SubKey from Registry\n" + eGeneralEX.Message, null);
                return -1;
                
            }
            return 0;
        }

        /// <summary>
        /// Delete key value from registry
        /// </summary>
        public static long DeleteKeyValue(string p_vsPath, string p_vsValueName)
        {
            try
            {
                reg = Registry.LocalMachine.OpenSubKey(p_vsPath, true);
                reg.DeleteValue(p_vsValueName, false);
            }
            catch (Exception eGeneralEX)
            {
                MyLogHandler.WriteLog("DeleteKeyValue()", "CRegsitry.cs", "High", "", "Could not Delete Value from Registry\n" + eGeneralEX.Message, null);
                return -1;
                
            }
            return 0;
        }

        /// <summary>
        /// Create New Sub Key in Registry
        /// </summary>
        public static int CreateSubKey(string strPath, string strKeyName)
        {
            try
            {
                reg = Registry.LocalMachine.OpenSubKey(strPath, true);
                reg.CreateSubKey(strKeyName, RegistryKeyPermissionCheck.ReadWriteSubTree);
            }
            catch (Exception eGeneralEX)
            {
                MyLogHandler.WriteLog("CreateSubKey()", "CRegsitry.cs", "High", "", "Could not Create SubKey in Registry\n" + eGeneralEX.Message, null);
                return -1;
                
            }
            return 0;
        }

        /// <summary>
        /// This function creates the customized Registry Structure
        /// Please Note 
        /// 1)This function is useful to create and check registry path to avoid function creating Registry SubKey only function uses Registry OpenSubKey function
        /// to check Registry SubKey existence.If it exist good but if does nt exist function will create the registry subkey
        /// eg: for path "HKEY_LOCAL_MACHINE/software/EHastakshar/Test1" so if registry as software folder the function need to create only folders EHastakshar/Test1
        /// here 'softeware' is the 'strKeyNames' value to this funcion generated from #strKeyPath value
        /// 
        /// </summary>
        public static int CreateSubKeys(string strKeyPath)
        {
            RegistryKey objRgKey = null;
            string strKey = "";
            string[] strArrSubKeys = null;
            try
            {
                objRgKey = Registry.LocalMachine.OpenSubKey(strKeyPath);
                if (objRgKey == null)
                {
                    strArrSubKeys = strKeyPath.Split(@"\".ToCharArray());
                    for (int i = 0; i < strArrSubKeys.Length; i++)
                    {
                        if (i == 0)
                            objRgKey = Registry.LocalMachine.OpenSubKey(strArrSubKeys[i]);
                        else
                            objRgKey = Registry.LocalMachine.OpenSubKey(strKey + strArrSubKeys[i]);
                        if (objRgKey == null)
                        {
                            objRgKey = Registry.LocalMachine.OpenSubKey(strKey, true);
                            objRgKey.CreateSubKey(strArrSubKeys[i]);
                        }
                        strKey = strKey + strArrSubKeys[i] + @"\";
                    }
                }
            }
            catch (Exception eGeneralEX)
            {
                MyLogHandler.WriteLog("CreateSubKeys()", "CRegsitry.cs", "High", "", "Could not Create SubKeys in Registry\n" + eGeneralEX.Message, null);
                return -1;
            }
            return 0;
        }
        /// <summary>
        /// Created member variable with readonly getter property which returns the 
        /// LogHandler type. Assigns value to it when reference is actually accessed.
        /// This is to give the control over instantiation to the caller module instead 
        /// of the module where from the instantiation is done.
        /// </summary>
        public static CLogHandler MyLogHandler
        {
            get
            {
                if (m_objClogHandlerType == null)
                {
                    //Created instance of CLogHandler
                    m_objClogHandlerType = new CLogHandler();
                    //Assigned LogName
                    m_objClogHandlerType.UserName = Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["ApplicationID"]);
                    m_objClogHandlerType.LogName = System.Configuration.ConfigurationManager.AppSettings["LogPath"];
                    //write flat file only 
                    m_objClogHandlerType.enLogMode = LogHandler.CLogHandler.LogMode.WriteToFile;
                    //Include the name of application in the log data
                    m_objClogHandlerType.ApplicationId = Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["ApplicationID"]);
                }
                return m_objClogHandlerType;
            }
        }
    }
}
