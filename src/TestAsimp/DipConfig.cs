/*
 * Sixteen check boxes, created in bit order by the constructor, stand for one 16-bit value:
 * setting Dip checks each box whose bit is set, and reading Dip rebuilds the value from the
 * checked boxes.
 */
using System.Windows.Forms;

namespace TestAsimp
{
    /// <summary>
    /// Shows the station's 16 DIP switches, switch 1 being bit 0 of Dip.
    /// </summary>
    public partial class DipConfig : Form
    {
        private CheckBox[] switches = new CheckBox[16];

        public DipConfig()
        {
            InitializeComponent();
            // Index i holds switch i+1, so the array order is the bit order.
            for (int i = 0; i < switches.Length; i++)
            {
                switches[i] = new CheckBox();
                switches[i].Width = 44;
                switches[i].Name = "checkBoxDip" + (i + 1).ToString();
                switches[i].Text = (i + 1).ToString();
                panelSwitches.Controls.Add(switches[i]);
            }
            // Two rows of eight switches.
            panelSwitches.SetFlowBreak(switches[7], true);
        }

        public ushort Dip
        {
            get
            {
                ushort dip = 0;
                // Checked switches 3 and 6 set bits 2 and 5, giving 0x24.
                for (int i = 0; i < switches.Length; i++)
                    if (switches[i].Checked)
                        dip |= (ushort)(1 << i);
                return dip;
            }
            set
            {
                for (int i = 0; i < switches.Length; i++)
                    switches[i].Checked = (value & (1 << i)) != 0;
            }
        }
    }
}
