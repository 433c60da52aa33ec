/*
 * A TreeNode subclass that stores, alongside its shown text, what a menu entry needs: the assembly
 * and class names of the form to open, whether it opens modally, its menu type, and its own and
 * parent menu ids. All of these are plain properties filled in by whoever builds the tree. The
 * node itself loads and opens nothing.
 */
using System.Windows.Forms;
using CallaLio;


namespace EhastaksharCommon
{
    public class EhastaksharTreeNode : TreeNode
    {
        string m_strAssemblyName;
        string m_strClassName;
        bool m_bolIsModal;
        string m_strDisplayText;

        MenuType m_objMenuType;
        int m_iParentMenuId;
        int m_iMenuId;

        /// <summary>
        /// Defaults the node to a form entry opened non-modally.
        /// </summary>
        public EhastaksharTreeNode(string text)
            : base(text)
        {
            DisplayText = text;
            m_objMenuType = MenuType.Form;
            IsModal = false;
        }
        public EhastaksharTreeNode(string text, MenuType p_mntMenuType)
            : base(text)
        {
            DisplayText = text;
            m_objMenuType = p_mntMenuType;
        }
        #region Properties

        public string AssemblyName
        { get { return m_strAssemblyName; } set { m_strAssemblyName = value; } }
        public string ClassName { get { return m_strClassName; } set { m_strClassName = value; } }
        /// <summary>
        /// Kept apart from TreeNode.Text: both start as the constructor text, but changing
        /// DisplayText later does not change what the tree shows.
        /// </summary>
        public string DisplayText
        { get { return m_strDisplayText; } set { m_strDisplayText = value; } }
        public MenuType AppMenuType { get { return m_objMenuType; } set { m_objMenuType = value; } }
        public bool IsModal { get { return m_bolIsModal; } set { m_bolIsModal = value; } }
        public int ParentMenuId { get { return m_iParentMenuId; } set { m_iParentMenuId = value; } }
        public int MenuId { get { return m_iMenuId; } set { m_iMenuId = value; } }

        #endregion

    }
}
