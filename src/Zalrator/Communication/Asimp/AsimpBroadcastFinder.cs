/*
 * Finds stations on the local network by broadcasting UDP frames to port 75 from each active
 * Ethernet or Wi-Fi adapter that has an IPv4 address, and sends address settings or a DIP switch
 * read to one station. Find starts a background thread that loops over the detection modes, and
 * within each mode over the adapters, sends three times per adapter and collects answers for half
 * a second after each send. Answers that pass CheckMessage are parsed into AsimpStationInfo, added
 * to a list that is shared under a lock, and reported through FoundStation, and SearchComplete
 * follows at the end or after CancelDetect sets the volatile flag. SetEthernetSettings and
 * ReadDipSwitch build a 21-byte payload, frame it with WrapAsimpMessage, send it through one of
 * the wait helpers and map the status byte of the answer to EthernetSettingsResult. Static helpers
 * read numbers and strings out of received byte arrays through explicit-layout unions.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using System.Diagnostics;

namespace Zalrator.Communication.Asimp
{
    /// <summary>
    /// Třida Asimpu pro hledání všech stanic v síti pomocí broadcastu
    /// </summary>
    public class AsimpBroadcastFinder
    {
        /// <summary>
        /// oznamuje konec hledani stanic
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void SearchCompleteEventHandler(object sender, EventArgs e);

        /// <summary>
        /// event argument s AsimpStationInfo pro hlášení nové informace o stanici
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void FoundStationEventHandler(object sender, AsimpStationInfoEventArgs e);

        /// <summary>
        /// Zpusoby detekce
        /// </summary>
        public enum DetectionMode
        {
            /// <summary>
            /// hledat novym zpusobem broadcastem
            /// </summary>
            Frame8Fbroadcast =0,
            /// <summary>
            /// hledat novym zpusobem unicastem na adresu IP 0.0.0.0
            /// </summary>
            Frame8F =1,
            /// <summary>
            /// Enum.GetValues returns values sorted by magnitude, so BroadcastSend scans with this
            /// mode last and sends frame id 0x90 with type byte 0x10.
            /// </summary>
            Frame90obsolete =2,
        }


        /// <summary>
        /// No answer within the wait gives Timeout, a status byte of 0x00 gives OK, 0xF7 gives
        /// NotSupported, and any other status or an answer of six bytes or fewer gives Error.
        /// </summary>
        public enum EthernetSettingsResult 
        {
            OK, NotSupported, Timeout, Error
        }

        /// <summary>
        /// Skončilo hledání
        /// </summary>
        public event SearchCompleteEventHandler SearchComplete;

        /// <summary>
        /// nalezena další stanice
        /// </summary>
        public event FoundStationEventHandler FoundStation;

        /// <summary>
        /// The scan thread and callers of the lookup methods share this list, and every access in
        /// this class locks on the list itself. Entries are only ever added here, so stations from
        /// earlier searches stay in it.
        /// </summary>
        private List<AsimpStationInfo> list = new List<AsimpStationInfo>();

        /// <summary>
        /// It is volatile so the scan thread sees a value set from another thread on its next check
        /// instead of a cached one.
        /// </summary>
        private volatile bool cancelDetect = false;

        /// <summary>
        /// Inicializace objektu pro hledání stanic
        /// </summary>
        public AsimpBroadcastFinder()
        {
        }

        /// <summary>
        /// Hledat nove stanice
        /// </summary>
        public void Find()
        {
            // Cleared first so that a cancel from an earlier search does not end this one at once.
            // A second Find while a search runs starts another thread, and both share the list and
            // this flag.
            cancelDetect = false;
            Thread scanThread = new Thread(BroadcastSend);
            // A background thread does not keep the process alive when the other threads end.
            scanThread.IsBackground = true;
            scanThread.Start();
        }

        private void BroadcastSend()
        {
            Debug.WriteLine("Broadcast send");

            // The switch below overwrites this on every round, because each of the three modes has
            // a case.
            byte[] sendBytes = new byte[2];
            IPAddress ip = null;
            // Every mode sends to the limited broadcast address on port 75, so the modes differ
            // only in the frame's type byte and frame id. With modes in the outer loop and
            // adapters in the inner one, two adapters give 3 modes × 2 adapters × 3 rounds × 0.5
            // s, which is about 9 s per search.
            IPEndPoint pepSend = new IPEndPoint(IPAddress.Broadcast, 75);

            // projedeme vsechny nase metody detekce
            foreach (DetectionMode mode in Enum.GetValues(typeof(DetectionMode)))
            {
                foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
                {
                    //testujeme jestli je dany interface aktivní, jinak nema cenu ho testovat
                    if (adapter.OperationalStatus != OperationalStatus.Up) continue;
                    //testneme jeslti je to ethernet nebo wifi
                    if (!(adapter.NetworkInterfaceType == NetworkInterfaceType.Ethernet) &&
                        !(adapter.NetworkInterfaceType == NetworkInterfaceType.Wireless80211))
                        continue;
                    //vynechame virtualbox rozhrani
                    if (adapter.Name.Contains("VirtualBox")) continue;

                    //najdeme IP
                    ip = null;
                    // When an adapter has more than one IPv4 address, the last one in the list is
                    // kept.
                    foreach (UnicastIPAddressInformation addr in adapter.GetIPProperties().UnicastAddresses)
                        if (addr.Address.AddressFamily == AddressFamily.InterNetwork)
                            ip = addr.Address;
                    // An adapter without an IPv4 address has nothing to bind to and is left out.
                    if (ip == null) continue;

                    Debug.WriteLine("Scanning zalrator device on " + adapter.Name);
                    // A new socket per adapter, bound to that adapter's own address, so the
                    // broadcast leaves through that adapter and answers come back on it. It is this
                    // search's own, so a search started meanwhile neither uses nor closes it.
                    Socket sock = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                    try
                    {
                        // DontRoute keeps the datagram on the attached network rather than sending
                        // it through a gateway. Sending to the broadcast address needs
                        // EnableBroadcast, and without it SendTo fails with a SocketException.
                        sock.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.DontRoute, 1);
                        sock.EnableBroadcast = true;
                        IPEndPoint pepReceive = new IPEndPoint(ip, 75);
                        // Stations answer to port 75, so the socket listens there on this
                        // adapter's address. A failed bind falls to the SocketException catch, and
                        // the adapter is then skipped for this mode.
                        sock.Bind(pepReceive);
                
                        // Three rounds, each a new send followed by its own 0.5 s listening
                        // window, give a station whose answer was lost two more chances.
                        for (int i = 0; i < 3; i++)
                        {
                            //ids = 0, typ = 0x8F, idpoz = 0xFF
                            switch (mode)
                            {
                                case DetectionMode.Frame90obsolete:
                                    sendBytes = WrapAsimpMessage(0, 0x10, 0x00, 0xFF, 0x90, new byte[2]);
                                    break;
                                case DetectionMode.Frame8F:
                                    sendBytes = WrapAsimpMessage(0, 0x10, 0x00, 0xFF, 0x8F, new byte[2]);
                                    break;
                                case DetectionMode.Frame8Fbroadcast:
                                    sendBytes = WrapAsimpMessage(0, 0x20, 0x00, 0xFF, 0x8F, new byte[2]);
                                    break;
                            }

                            sock.SendTo(sendBytes, pepSend);
                            Debug.WriteLine("Broadcast listening on " + ip.ToString() + " detection mode " + mode.ToString());


                            // ReceiveFrom overwrites this with the sender's endpoint, which the
                            // own-address check below reads.
                            EndPoint Remote = new IPEndPoint(IPAddress.Any, 0);
                            // The deadline counts from just after the send. It is checked at the
                            // end of each pass, so a window can run past it by one 50 ms sleep and
                            // one read.
                            DateTime endTime = DateTime.Now.AddSeconds(0.5);
                            while (true)
                            {
                                // A cancel ends only this window. The remaining rounds of the for
                                // loop still send their frame but leave at once, and the checks
                                // after the socket is closed then end the adapter and mode loops.
                                if (cancelDetect) { break; }
                                Thread.Sleep(50);
                                // One datagram is read per 50 ms pass. Datagrams still queued when
                                // the window ends are dropped when the socket is closed.
                                if (sock.Available > 0)
                                {
                                    byte[] receiveBytes = new byte[1024];
                                    int iLen = sock.ReceiveFrom(receiveBytes, ref Remote);
                                    //response z naseho rozhrani muzeme smazat, podle IP
                                    if (ip.Equals(((IPEndPoint)Remote).Address)) continue;

                                    // CheckMessage accepts only datagrams of 22 bytes or more, so
                                    // the six MAC bytes at offsets 10–15 are inside the received
                                    // data. Offset 10 is byte 6 after the 4-byte header, which is
                                    // where Parse reads the MAC.
                                    if (CheckMessage(receiveBytes, iLen))
                                    {
                                        Debug.WriteLine("Receive data from " + Remote.ToString() + " data lenght:" + iLen.ToString());
                                        byte[] macbytes = new byte[6];
                                        Array.Copy(receiveBytes, 10, macbytes, 0, macbytes.Length);
                                        PhysicalAddress mac = new PhysicalAddress(macbytes);

                                        //pokud jsme stanici jeste neevidovali, pridame ji
                                        AsimpStationInfo stationTmp = GetStationInfoByMAC(mac, adapter.Name);
                                        // The lookup matches both MAC and adapter name. A station
                                        // seen on two adapters is therefore stored once per
                                        // adapter, and a station that answers again in later
                                        // rounds or modes keeps the DetectionMode of the mode that
                                        // first found it.
                                        if (stationTmp == null)
                                        {
                                            //pridame novou nalezenou stanici
                                            AsimpStationInfo station = new AsimpStationInfo();

                                            // Everything after the 4-byte header goes to Parse,
                                            // checksum included, so data[1] is the frame id that
                                            // Parse uses to choose the layout. For example, a
                                            // 150-byte datagram gives 146 bytes here.
                                            byte[] data = new byte[iLen - 4];
                                            Array.Copy(receiveBytes, 4, data, 0, data.Length);

                                            try
                                            {
                                                // Parse throws on data shorter than the offsets it
                                                // reads. The empty catch then drops the station
                                                // without raising FoundStation, and a later answer
                                                // from it is parsed again.
                                                station.Parse(data);
                                                station.DetectionMode = mode;
                                                station.Adapter = adapter;
                                                // The station is added before the event is raised,
                                                // so handlers already find it through
                                                // GetStationList. Handlers run on this scan thread
                                                // and not on the thread that called Find.
                                                lock (list) list.Add(station);
                                                Debug.Write("Nalezena stanice:" + station.MAC.ToString());
                                                this.OnFoundStation(station);
                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }
                                    }
                                }
                                if (DateTime.Now > endTime) break;
                            }
                        }
                    }
                    catch (SocketException ex)
                    {
                        // The adapter is left out, for example when another program holds its port 75.
                        Debug.WriteLine("Scanning on " + adapter.Name + " failed: " + ex.Message);
                    }
                    finally
                    {
                        // The socket is closed after a SocketException and also after a normal
                        // end, which frees port 75 on this address for the next mode and for
                        // SendAsimpWaitIpBroadcast.
                        sock.Close();
                    }
                    if (cancelDetect) break;
                }
                if (cancelDetect)
                {
                    Debug.WriteLine("Končíme");
                    break;
                }
            }
            // This runs on the scan thread both after a full scan and after a cancel.
            OnSearchComplete();
            Debug.WriteLine("Complete");
        }

        /// <summary>
        /// Nastavi nove ip a masku stanici
        /// </summary>
        /// <param name="station"></param>
        /// <param name="ip"></param>
        /// <param name="mask"></param>
        public EthernetSettingsResult SetEthernetSettings(AsimpStationInfo station, IPAddress ip, IPAddress mask, IPAddress gateway, bool broadcast)
        {
            // The payload is 0xFF, 0x1C, 0x00, then the station's 6-byte MAC, then the new IP,
            // mask and gateway at 4 bytes each, which is 3 + 6 + 12 = 21 bytes. Wrapping adds 10
            // bytes, so 31 bytes are sent. Only the first four bytes of each address are used.
            EthernetSettingsResult result = EthernetSettingsResult.OK;

            byte[] data = new byte[21];
            data[0] = 0xFF;
            data[1] = 0x1C;
            data[2] = 0x00;
            data[3] = station.MAC.GetAddressBytes()[0];
            data[4] = station.MAC.GetAddressBytes()[1];
            data[5] = station.MAC.GetAddressBytes()[2];
            data[6] = station.MAC.GetAddressBytes()[3];
            data[7] = station.MAC.GetAddressBytes()[4];
            data[8] = station.MAC.GetAddressBytes()[5];
            data[9] = ip.GetAddressBytes()[0];
            data[10] = ip.GetAddressBytes()[1];
            data[11] = ip.GetAddressBytes()[2];
            data[12] = ip.GetAddressBytes()[3];
            data[13] = mask.GetAddressBytes()[0];
            data[14] = mask.GetAddressBytes()[1];
            data[15] = mask.GetAddressBytes()[2];
            data[16] = mask.GetAddressBytes()[3];
            data[17] = gateway.GetAddressBytes()[0];
            data[18] = gateway.GetAddressBytes()[1];
            data[19] = gateway.GetAddressBytes()[2];
            data[20] = gateway.GetAddressBytes()[3];

            // The broadcast path sends type 0x20, address 0xFF and frame id 0x88 on the adapter
            // where the station was found, so it needs station.Adapter, which BroadcastSend sets.
            // The other path sends type 0x00, address 0x01 and frame id 0x97 straight to the
            // station's current IP.
            if (broadcast)
            {
                data = WrapAsimpMessage(0, 0x20, 0, 0xFF, 0x88, data);
                byte[] response = SendAsimpWaitIpBroadcast(data, station.IpAddress, ip, station.Adapter.Name);
                if (response == null)
                    result = EthernetSettingsResult.Timeout;
                else
                {
                    // The wait helpers strip only the 4-byte header, so response[4] is the first
                    // payload byte of the answer. A 22-byte answer gives an 18-byte response with
                    // its status at index 4. Answers that fail CheckMessage are returned too, so
                    // they are judged here as well.
                    if (response.Length > 6)
                    {
                        if (response[4] == 0x00)
                            result = EthernetSettingsResult.OK;
                        else if (response[4] == 0xf7)
                            result = EthernetSettingsResult.NotSupported;
                        else
                            result = EthernetSettingsResult.Error;
                    }
                    else
                        result = EthernetSettingsResult.Error;
                }
            }
            else
            {
                data = WrapAsimpMessage(0, 0x00, 0x00, 0x01, 0x97, data);
                byte[] response = SendAsimpWaitIp(data, station.IpAddress, ip);
                if (response == null)
                    result = EthernetSettingsResult.Timeout;
                else
                {
                    if (response.Length > 6)
                    {
                        if (response[4] == 0x00)
                            result = EthernetSettingsResult.OK;
                        else if (response[4] == 0xf7)
                            result = EthernetSettingsResult.NotSupported;
                        else
                            result = EthernetSettingsResult.Error;
                    }
                    else
                        result = EthernetSettingsResult.Error;
                }
            }
            return result;
        }

        /// <summary>
        /// Zrusit proces detekce stanic. Vyvola udalost SearchComplete
        /// </summary>
        public void CancelDetect()
        {
            // Only the scan loop in BroadcastSend reads this flag. SearchComplete is raised by the
            // scan thread once it sees the flag, which is after the current 50 ms pass or send.
            // SetEthernetSettings and ReadDipSwitch are not affected.
            cancelDetect = true;
        }
        
        /// <summary>
        /// Posle data na danou IP adresu a pocka az bude prijata je. Timeout 1000 ms
        /// </summary>
        /// <param name="data"></param>
        /// <param name="ip"></param>
        /// <returns></returns>
        private byte[] SendAsimpWait(byte[] data, IPAddress ip)
        {
            // With null as the expected address, the helper starts its receive endpoint from the
            // send target.
            return SendAsimpWaitIp(data, ip, null);
        }

        /// <summary>
        /// Posle data na danou IP adresu a v prijmu filtruje data na danou IP adresu. Timeout 1000 ms
        /// </summary>
        /// <param name="data"></param>
        /// <param name="ip"></param>
        /// <returns></returns>
        private byte[] SendAsimpWaitIp(byte[] data, IPAddress oldip, IPAddress ip)
        {
            byte[] receiveBytes = null;
            
            // The socket is not bound, so the OS picks a local port on the first SendTo, and the
            // answer has to come back to that port.
            Socket sock = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            try
            {
                IPEndPoint pepSend = new IPEndPoint(oldip, 75);
                sock.SendTo(data, pepSend);
                // Any answer that arrives during this pause waits in the socket buffer. The whole
                // call can take about 2.5 s: 1.5 s here, then up to 1 s of polling.
                System.Threading.Thread.Sleep(1500);
                int startTime;
                EndPoint Remote;
                if (ip != null)
                {
                    Remote = new IPEndPoint(ip, 75);
                }
                else
                {
                    Remote = pepSend;
                }
                // Environment.TickCount wraps around, and subtracting two int values still gives
                // the right elapsed time across the wrap.
                startTime = Environment.TickCount;
                while (true)
                {
                    System.Threading.Thread.Sleep(50);
                    // The first datagram that arrives ends the wait, whether or not it passes
                    // CheckMessage. Null is returned only on timeout.
                    if (sock.Available > 0)
                    {
                        byte[] receiveBytesTmp = new byte[1024];
                        int iLen = sock.ReceiveFrom(receiveBytesTmp, ref Remote);
                        if (CheckMessage(receiveBytesTmp, iLen))
                        {
                            receiveBytes = new byte[iLen - 4];
                            // All but the 4-byte header, checksum included, so a one-byte status
                            // answer keeps its status at index 4.
                            Array.Copy(receiveBytesTmp, 4, receiveBytes, 0, receiveBytes.Length);
                        }
                        else
                        {
                            // Math.Max keeps the length from going negative on datagrams under 4
                            // bytes. A 3-byte datagram gives an empty array, which callers turn
                            // into Error because its length is not over 6.
                            receiveBytes = new byte[Math.Max(iLen - 4, 0)];
                            Array.Copy(receiveBytesTmp, 4, receiveBytes, 0, receiveBytes.Length);
                            Debug.Write("Nepotvrzená odpověď!");
                        }
                        break;
                    }
                    else
                    {
                        int elapsed = Environment.TickCount - startTime;
                        if (elapsed > 1000)
                        {
                            Debug.WriteLine("Timeout");
                            break;
                        }
                    }
                }
            }
            finally
            {
                sock.Close();
            }
            return receiveBytes;
        }

        /// <summary>
        /// Posle data broadcastem a ceka na odpoved od stanice s jinou IP adresou.
        /// V prijmu filtruje data na danou IP adresu. 
        /// Timeout 1000 ms
        /// </summary>
        /// <param name="data"></param>
        /// <param name="ip"></param>
        /// <returns></returns>
        private byte[] SendAsimpWaitIpBroadcast(byte[] data, IPAddress oldip, IPAddress ip, string niname)
        {
            byte[] receiveBytes = null;
            IPAddress myip = null;
            EndPoint Remote;
            IPEndPoint pepSend = new IPEndPoint(IPAddress.Broadcast, 75);
            // niname has to name an adapter with an IPv4 address. Otherwise myip stays null, and
            // building pepReceive below throws before any socket is opened.
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
                if (ni.Name == niname)
                {
                    foreach (UnicastIPAddressInformation addr in ni.GetIPProperties().UnicastAddresses)
                        if (addr.Address.AddressFamily == AddressFamily.InterNetwork)
                            myip = addr.Address;
                }
            IPEndPoint pepReceive = new IPEndPoint(myip, 75);
            Socket sock = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            try
            {
                sock.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);
                sock.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.DontRoute, 1);
                sock.EnableBroadcast = true;
                // Binding to port 75 on this address fails with a SocketException while another
                // socket holds it, for example a scan in progress on the same adapter. Nothing
                // here catches it, so it reaches the caller of SetEthernetSettings.
                sock.Bind(pepReceive);
                sock.SendTo(data, pepSend);
                if (ip != null)
                {
                    Remote = new IPEndPoint(ip, 75);
                }
                else
                {
                    Remote = pepSend;
                }
                // Unlike SendAsimpWaitIp, polling starts right after the send with no pause, and
                // the limit is 1000 ms.
                int startTime = Environment.TickCount;
                while (true)
                {
                    System.Threading.Thread.Sleep(50);
                    if (sock.Available > 0)
                    {
                        byte[] receiveBytesTmp = new byte[1024];
                        int iLen = sock.ReceiveFrom(receiveBytesTmp, ref Remote);
                        // The socket also receives its own broadcast. That copy is skipped, and
                        // skipping it does not restart the timer.
                        if (myip.Equals(((IPEndPoint)Remote).Address)) continue;
                        if (CheckMessage(receiveBytesTmp, iLen))
                        {
                            receiveBytes = new byte[iLen - 4];
                            Array.Copy(receiveBytesTmp, 4, receiveBytes, 0, receiveBytes.Length);
                        }
                        else
                        {
                            receiveBytes = new byte[Math.Max(iLen - 4, 0)];
                            Array.Copy(receiveBytesTmp, 4, receiveBytes, 0, receiveBytes.Length);
                            Debug.Write("Nepotvrzená odpověď!");
                        }
                        break;
                    }
                    else
                    {
                        int elapsed = Environment.TickCount - startTime;
                        if (elapsed > 1000)
                        {
                            Debug.WriteLine("Timeout");
                            break;
                        }
                    }
                }
            }
            finally
            {
                sock.Close();
            }
            return receiveBytes;
        }

        /// <summary>
        /// Zkontrolovat checksum prichazejiciho paketu
        /// </summary>
        /// <param name="receiveBytes"></param>
        /// <param name="iLen"></param>
        /// <returns></returns>
        private bool CheckMessage(byte[] receiveBytes, int iLen)
        {
            // Twenty-two bytes is the shortest datagram accepted, and iLen must fit in the buffer,
            // so the checksum and byte 8 reads below stay in range.
            if (iLen < 22 || iLen > receiveBytes.Length) return false;
            int checksumIndex = iLen - 2;
            // The last two bytes are read as a low-then-high 16-bit checksum and added to the sum
            // of bytes 4 up to the checksum, which leaves out the 4-byte header. WrapAsimpMessage
            // stores the negated sum, so a valid frame gives 0 modulo 0x10000. For example, body
            // sum 0x0123 has checksum 0xFEDD, and 0xFEDD + 0x0123 = 0x10000, which masks to 0.
            int sum = (receiveBytes[iLen - 1] << 8) + receiveBytes[iLen - 2];
            for (int i = 4; i < checksumIndex; i++) sum += receiveBytes[i];
            sum &= 0xffff;
            if (sum != 0) return false;

            // checksumIndex is iLen - 2, which is already at least 20 after the length check, so
            // the else branch cannot be reached.
            if (checksumIndex >= 20)
            {
                // Byte 8 is the first payload byte, the one callers read as response[4]. A
                // datagram whose byte 8 is not zero, such as one with 0xF7 there, fails this check
                // and reaches callers only through the unconfirmed branch of the wait helpers. The
                // scan ignores such datagrams.
                if (receiveBytes[8] != 0) return false;
            }
            else return false;
            return true;
        }

        /// <summary>
        /// Zabali data do komunikacniho rametce AsimpRTR/TCP
        /// </summary>
        /// <param name="idRelace"></param>
        /// <param name="typKomunikace"></param>
        /// <param name="odpoved"></param>
        /// <param name="adr"></param>
        /// <param name="frameId"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static byte[] WrapAsimpMessage(ushort idRelace, byte typKomunikace, byte odpoved, int adr, int frameId, byte[] msg)
        {
            // The frame is a 4-byte header (session id low and high bytes, type, answer byte)
            // followed by the body: address, frame id, length twice, the data and a 2-byte
            // checksum. That makes msg.Length + 10 bytes in all.
            byte[] tmpFrame = new byte[msg.Length + 6];
            // Zalomkovani dat AsimpTCP

            byte[] result = new byte[tmpFrame.Length + 4];
            // Kod zalomkovany AsimpTCP


            // Asimp RTR
            tmpFrame[0] = (byte)adr; // adr =0 - vsechny stanice na lince
            // For example, address 0xFF, frame id 0x8F and two zero data bytes give the body FF 8F
            // 02 02 00 00. Those bytes sum to 0x192, so the checksum is 0xFE6E, stored as 6E FE,
            // and the whole frame is 12 bytes.
            tmpFrame[1] = (byte)frameId;
            // Each length byte holds only the low 8 bits of msg.Length.
            tmpFrame[2] = (byte)(msg.Length);
            tmpFrame[3] = (byte)(msg.Length);
            for (int i = 0; i < msg.Length; i++) tmpFrame[4 + i] = msg[i];
            short sum = 0;
            // The subtraction wraps within a short and covers every body byte before the two
            // checksum bytes, which are still zero at this point. CheckMessage checks the same
            // range.
            for (int i = 0; i < tmpFrame.Length - 2; i++) sum -= tmpFrame[i];
            tmpFrame[4 + msg.Length] = (byte)(sum);
            tmpFrame[5 + msg.Length] = (byte)(sum >> 8);

            //Asimp TCP
            result[0] = (byte)(idRelace);
            // The session id is stored low byte first.
            result[1] = (byte)(idRelace >> 8);
            result[2] = typKomunikace;
            result[3] = odpoved;

            int m = 4;
            foreach (byte tmp in tmpFrame)
                result[m++] = tmp;

            return result;
        }

        //vraci predchozi bajt z paketu 
        public static byte GetDataByte(int index, byte[] data)
        {
            // Only the upper bound is checked here. A negative index fails on the array access
            // instead.
            if (index >= data.Length)
                throw new Exception("Pro požadovaný index nejsou data.\nIndex=" + index.ToString());
            return data[index];
        }

        //vraci predchozi WORD z paketu 
        public static ushort GetDataWord(int index, byte[] data)
        {
            // A word needs two bytes, data[index] and data[index + 1].
            if (index + 2 > data.Length)
                throw new Exception("Pro požadovaný index nejsou data.\nIndex=" + index.ToString());
            // The union assembles the bytes in host order. On a little-endian host, data[index] =
            // 0x34 and data[index + 1] = 0x12 give 0x1234.
            unionInt ui = default(unionInt);
            ui.b0 = data[index];
            ui.b1 = data[index + 1];
            return ui.ui;
        }

        //vraci predchozi WORD z paketu jako int
        public static int GetDataInt(int index, byte[] data)
        {
            if (index + 2 > data.Length)
                throw new Exception("Pro požadovaný index nejsou data.\nIndex=" + index.ToString());
            unionInt ui = default(unionInt);
            // The bytes are swapped compared with GetDataWord, so this reads high byte first, and
            // the signed 16-bit result is widened to int. Bytes 0xFF 0xFE give 0xFFFE, which is
            // -2.
            ui.b0 = data[index + 1];
            ui.b1 = data[index];
            return ui.i;
        }

        //vraci predchozi DWORD z paketu 
        public static uint GetDataDWord(int index, byte[] data)
        {
            if (index + 4 > data.Length)
                throw new Exception("Pro požadovaný index nejsou data.\nIndex=" + index.ToString());
            // The four bytes go in host order. On a little-endian host, 78 56 34 12 gives
            // 0x12345678.
            MyUnion mu = default(MyUnion);
            mu.b0 = data[index];
            mu.b1 = data[index + 1];
            mu.b2 = data[index + 2];
            mu.b3 = data[index + 3];
            return mu.ul;
        }

        //vraci predchozi Long z paketu 
        public static int GetDataLong(int index, byte[] data)
        {
            if (index + 4 > data.Length)
                throw new Exception("Pro požadovaný index nejsou data.\nIndex=" + index.ToString());
            MyUnion mu = default(MyUnion);
            mu.b0 = data[index];
            mu.b1 = data[index + 1];
            mu.b2 = data[index + 2];
            mu.b3 = data[index + 3];
            // This reads the same four bytes as GetDataDWord, but as a signed value, so FF FF FF
            // FF gives -1.
            return mu.l;
        }

        //vraci predchozi float z paketu 
        public static float GetDataFloat(int index, byte[] data)
        {
            if (index + 4 > data.Length)
                throw new Exception("Pro požadovaný index nejsou data.\nIndex=" + index.ToString());
            MyUnion mu = default(MyUnion);
            mu.b0 = data[index];
            mu.b1 = data[index + 1];
            mu.b2 = data[index + 2];
            mu.b3 = data[index + 3];
            // The bits are reinterpreted as a 4-byte IEEE single-precision float, not converted
            // from an integer.
            return mu.f;
        }

        public static DateTime GetDataDateTime(int index, byte[] data)
        {
            if (index + 4 > data.Length)
                throw new Exception("Pro požadovaný index nejsou data.\nIndex=" + index.ToString());
            // The stored unsigned count of seconds is added to this fixed epoch, and the result
            // has DateTimeKind.Unspecified. For example, 3600 gives one hour after the epoch.
            DateTime epoch = new DateTime(2000, 1, 1, 0, 0, 0);
            uint sec = GetDataDWord(index, data);
            return epoch.AddSeconds(sec);
        }

        //vraci retezec z bytove zbyvajici casti paketu
        public static String GetString(int index, byte[] data)
        {
            // The index must be inside the array. Reading stops at the first zero byte or at the
            // end of the array, and each byte becomes the char with the same code. For example,
            // bytes 41 42 00 43 give "AB".
            if (index + 1 > data.Length)
                throw new Exception("Pro požadovaný index nejsou data.\nIndex=" + index.ToString());
            String s = "";
            for (int i = index; i < data.Length; i++)
            {
                if (data[i] == 0) break;
                s += Convert.ToChar(data[i]).ToString();
            }
            return s;
        }

        /// <summary>
        /// Vrati informaci o konkretni stanici podle MAC adresy
        /// </summary>
        /// <param name="mac"></param>
        /// <returns></returns>
        public AsimpStationInfo GetStationInfoByMAC(PhysicalAddress mac)
        {
            // This returns the first entry with that MAC on any adapter, using a linear scan under
            // the list lock.
            lock (list)
                foreach (AsimpStationInfo station in list)
                    if (station.MAC.Equals(mac)) return station;
            return null;
        }

        /// <summary>
        /// Metoda vrati informace o konkretni stanici podle MAC adresy a defakto na jakém rozhrani byla stanice nalezenea
        /// </summary>
        /// <param name="mac">MAC adresa stanice</param>
        /// <param name="adapter">Jmeno sitoveho rozhrani na kterem byla stanice nalezena</param>
        /// <returns></returns>
        public AsimpStationInfo GetStationInfoByMAC(PhysicalAddress mac,string adapter)
        {
            // The adapter name is compared without case, by upper-casing both names.
            lock (list)
                foreach (AsimpStationInfo station in list)
                    if (station.MAC.Equals(mac) && station.Adapter.Name.ToUpper()==adapter.ToUpper()) return station;
            return null;
        }

        public AsimpStationInfo[] GetStationList() 
        {
            // The array is a snapshot, so later finds do not appear in it, but its entries are the
            // same objects that are held in the list.
            lock (list) return list.ToArray();
        }

        /// <summary>
        /// Ohlásí ukončení hledání
        /// </summary>
        public void OnSearchComplete()
        {
            // Handlers run on the calling thread. When the scan calls this, that is the background
            // scan thread.
            if (SearchComplete != null) SearchComplete(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Ohlásí nalezení nové stanice
        /// </summary>
        public void OnFoundStation(AsimpStationInfo info)
        {
            // Each call wraps the station in a new AsimpStationInfoEventArgs.
            if (FoundStation != null) FoundStation(this, new AsimpStationInfoEventArgs(info));
        }

        /// <summary>
        /// Převede MAC adresu na string s bajty oddelenymi pomlckou
        /// </summary>
        /// <param name="mac">MAC adresa</param>
        /// <returns>MAC adresa jako text</returns>
        public static string MACtoString(PhysicalAddress mac)
        {
            // Each byte becomes two upper-case hex digits followed by a dash, and the last dash is
            // then trimmed. Bytes 0x0A and 0xFF give "0A-FF", and an empty address gives "".
            string strmac = "";
                foreach (Byte b in mac.GetAddressBytes())
                    strmac += String.Format("{0:X02}-", b);
            strmac = strmac.TrimEnd(new char[] { '-' });
            return strmac;
        }

        /// <summary>
        /// All the fields start at byte 0 or at their byte's own offset, so writing b0 to b3 and
        /// then reading f, ul, l or w reinterprets the same memory. The result depends on host byte
        /// order.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct MyUnion
        {
            [FieldOffset(0)]
            public byte b0;
            [FieldOffset(1)]
            public byte b1;
            [FieldOffset(2)]
            public byte b2;
            [FieldOffset(3)]
            public byte b3;
            //nasledujici slouzi jenom pro zobrazeni DWORDu v debug rezimu
            [FieldOffset(0)]
            public float f;
            [FieldOffset(0)]
            public uint ul;
            [FieldOffset(0)]
            public int l;
            [FieldOffset(0)]
            public ushort w;
        }

        /// <summary>
        /// b0 and b1 overlay the two bytes of i and ui, so each getter chooses the byte order by
        /// which data byte it writes into b0.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct unionInt
        {
            [FieldOffset(0)]
            public byte b0;
            [FieldOffset(1)]
            public byte b1;
            //nasledujici slouzi jenom pro zobrazeni v debug rezimu
            [FieldOffset(0)]
            public Int16 i;
            [FieldOffset(0)]
            public UInt16 ui;
        }

        /// <summary>
        /// Vycte dipswitch ze zarizeni
        /// </summary>
        /// <param name="info"></param>
        /// <returns>how the station answered</returns>
        public EthernetSettingsResult ReadDipSwitch(AsimpStationInfo info)
        {
            // Only the status byte of the answer is used. The answer's other bytes are not
            // returned or stored.
            EthernetSettingsResult result = EthernetSettingsResult.OK;

            // ReadDipSwitch uses the same 21-byte layout as SetEthernetSettings, filled with the
            // station's current IP, mask and gateway.
            byte[] data = new byte[21];
            data[0] = 0xFF;
            data[1] = 0x1C;
            data[2] = 0x00;
            data[3] = info.MAC.GetAddressBytes()[0];
            data[4] = info.MAC.GetAddressBytes()[1];
            data[5] = info.MAC.GetAddressBytes()[2];
            data[6] = info.MAC.GetAddressBytes()[3];
            data[7] = info.MAC.GetAddressBytes()[4];
            data[8] = info.MAC.GetAddressBytes()[5];
            data[9] = info.IpAddress.GetAddressBytes()[0];
            data[10] = info.IpAddress.GetAddressBytes()[1];
            data[11] = info.IpAddress.GetAddressBytes()[2];
            data[12] = info.IpAddress.GetAddressBytes()[3];
            data[13] = info.IPMask.GetAddressBytes()[0];
            data[14] = info.IPMask.GetAddressBytes()[1];
            data[15] = info.IPMask.GetAddressBytes()[2];
            data[16] = info.IPMask.GetAddressBytes()[3];
            data[17] = info.IPGateway.GetAddressBytes()[0];
            data[18] = info.IPGateway.GetAddressBytes()[1];
            data[19] = info.IPGateway.GetAddressBytes()[2];
            data[20] = info.IPGateway.GetAddressBytes()[3];

            data = WrapAsimpMessage(0, 0x10, 0, 0x01, 0x88, data); // read DIP
            // The frame goes to the station's current IP through the unicast wait, so IpAddress,
            // IPMask and IPGateway must already be set by Parse before this is called.
            byte[] response = SendAsimpWaitIp(data, info.IpAddress, info.IpAddress);
            if (response == null)
                result = EthernetSettingsResult.Timeout;
            else
            {
                if (response.Length > 6)
                {
                    if (response[4] == 0x00)
                        result = EthernetSettingsResult.OK;
                    else if (response[4] == 0xf7)
                        result = EthernetSettingsResult.NotSupported;
                    else
                        result = EthernetSettingsResult.Error;
                }
                else
                    result = EthernetSettingsResult.Error;
            }
            return result;
        }
    }
}
