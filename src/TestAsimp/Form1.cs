/*
 * Discovers network stations by broadcast, lists them grouped by local adapter, and lets the user
 * change a station's IP settings or read and write its DIP switch value over UDP. A search starts
 * at load and from the refresh button: a new AsimpBroadcastFinder raises FoundStation once per
 * station, whose handler builds a list row and marshals it to the UI thread, and SearchComplete
 * re-enables the controls. Each row's Tag keeps the AsimpStationInfo that the context menu actions
 * read back. The last finder stays in a field so the IP change and the Escape key can use it. The
 * UI language is fixed in the constructor before any control is created.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using Zalrator.Communication.Asimp;
using System.Net.Sockets;
using System.Net;
using System.Diagnostics;
using System.Xml;
using System.Threading;
using System.IO;
using System.Configuration;
using System.Globalization;
using EvraRex;

namespace TestAsimp
{
    public partial class Form1 : Form
    {
        internal volatile bool send = false;
        internal volatile int opak = 0;
        /// <summary>
        /// The finder from the latest search, replaced on each refresh and used afterwards by
        /// SetEthernetSettings and by Escape to cancel; it is null until the first search starts.
        /// </summary>
        private AsimpBroadcastFinder finder;
        /// <summary>
        /// DIP switch value shared by GetDipSwitch, which overwrites it only on a successful read,
        /// and SetDipSwitch, which shows it in the dialog and stores the edited value.
        /// </summary>
        private ushort dip = 0;

        /// <summary>
        /// AddItemCallback and EnabledCallback let AddToListView and SetButton re-invoke themselves
        /// on the UI thread when called from the finder's events.
        /// </summary>
        private delegate void AddItemCallback(ListViewItem item);
        private delegate void StatusCallback(string s);
        private delegate void EnabledCallback(bool enabled);

        /// <summary>
        /// Two-letter UI language, settled in the constructor to "cs" or "en" and applied again on
        /// event threads.
        /// </summary>
        string lang = "";
        public Form1()
        {
            // Determine current language
            lang = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
            // Rewrite language from DetStudio settings
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DetStudio");
            // Language precedence: IdeLanguage from this XML file when the file exists, otherwise
            // the Localized app setting, otherwise the OS UI language.
            path = Path.Combine(path, "IdePreferences.xml");
            if (File.Exists(path))
            {
                XmlDocument doc = new XmlDocument();
                // A file that cannot be read or parsed is ignored and the OS language stays; the
                // Localized setting is not consulted then, because it sits in the else branch.
                try
                {
                    using (StreamReader reader = new StreamReader(path))
                        doc.Load(reader);
                    XmlNode node = doc.SelectSingleNode("IdePreferences");
                    if (node != null)
                    {
                        if (node["IdeLanguage"] != null)
                            lang = node["IdeLanguage"].InnerText;

                    }
                }
                catch (Exception)
                {
                }
            }
            else
            {
                if (ConfigurationManager.AppSettings["Localized"] != null)
                    lang = ConfigurationManager.AppSettings["Localized"];
            }
            // Anything other than Czech falls back to English; for example an OS language of "de"
            // with no file and no setting ends as "en".
            if (lang != "cs")
                lang = "en";
            // Must come before InitializeComponent, because ApplyResources there loads the
            // localized texts and layout for the current UI culture.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(lang);
            InitializeComponent();
            // The spinner is shown only while a search runs; SetButton toggles it.
            circularProgressControl1.Visible = false;
            label2.Visible = false;
            testToolStripMenuItem.Visible = false;
            // Appends the product version to the title loaded from resources.
            Text += Application.ProductVersion;
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            bool wifi_active = false;
            // Any Wi-Fi interface that is up only triggers a warning; the search still runs
            // afterwards.
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (ni.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 && ni.OperationalStatus == OperationalStatus.Up)
                    wifi_active = true;
            }
            if (wifi_active)
            {
                MessageBox.Show(Strings.Msg_wifi_active, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // Starts the first search through the refresh button's handler.
            button2.PerformClick();
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        // Find devices
        private void button2_Click_1(object sender, EventArgs e)
        {
            // Without any network the search is not started and the button stays enabled.
            if (!NetworkInterface.GetIsNetworkAvailable())
            {
                MessageBox.Show(Strings.Msg_no_net, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Clear list
            listView1.Items.Clear();
            // Only items are cleared; groups from earlier searches remain and are reused by
            // AddToListView.
            listView1.Refresh();
            // Disables the button and the list and starts the spinner until finder_SearchComplete
            // re-enables them.
            SetButton(false);

            // A fresh finder per search; its handlers are removed in finder_SearchComplete, so a
            // finished finder adds no more rows.
            finder = new AsimpBroadcastFinder();
            finder.SearchComplete += new AsimpBroadcastFinder.SearchCompleteEventHandler(finder_SearchComplete);
            finder.FoundStation += new AsimpBroadcastFinder.FoundStationEventHandler(finder_FoundStation);
            finder.Find();
        }

        /// <summary>
        /// Runs for each found station, possibly off the UI thread, and turns its info into one
        /// row: hardware string, IP, MAC, serial number with a DHCP mark, and mask, plus a tooltip
        /// with the remaining details.
        /// </summary>
        void finder_FoundStation(object sender, AsimpStationInfoEventArgs e)
        {
            // UI culture is per thread, so it is set again here so that the localized texts built
            // below follow the chosen language on the thread raising the event.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(lang);
            ListViewItem item = new ListViewItem(e.info.HwStrg);
            item.SubItems.Add(e.info.IpAddress.ToString());
            item.SubItems.Add(AsimpBroadcastFinder.MACtoString(e.info.MAC));
            item.SubItems.Add(e.info.SerialNumber + (e.info.DHCP ? " (DHCP)" : ""));
            if (e.info.IPMask.Equals(IPAddress.Any))
            {
                item.SubItems.Add("----");
            }
            else
            {
                item.SubItems.Add(e.info.IPMask.ToString());
            }
            // Build tooltip
            IPAddress adapterIp = null;
            // If the adapter has several IPv4 addresses, the last one listed ends up in the
            // tooltip.
            foreach (UnicastIPAddressInformation ua in e.info.Adapter.GetIPProperties().UnicastAddresses)
                if (ua.Address.AddressFamily == AddressFamily.InterNetwork)
                    adapterIp = ua.Address;

            string s = string.Format(Strings.Msg_serial_number, e.info.SerialNumber) + Environment.NewLine;
            s += "HW:" + e.info.HwStrg + Environment.NewLine;
            s += "USER:" + e.info.UserStrg + Environment.NewLine;
            s += "hwId:" + e.info.HwId + Environment.NewLine;
            s += "DHCP:" + e.info.DHCP.ToString() + Environment.NewLine;
            s += "Gateway:" + e.info.IPGateway.ToString() + Environment.NewLine;
            s += "Adapter: " + e.info.Adapter.Name + "  " + adapterIp.ToString() + Environment.NewLine;
            item.ToolTipText = s;
            // The info travels with the row; SettingsIP, SetDipSwitch and the context menu read it
            // back from Tag.
            item.Tag = e.info;
            AddToListView(item);
            Debug.WriteLine(e.info.MAC.ToString());
        }

        /// <summary>
        /// Runs when the finder finishes; detaches both handlers from the sender and restores the
        /// controls.
        /// </summary>
        void finder_SearchComplete(object sender, EventArgs e)
        {
            AsimpBroadcastFinder asp = sender as AsimpBroadcastFinder;
            asp.SearchComplete -= new AsimpBroadcastFinder.SearchCompleteEventHandler(finder_SearchComplete);
            asp.FoundStation -= new AsimpBroadcastFinder.FoundStationEventHandler(finder_FoundStation);
            SetButton(true);
        }

        /// <summary>
        /// Adds a row under one group per local adapter; a call from another thread is forwarded
        /// synchronously through Invoke and rerun on the UI thread.
        /// </summary>
        public void AddToListView(ListViewItem item)
        {
            if (listView1.InvokeRequired)
            {
                AddItemCallback scb = new AddItemCallback(AddToListView);
                this.listView1.Invoke(scb, new object[] { item });
            }
            else
            {
                // Groups
                AsimpStationInfo info = item.Tag as AsimpStationInfo;
                string groupName = "Adapter: " + info.Adapter.Name;
                // Groups are looked up by key, so the first station on an adapter creates its
                // group; two stations seen on adapter "Ethernet" both land in group "Adapter:
                // Ethernet".
                if (listView1.Groups[groupName] == null)
                {
                    ListViewGroup lvg = listView1.Groups.Add(groupName, groupName);
                    item.Group = lvg;
                }
                else
                    item.Group = listView1.Groups[groupName];
                listView1.Items.Add(item);
            }
        }

        /// <summary>
        /// Switches between searching (false: button and list disabled, spinner running) and idle
        /// (true), marshalling to the UI thread like AddToListView.
        /// </summary>
        public void SetButton(bool enabled)
        {
            if (button2.InvokeRequired)
            {
                EnabledCallback scb = new EnabledCallback(SetButton);
                this.button2.Invoke(scb, new object[] { enabled });
            }
            else
            {
                button2.Enabled = enabled;
                if (enabled)
                {
                    circularProgressControl1.Stop();
                    circularProgressControl1.Visible = false;
                    listView1.Enabled = true;
                    // Selecting the first row after a search lets the keyboard and the context
                    // menu act on a station without a click.
                    if (listView1.Items.Count > 0)
                    {
                        // Select first item
                        listView1.Focus();
                        listView1.Items[0].Selected = true;
                    }
                }
                else
                {
                    circularProgressControl1.Start();
                    circularProgressControl1.Visible = true;
                    listView1.Enabled = false;
                }
            }
        }

        private void listView1_MouseDown(object sender, MouseEventArgs e)
        {
            ListViewHitTestInfo hit =
                listView1.HitTest(e.Location);
            if (hit.Item != null)
            {
            }
            else
            {
            }
        }

        private void changeIPToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SettingsIP();
        }

        /// <summary>
        /// Changes the IP, mask and gateway of the selected station through EnterEthernetParams and
        /// then searches again.
        /// </summary>
        private void SettingsIP()
        {
            // Needs a selected row, and the adapter the station was found through must still be
            // up.
            if (listView1.SelectedItems.Count == 0)
                return;
            AsimpStationInfo info = listView1.SelectedItems[0].Tag as AsimpStationInfo;
            if (info.Adapter.OperationalStatus != OperationalStatus.Up)
            {
                string text = Strings.Msg_error_no_active_adapter + "\n\n" + info.Adapter.Name;
                MessageBox.Show(text, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                EnterEthernetParams ep = new EnterEthernetParams(info.Adapter);
                ep.Ip = info.IpAddress;
                ep.Gateway = info.IPGateway;
                if (!info.IPMask.Equals(IPAddress.Any))
                    ep.Mask = info.IPMask;

                if (ep.ShowDialog() == DialogResult.OK)
                {
                    AsimpBroadcastFinder.EthernetSettingsResult res =
                        AsimpBroadcastFinder.EthernetSettingsResult.Error;
                    // Save original address
                    IPAddress prevIp = info.IpAddress;
                    IPAddress newIp = ep.Ip;
                    IPAddress newMask = ep.Mask;
                    IPAddress newGateway = ep.Gateway;

                    // The older 90 frame is sent with false and both 8F modes with true as the
                    // last argument; any other mode leaves res at Error and shows the settings
                    // error.
                    switch (info.DetectionMode)
                    {
                        case AsimpBroadcastFinder.DetectionMode.Frame90obsolete:
                            res = finder.SetEthernetSettings(info, newIp, newMask, newGateway, false);
                            break;
                        case AsimpBroadcastFinder.DetectionMode.Frame8Fbroadcast:
                            res = finder.SetEthernetSettings(info, newIp, newMask, newGateway, true);
                            break;
                        case AsimpBroadcastFinder.DetectionMode.Frame8F:
                            res = finder.SetEthernetSettings(info, newIp, newMask, newGateway, true);
                            break;
                    }
                    switch (res)
                    {
                        // After a successful change the host's ARP entry for the old address is
                        // dropped, so the cache keeps no mapping for the address the station left.
                        case AsimpBroadcastFinder.EthernetSettingsResult.OK:
                            // Delete from ARP table
                            DoCommandLine("arp", "-d " + prevIp.ToString());
                            break;
                        case AsimpBroadcastFinder.EthernetSettingsResult.NotSupported:
                            MessageBox.Show(Strings.Msg_permission, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            break;
                        default:
                            MessageBox.Show(Strings.Msg_error_settings, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            break;
                    }
                    // Searches again whatever the result, so the list shows the station's current
                    // settings.
                    button2.PerformClick();

                }
                // Reached after both OK and cancel.
                ep.Close();
            }
        }


        /// <summary>
        /// Runs a program hidden and without the shell, blocks the caller until it exits and
        /// returns its exit code; SettingsIP ignores that code.
        /// </summary>
        internal int DoCommandLine(string program, string arguments)
        {
            Process cmdLine = new Process();
            cmdLine.StartInfo.FileName = program;
            cmdLine.StartInfo.Arguments = arguments;
            cmdLine.StartInfo.RedirectStandardOutput = false;
            cmdLine.StartInfo.WorkingDirectory = System.Environment.CurrentDirectory;
            cmdLine.StartInfo.UseShellExecute = false;
            cmdLine.StartInfo.CreateNoWindow = true;
            cmdLine.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            cmdLine.Start();
            cmdLine.WaitForExit();
            int ExitCode = cmdLine.ExitCode;
            cmdLine.Dispose();
            return ExitCode;
        }


        private void testToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CircularProgressInfo dlg = new CircularProgressInfo();
            dlg.Show();
            dlg.Refresh();
            System.Net.NetworkInformation.Ping pg = new System.Net.NetworkInformation.Ping();
            PingReply pr = pg.Send(IPAddress.Parse("192.168.35.198"), 1500);
            int t0 = Environment.TickCount;
            do
            {
                Thread.Sleep(50);
                Application.DoEvents();
            }
            while (Environment.TickCount - t0 < 2000);
            dlg.Close();
            MessageBox.Show("Ping result " + pr.Status.ToString());
        }


        private void buttonDownload_Click(object sender, EventArgs e)
        {
        }

        private void buttonSettings_Click(object sender, EventArgs e)
        {
            SettingsIP();
        }

        private void listView1_MouseClick(object sender, MouseEventArgs e)
        {
        }

        private void konfiguraceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (listView1.SelectedItems.Count == 0)
                return;
            SetDipSwitch();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            SetDipSwitch();
        }

        /// <summary>
        /// Reads the station's DIP value, lets the user edit it in DipConfig and writes it back,
        /// optionally restarting the station afterwards.
        /// </summary>
        private void SetDipSwitch()
        {
            if (listView1.SelectedItems.Count == 0)
                return;
            AsimpStationInfo info = listView1.SelectedItems[0].Tag as AsimpStationInfo;
            // Default DIP switch value, then read the current one from the station
            dip = 0x24;
            // GetDipSwitch overwrites dip only on a successful read, so after a timeout or error
            // the dialog opens with the default.
            GetDipSwitch(info.IpAddress);
            bool finish = false;
            // Success, timeout, an unknown frame, other NAKs and Cancel end the loop; only a
            // NoPermissions refusal reopens the dialog, and then with the value the user just
            // entered, because dip is set before sending.
            while (!finish)
            {
                DipConfig dlg = new DipConfig();
                dlg.Dip = dip;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    // Each attempt opens its own UDP line on port 75 and stops it at the end of
                    // the attempt.
                    AsimpUdpLine linedip = new AsimpUdpLine(info.IpAddress.ToString(), 75);
                    linedip.Start();
                    dip = dlg.Dip;
                    NgsRequest10E rdip = new NgsRequest10E(1, dlg.Dip);
                    linedip.SendPacketSync(rdip);
                    if (rdip.Result == AsimpResult.aresOK)
                    {
                        Debug.WriteLine("DIP Zapsán OK");
                        MessageDipComplete mdipc = new MessageDipComplete();
                        // The restart is optional; the loop ends after a successful write whether
                        // or not the user confirms.
                        if (mdipc.ShowDialog(this) == DialogResult.OK)
                        {
                            int res = RestartStation(info);
                            switch (res)
                            {
                                case 0:
                                    // Ok, restart procedure OK.
                                    break;
                                // RestartStation returns the result value plus the NAK byte
                                // shifted left by 8, so this case is 0x03 in the low byte and 0x82
                                // in the high byte.
                                case 0x8203:
                                    // Restart procedure returns NAK=3 that means the station is going to be restarted during the acknowlege response transmission.
                                    MessageBox.Show(Strings.Msg_restart, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                                    break;
                                case 1:
                                    // Timeout.
                                    MessageBox.Show(Strings.Msg_error_timeout, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                                    break;
                                default:
                                    MessageBox.Show(string.Format(Strings.Msg_error_code, res), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                                    break;
                            }
                        }
                        finish = true;
                    }
                    else if (rdip.Result == AsimpResult.aresTimeout)
                    {
                        Debug.WriteLine("timeout: " + rdip.NAK.ToString());
                        MessageBox.Show(Strings.Msg_error_timeout, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                        finish = true;
                    }
                    else
                    {
                        // The NAK is cast to byte so the message shows its numeric code.
                        string result = string.Format(Strings.Msg_error_code, (byte)rdip.NAK);
                        switch (rdip.NAK)
                        {
                            case AsimpNAK.NoPermissions:
                                // Write request is not allowd if the communication is not established using RC2 line.
                                MessageDip2off m2off = new MessageDip2off();
                                // NoPermissions leaves finish false, so after the optional restart
                                // the DIP dialog is shown again.
                                if (m2off.ShowDialog(this) == DialogResult.OK)
                                {
                                    int res = RestartStation(info);
                                    switch (res)
                                    {
                                        case 0:
                                            // Ok, restart procedure OK.
                                            break;
                                        case 0x8203:
                                            // Restart procedure returns NAK=3 that means the station is going to be restarted during the acknowlege response transmission.
                                            MessageBox.Show(Strings.Msg_restart, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                                            break;
                                        case 1:
                                            // Timeout.
                                            MessageBox.Show(Strings.Msg_error_timeout, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                                            break;
                                        default:
                                            MessageBox.Show(string.Format(Strings.Msg_error_code, res), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                                            break;
                                    }
                                }
                                break;
                            // An unknown frame ends the loop with its localized message followed
                            // by the NAK code.
                            case AsimpNAK.UnknownFrame:
                                string str = string.Format(Strings.Msg_error_unknown_frame + "\n{0}", result);
                                MessageBox.Show(str, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                                finish = true;
                                break;
                            default:
                                MessageBox.Show(result);
                                finish = true;
                                break;
                        }
                    }
                    linedip.Stop();
                }
                else
                    finish = true;
                dlg.Close();
            }
        }

        /// <summary>
        /// Reads the DIP value of the station at ipStation into the dip field over a UDP line on
        /// port 75.
        /// </summary>
        private void GetDipSwitch(IPAddress ipStation)
        {
            AsimpUdpLine linedip = new AsimpUdpLine(ipStation.ToString(), 75);
            linedip.Start();
            NgsRequest10D rdip = new NgsRequest10D(1);
            // Only a Busy NAK is retried, with a 100 ms wait each time, and at most five requests
            // are sent: Busy on sends 1 to 4 gives ktry 1 to 4 and continues, Busy on send 5 gives
            // ktry 5 and falls through to the final break.
            int ktry = 0;
            while (true)
            {
                // The same request object is resent on each try, and its Result and NAK are read
                // after the synchronous send.
                linedip.SendPacketSync(rdip);
                if (rdip.Result == AsimpResult.aresOK)
                {
                    dip = rdip.GetDipValue();
                    Debug.WriteLine("Přečteno OK " + string.Format("DIP:{0:X04}", dip));
                }
                else if (rdip.Result == AsimpResult.aresTimeout)
                {
                    Debug.WriteLine("DIP read timeout: " + rdip.NAK.ToString());
                }
                else
                {
                    switch (rdip.NAK)
                    {
                        case AsimpNAK.NoPermissions:
                            break;
                        case AsimpNAK.UnknownFrame:
                            break;
                        case AsimpNAK.Busy:
                            ktry++;
                            Thread.Sleep(100);
                            if (ktry < 5)
                                continue;
                            break;
                    }
                }
                // Every outcome except a Busy answer with retries left leaves the loop here.
                break;
            }
            linedip.Stop();
        }

        private void button1_Click_1(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Sends the restart request and packs its outcome into one int: the result value alone, or
        /// for a NAK result the result value plus the NAK byte shifted left by 8; a result value of
        /// 3 with NAK byte 0x82 gives 3 + 0x8200 = 0x8203.
        /// </summary>
        private int RestartStation(AsimpStationInfo station)
        {
            AsimpUdpLine line = new AsimpUdpLine(station.IpAddress.ToString(), 75);
            line.Start();
            ReqAsimp99 req = new ReqAsimp99(1, 1);
            line.SendPacketSync(req);
            line.Stop();
            int res = (int)req.Result;
            if (req.Result == AsimpResult.aresNAK)
                res += (byte)req.NAK << 8;
            return res;
        }

        /// <summary>
        /// Enables Configuration only for the listed hardware strings of the selected station; with
        /// no selection, or a Tag that is not station info, the item keeps its previous state.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            if (listView1.SelectedItems.Count > 0)
            {
                AsimpStationInfo info = listView1.SelectedItems[0].Tag as AsimpStationInfo;
                if (info != null)
                {
                    switch (info.HwStrg)
                    {
                        case "AMiNi4W2":
                        case "AMiNi4W2/G":
                        case "AMiNi4DW2":
                        case "AMiNi4DW2/G":
                        case "CSTREG2":
                            konfiguraceToolStripMenuItem.Enabled = true;
                            break;
                        default:
                            konfiguraceToolStripMenuItem.Enabled = false;
                            break;
                    }
                }
            }

            // The Configuration app setting equal to "1" enables the item for any station,
            // overriding the hardware check above.
            if (ConfigurationManager.AppSettings["Configuration"] != null)
                if(ConfigurationManager.AppSettings["Configuration"]=="1")
                    konfiguraceToolStripMenuItem.Enabled = true;
        }

        private void Form1_KeyDown(object sender, KeyEventArgs e)
        {
            Debug.WriteLine(e.ToString());
            // KeyPreview is set on the form, so this still fires while the list has focus.
            if (e.KeyCode == Keys.Escape && finder != null)
            {
                // Cancels the latest search; finder is null only before the first search has
                // started.
                finder.CancelDetect();
            }
        }



    }
}
