using System;
using System.Text;
using System.Windows.Forms;

namespace logreco
{
    public partial class AppLog : Form
    {
        string strFolderPath = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\";
        public AppLog(int intLog)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the running log pcusage.txt, one entry a line. A missing file leaves the window
        /// empty. Failures go to the owner's err.txt.
        /// </summary>
        private void AppLog_Load(object sender, EventArgs e)
        {
            try
            {
                if (System.IO.File.Exists(strFolderPath + "\\pcusage.txt"))
                {
                    textBox1.Lines = System.IO.File.ReadAllLines(strFolderPath + "\\pcusage.txt", Encoding.GetEncoding("shift_jis"));
                }
            }
            catch (Exception ex)
            {
                ((PCUsage)Owner).ErrLog(ex);
            }
        }
    }
}
