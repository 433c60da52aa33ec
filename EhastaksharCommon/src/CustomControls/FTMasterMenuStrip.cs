using System.Windows.Forms;
using EhastaksharCommon.UI.Forms;
using EhastaksharCommon.Functions;

namespace EhastaksharCommon.CustomControls
{
	public partial class FTMasterMenuStrip : System.Windows.Forms.MenuStrip
	{
	}
}
