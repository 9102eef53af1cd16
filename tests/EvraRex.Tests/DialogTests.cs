/*
 * Tests the IP-settings and DIP-switch dialogs on their own, without the main window. The IP test
 * opens the dialog for adapter eth0 and clicks its accept button with several masks. Ui.Answering
 * closes each message box and returns its text. The DIP test maps a 16-bit value to sixteen check
 * boxes and back.
 */
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms;
using TestAsimp;
using Xunit;

namespace EvraRex.Tests
{
    public class DialogTests
    {
        [Fact]
        public void IpDialogOffersTheAdapterMaskAndAcceptsOnlyASubnetMask()
        {
            NetworkInterface adapter = NetworkInterface.GetAllNetworkInterfaces().First(ni => ni.Name == "eth0");
            using (EnterEthernetParams dialog = new EnterEthernetParams(adapter))
            {
                Assert.Equal(IPAddress.Parse("255.255.255.0"), dialog.Mask);
                dialog.Ip = IPAddress.Parse("192.0.2.50");
                dialog.Gateway = IPAddress.Parse("192.0.2.1");
                dialog.Show();
                // Both masks are refused. Each time the Msg_mask box is the only window seen, and
                // the dialog's result never becomes OK.
                foreach (string mask in new[] { "255.0.255.0", "0.0.0.0" })
                {
                    dialog.Mask = IPAddress.Parse(mask);
                    Assert.Equal(new[] { Strings.Msg_mask }, Ui.Answering(() => dialog.AcceptButton.PerformClick(), f => false));
                    Assert.NotEqual(DialogResult.OK, dialog.DialogResult);
                }
                dialog.Mask = IPAddress.Parse("255.255.252.0");
                Assert.Empty(Ui.Answering(() => dialog.AcceptButton.PerformClick(), f => false));
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }
        }

        [Fact]
        public void DipDialogShowsSwitchOneAsBitZero()
        {
            using (DipConfig dialog = new DipConfig())
            {
                // 0x8001 sets bit 0 and bit 15, so exactly checkBoxDip1 and checkBoxDip16 are
                // checked: switch n is bit n-1.
                dialog.Dip = 0x8001;
                Assert.Equal(new[] { "1", "16" }, Enumerable.Range(1, 16).Select(i => Ui.Get<CheckBox>(dialog, "checkBoxDip" + i))
                    .Where(c => c.Checked).Select(c => c.Text));
                // Checking switch 3 adds bit 2, and clearing switch 16 drops bit 15, so 0x0001 |
                // 0x0004 = 0x0005.
                Ui.Get<CheckBox>(dialog, "checkBoxDip3").Checked = true;
                Ui.Get<CheckBox>(dialog, "checkBoxDip16").Checked = false;
                Assert.Equal(0x0005, dialog.Dip);
            }
        }
    }
}
