using System.Windows.Forms;

namespace TestAsimp
{
    /// <summary>
    /// Tells that the station refuses the DIP switch configuration while its DIP switch 2 is on. OK
    /// restarts the station now, Cancel does not.
    /// </summary>
    public partial class MessageDip2off : Form
    {
        public MessageDip2off()
        {
            InitializeComponent();
        }
    }
}
