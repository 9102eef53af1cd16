// Stand-in for one Asimp station, a networked control unit: the program's tests and tries
// talk to it instead of a device. It is not the station's firmware; it answers only the
// requests the program sends, in the layouts that the program's own parsers read:
//   discovery 0x8F and 0x90 to address 0xFF  -> station info (0x90 only with --old-firmware)
//   ethernet settings 0x88 / 0x97 with its MAC -> status 0x00, or 0xF7 with --refuse-ip
//   address 1, frame 0x80 NGS 0x10D           -> the DIP value
//   address 1, frame 0x80 NGS 0x10E           -> keeps the new DIP value, or NAK 0x82 with --refuse-dip
//   address 1, frame 0x99                     -> restart, acknowledged
//   anything else to address 1                -> NAK 0xFD
// An accepted IP change moves the address of the adapter that holds the old one ("ip addr").
using System;
using System.Diagnostics;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;

namespace AsimpStation
{
    class Station
    {
        IPAddress ip = IPAddress.Parse("192.0.2.10");
        IPAddress mask = IPAddress.Parse("255.255.255.0");
        IPAddress gateway = IPAddress.Parse("192.0.2.1");
        byte[] mac = { 0x02, 0, 0, 0, 0, 0x0A };
        string serial = "10000001";
        string hw = "AMiNi4DW2";
        bool dhcp, oldFirmware, refuseDip, refuseIp;
        ushort dip = 0x24;

        static int Main(string[] args)
        {
            Station s = new Station();
            try
            {
                for (int i = 0; i < args.Length; i++)
                {
                    switch (args[i])
                    {
                        case "--ip": s.ip = IPAddress.Parse(args[++i]); break;
                        case "--mask": s.mask = IPAddress.Parse(args[++i]); break;
                        case "--gateway": s.gateway = IPAddress.Parse(args[++i]); break;
                        case "--mac": s.mac = PhysicalAddress.Parse(args[++i].ToUpper().Replace(':', '-')).GetAddressBytes(); break;
                        case "--serial": s.serial = args[++i]; break;
                        case "--hw": s.hw = args[++i]; break;
                        case "--dip": s.dip = Convert.ToUInt16(args[++i], 16); break;
                        case "--dhcp": s.dhcp = true; break;
                        case "--old-firmware": s.oldFirmware = true; break;
                        case "--refuse-dip": s.refuseDip = true; break;
                        case "--refuse-ip": s.refuseIp = true; break;
                        default: throw new ArgumentException("unknown option " + args[i]);
                    }
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                Console.Error.WriteLine("usage: AsimpStation.exe [--ip A] [--mask M] [--gateway G] [--mac 02-00-00-00-00-0A] [--serial S] [--hw H]"
                    + " [--dip HEX] [--dhcp] [--old-firmware] [--refuse-dip] [--refuse-ip]");
                return 2;
            }
            s.Run();
            return 0;
        }

        void Run()
        {
            UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Any, 75));
            Console.WriteLine("station {0} {1} {2} listening on UDP 75", hw, ip, BitConverter.ToString(mac));
            while (true)
            {
                IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                byte[] request = udp.Receive(ref from);
                Console.WriteLine("<- {0} {1}", from, BitConverter.ToString(request));
                byte[] answer = Answer(request);
                if (answer == null)
                {
                    Console.WriteLine("   (no answer)");
                    continue;
                }
                try
                {
                    udp.Send(answer, answer.Length, from);
                    Console.WriteLine("-> {0} {1}", from, BitConverter.ToString(answer));
                }
                catch (SocketException e)
                {
                    Console.WriteLine("   answer not sent: " + e.Message);
                }
            }
        }

        /// <summary>
        /// A request is a 4-byte header (packet id, mode), then address, frame type, the data length
        /// twice, the data, and a checksum that makes the sum of all but the header zero.
        /// </summary>
        byte[] Answer(byte[] r)
        {
            if (r.Length < 10 || r[6] != r[7] || r.Length != 10 + r[6]
                || (ushort)(Sum(r, r.Length - 2) + (r[r.Length - 2] | r[r.Length - 1] << 8)) != 0)
                return null;
            byte adr = r[4], frame = r[5];
            byte[] data = new byte[r[6]];
            Array.Copy(r, 8, data, 0, data.Length);

            if (adr == 0xFF && frame == 0x8F && !oldFirmware)
                return Frame(r, frame, Info(frame));
            if (adr == 0xFF && frame == 0x90)
                return Frame(r, frame, Info(frame));
            if ((frame == 0x88 || frame == 0x97) && data.Length >= 21)
                return EthernetSettings(r, frame, data);
            if (adr != 1)
                return null;
            if (frame == 0x99)
            {
                Console.WriteLine("   restart");
                return Frame(r, frame, new byte[] { 0 });
            }
            ushort ngs = data.Length >= 2 ? (ushort)(data[0] | data[1] << 8) : (ushort)0;
            if (frame == 0x80 && ngs == 0x10D)
                return Frame(r, frame, new byte[] { 0, 0, (byte)dip, (byte)(dip >> 8) });
            if (frame == 0x80 && ngs == 0x10E && data.Length >= 4)
            {
                if (refuseDip)
                    return Frame(r, 0x02, new byte[] { 0x82 });
                dip = (ushort)(data[2] | data[3] << 8);
                Console.WriteLine("   DIP {0:X4}", dip);
                return Frame(r, frame, new byte[] { 0 });
            }
            return Frame(r, 0x02, new byte[] { 0xFD });
        }

        /// <summary>
        /// Payload: 0xFF 0x1C 0x00, MAC, IP, mask, gateway. The answer echoes it with the status in
        /// its first byte.
        /// </summary>
        byte[] EthernetSettings(byte[] r, byte frame, byte[] data)
        {
            for (int i = 0; i < 6; i++)
                if (data[3 + i] != mac[i])
                    return null;
            byte[] answer = (byte[])data.Clone();
            answer[0] = refuseIp ? (byte)0xF7 : (byte)0x00;
            if (!refuseIp)
            {
                IPAddress newIp = new IPAddress(Slice(data, 9, 4));
                mask = new IPAddress(Slice(data, 13, 4));
                gateway = new IPAddress(Slice(data, 17, 4));
                MoveAddress(ip, newIp, mask);
                ip = newIp;
                Console.WriteLine("   now {0} mask {1} gateway {2}", ip, mask, gateway);
            }
            return Frame(r, frame, answer);
        }

        /// <summary>
        /// Station info in the layout of frame 0x8F, or of the older frame 0x90.
        /// </summary>
        byte[] Info(byte frame)
        {
            bool f90 = frame == 0x90;
            byte[] d = new byte[f90 ? 144 : 132];
            d[0] = 0;
            d[1] = (byte)(dhcp && !f90 ? 1 : 0);
            mac.CopyTo(d, 2);
            BitConverter.GetBytes(0x00010001u).CopyTo(d, 8);
            BitConverter.GetBytes(0x00000001u).CopyTo(d, 12);
            Encoding.ASCII.GetBytes(serial.PadRight(8).Substring(0, 8)).CopyTo(d, 16);
            int strings = f90 ? 32 : 24;
            Text(hw).CopyTo(d, strings);
            Text("").CopyTo(d, strings + 32);
            Text("stand-in").CopyTo(d, strings + 64);
            ip.GetAddressBytes().CopyTo(d, f90 ? 24 : 120);
            mask.GetAddressBytes().CopyTo(d, f90 ? 136 : 124);
            gateway.GetAddressBytes().CopyTo(d, f90 ? 140 : 128);
            return d;
        }

        static byte[] Text(string s)
        {
            return Encoding.ASCII.GetBytes(s.Length > 31 ? s.Substring(0, 31) : s);
        }

        static byte[] Slice(byte[] data, int start, int length)
        {
            byte[] b = new byte[length];
            Array.Copy(data, start, b, 0, length);
            return b;
        }

        /// <summary>
        /// The answer keeps the request's header, so a packet id comes back as it went.
        /// </summary>
        static byte[] Frame(byte[] request, byte frame, byte[] data)
        {
            byte[] f = new byte[10 + data.Length];
            Array.Copy(request, f, 4);
            f[4] = request[4] == 0xFF ? (byte)1 : request[4];
            f[5] = frame;
            f[6] = f[7] = (byte)data.Length;
            data.CopyTo(f, 8);
            ushort sum = (ushort)-Sum(f, f.Length - 2);
            f[f.Length - 2] = (byte)sum;
            f[f.Length - 1] = (byte)(sum >> 8);
            return f;
        }

        /// <summary>
        /// Sum of the bytes from the address on, over the first length bytes of f.
        /// </summary>
        static ushort Sum(byte[] f, int length)
        {
            int sum = 0;
            for (int i = 4; i < length; i++)
                sum += f[i];
            return (ushort)sum;
        }

        static void MoveAddress(IPAddress from, IPAddress to, IPAddress mask)
        {
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
                foreach (UnicastIPAddressInformation ua in ni.GetIPProperties().UnicastAddresses)
                    if (ua.Address.Equals(from))
                    {
                        int prefix = 0;
                        foreach (byte b in mask.GetAddressBytes())
                            for (int bit = 7; bit >= 0; bit--)
                                prefix += (b >> bit) & 1;
                        Ip("-4 addr flush dev " + ni.Name);
                        Ip("addr add " + to + "/" + prefix + " dev " + ni.Name);
                        return;
                    }
        }

        static void Ip(string arguments)
        {
            using (Process p = Process.Start(new ProcessStartInfo("ip", arguments) { UseShellExecute = false }))
                p.WaitForExit();
        }
    }
}
