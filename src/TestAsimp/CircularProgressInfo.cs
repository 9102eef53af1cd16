using System.Windows.Forms;

namespace TestAsimp
{
    /// <summary>
    /// A small window whose spinner runs for as long as it is open.
    /// </summary>
    public partial class CircularProgressInfo : Form
    {
        public CircularProgressInfo()
        {
            InitializeComponent();
            circularProgressControl1.Start();
        }
    }
}
