using System;
using System.Net.NetworkInformation;
using System.Net;

namespace Zalrator.Communication.Asimp
{
    /// <summary>
    /// EventArgument pro AsimpStationInfo
    /// </summary>
    public class AsimpStationInfoEventArgs : EventArgs
    {
        public AsimpStationInfo info = null;

        /// <summary>
        /// Jednoducha inicualizace eventu s danou informaci
        /// </summary>
        /// <param name="info"></param>
        public AsimpStationInfoEventArgs(AsimpStationInfo info)
        {
            this.info = info;
        }
    }


    /// <summary>
    /// Obsahuje informace o Asimp stanici
    /// </summary>
    public class AsimpStationInfo
    {
        /// <summary>
        /// Pokusi se detekovat ramecek a parsovat data
        /// </summary>
        /// <param name="data"></param>
        public void Parse(byte[] data)
        {
            // data[1] is the frame type, because the 4-byte outer header has already been removed.
            // Any other type leaves the object unchanged, with null MAC and addresses.
            if (data[1] == 0x90) ParseFrame90(data);
            else if (data[1] == 0x8F) ParseFrame8F(data);
        }

        /// <summary>
        /// Zpravu rozparsuje jako ramecek 0x90
        /// </summary>
        /// <param name="data"></param>
        public void ParseFrame90(byte[] data)
        {
            dhcp = false;
            byte[] a = new byte[6];
            System.Array.Copy(data, 6, a, 0, a.Length);
            mac = new PhysicalAddress(a);
            hwId = AsimpBroadcastFinder.GetDataDWord(12, data);
            cfgId = AsimpBroadcastFinder.GetDataDWord(16, data);
            // The serial number is 8 single-byte characters at 20 to 27, with surrounding spaces
            // trimmed. A zero byte is kept as a char, not treated as an end marker.
            serialNumber = ""; for (int i = 20; i <= 27; i++) serialNumber += Convert.ToChar(data[i]).ToString();
            serialNumber = serialNumber.Trim();
            // Frame 0x90 places the strings 8 bytes later than frame 0x8F, 32 bytes apart, with
            // the IP before them at offset 28.
            hw = AsimpBroadcastFinder.GetString(36, data);
            cfg = AsimpBroadcastFinder.GetString(68, data);
            user = AsimpBroadcastFinder.GetString(100, data);
            a = new byte[4]; 
            System.Array.Copy(data, 28, a, 0, a.Length);
            ip = new IPAddress(a);

            //test jestli je to nejake zarizeni s ethernetovou komunikaci
            if (data.Length > 147)
            {
                a = new byte[4];
                System.Array.Copy(data, 140, a, 0, a.Length);
                ipmask = new IPAddress(a);

                //test jestli je to uz novejsi zarizeni co mle pro zmenu IP adresy
                a = new byte[4];
                System.Array.Copy(data, 144, a, 0, a.Length);
                ipgateway = new IPAddress(a);
            }
            else
            {
                a = new byte[4];
                ipmask = new IPAddress (a);
                ipgateway = new IPAddress (a);
            }

        }

        /// <summary>
        /// zpracuje data jako ramecek 0x8F
        /// </summary>
        /// <param name="data"></param>
        public void ParseFrame8F(byte[] data)
        {
            // Bit 0 of byte 5 is the DHCP flag.
            dhcp = (AsimpBroadcastFinder.GetDataByte(5, data) & 0x1)>0;
            byte[] a = new byte[6];
            System.Array.Copy(data, 6, a, 0, a.Length);
            mac = new PhysicalAddress(a);
            hwId = AsimpBroadcastFinder.GetDataDWord(12, data);
            cfgId = AsimpBroadcastFinder.GetDataDWord(16, data);
            serialNumber = ""; for (int i = 20; i <= 27; i++) serialNumber += Convert.ToChar(data[i]).ToString();
            serialNumber = serialNumber.Trim();
            // Frame 0x8F: strings at 28, 60 and 92, then IP, mask and gateway at 124, 128 and 132,
            // so at least 136 bytes are needed.
            hw = AsimpBroadcastFinder.GetString(28, data);
            cfg = AsimpBroadcastFinder.GetString(60, data);
            user = AsimpBroadcastFinder.GetString(92, data);
            a = new byte[4];
            System.Array.Copy(data, 124, a, 0, a.Length);
            ip = new IPAddress(a);
            a = new byte[4];
            System.Array.Copy(data, 128, a, 0, a.Length);
            ipmask = new IPAddress(a);
            // The same array is reused, and IPAddress takes its own copy of the bytes, so
            // overwriting a does not change the mask.
            System.Array.Copy(data, 132, a, 0, a.Length);
            ipgateway = new IPAddress(a);
        }

        /// <summary>
        /// UID modulu zarizeni 
        /// </summary>
        public uint HwId
        {
            get { return hwId; }
        }

        /// <summary>
        /// ID konfigurace stanice
        /// </summary>
        public uint CfgId
        {
            get { return cfgId; }
        }

        /// <summary>
        /// Retezec v pameti HW UserRW (bez znaku 0x00)
        /// </summary>
        public string HwStrg
        {
            get { return hw; }
        }

        /// <summary>
        /// Retezec v pameti Cfg UserRW (bez znaku 0x00)
        /// </summary>
        public string CfgStrg
        {
            get { return cfg; }
        }

        /// <summary>
        /// Retezec v pameti User UserRW (bez znaku 0x00)
        /// </summary>
        public string UserStrg
        {
            get { return user; }
        }

        /// <summary>
        /// Seriove cislo nactene z konfiguracni pameti
        /// </summary>
        public string SerialNumber
        {
            get { return serialNumber; }
        }

        /// <summary>
        /// Inforamce o NetworkInterface, na kterem byla stanice nalezena
        /// Wifi nebo Ethernet karta
        /// </summary>
        public NetworkInterface Adapter
        {
            get { return adapter; }
            set { adapter = value; }
        }

        /// <summary>
        /// Jestli zarizeni ma zapnute DHCP 
        /// </summary>
        public bool DHCP
        {
            get { return dhcp; }
            set { dhcp = value; }
        }

        /// <summary>
        /// MAC Adresa stanice (6 bytu)
        /// </summary>
        public PhysicalAddress MAC
        {
            get { return mac; }
        }

        /// <summary>
        /// IP Adresa stanice
        /// </summary>
        public IPAddress IpAddress
        {
            get { return ip; }
        }

        /// <summary>
        /// IP Mask stanice
        /// </summary>
        public IPAddress IPMask
        {
            get { return ipmask; }
        }

        /// <summary>
        /// IP Gateway stanice
        /// </summary>
        public IPAddress IPGateway
        {
            get { return ipgateway; }
        }

        /// <summary>
        /// Mode detekce, kdy byla stanice nalezena
        /// </summary>
        public AsimpBroadcastFinder.DetectionMode DetectionMode
        {
            get { return detectionMode; }
            set { detectionMode = value; }
        }

        private uint hwId = 0;
        private uint cfgId = 0;
        private string hw = String.Empty;
        private string cfg = String.Empty;
        private string user = String.Empty;
        private string serialNumber = String.Empty;
        private NetworkInterface adapter = null;
        private bool dhcp = false;
        private PhysicalAddress mac = null;
        private IPAddress ip = null;
        private IPAddress ipmask = null;
        private IPAddress ipgateway = null;
        /// <summary>
        /// Frame8Fbroadcast is the enum's zero value, so it is also what an unset station reports.
        /// </summary>
        private AsimpBroadcastFinder.DetectionMode detectionMode = AsimpBroadcastFinder.DetectionMode.Frame8Fbroadcast;
    }
}
