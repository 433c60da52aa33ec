/*
 * Callback signature carrying a document type, a success flag and a message.
 */
namespace EhastaksharCommon.ProcessClasses
{
    public delegate void dlgThrdMgr(string p_DocType, bool p_bSuccess, string p_sRtnMsg);
}
