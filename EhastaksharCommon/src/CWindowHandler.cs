/*
 * Keeps a list of open forms as child nodes of a given menu tree node, under a separator line, and
 * reacts when a layout command or a window node is clicked. Each form's node stores the form
 * itself in Tag, so RemoveWindow and SetActiveForm find it by reference. Layout commands act on
 * the MDI form obtained through CCommon for the Ehastakshar module. If it is built with a null
 * node, AddWindow, RemoveWindow and SetActiveForm do nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EhastaksharCommon
{
    public class CWindowHandler
    {
        private EhastaksharTreeNode m_tnWindow;
        private EhastaksharTreeNode m_tnSeperator;
        /// <summary>
        /// The separator is added once here, so form nodes always follow it; its null Tag keeps it
        /// from matching any form.
        /// </summary>
        public CWindowHandler(EhastaksharTreeNode p_vtnWindow)
        {
            if (p_vtnWindow != null)
            {
                m_tnSeperator = new EhastaksharTreeNode("-------------------------");
                m_tnSeperator.AssemblyName = "";
                m_tnSeperator.ClassName = "";
                m_tnWindow = p_vtnWindow;
                m_tnWindow.Nodes.Add(m_tnSeperator);
            }
        }
        public void AddWindow(Form p_vfrmWindow)
        {
            if (m_tnWindow == null)
            {
                return;
            }
            // The caption is copied when the form is added; later title changes do not reach the
            // node.
            EhastaksharTreeNode l_tnMenu = new EhastaksharTreeNode(p_vfrmWindow.Text);
            l_tnMenu.AppMenuType = MenuType.WindowListForm;
            l_tnMenu.Tag = p_vfrmWindow;
            m_tnWindow.Nodes.Add(l_tnMenu);
        }
        public void RemoveWindow(Form p_vfrmWindow)
        {
            if (m_tnWindow == null)
            {
                return;
            }
            // Compares by reference and removes only the first match; the cast expects every child
            // to be an EhastaksharTreeNode.
            for (int i = 0; i < m_tnWindow.Nodes.Count; i++)
            {
                EhastaksharTreeNode l_tnMenu = (EhastaksharTreeNode)m_tnWindow.Nodes[i];
                if (l_tnMenu.Tag == p_vfrmWindow)
                {
                    m_tnWindow.Nodes.Remove(l_tnMenu);
                    return;
                }
            }
        }
        public void HandleWindowClick(EhastaksharTreeNode p_vmtnWindow)
        {
            if (p_vmtnWindow == null)
            {
                return;
            }
            // The node text selects a layout command, and any other text is treated as a window
            // node whose Tag holds the form to activate.
            switch (p_vmtnWindow.Text)
            {
                case "Horizontal":
                    CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).EhastaksharMDI.LayoutMdi(MdiLayout.TileHorizontal);
                    break;

                case "Vertical":
                    CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).EhastaksharMDI.LayoutMdi(MdiLayout.TileVertical);
                    break;

                case "Cascade":
                    CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).EhastaksharMDI.LayoutMdi(MdiLayout.Cascade);
                    break;

                case "Arrange Icons":
                    CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).EhastaksharMDI.LayoutMdi(MdiLayout.ArrangeIcons);
                    break;

                case "Layer":
                    CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).EhastaksharMDI.PerformLayout();
                    break;

                default:
                if (p_vmtnWindow.Tag == null)
                {
                    return;
                }
                // Activation failures, including a Tag that is not a Form, are logged instead of
                // thrown.
                try
                {
                    Form l_frmWindow = (Form)p_vmtnWindow.Tag;
                    l_frmWindow.Activate();
                }
                catch (System.Exception l_exException)
                {
                    CCommon.MyCommon(EhastaksharCommonModules.Ehastakshar).WriteLog(this.GetType().ToString(), "EhastaksharCommon", "1", "", l_exException.ToString(), l_exException);
                }
                    break;
            }

        }
        public void SetActiveForm(Form p_vobjActiveForm)
        {
            if (p_vobjActiveForm == null)
            {
                return;
            }
            if (m_tnWindow == null)
            {
                return;
            }
            // Colours the active form's node blue and resets every other child, the separator
            // included, to black.
            for (int i = 0; i < m_tnWindow.Nodes.Count; i++)
            {
                EhastaksharTreeNode l_tnMenu = (EhastaksharTreeNode)m_tnWindow.Nodes[i];
                if (l_tnMenu.Tag == p_vobjActiveForm)
                {
                    l_tnMenu.ForeColor = Color.Blue;
                }
                else
                {
                    l_tnMenu.ForeColor = Color.Black;
                }
            }
        } 

    }
}
