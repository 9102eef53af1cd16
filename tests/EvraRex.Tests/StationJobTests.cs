using System.Linq;
using System.Net;
using System.Windows.Forms;
using TestAsimp;
using Xunit;
using Zalrator.Communication.Asimp;

namespace EvraRex.Tests
{
    /// <summary>
    /// The main window's jobs against the two stand-in stations of stubs/asimp-net: A at 192.0.2.10
    /// (new firmware, AMiNi4DW2), B at 192.0.2.11 (old firmware). Run inside namespace asimp-pc.
    /// </summary>
    public class StationJobTests
    {
        static ListViewItem Row(ListView list, string ip)
        {
            // Column 1 holds the IP address. The result is null when no row shows that address,
            // which is how the change test tells the old address is gone.
            return list.Items.Cast<ListViewItem>().SingleOrDefault(i => i.SubItems[1].Text == ip);
        }

        /// <summary>
        /// Shows the main window, whose loading starts a search.
        /// </summary>
        static Form1 Open(out Button button, out ListView list)
        {
            // Show runs the form's loading, which starts the search, so callers wait on button2
            // before using the list.
            Form1 form = new Form1();
            form.Show();
            button = Ui.Get<Button>(form, "button2");
            list = Ui.Get<ListView>(form, "listView1");
            return form;
        }

        static string[] Cells(ListViewItem item)
        {
            return item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray();
        }

        [Fact]
        public void FindListsBothStationsUnderTheirAdapter()
        {
            using (Form1 form = Open(out Button button, out ListView list))
            {
                Control spinner = Ui.Get<Control>(form, "circularProgressControl1");
                // While the search runs, the button is disabled and the spinner is visible. Both
                // flip once it ends.
                Assert.False(button.Enabled);
                Assert.True(spinner.Visible);
                Assert.True(Ui.WaitFor(() => button.Enabled));
                Assert.False(spinner.Visible);

                // Only A's serial carries "(DHCP)", matching B's DHCP of False.
                Assert.Equal(new[] { "AMiNi4DW2", "192.0.2.10", "02-00-00-00-00-0A", "10000010 (DHCP)", "255.255.255.0" }, Cells(list.Items[0]));
                Assert.Equal(new[] { "CPM-OLD", "192.0.2.11", "02-00-00-00-00-0B", "10000011", "255.255.255.0" }, Cells(list.Items[1]));
                Assert.Equal(2, list.Items.Count);
                Assert.Equal("Adapter: eth0", list.Items[1].Group.Header);
                Assert.Contains("HW:AMiNi4DW2", list.Items[0].ToolTipText);
                Assert.Contains("Adapter: eth0  192.0.2.1", list.Items[0].ToolTipText);
                Assert.True(list.Items[0].Selected);
            }
        }

        [Fact]
        public void EscapeEndsTheSearchAndKeepsWhatWasFound()
        {
            using (Form1 form = Open(out Button button, out ListView list))
            {
                Assert.True(Ui.WaitFor(() => list.Items.Count > 0));
                Ui.PressKey(form, Keys.Escape);
                Assert.True(Ui.WaitFor(() => button.Enabled));
                // B answers only the last detection mode, which a search ended in the first never sends.
                Assert.Equal("192.0.2.10", list.Items.Cast<ListViewItem>().Single().SubItems[1].Text);
            }
        }

        [Fact]
        public void ChangeIpSendsTheDialogsAddressAndTheNewSearchShowsIt()
        {
            using (Form1 form = Open(out Button button, out ListView list))
            {
                Assert.True(Ui.WaitFor(() => button.Enabled));
                AsimpStationInfo a = (AsimpStationInfo)Row(list, "192.0.2.10").Tag;
                string offered = null;
                try
                {
                    Row(list, "192.0.2.10").Selected = true;
                    // The offered values are recorded before the IP is set to 192.0.2.20.
                    // Returning true leaves the closing to the accept button.
                    var seen = Ui.Answering(() => Assert.True(Ui.Choose(list, "changeIPToolStripMenuItem")), f =>
                    {
                        EnterEthernetParams dialog = (EnterEthernetParams)f;
                        offered = dialog.Ip + " " + dialog.Mask + " " + dialog.Gateway;
                        dialog.Ip = IPAddress.Parse("192.0.2.20");
                        dialog.AcceptButton.PerformClick();
                        return true;
                    });
                    Assert.Equal(new[] { "EnterEthernetParams" }, seen);
                    Assert.Equal("192.0.2.10 255.255.255.0 192.0.2.1", offered);
                    Assert.True(Ui.WaitFor(() => button.Enabled));
                    Assert.NotNull(Row(list, "192.0.2.20"));
                    Assert.Null(Row(list, "192.0.2.10"));
                }
                finally
                {
                    // DHCP true restores A's starting state, in which its row shows "(DHCP)".
                    new AsimpBroadcastFinder().SetEthernetSettings(a, a.IpAddress, a.IPMask, a.IPGateway, true);
                }
            }
        }

        [Fact]
        public void ConfigurationShowsTheStationsDipAndWritesTheNewOneThenRestarts()
        {
            // The DIP value is read directly first, so the dialog's value can be checked against
            // it and written back at the end.
            ushort before = Protocol.ReadDip("192.0.2.10");
            try
            {
                using (Form1 form = Open(out Button button, out ListView list))
                {
                    Assert.True(Ui.WaitFor(() => button.Enabled));
                    Row(list, "192.0.2.10").Selected = true;
                    ushort shown = 0;
                    var seen = Ui.Answering(() => Assert.True(Ui.Choose(list, "konfiguraceToolStripMenuItem")), f =>
                    {
                        DipConfig dip = f as DipConfig;
                        if (dip != null)
                        {
                            shown = dip.Dip;
                            // XOR 0x0100 flips bit 8, which is switch 9 in the dialog. For
                            // example, 0x0005 becomes 0x0105, which equals before ^ 0x0100 below.
                            dip.Dip = (ushort)(shown ^ 0x0100);
                        }
                        f.AcceptButton.PerformClick();
                        return true;
                    });
                    // After the DIP dialog, MessageDipComplete reports the write, and the accept
                    // button closes both.
                    Assert.Equal(new[] { "DipConfig", "MessageDipComplete" }, seen);
                    Assert.Equal(before, shown);
                    Assert.Equal(before ^ 0x0100, Protocol.ReadDip("192.0.2.10"));

                    // B's HW string leaves the item disabled.
                    Row(list, "192.0.2.11").Selected = true;
                    Assert.False(Ui.Choose(list, "konfiguraceToolStripMenuItem"));
                }
            }
            finally
            {
                // Writes the starting value back with NgsRequest10E, whatever the test left
                // behind.
                Protocol.Send("192.0.2.10", new NgsRequest10E(1, before));
            }
        }
    }
}
