using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms;
using EvraRex;

namespace TestAsimp
{
    /// <summary>
    /// Asks for the IP address, mask and gateway of a station found on the given adapter.
    /// </summary>
    public partial class EnterEthernetParams : Form
    {
        public EnterEthernetParams(NetworkInterface adapter)
        {
            InitializeComponent();
            // The adapter's own IPv4 mask stays in the field unless the caller sets another.
            foreach (UnicastIPAddressInformation ua in adapter.GetIPProperties().UnicastAddresses)
                if (ua.Address.AddressFamily == AddressFamily.InterNetwork)
                    Mask = ua.IPv4Mask;
        }

        public IPAddress Ip
        {
            get { return ParseIPv4(textBoxIp.Text); }
            set { textBoxIp.Text = value == null ? "" : value.ToString(); }
        }

        public IPAddress Mask
        {
            get { return ParseIPv4(textBoxMask.Text); }
            set { textBoxMask.Text = value == null ? "" : value.ToString(); }
        }

        public IPAddress Gateway
        {
            get { return ParseIPv4(textBoxGateway.Text); }
            set { textBoxGateway.Text = value == null ? "" : value.ToString(); }
        }

        /// <summary>
        /// Only four dotted numbers are an address here; null for anything else.
        /// </summary>
        private static IPAddress ParseIPv4(string text)
        {
            IPAddress address;
            if (text.Trim().Split('.').Length != 4 || !IPAddress.TryParse(text.Trim(), out address)
                || address.AddressFamily != AddressFamily.InterNetwork)
                return null;
            return address;
        }

        /// <summary>
        /// A subnet mask is one or more one bits followed only by zero bits.
        /// </summary>
        private static bool IsSubnetMask(IPAddress mask)
        {
            byte[] b = mask.GetAddressBytes();
            uint bits = (uint)(b[0] << 24 | b[1] << 16 | b[2] << 8 | b[3]);
            return bits != 0 && (~bits & (~bits + 1)) == 0;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (Ip == null)
                textBoxIp.Focus();
            else if (Mask == null || !IsSubnetMask(Mask))
            {
                MessageBox.Show(Strings.Msg_mask, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBoxMask.Focus();
            }
            else if (Gateway == null)
                textBoxGateway.Focus();
            else
                DialogResult = DialogResult.OK;
        }
    }
}
