/*
 * Declares filter kinds, with None as the default, and a callback that receives
 * ViewChangesEventArgs.
 */
using System.ComponentModel;

namespace EhastaksharCommon.UI.Forms
{
    [DefaultValue(0)]
    public enum FilterCustomType
    {
        None = 0,
        BenPoolClient = 1,
        ExcessShareAllocation = 2
    }

    public delegate void dlgAfterUserAction(object sender, ViewChangesEventArgs e);
}
