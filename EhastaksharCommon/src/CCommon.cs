/*
 * Provides one helper object per module key for a Windows Forms client. Each object owns a lazily
 * created server connection, log handler and encryption helper, and offers form loading, access
 * checks, XML building, license parsing and logging on top of them. GetAceessRights fills an
 * access-rights map through a stored procedure, and SetFormAccessRights and HasAccessRight then
 * read that map, so it must run before them for the menus they ask about. Forms are created by
 * reflection, parented to the MDI window and registered with the window handler. Data rows are
 * turned into attribute-style XML for stored procedures, and license text is parsed into a shared
 * constants object. Static helpers classify characters and read a grid's selected rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Globalization;
using System.ComponentModel;
using System.Diagnostics;
using System.Collections;
using System.Text;
using System.Reflection;
using System.IO;

using MatchConnection;
using LogHandler;
using ZalsaLix;
using C1.Win.C1FlexGrid;
using EhastaksharCommon.UI.Forms;
using EhastaksharCommon.CustomControls;

namespace EhastaksharCommon
{
    /// <summary>
    /// Holds the state that all callers passing the same module key share: connection, log handler,
    /// encryption helper, MDI parent, window handler, status callback and the access-rights map.
    /// Instances come only from MyCommon.
    /// </summary>
    public class CCommon
    {
        private MatchConnection.Connection m_cnCon;
        /// <summary>
        /// Built lazily by LogWrite. WriteLog uses only the Ehastakshar module's instance of it,
        /// whichever instance WriteLog is called on.
        /// </summary>
        private LogHandler.CLogHandler m_objLogHandler;
        private CommonException m_CEobj;
        /// <summary>
        /// Parent window for non-modal forms opened by OpenFormAsChild; null until EhastaksharMDI
        /// is assigned.
        /// </summary>
        private Form m_frmEhastaksharMDI;
        private CWindowHandler m_objWindowHandler;
        private bool m_bolSuppressSessionEndWarning;
        /// <summary>
        /// Static registry keyed by module. Only MyCommon touches it and it only ever adds, so
        /// every instance lives as long as the process.
        /// </summary>
        private static Dictionary<EhastaksharCommonModules, CCommon> m_objCommonObjectsList = new Dictionary<EhastaksharCommonModules, CCommon>();
        private ZalsaLix.CEncryptDecrypt m_objFTILEncryDecry;
        /// <summary>
        /// Computed once when the instance is built, from the application base directory, so later
        /// changes to the working directory do not affect it.
        /// </summary>
        private string m_sImageFolderPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "images");
        /// <summary>
        /// Callback invoked by SetAppStatus; it stays null until it is assigned through
        /// ChangeMatchAppStatus.
        /// </summary>
        private ChangeAppStatus OnChangeAppStatus;
        /// <summary>
        /// Maps a MenuID, held as text, to its access string. GetAceessRights replaces it with a
        /// new empty map at the start of every call, so it holds only the rows returned by the most
        /// recent call.
        /// </summary>
        Dictionary<string, string> m_dicAccessRights = new Dictionary<string, string>();

        /// <summary>
        /// Private, so the only way to get an instance is MyCommon.
        /// </summary>
        private CCommon()
        { 
        }

        /// <summary>
        /// Returns the cached instance for the module, creating and registering it on the first
        /// request. Two calls with the same key return the same object. Different keys get fully
        /// separate connections, access maps and MDI forms.
        /// </summary>
        public static CCommon MyCommon(EhastaksharCommonModules p_vobjModule)
        {
            CCommon objReturn;
            if (m_objCommonObjectsList.ContainsKey(p_vobjModule))
            {
                objReturn = m_objCommonObjectsList[p_vobjModule];
            }
            else
            {
                objReturn = new CCommon();
                m_objCommonObjectsList.Add(p_vobjModule, objReturn);
            }
            return objReturn;
        }

        /// <summary>
        /// Closes the connection and stops logging, but only when a connection was open. A non-zero
        /// p_viCustomNo skips the exit step, so the application keeps running with its connection
        /// released.
        /// </summary>
        public void QuitApplication(int p_viCustomNo, bool p_vbolSuppressSessionEndWarning)
        {
            if (m_cnCon != null)
            {
                m_cnCon.Dispose();
                // Setting the field to null after Dispose means a later read of
                // MyEhastaksharConnection builds a fresh connection instead of returning the
                // disposed one.
                m_cnCon = null;
                // StopLogging is reached only inside this branch, so it is not called when no
                // connection was ever made.
                LogHandler.CLogHandler.StopLogging();
            }
            if (p_viCustomNo == 0)
            {
                // The flag is stored before Application.Exit so that FormClosing and FormClosed
                // handlers raised during the exit can read the new value through
                // SuppressSessionEndWarning.
                SuppressSessionEndWarning = p_vbolSuppressSessionEndWarning;
                Application.Exit();
            }
        }

        /// <summary>
        /// Returns an already open instance of the menu's form when one is found. Otherwise it
        /// loads the menu's assembly, creates the form from its full class name, tags it with the
        /// menu id and registers it with the window handler. The new form is parented to the MDI
        /// window when the menu is not modal, and shown only when p_vbolDisplayForm is true.
        /// Returns null for a null menu or when the form cannot be created.
        /// </summary>
        public Form OpenFormAsChild(EhastaksharTreeNode p_vobjMenu, bool p_vbolDisplayForm)
        {
            if (p_vobjMenu == null)
            {
                return null;
            }
            frmEhastaksharBase objForm = null;
            // IsFormOpen can return true with a null form when the open window of that type does
            // not derive from frmEhastaksharBase. In that case this check falls through and a
            // second instance is created.
            if (IsFormOpen(p_vobjMenu.ClassName, ref objForm))
            {
                if (objForm != null)
                {
                    objForm.Activate();
                    return objForm;
                }
            }

            try
            {
                // Assembly.Load takes an assembly name, not a file path. An assembly that cannot
                // be found throws, and the catch below handles it.
                Assembly objAssembly = Assembly.Load(p_vobjMenu.AssemblyName);
                if (objAssembly != null)
                {
                    // CreateInstance returns null when the type is not in the assembly. The cast
                    // throws InvalidCastException when the type exists but is not a
                    // frmEhastaksharBase; that exception also lands in the catch, with objForm
                    // still null.
                    objForm = (frmEhastaksharBase)objAssembly.CreateInstance(p_vobjMenu.ClassName);

                    if (objForm != null)
                    {
                        // MenuId is assigned before the form is shown, so it is already set when
                        // any of the form's show-time code runs.
                        objForm.MenuId = p_vobjMenu.MenuId;
                        AddFormToWindowList(objForm);
                    }
                }
            }
            catch (Exception er)
            {
                // The failure is logged and shown to the user, and execution continues with a null
                // form, so the method returns null.
                WriteLog(typeof(CCommon).ToString(), "EhastaksharCommon", "1", "", er.ToString(), er);
                MessageBox.Show("Unable to load form" + Environment.NewLine + er.Message, "Ehastakshar",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            if (objForm != null)
            {
                // Only non-modal forms become MDI children, because Windows Forms cannot show a
                // form that has an MdiParent as a modal dialog. If EhastaksharMDI was never set,
                // the parent is null and the form opens as a top-level window.
                if (p_vobjMenu.IsModal == false)
                {
                    objForm.MdiParent = EhastaksharMDI;
                }
                if (p_vbolDisplayForm)
                {
                    if (p_vobjMenu.IsModal)
                    {
                        // ShowDialog blocks until the dialog closes, so for a modal menu the
                        // caller gets the form back only after the user has closed it.
                        objForm.ShowDialog();                        
                    }
                    else
                    {
                        objForm.Show();
                    }
                }                
            }
            return objForm;
        }

        /// <summary>
        /// Registers the form with the window handler and hooks FormClosed so the form is removed
        /// again when it closes. While WindowHandler is unassigned nothing is registered or hooked,
        /// so forms opened before it is set are never tracked.
        /// </summary>
        public void AddFormToWindowList(Form p_vfrmForm)
        {
            if (m_objWindowHandler != null)
            {
                p_vfrmForm.FormClosed += new FormClosedEventHandler(Form_FormClosed);
                m_objWindowHandler.AddWindow(p_vfrmForm);
            }
        }

        /// <summary>
        /// Handler attached by AddFormToWindowList; the sender is the form that has just closed,
        /// and it is removed from the handler's list.
        /// </summary>
        public void Form_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (m_objWindowHandler != null)
            {
                m_objWindowHandler.RemoveWindow((Form)sender);
            }
        }

        /// <summary>
        /// Scans Application.OpenForms and compares each form's full type name, namespace plus
        /// class as GetType().ToString() gives it, with the name passed in; the first match wins.
        /// It returns true even when the matching form is not a frmEhastaksharBase, and then sets
        /// p_robjForm to null. When nothing matches, p_robjForm is left as passed in.
        /// </summary>
        public bool IsFormOpen(string p_vstrFormFullName, ref frmEhastaksharBase p_robjForm)
        {
            foreach(Form objForm in Application.OpenForms)
            {
                if(objForm.GetType().ToString().Equals(p_vstrFormFullName))
                {
                    p_robjForm = objForm as frmEhastaksharBase;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Decrypts through the lazily created encryption helper and returns a code: 0 on success,
        /// the helper's own non-zero code when it reports failure, or -1 when an exception is
        /// thrown. The plain text is written only on success. On a reported failure
        /// p_rsDecryPassword is left unchanged; on an exception it is set to empty.
        /// </summary>
        public long GetDecryptedPassword(string p_vsEncryPassword, ref string p_rsDecryPassword,
                                         ref string p_rsErrorDesc)
        {
            long functionReturnValue = -1;
            try
            {
                // Buffer handed to Decrypt by reference to receive the plain-text bytes.
                byte[] l_abDecryPassword = new byte[1000];
                string l_sLogPassword = "";

                functionReturnValue = EncryptDecrypt.Decrypt(p_vsEncryPassword, ref l_abDecryPassword,
                                                             ref l_sLogPassword, ref p_rsErrorDesc);

                if (functionReturnValue == 0)
                {
                    // The bytes are read as UTF-16 little-endian text (Encoding.Unicode), so each
                    // two bytes make one character. Every byte of the array, as it stands after
                    // Decrypt, is decoded.
                    p_rsDecryPassword = System.Text.Encoding.Unicode.GetString(l_abDecryPassword);
                }
                else
                {
                    WriteLog("EncDec", "CCommon/GetDecryptPassword/InternalErrorFromEnCr.dll", "High", "",
                             p_rsErrorDesc, null);
                    return functionReturnValue;
                }
            }
            catch (Exception ex)
            {
                p_rsDecryPassword = "";
                functionReturnValue = -1;
                p_rsErrorDesc = ex.Message;
                WriteLog(ex.Source, "CCommon/GetDecryptPassword", "High", "", p_rsErrorDesc, null);

            }
            return functionReturnValue;
        }

        /// <summary>
        /// Returns 0 on success and -1 otherwise. An empty result from FTAlgoDecrypt is the failure
        /// signal. The library receives the arguments in the order system1, cipher text, system2. A
        /// null result makes Equals throw NullReferenceException, which the catch turns into -1
        /// with that exception's message.
        /// </summary>
        public long GetFTAlgoDecryptedPassword(string p_vsSystem1, string p_vsSystem2, string p_vsEncryPassword,
                                               ref string p_rsDecryPassword, ref string p_rsErrorDesc)
        {
            long functionReturnValue = 0;
            try
            {
                p_rsDecryPassword = EncryptDecrypt.FTAlgoDecrypt(p_vsSystem1, p_vsEncryPassword, p_vsSystem2);
                if (p_rsDecryPassword.Equals(""))
                {
                    p_rsErrorDesc = "Unable To Decrypt Password";
                    WriteLog("EncDec", "CCommon/GetFTAlgoDecryptedPassword", "High", "", p_rsErrorDesc, null);
                    return -1;
                }
            }
            catch (Exception ex)
            {
                functionReturnValue = -1;
                p_rsErrorDesc = ex.Message;
                WriteLog(ex.Source, "CCommon/GetFTAlgoDecryptedPassword", "High", "", p_rsErrorDesc, null);
            }
            return functionReturnValue;
        }
        /// <summary>
        /// Returns 0 on success and -1 when the result is empty or an exception is thrown.
        /// FTAlgoEncrypt fills p_rsSystem2 by reference alongside the cipher text it returns. When
        /// the call throws, p_rsEncryPassword keeps the value it had before, because the assignment
        /// never happens.
        /// </summary>
        public long GetFTAlgoEncryptedPassword(string p_vsSystem1, string p_vsLogPassword, ref string p_rsEncryPassword,
                                               ref string p_rsSystem2, ref string p_rsErrorDesc)
        {
            long functionReturnValue = 0;
            try
            {
                p_rsEncryPassword = EncryptDecrypt.FTAlgoEncrypt(p_vsSystem1, p_vsLogPassword, ref p_rsSystem2);
                if (p_rsEncryPassword.Equals(""))
                {
                    p_rsErrorDesc = "Unable To Encrypt Password";
                    WriteLog("EncDec", "CCommon/GetFTAlgoEncryptedPassword", "High", "", p_rsErrorDesc, null);
                    return -1;
                }
            }
            catch (Exception ex)
            {
                functionReturnValue = -1;
                p_rsErrorDesc = ex.Message;
                WriteLog(ex.Source, "CCommon/GetFTAlgoEncryptedPassword", "High", "", p_rsErrorDesc, null);
            }
            return functionReturnValue;
        }

        /// <summary>
        /// Loads the current user's access strings for the menu rows that the stored procedure
        /// returns under the node's parent menu, then checks the node itself. Returns -1 when the
        /// call fails or the procedure's return code is null, cannot be converted, or is non-zero.
        /// Returns 1 when the node's own row has the access string 000000, and 0 otherwise,
        /// including when the node has no row. The map is cleared first and every -1 path returns
        /// before it is filled, so after a -1 the map is empty and SetFormAccessRights hides every
        /// button.
        /// </summary>
        public long GetAceessRights(EhastaksharTreeNode p_vobjTreeNode, ref string p_rsErrorMsg)
        {
            try
            {
                int l_viUserNo;
                DataSet l_objDataSet;
                string l_sErrMsg;
                CallaLio.InOutParameter[] l_aobjParameters;
                int l_iReturnCode;
                DataTable l_dtMenu;
                int i;

                m_dicAccessRights = new Dictionary<string, string>();
                // The user number comes from the shared constants object of the Ehastakshar
                // module, not from this instance's module.
                l_viUserNo = EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).UserNo;

                l_objDataSet = new DataSet();
                l_sErrMsg = "";

                //Build the input parameters
                l_aobjParameters = new CallaLio.InOutParameter[3];
                l_aobjParameters[0] = new CallaLio.InOutParameter();
                l_aobjParameters[0].ParamDbType = System.Data.DbType.Int32;
                l_aobjParameters[0].ParamInOut = l_aobjParameters[0].ParamIn;
                l_aobjParameters[0].ParamName = "UserNo";
                l_aobjParameters[0].ParamValue = l_viUserNo.ToString();

                l_aobjParameters[1] = new CallaLio.InOutParameter();
                l_aobjParameters[1].ParamDbType = System.Data.DbType.Int32;
                l_aobjParameters[1].ParamInOut = l_aobjParameters[1].ParamIn;
                l_aobjParameters[1].ParamName = "ParentMenuId";
                l_aobjParameters[1].ParamValue = p_vobjTreeNode.ParentMenuId;

                l_aobjParameters[2] = new CallaLio.InOutParameter();
                l_aobjParameters[2].ParamDbType = System.Data.DbType.Int32;
                // The third parameter is an output slot of size 8. The procedure fills it with its
                // return code, which is read back through ParamOutPut after the call.
                l_aobjParameters[2].ParamInOut = l_aobjParameters[2].ParamOut;
                l_aobjParameters[2].ParamName = "ReturnCode";
                l_aobjParameters[2].ParamSize = 8;

                // GetDataset returns 0 on success, and the output parameter is inspected only when
                // the call itself succeeded. The query runs on this instance's own connection.
                if (MyEhastaksharConnection.GetDataset("stp_GetMatchMenu", CallaLio.MatchCommandType.SP,
                                                       l_aobjParameters, ref l_objDataSet,
                                                       ref l_sErrMsg).Equals(0L))
                {
                    // A null output means the procedure did not set its return code; this is
                    // treated as failure before any conversion is tried.
                    if (l_aobjParameters[2].ParamOutPut == null)
                    {
                        p_rsErrorMsg = "Unable To find Group or Category Details of User " + l_viUserNo +
                                        ", Return code: null, Parent Menu ID: " + p_vobjTreeNode.ParentMenuId;
                        WriteLog("EhastaksharCommon.CCommon", "", "", "", p_rsErrorMsg, null);
                        return -1;
                    }

                    l_iReturnCode = -1;
                    try
                    {
                        // Convert.ToInt32 accepts numeric types and numeric strings. A value it
                        // cannot convert ends in one of the two catches below, and both return -1.
                        l_iReturnCode = Convert.ToInt32(l_aobjParameters[2].ParamOutPut);
                    }
                    catch (InvalidCastException ex)
                    {
                        p_rsErrorMsg = "Unable To parse return code from SP-stp_GetEhastaksharMenu, Parent Menu ID: " +
                                       p_vobjTreeNode.ParentMenuId + "Exception: " + ex.ToString();
                        WriteLog("EhastaksharCommon.CCommon", "", "", "", p_rsErrorMsg, null);
                        return -1;
                    }
                    catch (Exception ex)
                    {
                        p_rsErrorMsg = "Unable To parse return code from SP-stp_GetEhastaksharMenu, Parent Menu ID: " +
                                       p_vobjTreeNode.ParentMenuId + "Exception: " + ex.ToString();
                        WriteLog("EhastaksharCommon.CCommon", "", "", "", p_rsErrorMsg, null);
                        return -1;
                    }

                    if (l_iReturnCode != 0)
                    {
                        p_rsErrorMsg = "Unable To find Group or Category Details of User " + l_viUserNo +
                                       ", Return code: " + l_iReturnCode +
                                       ", Parent Menu ID: " + p_vobjTreeNode.ParentMenuId;
                        WriteLog("EhastaksharCommon.CCommon", "", "", "", p_rsErrorMsg, null);
                        return -1;
                    }

                    // When the result has no table, the map stays empty and the method goes on to
                    // return 0.
                    if (l_objDataSet.Tables.Count > 0)
                    {
                        l_dtMenu = l_objDataSet.Tables[0];
                        // Both columns must be present for the map to be filled. Otherwise the
                        // problem is only logged, and the lookup below still runs against the same
                        // table.
                        if (l_dtMenu.Columns.Contains("MenuID") && l_dtMenu.Columns.Contains("AccessRight"))
                        {
                            for (i = 0; i < l_dtMenu.Rows.Count; i++)
                            {
                                // When MenuID is duplicated, the first access string is kept and
                                // later rows are skipped, so Add never throws on a repeated key.
                                if (!m_dicAccessRights.ContainsKey(l_dtMenu.Rows[i]["MenuID"].ToString()))
                                {
                                    m_dicAccessRights.Add(l_dtMenu.Rows[i]["MenuID"].ToString(),
                                                          l_dtMenu.Rows[i]["AccessRight"].ToString());
                                }
                            }
                        }
                        else
                        {
                            WriteLog("EhastaksharCommon.CCommon", "", "", "",
                                     "Incorrect table returned from SP - stp_GetEhastaksharMenu - , Parent Menu ID: " +
                                     p_vobjTreeNode.ParentMenuId, null);
                        }

                        DataRow[] l_arrFilter;
                        // The filter is built as a numeric DataTable expression; for example,
                        // MenuId 42 gives MenuID=42. Only the first matching row is checked.
                        l_arrFilter = l_dtMenu.Select("MenuID=" + p_vobjTreeNode.MenuId);
                        if (l_arrFilter.Length > 0)
                        {
                            // Only the exact string 000000, after trimming, yields 1. An access
                            // string with any 1 in it, such as 100000, leaves the result at 0.
                            if (l_arrFilter[0]["AccessRight"].ToString().Trim() == "000000")
                            {
                                return 1;
                            }
                        }
                    }
                }
                else
                {
                    p_rsErrorMsg = "Unable To Retrive Access Rights Details. SP-stp_GetEhastaksharMenu. Parent Menu ID: " +
                                   ", Parent Menu ID: " + p_vobjTreeNode.ParentMenuId;
                    WriteLog("EhastaksharCommon.CCommon", "EhastaksharCommon\\CCommon\\AccessRights", "High", "",
                             l_sErrMsg, null);
                    return -1;
                }

            }
            catch (Exception ex)
            {
                p_rsErrorMsg = ex.Message;
                WriteLog(ex.Source, "CCommon\\GetAccessRights", "High", "", ex.ToString(), null);
            }
            return 0;
        }



        /// <summary>
        /// Sends the requested parameter numbers to stp_GetSystemParamVal as one XML string and
        /// returns the first result table through p_rdtSysParamVal. Returns 0 on success. Returns
        /// -1 on a null array, a failed call, a non-zero or unconvertible return code, or any
        /// exception. p_rdtSysParamVal is written only on the success path.
        /// </summary>
        public long GetSysParamNoVal(int[] p_viSysParamNos, ref DataTable p_rdtSysParamVal, ref string p_rsErrorMsg)
        {

            try
            {
                if (p_viSysParamNos == null)
                {
                    p_rsErrorMsg = "Unable To Retreive System Param Values. Reason: Null Object reference";
                    WriteLog("EhastaksharCommon.CCommon", "", "", "",
                             "Method: GetSystemParamVal" + Environment.NewLine + "Msg: " + p_rsErrorMsg, null);
                    return -1;
                }

                StringBuilder l_sbXml = new StringBuilder("");

                l_sbXml.Append("<Master>");
                // Each number becomes one ROW element: [3, 7] builds <Master><ROW
                // SystemParamNo="3" /><ROW SystemParamNo="7" /></Master>, and an empty array sends
                // <Master></Master>. The values are ints, so no XML escaping is needed.
                for (int l_viCounter = 0; l_viCounter < p_viSysParamNos.Length; l_viCounter++)
                {
                    l_sbXml.Append("<ROW SystemParamNo=\"" + p_viSysParamNos[l_viCounter] + "\" />");
                }
                l_sbXml.Append("</Master>");

                DataSet l_objDataSet = new DataSet();
                string l_sErrMsg = "";

                //Build the input parameters
                CallaLio.InOutParameter[] l_aobjParameters = new CallaLio.InOutParameter[2];
                l_aobjParameters[0] = new CallaLio.InOutParameter();
                l_aobjParameters[0].ParamDbType = System.Data.DbType.String;
                l_aobjParameters[0].ParamInOut = l_aobjParameters[0].ParamIn;
                l_aobjParameters[0].ParamName = "SysParamXML";
                l_aobjParameters[0].ParamValue = l_sbXml.ToString();

                l_aobjParameters[1] = new CallaLio.InOutParameter();
                l_aobjParameters[1].ParamDbType = System.Data.DbType.Int32;
                l_aobjParameters[1].ParamInOut = l_aobjParameters[1].ParamOut;
                l_aobjParameters[1].ParamName = "ReturnCode";
                l_aobjParameters[1].ParamSize = 8;

                if (MyEhastaksharConnection.GetDataset("stp_GetSystemParamVal", CallaLio.MatchCommandType.SP,
                                                       l_aobjParameters, ref l_objDataSet,
                                                       ref l_sErrMsg).Equals(0L))
                {

                    int l_iReturnCode;

                    // Convert.ToInt32 returns 0 for a null object, so a procedure that leaves the
                    // output unset passes the check below. A value that cannot be converted raises
                    // an exception handled by one of the catches at the end.
                    l_iReturnCode = Convert.ToInt32(l_aobjParameters[1].ParamOutPut);

                    if (l_iReturnCode != 0)
                    {
                        p_rsErrorMsg = "Unable To find System Param Values";
                        WriteLog("EhastaksharCommon.CCommon", "", "", "",
                                 "Method: GetSystemParamVal" + Environment.NewLine + "Msg: " + p_rsErrorMsg, null);
                        return -1;
                    }

                    if (l_objDataSet != null)
                    {
                        // Tables[0] throws when the DataSet holds no table. The general catch then
                        // returns -1 with that exception's message.
                        p_rdtSysParamVal = l_objDataSet.Tables[0];
                    }
                }
                else
                {
                    p_rsErrorMsg = "Unable To Retreive System Param Values";
                    WriteLog("EhastaksharCommon.CCommon", "", "", "",
                             "Method: GetSystemParamVal" + Environment.NewLine + "Conn Msg: " + l_sErrMsg, null);
                    return -1;
                }
            }
            catch (InvalidCastException ex)
            {
                p_rsErrorMsg = "Unable To parse return code from SP - stp_GetSystemParamVal";
                WriteLog(ex.Source, "CCommon\\GetSystemParamVal", "Low", "", ex.ToString(), null);
                return -1;
            }

            catch (Exception ex)
            {
                p_rsErrorMsg = ex.Message;
                WriteLog(ex.Source, "CCommon\\GetSystemParamVal", "Low", "", ex.ToString(), null);
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Shows or hides the View, Filter, New, Modify and Delete items of the menu strip from the
        /// access string stored for the menu. A menu absent from the map, for example when
        /// GetAceessRights has not run for its parent or returned -1, gets all five hidden.
        /// Example: 110100 shows View, Filter, New and Delete and hides Modify. The stored string
        /// needs at least four characters here; a shorter one makes Substring throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void SetFormAccessRights(ref FTMasterMenuStrip p_rmenuStrip, int p_viMenuId)
        {
            if (!m_dicAccessRights.ContainsKey(p_viMenuId.ToString()))
            {
                p_rmenuStrip.View.Visible = false;
                p_rmenuStrip.Filter.Visible = false;
                p_rmenuStrip.New.Visible = false;
                p_rmenuStrip.Modify.Visible = false;
                p_rmenuStrip.Delete.Visible = false;
                return;
            }

            string l_sAccessValue = m_dicAccessRights[p_viMenuId.ToString()];
            /*
             6 character string, '1' = allowed, '0' = not allowed
		
1st character - View
2nd character - New / Insert
3rd character - Modify
4th character - Delete
5th character - Maker Actions
6th character - Approver Actions
             */
            p_rmenuStrip.View.Visible = GetBooleanValue(l_sAccessValue.Substring(0, 1));
            // Filter has no character of its own and is shown exactly when View is. The fifth and
            // sixth characters are not read by this method.
            p_rmenuStrip.Filter.Visible = GetBooleanValue(l_sAccessValue.Substring(0, 1));

            p_rmenuStrip.New.Visible = GetBooleanValue(l_sAccessValue.Substring(1, 1));

            p_rmenuStrip.Modify.Visible = GetBooleanValue(l_sAccessValue.Substring(2, 1));

            p_rmenuStrip.Delete.Visible = GetBooleanValue(l_sAccessValue.Substring(3, 1));
        }

        /// <summary>
        /// Returns 0 when the right is granted, 1 when it is denied, and -1 when the menu is not in
        /// the map or the enum value is not one of the six handled. Each right reads one position
        /// of the stored string: View 0, Insert 1, Update 2, Delete 3, Maker 4, Checker 5. Example:
        /// with 100001, View gives 0, Insert gives 1 and Checker gives 0. A stored string too short
        /// for the position read throws ArgumentOutOfRangeException.
        /// </summary>
        public short HasAccessRight(AccessRight p_vobjAccessRight, int p_viMenuID)
        {
            if (!m_dicAccessRights.ContainsKey(p_viMenuID.ToString()))
            {
                return -1;
            }

            string l_sAccessValue = m_dicAccessRights[p_viMenuID.ToString()];
            switch (p_vobjAccessRight)
            {
                case AccessRight.View:
                    if (GetBooleanValue(l_sAccessValue.Substring(0, 1)))
                    {
                        return 0;
                    }
                    else
                    {
                        return 1;
                    }
                case AccessRight.Insert:
                    if (GetBooleanValue(l_sAccessValue.Substring(1, 1)))
                    {
                        return 0;
                    }
                    else
                    {
                        return 1;
                    }
                case AccessRight.Update:
                    if (GetBooleanValue(l_sAccessValue.Substring(2, 1)))
                    {
                        return 0;
                    }
                    else
                    {
                        return 1;
                    }
                case AccessRight.Delete:
                    if (GetBooleanValue(l_sAccessValue.Substring(3, 1)))
                    {
                        return 0;
                    }
                    else
                    {
                        return 1;
                    }
                case AccessRight.Maker:
                    if (GetBooleanValue(l_sAccessValue.Substring(4, 1)))
                    {
                        return 0;
                    }
                    else
                    {
                        return 1;
                    }
                case AccessRight.Checker:
                    if (GetBooleanValue(l_sAccessValue.Substring(5, 1)))
                    {
                        return 0;
                    }
                    else
                    {
                        return 1;
                    }
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Only the exact one-character string 1 counts as allowed. A 0, a space or any other
        /// character is treated as not allowed.
        /// </summary>
        private bool GetBooleanValue(string p_vsBitValue)
        {
            if (p_vsBitValue == "1")
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Reports whether any column's current value differs from its original value, comparing
        /// the boxed values with object.Equals. Rows that are not Modified give false: added rows
        /// lack an Original version and deleted rows lack a Current one. A Modified row whose
        /// values were all edited back to their starting values also gives false. DBNull equals
        /// DBNull, so a null that stays null is not a change.
        /// </summary>
        public bool IsRowChanged(DataRow p_objRow)
        {
            if (p_objRow == null)
            {
                return false;
            }
            DataTable l_dtSource = p_objRow.Table;
            if (l_dtSource == null)
            {
                return false;
            }
            if (p_objRow.HasVersion(DataRowVersion.Current) && p_objRow.HasVersion(DataRowVersion.Original))
            {
                if (p_objRow.RowState == DataRowState.Modified)
                {
                    for (int col = 0; col < l_dtSource.Columns.Count; col++)
                    {
                        if (!p_objRow[col, DataRowVersion.Current].Equals(p_objRow[col, DataRowVersion.Original]))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Used to prepare XML for 'Select' (GetDateset) database operation
        /// </summary>
        /// <param name="p_vhstFilters">Hashtable of ColumnName & Value</param>
        /// <returns>XML string based on Hashtable</returns>
        [Description("Prepares XML for 'Select' database operation")]
        public string PrepareXML(Hashtable p_vhstFilters)
        {
            // A null table yields an empty string rather than an empty Master element.
            if (p_vhstFilters == null)
            {
                return "";
            }

            StringBuilder l_sbXml = new StringBuilder("");
            l_sbXml.Append("<Master><ROW ");
            // Every entry becomes one attribute of a single ROW element. Keys are written as
            // given, while values are escaped by FormatXMLData. Hashtable enumeration order is not
            // insertion order, so the order of the attributes can vary. Example: {Code: A&B} gives
            // <Master><ROW Code="A&amp;B" /></Master>, and an empty table gives <Master><ROW
            // /></Master>. A null value makes entry.Value.ToString() throw.
            foreach (DictionaryEntry entry in p_vhstFilters)
            {
                l_sbXml.Append(entry.Key.ToString() + "=\"" + FormatXMLData(entry.Value.ToString()) + "\" ");
            }
            l_sbXml.Append("/></Master>");
            return l_sbXml.ToString();
        }


        /// <summary>
        /// Used to prepare XML for 'Insert', 'Update' or 'Delete' (ExecuteQuery) database operation
        /// </summary>
        /// <param name="p_vobjDBOperation">Insert/Update/Delete</param>
        /// <param name="p_vobjDateFormat">Date Format Standard/Detailed</param>
        /// <param name="p_vdtSource">DataTable to be used as source</param>
        /// <returns>XML string based on Hashtable</returns>
        [Description("Prepares XML for 'Insert', 'Update' or 'Delete' database operation")]
        public string PrepareXML(DBOperation p_vobjDBOperation, DateFormat p_vobjDateFormat, DataTable p_vdtSource)
        {
            // Delegates with p_vbolIncludeOriginal set to false, so updates carry only the current
            // values.
            return PrepareXML(p_vobjDBOperation, p_vobjDateFormat, p_vdtSource, false);
        }

        /// <summary>
        /// Used to prepare XML for 'Insert', 'Update' or 'Delete' (ExecuteQuery) database operation
        /// </summary>
        /// <param name="p_vobjDBOperation">Insert/Update/Delete</param>
        /// <param name="p_vobjDateFormat">Date Format Standard/Detailed</param>
        /// <param name="p_vbolIncludeOriginal">Want to include original column in XML</param>
        /// <param name="p_vdtSource">DataTable to be used as source</param>
        /// <returns>XML string based on Hashtable</returns>
        [Description("Prepares XML for 'Insert', 'Update' or 'Delete' database operation")]
        public string PrepareXML(DBOperation p_vobjDBOperation, DateFormat p_vobjDateFormat, DataTable p_vdtSource, bool p_vbolIncludeOriginal)
        {
            if (p_vdtSource == null)
            {
                return "";
            }

            // ShortDate writes dates as eight digits, year then month then day; any other format
            // adds the time of day with milliseconds. Both patterns are applied with the invariant
            // culture, so the output does not depend on the machine's regional settings.
            string DateTimeStandard;
            if (p_vobjDateFormat == DateFormat.ShortDate)
            {
                DateTimeStandard = "yyyyMMdd";
            }
            else
            {
                DateTimeStandard = "yyyyMMdd HH:mm:ss.fff";
            }

            bool l_Updatable;
            StringBuilder l_sbXml = new StringBuilder("");
            l_sbXml.Append("<Master>");
            // One ROW element is written for every row in the table, whatever its RowState. For
            // operations other than Insert, Update and Delete, each row becomes an empty ROW
            // element.
            for (int row = 0; row < p_vdtSource.Rows.Count; row++)
            {
                l_sbXml.Append("<ROW ");
                //Since xml is required only for the columns to be updated
                //or to be accessed during delete, the data is selected accordingly
                if (p_vobjDBOperation == DBOperation.Insert || p_vobjDBOperation == DBOperation.Update ||
                    p_vobjDBOperation == DBOperation.Delete)
                {
                    for (int col = 0; col < p_vdtSource.Columns.Count; col++)
                    {
                        if (p_vdtSource.Columns[col].ExtendedProperties != null)
                        {
                            //check for Updatable Property                            
                            l_Updatable = false;
                            // A column is written only when its ExtendedProperties mark it
                            // Updatable with the value Y, or contain a Unique key with any value.
                            // All other columns are left out of the XML.
                            if (p_vdtSource.Columns[col].ExtendedProperties.Contains("Updatable") &&
                                p_vdtSource.Columns[col].ExtendedProperties["Updatable"].Equals("Y"))
                            {
                                l_Updatable = true;
                            }
                            else if (p_vdtSource.Columns[col].ExtendedProperties.Contains("Unique"))
                            {
                                l_Updatable = true; //Compare Column With Old Data Also
                            }

                            if (l_Updatable)
                            {
                                // The Old/New pair is used only for an Update with
                                // p_vbolIncludeOriginal true and a row that has both versions. An
                                // added row has no Original version, so it falls through to the
                                // plain form below. Example: Qty changed from 5 to 7 gives
                                // QtyOld="5" QtyNew="7".
                                if (p_vobjDBOperation == DBOperation.Update && p_vbolIncludeOriginal != false &&
                                    p_vdtSource.Rows[row].HasVersion(DataRowVersion.Current) &&
                                    p_vdtSource.Rows[row].HasVersion(DataRowVersion.Original))
                                {
                                    if (p_vdtSource.Columns[col].DataType.ToString().Equals("System.DateTime") == false)
                                    {
                                        // A DBNull version is left out entirely, so a column that
                                        // was null before the edit gets only its New attribute.
                                        if (p_vdtSource.Rows[row][col, DataRowVersion.Original].GetType().ToString() != "System.DBNull")
                                        {
                                            l_sbXml.Append(p_vdtSource.Columns[col].ColumnName + "Old=\"" +
                                                   FormatXMLData(p_vdtSource.Rows[row][col, DataRowVersion.Original].ToString()).Trim() + "\" ");
                                        }

                                        if (p_vdtSource.Rows[row][col, DataRowVersion.Current].GetType().ToString() != "System.DBNull")
                                        {
                                            l_sbXml.Append(p_vdtSource.Columns[col].ColumnName + "New=\"" +
                                                   FormatXMLData(p_vdtSource.Rows[row][col, DataRowVersion.Current].ToString()).Trim() + "\" ");
                                        }
                                    }
                                    else
                                    {
                                        // For DateTime columns the row's default-version value is
                                        // tested first. DBNull.ToString() is empty, so a date that
                                        // is currently null skips both attributes.
                                        if (p_vdtSource.Rows[row][col].ToString().Trim() != "")
                                        {
                                            if (p_vdtSource.Rows[row][col, DataRowVersion.Original].GetType().ToString() != "System.DBNull")
                                            {
                                                // The cast assumes the stored Original value is a
                                                // DateTime. It is formatted with the chosen pattern,
                                                // then escaped and trimmed.
                                                l_sbXml.Append(p_vdtSource.Columns[col].ColumnName + "Old=\"" +
                                                       FormatXMLData(
                                                           ((DateTime)
                                                            p_vdtSource.Rows[row][col, DataRowVersion.Original]).
                                                               ToString(DateTimeStandard, CultureInfo.InvariantCulture)).Trim() + "\" ");
                                            }

                                            if (p_vdtSource.Rows[row][col, DataRowVersion.Current].GetType().ToString() != "System.DBNull")
                                            {
                                                l_sbXml.Append(p_vdtSource.Columns[col].ColumnName + "New=\"" +
                                                       FormatXMLData(
                                                           ((DateTime)
                                                            p_vdtSource.Rows[row][col, DataRowVersion.Current]).
                                                               ToString(DateTimeStandard, CultureInfo.InvariantCulture)).Trim() + "\" ");

                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Plain form: one attribute named after the column, holding
                                    // the current value escaped and then trimmed. DBNull values
                                    // are omitted.
                                    if (p_vdtSource.Columns[col].DataType.ToString().Equals("System.DateTime") == false)
                                    {
                                        if (p_vdtSource.Rows[row][col].GetType().ToString() != "System.DBNull")
                                        {
                                            l_sbXml.Append(p_vdtSource.Columns[col].ColumnName + "=\"" +
                                                   FormatXMLData(p_vdtSource.Rows[row][col].ToString()).Trim() + "\" ");
                                        }
                                    }
                                    else
                                    {
                                        // Null dates are skipped by the same empty-string test,
                                        // and the others are formatted with the chosen pattern.
                                        if (p_vdtSource.Rows[row][col].ToString().Trim() != "")
                                        {
                                            l_sbXml.Append(p_vdtSource.Columns[col].ColumnName + "=\"" +
                                                   FormatXMLData(((DateTime)p_vdtSource.Rows[row][col]).ToString(DateTimeStandard, CultureInfo.InvariantCulture)).Trim() + "\" ");
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                l_sbXml.Append("/>");
            }
            l_sbXml.Append("</Master>");
            return l_sbXml.ToString();
        }

        /// <summary>
        /// Used to format special characters in input param,
        /// before copying it into XML
        /// </summary>
        /// <param name="p_vstrInput">input string</param>
        /// <returns>string with formatted special characters</returns>
        public string FormatXMLData(string p_vstrInput)
        {
            // Null becomes an empty string, so callers can pass text that may be null without
            // checking it first.
            if (p_vstrInput == null)
            {
                return "";
            }
            string l_str;
            l_str = p_vstrInput;
            // The ampersand is replaced first; replacing it later would turn the &lt; and similar
            // entities produced below into &amp;lt;. Example: a<b "c" becomes a&lt;b
            // &quot;c&quot;.
            l_str = l_str.Replace("&", "&amp;");
            l_str = l_str.Replace("<", "&lt;");
            l_str = l_str.Replace(">", "&gt;");
            l_str = l_str.Replace("'", "&apos;");
            l_str = l_str.Replace("\"", "&quot;");
            return l_str;
        }

        /// <summary>
        /// Used to get DataTable with the changed rows from a given datatable
        /// </summary>
        /// <param name="p_vdtSource">Source Table</param>
        /// <returns>DataTable with Modified rows</returns>
        public DataTable GetDataTableChanges(DataTable p_vdtSource)
        {
            if (p_vdtSource == null)
            {
                return null;
            }
            // Works on a copy, so the caller's table and its row states are left untouched.
            System.Data.DataTable l_dtFromServer = p_vdtSource.Copy();

            //Verify whether value of control is modified
            bool l_bolChanged;
            for (int rowcount = 0; rowcount < l_dtFromServer.Rows.Count; rowcount++)
            {
                l_bolChanged = false;
                if (l_dtFromServer.Rows[rowcount].HasVersion(System.Data.DataRowVersion.Current) &&
                    l_dtFromServer.Rows[rowcount].HasVersion(System.Data.DataRowVersion.Original))
                {
                    if (l_dtFromServer.Rows[rowcount].RowState == System.Data.DataRowState.Modified)
                    {
                        for (int colcount = 0; colcount < l_dtFromServer.Columns.Count; colcount++)
                        {
                            if (!l_dtFromServer.Rows[rowcount][colcount, System.Data.DataRowVersion.Current].Equals(
                                l_dtFromServer.Rows[rowcount][colcount, System.Data.DataRowVersion.Original]))
                            {
                                l_bolChanged = true;
                                break;
                            }
                        }
                        if (!l_bolChanged)
                        {
                            // RejectChanges returns the row to Unchanged, so the GetChanges call
                            // below leaves out rows that were edited back to their starting
                            // values.
                            l_dtFromServer.Rows[rowcount].RejectChanges();
                        }
                    }
                }
            }
            // Only Modified rows are returned; added and deleted rows are excluded. GetChanges
            // returns null when no row qualifies, so callers get either null or a table.
            return l_dtFromServer.GetChanges(DataRowState.Modified);
        }

        /// <summary>
        /// Used to write log
        /// </summary>
        /// <param name="p_vsErrorSource">Source of error</param>
        /// <param name="p_vsErrorModuleName">Name of module where error occured</param>
        /// <param name="p_vsSeverityLevel">Severity Level</param>
        /// <param name="p_vsErrorNumber">error number/ code</param>
        /// <param name="p_vsErrorDescription">Error Description</param>
        /// <param name="p_vobjException">Exception Object</param>
        public void WriteLog(string p_vsErrorSource, string p_vsErrorModuleName,
            string p_vsSeverityLevel, string p_vsErrorNumber, string p_vsErrorDescription,
                Exception p_vobjException = null)
        {
            long l_lResult = 0;
            try
            {
                // Always goes through the Ehastakshar module's instance and its lazily built
                // logger, whichever instance WriteLog is called on, so every module writes to one
                // log handler.
                l_lResult = MyCommon(EhastaksharCommonModules.Ehastakshar).LogWrite.WriteLog(p_vsErrorSource, p_vsErrorModuleName, p_vsSeverityLevel,
                        p_vsErrorNumber, p_vsErrorDescription, p_vobjException);
                // The logger's result code selects a message telling the user that the entry went
                // to the fallback text file. Other codes show nothing.
                switch (l_lResult)
                {
                    case (long)enumStatus.WriteToLog:
                        MessageBox.Show("Log gets written in EventLog.txt in Logs folder due to failure in Write Log to Database", "CCommon", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    case (long)enumStatus.FailEventLog:
                        MessageBox.Show("Log gets written in EventLog.txt in Logs folder due to failure in WriteToEventLog", "Ehastakshar", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                }
            }
            catch (Exception exp)
            {
                // A failure inside logging is only shown to the user and never rethrown, so
                // callers of WriteLog do not need a try block around it.
                MessageBox.Show(exp.Message, "CCommon", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Reads the database server's clock with Select GetDate(). When the query fails, the error
        /// is logged and the local clock is returned; a null result also returns the local clock.
        /// The cast assumes the scalar comes back as a DateTime.
        /// </summary>
        public DateTime GetServerDate()
        {
            string l_sErrMsg = "";
            object l_objServerDate = new object();
            if (MyEhastaksharConnection.ExecuteScalarQuery("Select GetDate()", ref l_objServerDate, ref l_sErrMsg) == 0)
            {
                if (l_objServerDate != null)
                {
                    return (DateTime)l_objServerDate;
                }
                return DateTime.Now;
            }
            WriteLog("EhastaksharCommon.CCommon", "EhastaksharCommon\\CCommon\\GetServerDate",
                     "High", "", l_sErrMsg, null);
            return DateTime.Now;
        }

        /// <summary>
        /// This function is used to Set the Ehastakshar Application Status.
        /// </summary>
        /// <param name="p_vobjStatusMsg"></param>
        public void SetAppStatus(object p_vobjStatusMsg)
        {
            // Does nothing while no callback is assigned. Exceptions thrown by the callback are
            // logged and not rethrown.
            if (OnChangeAppStatus != null)
            {
                try
                {
                    OnChangeAppStatus(p_vobjStatusMsg);
                }
                catch (Exception ex)
                {
                    WriteLog(GetType().ToString(), "MatchCommon", "", "",
                             ex.ToString(), ex);
                }
            }
        }

        /// <summary>
        /// Parses a comma-separated license string into the shared constants object of the
        /// Ehastakshar module. Returns 0, or -1 with l_sErrDesc set. An empty string falls back to
        /// a built-in default list. The field layout depends on the application name: the DP
        /// application reads a depository code at position 4, while other applications look up
        /// exchange segments in the database for positions 4 to 8 and read counters from positions
        /// 14 to 23. Settings stored before a failing field are kept, so a -1 can leave the
        /// constants partly updated.
        /// </summary>
        public int GetLicenseSettings(string p_slicenseFeatures, ref string l_sErrDesc)
        {
            bool blParams;
            string[] arrLicenseFeatures;

            DataSet dsTemp = new DataSet();
            long sRecords = 0;
            string Exchange;
            string PExSeg;
            string strSegs;
            
            try
            {
                // Any application name other than this exact string takes the general branch.
                if (EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).ApplicationName != "eHastaksharDP")
                {
                    if (p_slicenseFeatures.Trim() != "")
                        arrLicenseFeatures = p_slicenseFeatures.Split(',');
                    else
                        arrLicenseFeatures = "L,1,1,1,28,15,15,15,7,0,0,0,0,0,1,1,1,1,1,1,1,1,1,1,0,0,0,0,0,0".Split(',');

                    // Position 0 must be L, D or V, compared after ToUpper and Trim, and is stored
                    // as the upper-case letter.
                    switch (arrLicenseFeatures[0].ToUpper().Trim())
                    {
                        case "L":
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).LiveDemo = "L";
                            break;
                        case "D":
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).LiveDemo = "D";
                            break;
                        case "V":
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).LiveDemo = "V";
                            break;
                        default:
                            l_sErrDesc = "Invalid Live Demo mode Parameter In License.";
                            return -1;
                    }

                    // Position 1 accepts only 0 or 1, stored as N or Y.
                    switch (arrLicenseFeatures[1].ToUpper().Trim())
                    {
                        case "0":
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Scheduler = "N";
                            break;
                        case "1":
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Scheduler = "Y";
                            break;
                        default:
                            l_sErrDesc = "Invalid Scheduler Parameter In License.";
                            return -1;
                    }

                    // Position 2 accepts only the listed codes. 3 and 7 are stored as the letter
                    // combinations of 1+2 and 1+2+4, while 8 and 16 are stored as the digits
                    // themselves. Example: 3 stores PB.
                    switch (arrLicenseFeatures[2].ToUpper().Trim())
                    {
                        case "0":
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Convertor = "N";
                            break;
                        case "1":
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Convertor = "P";
                            break;
                        case "2":
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Convertor = "B";
                            break;
                        case "3":
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Convertor = "PB";
                            break;
                        case "4":
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Convertor = "W";
                            break;
                        case "7":
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Convertor = "PBW";
                            break;
                        case "8":
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Convertor = "8";
                            break;
                        case "16":
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Convertor = "16";
                            break;
                        default:
                            l_sErrDesc = "Invalid Convertor Parameter In License.";
                            return -1;
                    }

                    switch (arrLicenseFeatures[3].ToUpper().Trim())
                    {
                        case "0":
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).WebComponent = "N";
                            break;
                        case "1":
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).WebComponent = "Y";
                            break;
                        default:
                            l_sErrDesc = "Invalid WebComponent Parameter In License.";
                            return -1;
                    }

                    // Exchanges and Segments are reset to an opening "( " that the five lookups
                    // append to. The closing step after the counters replaces the last character
                    // with ")".
                    EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Exchanges = "( ";
                    EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Segments = "( ";

                    #region equity Cash
                    //Equity Cash
                    dsTemp = new DataSet();
                    l_sErrDesc = "";
                    sRecords = 0;
                    // IsNumericLicenseValue admits only digits, so the value placed into the
                    // command text below is a bare non-negative integer. Anything else fails here,
                    // before any query runs.
                    if (!IsNumericLicenseValue(arrLicenseFeatures[4].ToUpper().Trim()))
                    {
                        l_sErrDesc = "Invalid equity Cash Parameter In License or Exseg table. Current invalid value- " + arrLicenseFeatures[4].ToUpper().Trim() + ".";
                        return -1;
                    }
                    // The value and a one-letter segment type are formatted into an Exec statement
                    // sent as text through the Ehastakshar module's connection. The type is E
                    // here, then D, C, X and S in the blocks that follow.
                    sRecords = MyCommon(EhastaksharCommonModules.Ehastakshar).MyEhastaksharConnection.GetDataset("Exec stp_GetExSegData " + arrLicenseFeatures[4].ToUpper().Trim() + ", 'E'"
                        , CallaLio.MatchCommandType.TEXT, ref dsTemp, ref l_sErrDesc);

                    // A non-zero return or any error text from the connection counts as failure.
                    // That is why l_sErrDesc is reset to empty before each call.
                    if (sRecords != 0 || l_sErrDesc.Trim() != "")
                    {
                        l_sErrDesc = "Invalid equity Cash Parameter In License or Exseg table. Current invalid value- " + arrLicenseFeatures[4].ToUpper().Trim() + ".";
                        return -1;
                    }

                    // A result with no table is an error, but a table with no rows is accepted and
                    // simply adds nothing.
                    if (dsTemp.Tables.Count > 0)
                    {
                        if (dsTemp.Tables[0].Rows.Count > 0)
                        {
                            Exchange = "";
                            PExSeg = "";
                            strSegs = "";

                            // Each row adds its value plus a trailing comma to each of the three
                            // lists. Example: rows with Exchanges A and B turn "( " into "( A,B,".
                            for (int i = 0; i < dsTemp.Tables[0].Rows.Count; i++)
                            {
                                Exchange += dsTemp.Tables[0].Rows[i]["Exchanges"].ToString().Trim() + ",";
                                PExSeg += dsTemp.Tables[0].Rows[i]["ExSeg"].ToString().Trim() + ",";
                                strSegs += dsTemp.Tables[0].Rows[i]["Segments"].ToString().Trim() + ",";
                            }

                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Exchanges += Exchange;
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).ExSeg += PExSeg;
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Segments += strSegs;
                        }
                    }
                    else
                    {
                        l_sErrDesc = "Invalid equity Cash Parameter In License or Exseg table.";
                        return -1;
                    }
                    #endregion equity Cash

                    #region equity Derivative
                    //Equity Derivatives
                    dsTemp = new DataSet();
                    l_sErrDesc = "";
                    sRecords = 0;
                    if (!IsNumericLicenseValue(arrLicenseFeatures[5].ToUpper().Trim()))
                    {
                        l_sErrDesc = "Invalid Equity Derivatives Parameter In License or Exseg table.";
                        return -1;
                    }
                    // Same lookup for position 5 with segment type D; its rows are appended to the
                    // same three lists.
                    sRecords = MyCommon(EhastaksharCommonModules.Ehastakshar).MyEhastaksharConnection.GetDataset("Exec stp_GetExSegData " + arrLicenseFeatures[5].ToUpper().Trim() + ", 'D'"
                        , CallaLio.MatchCommandType.TEXT, ref dsTemp, ref l_sErrDesc);

                    if (sRecords != 0 || l_sErrDesc.Trim() != "")
                    {
                        l_sErrDesc = "Invalid Equity Derivatives Parameter In License or Exseg table.";
                        return -1;
                    }

                    if (dsTemp.Tables.Count > 0)
                    {
                        if (dsTemp.Tables[0].Rows.Count > 0)
                        {
                            Exchange = "";
                            PExSeg = "";
                            strSegs = "";

                            for (int i = 0; i < dsTemp.Tables[0].Rows.Count; i++)
                            {
                                Exchange += dsTemp.Tables[0].Rows[i]["Exchanges"].ToString() + ",";
                                PExSeg += dsTemp.Tables[0].Rows[i]["ExSeg"].ToString() + ",";
                                strSegs += dsTemp.Tables[0].Rows[i]["Segments"].ToString() + ",";
                            }

                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Exchanges += Exchange;
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).ExSeg += PExSeg;
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Segments += strSegs;

                        }
                    }
                    else
                    {
                        l_sErrDesc = "Invalid Equity Derivatives Parameter In License or Exseg table.";
                        return -1;
                    }
                    #endregion equity Derivative

                    #region currency derivative
                    //Currency Derivatives
                    dsTemp = new DataSet();
                    l_sErrDesc = "";
                    sRecords = 0;
                    if (!IsNumericLicenseValue(arrLicenseFeatures[6].ToUpper().Trim()))
                    {
                        l_sErrDesc = "Invalid Currency Derivatives Parameter In License or Exseg table.";
                        return -1;
                    }
                    // Same lookup for position 6 with segment type C.
                    sRecords = MyCommon(EhastaksharCommonModules.Ehastakshar).MyEhastaksharConnection.GetDataset("Exec stp_GetExSegData " + arrLicenseFeatures[6].ToUpper().Trim() + ", 'C'"
                        , CallaLio.MatchCommandType.TEXT, ref dsTemp, ref l_sErrDesc);

                    if (sRecords != 0 || l_sErrDesc.Trim() != "")
                    {
                        l_sErrDesc = "Invalid Currency Derivatives Parameter In License or Exseg table.";
                        return -1;
                    }

                    if (dsTemp.Tables.Count > 0)
                    {
                        if (dsTemp.Tables[0].Rows.Count > 0)
                        {
                            Exchange = "";
                            PExSeg = "";
                            strSegs = "";

                            for (int i = 0; i < dsTemp.Tables[0].Rows.Count; i++)
                            {
                                Exchange += dsTemp.Tables[0].Rows[i]["Exchanges"].ToString() + ",";
                                PExSeg += dsTemp.Tables[0].Rows[i]["ExSeg"].ToString() + ",";
                                strSegs += dsTemp.Tables[0].Rows[i]["Segments"].ToString() + ",";
                            }

                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Exchanges += Exchange;
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).ExSeg += PExSeg;
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Segments += strSegs;
                        }
                    }
                    else
                    {
                        l_sErrDesc = "Invalid Currency Derivatives Parameter In License or Exseg table.";
                        return -1;
                    }
                    #endregion currency derivative

                    #region equityspot
                    dsTemp = new DataSet();
                    l_sErrDesc = "";
                    sRecords = 0;
                    if (!IsNumericLicenseValue(arrLicenseFeatures[7].ToUpper().Trim()))
                    {
                        l_sErrDesc = "Invalid Currency Derivatives Parameter In License or Exseg table.";
                        return -1;
                    }
                    // Same lookup for position 7 with segment type X.
                    sRecords = MyCommon(EhastaksharCommonModules.Ehastakshar).MyEhastaksharConnection.GetDataset("Exec stp_GetExSegData " + arrLicenseFeatures[7].ToUpper().Trim() + ", 'X'"
                        , CallaLio.MatchCommandType.TEXT, ref dsTemp, ref l_sErrDesc);

                    if (sRecords != 0 || l_sErrDesc.Trim() != "")
                    {
                        l_sErrDesc = "Invalid Currency Derivatives Parameter In License or Exseg table.";
                        return -1;
                    }

                    if (dsTemp.Tables.Count > 0)
                    {
                        if (dsTemp.Tables[0].Rows.Count > 0)
                        {
                            Exchange = "";
                            PExSeg = "";
                            strSegs = "";

                            for (int i = 0; i < dsTemp.Tables[0].Rows.Count; i++)
                            {
                                Exchange += dsTemp.Tables[0].Rows[i]["Exchanges"].ToString() + ",";
                                PExSeg += dsTemp.Tables[0].Rows[i]["ExSeg"].ToString() + ",";
                                strSegs += dsTemp.Tables[0].Rows[i]["Segments"].ToString() + ",";
                            }

                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Exchanges += Exchange;
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).ExSeg += PExSeg;
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Segments += strSegs;
                        }
                    }
                    else
                    {
                        l_sErrDesc = "Invalid Currency Derivatives Parameter In License or Exseg table.";
                        return -1;
                    }

                    #region Commodities

                    //Commodity-Spot
                    dsTemp = new DataSet();
                    l_sErrDesc = "";
                    sRecords = 0;
                    if (!IsNumericLicenseValue(arrLicenseFeatures[8].ToUpper().Trim()))
                    {
                        l_sErrDesc = "Invalid Commodity-Spot Parameter In License or Exseg table.";
                        return -1;
                    }
                    // Same lookup for position 8 with segment type S; after this block all five
                    // segment lookups have been appended.
                    sRecords = MyCommon(EhastaksharCommonModules.Ehastakshar).MyEhastaksharConnection.GetDataset("Exec stp_GetExSegData " + arrLicenseFeatures[8].ToUpper().Trim() + ", 'S'"
                        , CallaLio.MatchCommandType.TEXT, ref dsTemp, ref l_sErrDesc);

                    if (sRecords != 0 || l_sErrDesc.Trim() != "")
                    {
                        l_sErrDesc = "Invalid Commodity-Spot Parameter In License or Exseg table.";
                        return -1;
                    }

                    if (dsTemp.Tables.Count > 0)
                    {
                        if (dsTemp.Tables[0].Rows.Count > 0)
                        {
                            Exchange = "";
                            PExSeg = "";
                            strSegs = "";

                            for (int i = 0; i < dsTemp.Tables[0].Rows.Count; i++)
                            {
                                Exchange += dsTemp.Tables[0].Rows[i]["Exchanges"].ToString() + ",";
                                PExSeg += dsTemp.Tables[0].Rows[i]["ExSeg"].ToString() + ",";
                                strSegs += dsTemp.Tables[0].Rows[i]["Segments"].ToString() + ",";
                            }

                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Exchanges += Exchange;
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).ExSeg += PExSeg;
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Segments += strSegs;
                        }
                    }
                    else
                    {
                        l_sErrDesc = "Invalid Commodity-Spot Parameter In License or Exseg table.";
                        return -1;
                    }

                    #endregion commodities

                    #endregion equityspot
                    #region remaining
                    // Counter fields are parsed as longs with NumberStyles.Any and the invariant
                    // culture. That accepts signs, surrounding spaces, group separators and a zero
                    // decimal fraction, which the digits-only check on the segment codes would
                    // reject.
                    blParams = long.TryParse(arrLicenseFeatures[14].ToUpper().Trim(), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out sRecords);
                    if (blParams)
                    {
                        EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).ContractNote = sRecords;
                    }
                    else
                    {
                        l_sErrDesc = "Invalid Contract Parameter In License.";
                        return -1;
                    }

                    blParams = long.TryParse(arrLicenseFeatures[15].ToUpper().Trim(), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out sRecords);
                    if (blParams)
                    {
                        EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Bill = sRecords;
                    }
                    else
                    {
                        l_sErrDesc = "Invalid Bill Parameter In License.";
                        return -1;
                    }

                    blParams = long.TryParse(arrLicenseFeatures[16].ToUpper().Trim(), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out sRecords);
                    if (blParams)
                    {
                        EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).ContractCumBill = sRecords;
                    }
                    else
                    {
                        l_sErrDesc = "Invalid ContractCumBill Parameter In License.";
                        return -1;
                    }

                    blParams = long.TryParse(arrLicenseFeatures[17].ToUpper().Trim(), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out sRecords);
                    if (blParams)
                    {
                        EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).STT = sRecords;
                    }
                    else
                    {
                        l_sErrDesc = "Invalid STT Parameter In License.";
                        return -1;
                    }

                    blParams = long.TryParse(arrLicenseFeatures[18].ToUpper().Trim(), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out sRecords);
                    if (blParams)
                    {
                        EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).NetPos = sRecords;
                    }
                    else
                    {
                        l_sErrDesc = "Invalid Net Position Parameter In License.";
                        return -1;
                    }

                    blParams = long.TryParse(arrLicenseFeatures[19].ToUpper().Trim(), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out sRecords);
                    if (blParams)
                    {
                        EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Margin = sRecords;
                    }
                    else
                    {
                        l_sErrDesc = "Invalid Margin Parameter In License.";
                        return -1;
                    }

                    blParams = long.TryParse(arrLicenseFeatures[20].ToUpper().Trim(), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out sRecords);
                    if (blParams)
                    {
                        EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Ledger = sRecords;
                    }
                    else
                    {
                        l_sErrDesc = "Invalid Ledger Parameter In License.";
                        return -1;
                    }

                    blParams = long.TryParse(arrLicenseFeatures[21].ToUpper().Trim(), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out sRecords);
                    if (blParams)
                    {
                        EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).DP = sRecords;
                    }
                    else
                    {
                        l_sErrDesc = "Invalid DP Parameter In License.";
                        return -1;
                    }

                    blParams = long.TryParse(arrLicenseFeatures[22].ToUpper().Trim(), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out sRecords);
                    if (blParams)
                    {
                        EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Secledger = sRecords;
                    }
                    else
                    {
                        l_sErrDesc = "Invalid Securities Ledger Parameter In License.";
                        return -1;
                    }

                    blParams = long.TryParse(arrLicenseFeatures[23].ToUpper().Trim(), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out sRecords);
                    if (blParams)
                    {
                        EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Other = sRecords;
                    }
                    else
                    {
                        l_sErrDesc = "Invalid Others Parameter In License.";
                        return -1;
                    }

                    // Drops the final character and closes the list, so "( A,B," becomes "( A,B)".
                    // If no lookup added anything, the string is "( " and becomes "()".
                    EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Exchanges =
                        EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Exchanges.Substring(0,
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Exchanges.Length - 1) + ")";
                    EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Segments =
                        EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Segments.Substring(0,
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Segments.Length - 1) + ")";
                    #endregion remaining
                }
                else
                {
                    //Special case of eHastakshar DP.
                    if (p_slicenseFeatures.Trim() != "")
                        arrLicenseFeatures = p_slicenseFeatures.Split(',');
                    else
                        arrLicenseFeatures = "L,1,1,1,3,1,1,1,1,1,1,1,1,0,0,0,0,0".Split(',');

                    // The DP layout starts with the same three-way mode field and 0/1 scheduler
                    // field as the general branch.
                    switch (arrLicenseFeatures[0].ToUpper().Trim())
                    {
                        case "L":
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).LiveDemo = "L";
                            break;
                        case "D":
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).LiveDemo = "D";
                            break;
                        case "V":
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).LiveDemo = "V";
                            break;
                        default:
                            l_sErrDesc = "Invalid Live Demo mode Parameter In License.";
                            return -1;
                    }

                    switch (arrLicenseFeatures[1].ToUpper().Trim())
                    {
                        case "0":
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Scheduler = "N";
                            break;
                        case "1":
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Scheduler = "Y";
                            break;
                        default:
                            l_sErrDesc = "Invalid Scheduler Parameter In License.";
                            return -1;
                    }

                    // This branch accepts only the single codes 0, 1, 2, 4, 8 and 16. The combined
                    // codes 3 and 7 are rejected with the Convertor error.
                    switch (arrLicenseFeatures[2].ToUpper().Trim())
                    {
                        case "0":
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Convertor = "N";
                            break;
                        case "1":
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Convertor = "P";
                            break;
                        case "2":
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Convertor = "B";
                            break;
                        case "4":
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Convertor = "W";
                            break;
                        case "8":
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Convertor = "8";
                            break;
                        case "16":
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Convertor = "16";
                            break;
                        default:
                            l_sErrDesc = "Invalid Convertor Parameter In License.";
                            return -1;
                    }

                    switch (arrLicenseFeatures[3].ToUpper().Trim())
                    {
                        case "0":
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).WebComponent = "N";
                            break;
                        case "1":
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).WebComponent = "Y";
                            break;
                        default:
                            l_sErrDesc = "Invalid WebComponent Parameter In License.";
                            return -1;
                    }

                    // Position 4 selects a fixed list written to Exchanges, ExSeg and Segments
                    // alike. 0 clears all three, 1 and 2 select one name each, and 3 selects both
                    // names. No database lookup is made in this branch.
                    switch (arrLicenseFeatures[4].ToUpper().Trim())
                    {
                        case "0":
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Exchanges = "";
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).ExSeg = "";
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Segments = "";
                            break;
                        case "1":
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Exchanges = "('NSDL')";
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).ExSeg = "('NSDL')";
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Segments = "('NSDL')";
                            break;
                        case "2":
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Exchanges = "('CDSL')";
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).ExSeg = "('CDSL')";
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Segments = "('CDSL')";
                            break;
                        case "3":
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Exchanges = "('CDSL','NSDL')";
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).ExSeg = "('CDSL','NSDL')";
                            EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Segments = "('CDSL','NSDL')";
                            break;
                        default:
                            l_sErrDesc = "Invalid Depositories Parameter In License.";
                            return -1;
                    }

                    #region remaining 
                    // Positions 5 to 12 are parsed as longs into the DP counters, with the same
                    // NumberStyles.Any rules as the counters of the general branch.
                    blParams = long.TryParse(arrLicenseFeatures[5].ToUpper().Trim(), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out sRecords);
                    if (blParams)
                    {
                        EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).WelcomeLetter = sRecords;
                    }
                    else
                    {
                        l_sErrDesc = "Invalid WelcomeLetter Parameter In License.";
                        return -1;
                    }

                    blParams = long.TryParse(arrLicenseFeatures[6].ToUpper().Trim(), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out sRecords);
                    if (blParams)
                    {
                        EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).StmtTran = sRecords;
                    }
                    else
                    {
                        l_sErrDesc = "Invalid Statement of Transaction Parameter In License.";
                        return -1;
                    }

                    blParams = long.TryParse(arrLicenseFeatures[7].ToUpper().Trim(), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out sRecords);
                    if (blParams)
                    {
                        EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).StmtHolding = sRecords;
                    }
                    else
                    {
                        l_sErrDesc = "Invalid Statement of Holdings Parameter In License.";
                        return -1;
                    }

                    blParams = long.TryParse(arrLicenseFeatures[8].ToUpper().Trim(), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out sRecords);
                    if (blParams)
                    {
                        EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Bill = sRecords;
                    }
                    else
                    {
                        l_sErrDesc = "Invalid Bill Parameter In License.";
                        return -1;
                    }

                    blParams = long.TryParse(arrLicenseFeatures[9].ToUpper().Trim(), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out sRecords);
                    if (blParams)
                    {
                        EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Ledger = sRecords;
                    }
                    else
                    {
                        l_sErrDesc = "Invalid Ledger Parameter In License.";
                        return -1;
                    }

                    blParams = long.TryParse(arrLicenseFeatures[10].ToUpper().Trim(), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out sRecords);
                    if (blParams)
                    {
                        EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Notice = sRecords;
                    }
                    else
                    {
                        l_sErrDesc = "Invalid Notices Parameter In License.";
                        return -1;
                    }

                    blParams = long.TryParse(arrLicenseFeatures[11].ToUpper().Trim(), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out sRecords);
                    if (blParams)
                    {
                        EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Promotion = sRecords;
                    }
                    else
                    {
                        l_sErrDesc = "Invalid Ledger Parameter In License.";
                        return -1;
                    }

                    blParams = long.TryParse(arrLicenseFeatures[12].ToUpper().Trim(), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out sRecords);
                    if (blParams)
                    {
                        EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).Other = sRecords;
                    }
                    else
                    {
                        l_sErrDesc = "Invalid DP Parameter In License.";
                        return -1;
                    }

                    #endregion remaining
                }

            }
            catch (Exception ex)
            {
                // Any exception, including IndexOutOfRangeException from a license string with too
                // few fields, is reported through l_sErrDesc with -1.
                l_sErrDesc = ex.Message.ToString();
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// NumberStyles.None accepts only the digits 0-9, with no sign, whitespace, separator or
        /// decimal point. So "15" passes, while "-1", " 15" and an empty string fail, as does a
        /// value too large for a long.
        /// </summary>
        private static bool IsNumericLicenseValue(string p_vsValue)
        {
            long l_lValue;
            return long.TryParse(p_vsValue, NumberStyles.None, NumberFormatInfo.InvariantInfo, out l_lValue);
        }

        /// <summary>
        /// Checks in order: space, digit, letter, then punctuation. Only the ASCII space and ASCII
        /// letters and digits are recognised, so a tab or an accented letter returns Other.
        /// Example: 'q' gives LowerAlpha, 'Q' gives UpperAlpha, '7' gives Numeric and '#' gives
        /// SpecialChar.
        /// </summary>
        public static CharType GetCharType(char p_vchIn)
        {
            if (p_vchIn == ' ')
            {
                return CharType.Space;
            }
            if (IsNumeric(p_vchIn))
            {
                return CharType.Numeric;
            }
            if (IsAlpha(p_vchIn))
            {
                return IsLowerAlpha(p_vchIn) ? CharType.LowerAlpha : CharType.UpperAlpha;
            }
            if (IsSpecialChar(p_vchIn))
            {
                return CharType.SpecialChar;
            }
            return CharType.Other;
        }

        /// <summary>
        /// Accepts only the ten ASCII digits. Digits from other scripts return false, unlike
        /// char.IsDigit.
        /// </summary>
        public static bool IsNumeric(char p_vchIn)
        {
            switch (p_vchIn)
            {
                case '0':
                case '1':
                case '2':
                case '3':
                case '4':
                case '5':
                case '6':
                case '7':
                case '8':
                case '9':
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Upper-cases the character first, so one list of 26 letters covers both cases.
        /// </summary>
        public static bool IsAlpha(char p_vchIn)
        {
            switch (char.ToUpper(p_vchIn))
            {
                case 'A':
                case 'B':
                case 'C':
                case 'D':
                case 'E':
                case 'F':
                case 'G':
                case 'H':
                case 'I':
                case 'J':
                case 'K':
                case 'L':
                case 'M':
                case 'N':
                case 'O':
                case 'P':
                case 'Q':
                case 'R':
                case 'S':
                case 'T':
                case 'U':
                case 'V':
                case 'W':
                case 'X':
                case 'Y':
                case 'Z':
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Only the ASCII letters a-z; letters outside ASCII return false.
        /// </summary>
        public static bool IsLowerAlpha(char p_vchIn)
        {
            switch (p_vchIn)
            {
                case 'a':
                case 'b':
                case 'c':
                case 'd':
                case 'e':
                case 'f':
                case 'g':
                case 'h':
                case 'i':
                case 'j':
                case 'k':
                case 'l':
                case 'm':
                case 'n':
                case 'o':
                case 'p':
                case 'q':
                case 'r':
                case 's':
                case 't':
                case 'u':
                case 'v':
                case 'w':
                case 'x':
                case 'y':
                case 'z':
                    return true;
                default:
                    return false;
            }

        }

        /// <summary>
        /// Only the ASCII letters A-Z.
        /// </summary>
        public static bool IsUpperAlpha(char p_vchIn)
        {
            switch (p_vchIn)
            {
                case 'A':
                case 'B':
                case 'C':
                case 'D':
                case 'E':
                case 'F':
                case 'G':
                case 'H':
                case 'I':
                case 'J':
                case 'K':
                case 'L':
                case 'M':
                case 'N':
                case 'O':
                case 'P':
                case 'Q':
                case 'R':
                case 'S':
                case 'T':
                case 'U':
                case 'V':
                case 'W':
                case 'X':
                case 'Y':
                case 'Z':
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsSpecialChar(char p_vchIn)
        {

            // The 32 characters listed are every printable ASCII character that is not a letter,
            // digit or space. Together with the checks before it, GetCharType therefore gives a
            // specific type to every printable ASCII character.
            switch (p_vchIn)
            {
                case '~':
                case '`':
                case '!':
                case '@':
                case '#':
                case '$':
                case '%':
                case '^':
                case '&':
                case '*':
                case '(':
                case ')':
                case '-':
                case '_':
                case '+':
                case '=':
                case '{':
                case '[':
                case '}':
                case ']':
                case ':':
                case ';':
                case '"':
                case '\'':
                case '<':
                case ',':
                case '>':
                case '.':
                case '?':
                case '/':
                case '|':
                case '\\':
                    return true;
                default:
                    return false;
            }

        }

        /// <summary>
        /// Returns the grid's selected data rows as an array. The array is empty, never null, for a
        /// null grid, an unbound grid, or a selection mode other than Row, RowRange and ListBox.
        /// </summary>
        public static C1.Win.C1FlexGrid.Row[] SelectedRows(C1FlexGrid p_vfgInputGrid)
        {
            C1.Win.C1FlexGrid.Row[] farrRows = new C1.Win.C1FlexGrid.Row[0];
            if (p_vfgInputGrid == null)
            {
                return farrRows;
            }

            if (p_vfgInputGrid.DataSource == null)
            {
                return farrRows;
            }

            switch (p_vfgInputGrid.SelectionMode)
            {
                case SelectionModeEnum.Row:
                    // RowSel must be at or past the fixed header rows. A value below Rows.Fixed,
                    // such as a header row, leaves the array empty.
                    if (p_vfgInputGrid.RowSel >= p_vfgInputGrid.Rows.Fixed)
                    {
                        farrRows = new C1.Win.C1FlexGrid.Row[1];
                        farrRows[0] = p_vfgInputGrid.Rows[p_vfgInputGrid.RowSel];
                    }
                    break;
                case SelectionModeEnum.RowRange:
                case SelectionModeEnum.ListBox:
                    // In these modes the grid keeps a collection of selected rows, which is copied
                    // into the array in the collection's order.
                    if (p_vfgInputGrid.Rows.Selected.Count > 0)
                    {
                        farrRows = new C1.Win.C1FlexGrid.Row[p_vfgInputGrid.Rows.Selected.Count];
                        for (int l_viRowsSelect = 0;
                             l_viRowsSelect < p_vfgInputGrid.Rows.Selected.Count;
                             l_viRowsSelect++)
                        {
                            farrRows[l_viRowsSelect] = p_vfgInputGrid.Rows.Selected[l_viRowsSelect];
                        }
                    }
                    break;
            }
            return farrRows;
        }
        /// <summary>
        /// Creates the connection on first read and sets it up with an empty web URL. When
        /// SetWebURL returns -1, the user is warned and the error logged, but the connection object
        /// is still kept and returned, and later reads do not call SetWebURL again.
        /// </summary>
        public MatchConnection.Connection MyEhastaksharConnection
        {
            get
            {
                if (m_cnCon == null)
                {
                    string l_sErrMsg = "";
                    m_cnCon = new MatchConnection.Connection();
                    if (m_cnCon.SetWebURL("", ref l_sErrMsg) == -1)
                    {
                        MessageBox.Show("Invalid Web URL Address specified");
                        WriteLog("WebURL", "CCommon\\MyEhastaksharConnection",
                            "High", "", l_sErrMsg, null);
                    }
                }
                return m_cnCon;
            }
        }

        /// <summary>
        /// Builds the log handler on first use with the user name from the shared constants,
        /// event-log mode, the ApplicationID app setting, and a text file under Logs in the startup
        /// folder. The file name carries the date formatted as yyyyMMdd at the moment of creation,
        /// so it stays fixed for the rest of the session.
        /// </summary>
        private LogHandler.CLogHandler LogWrite
        {
            get
            {
                if (m_objLogHandler == null)
                {
                    m_objLogHandler = new CLogHandler();
                    m_objLogHandler.UserName = EhastaksharConstant.MyConstants(EhastaksharCommonModules.Ehastakshar).LogHandlerUserName;
                    m_objLogHandler.enLogMode = CLogHandler.LogMode.WriteToEventLog;
                    m_objLogHandler.ApplicationId = System.Configuration.ConfigurationManager.AppSettings["ApplicationID"];
                    m_objLogHandler.LogName = Application.StartupPath + "\\Logs\\EventLog" + DateTime.Now.ToString("yyyyMMdd") + ".txt";
                }
                return m_objLogHandler;
            }
        }

        /// <summary>
        /// Created on first read and reused afterwards.
        /// </summary>
        public CommonException EhastaksharErrorMessage
        {
            get
            {
                if (m_CEobj == null)
                {
                    m_CEobj = new CommonException();
                }
                return m_CEobj;
            }
        }

        /// <summary>
        /// The setter throws when the form is not an MDI container, and a null value throws
        /// NullReferenceException. OpenFormAsChild uses this form as the parent of non-modal forms.
        /// </summary>
        public Form EhastaksharMDI
        {
            get { return m_frmEhastaksharMDI; }
            set
            {
                if (value.IsMdiContainer == false)
                {
                    throw (new Exception("Invalid MDI form"));
                }
                m_frmEhastaksharMDI = value;
            }
        }

        /// <summary>
        /// Must be assigned before forms are opened: AddFormToWindowList tracks forms only while
        /// this is non-null.
        /// </summary>
        public CWindowHandler WindowHandler
        {
            get
            {
                return m_objWindowHandler;
            }
            set
            {
                m_objWindowHandler = value;
            }
        }

        /// <summary>
        /// Set by QuitApplication just before the application exits; this property only stores the
        /// value.
        /// </summary>
        public bool SuppressSessionEndWarning
        {
            get
            {
                return m_bolSuppressSessionEndWarning;
            }
            set
            {
                m_bolSuppressSessionEndWarning = value;
            }
        }

        /// <summary>
        /// Created on first use and given the ApplicationID app setting. All three password methods
        /// above go through this one helper.
        /// </summary>
        private ZalsaLix.CEncryptDecrypt EncryptDecrypt
        {
            get
            {
                if (m_objFTILEncryDecry == null)
                {
                    m_objFTILEncryDecry = new ZalsaLix.CEncryptDecrypt(true);
                    m_objFTILEncryDecry.ApplicationID = System.Configuration.ConfigurationManager.AppSettings["ApplicationID"];
                }
                return m_objFTILEncryDecry;
            }
        }

        /// <summary>
        /// Path of the images folder under the application's base directory.
        /// </summary>
        public string ImageFolderPath
        {
            get { return m_sImageFolderPath; }
        }

        /// <summary>
        /// Gets or sets the callback that SetAppStatus invokes; assigning null turns status updates
        /// off.
        /// </summary>
        public ChangeAppStatus ChangeMatchAppStatus
        {
            get
            {
                return OnChangeAppStatus;
            }
            set
            {
                OnChangeAppStatus = value;
            }
        }

    }

}
