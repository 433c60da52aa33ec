/*
 * Drives the MDI shell the way a calling program does. It gives the module's CCommon an MDI
 * container, a window handler built on a "Windows" menu node and a status callback, all before any
 * form opens, and then opens a master screen from a menu node. It then checks the child's parent,
 * its node in the window list, reuse of an open form, the highlight of the active window, the
 * status hook and removal of the node on close.
 */
using System.Windows.Forms;
using EhastaksharCommon;
using EhastaksharCommon.UI.Forms;
using Xunit;

namespace EhastaksharCommon.Tests
{
    /// <summary>A master screen of a calling program, opened from its menu tree.</summary>
    public class TestMasterForm : frmEhastaksharBase
    {
        public TestMasterForm()
        {
            Text = "Clients";
        }
    }

    /// <summary>The MDI shell (J11): a caller's MDI form, its menu tree and window list.</summary>
    public class MdiTests
    {
        [Fact]
        public void J11_OpenFormAsChildFollowsTheWindowList()
        {
            CCommon l_objCommon = CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar);
            using (Form l_frmMdi = new Form { IsMdiContainer = true })
            {
                TreeNode l_tnRoot = new TreeNode("Menu");
                // The node's MenuType marks it as the window list, so the handler built on it
                // below keeps one child node per open form.
                EhastaksharTreeNode l_tnWindows = new EhastaksharTreeNode("Windows", MenuType.WindowListForm);
                Assert.Equal(MenuType.WindowListForm, l_tnWindows.AppMenuType);
                l_tnRoot.Nodes.Add(l_tnWindows);
                l_objCommon.EhastaksharMDI = l_frmMdi;
                l_objCommon.WindowHandler = new CWindowHandler(l_tnWindows);
                object l_objStatus = null;
                // SetAppStatus is expected to pass its value through this delegate, so the test
                // captures it in a local to check later.
                l_objCommon.ChangeMatchAppStatus = p_vobjStatus => l_objStatus = p_vobjStatus;
                l_frmMdi.Show();

                // OpenFormAsChild builds the screen from the assembly and class names, and the
                // asserts below expect MenuId to be copied onto the new form.
                EhastaksharTreeNode l_tnMenu = new EhastaksharTreeNode("Clients")
                {
                    AssemblyName = typeof(TestMasterForm).Assembly.GetName().Name,
                    ClassName = typeof(TestMasterForm).FullName,
                    MenuId = 101
                };
                Form l_frmChild = l_objCommon.OpenFormAsChild(l_tnMenu, true);
                Assert.IsType<TestMasterForm>(l_frmChild);
                Assert.Equal(101, ((TestMasterForm)l_frmChild).MenuId);
                Assert.Same(l_frmMdi, l_frmChild.MdiParent);
                // The list holds one node of its own before any child opens, so the child is the
                // second node, and only that one node is left once the child closes.
                Assert.Equal(2, l_tnWindows.Nodes.Count);
                Assert.Same(l_frmChild, l_tnWindows.Nodes[1].Tag);
                // Opened again, the open form comes back and the list keeps one node for it.
                Assert.Same(l_frmChild, l_objCommon.OpenFormAsChild(l_tnMenu, true));
                Assert.Equal(2, l_tnWindows.Nodes.Count);

                // A "Cascade" click goes through the handler without opening anything, and the
                // node count stays as it was.
                l_objCommon.WindowHandler.HandleWindowClick(new EhastaksharTreeNode("Cascade"));
                l_objCommon.WindowHandler.SetActiveForm(l_frmChild);
                // SetActiveForm marks the active form's node in blue.
                Assert.Equal(System.Drawing.Color.Blue, l_tnWindows.Nodes[1].ForeColor);
                l_objCommon.SetAppStatus("Ready");
                Assert.Equal("Ready", l_objStatus);

                l_frmChild.Close();
                Assert.Single(l_tnWindows.Nodes);
            }
        }
    }
}
