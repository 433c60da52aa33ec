/*
 * A form that keeps a menu identifier and adds the current operation to its caption. The first
 * call to SetCurrentOperation saves the caption shown at that moment as the base title, so later
 * calls replace only the part in brackets.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;


namespace EhastaksharCommon.UI.Forms
{
    public class frmEhastaksharBase : Form
    {
        /// <summary>
        /// The container made in InitializeComponent is released only when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private IContainer components;
        
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container ();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "frmEhastaksharBase";
        }

        public frmEhastaksharBase()
        {
            InitializeComponent();

            // An empty string means no base title has been saved yet, which SetCurrentOperation
            // checks for.
            m_sWindowTitle = "";
        }

        private string m_sWindowTitle;
        private int m_iMenuId;
        public int MenuId
        {
            get
            {
                return m_iMenuId;
            }
            set
            {
                m_iMenuId = value;
            }
        }

        public void SetCurrentOperation(FormOperation p_vobjFormOperation)
        {
            // If the operation matches none of the four values, the label stays empty and the
            // caption ends in " ()".
            string l_sTitle = "";
            if (p_vobjFormOperation == FormOperation.View)
            {
                l_sTitle = "View";
            }
            else if (p_vobjFormOperation == FormOperation.Add)
            {
                l_sTitle = "Add";
            }
            else if (p_vobjFormOperation == FormOperation.Modify)
            {
                l_sTitle = "Modify";
            }
            else if (p_vobjFormOperation == FormOperation.Delete)
            {
                l_sTitle = "Delete";
            }


            // For example, "Orders" becomes "Orders (Add)", and a later Modify call gives "Orders
            // (Modify)", not "Orders (Add) (Modify)".
            if (m_sWindowTitle.Equals(""))
            {
                m_sWindowTitle = this.Text;
            }

            this.Text = m_sWindowTitle + " (" + l_sTitle + ")";

      }

    }
}
