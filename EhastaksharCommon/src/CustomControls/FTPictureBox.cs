/*
 * A PictureBox subclass whose constructor sets a default name, a 100 by 50 pixel size and no tab
 * stop.
 */
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;

namespace EhastaksharCommon.CustomControls
{
    public class FTPictureBox : PictureBox
    {
        public FTPictureBox()
        {
            Name = "FTPictureBox";
            Size = new Size(100, 50);
            this.TabStop = false;    
        }
        
    }
}
