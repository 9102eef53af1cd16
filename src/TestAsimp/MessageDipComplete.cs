using System.Windows.Forms;

namespace TestAsimp
{
    /// <summary>
    /// Tells that the DIP switch configuration is written and takes effect after a restart. OK restarts
    /// the station now, Cancel leaves it for later.
    /// </summary>
    public partial class MessageDipComplete : Form
    {
        public MessageDipComplete()
        {
            InitializeComponent();
        }
    }
}
