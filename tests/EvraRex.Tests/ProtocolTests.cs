/*
 * Tests the Asimp request and search code against scripted answers. Most tests bind a one-shot
 * loopback station through Protocol.Station, send it one request, and assert the Result, NAK or
 * data the library derives from the reply bytes. The search tests instead use the stations
 * reachable through eth0. One of them adds a veth pair with the ip tool and deletes it in finally,
 * so later tests see the same adapters.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;
using Zalrator.Communication.Asimp;

namespace EvraRex.Tests
{
    public class ProtocolTests
    {
        /// <summary>
        /// Waits for the ip command so that the adapter change is in place before the next step.
        /// The exit code is not checked.
        /// </summary>
        static void Ip(string arguments)
        {
            using (Process ip = Process.Start(new ProcessStartInfo("ip", arguments) { UseShellExecute = false }))
                ip.WaitForExit();
        }

        [Fact]
        public void ReplyWithABadChecksumIsIgnored()
        {
            int port = Protocol.Station(r =>
            {
                byte[] reply = Protocol.Reply(r, 0x80, 0, 0, 0x34, 0x12);
                reply[reply.Length - 1] ^= 0x01;
                return reply;
            });
            NgsRequest10D request = new NgsRequest10D(1);
            Protocol.Send("127.0.0.1", request, port);
            // The corrupted reply is rejected with aresTransmit, and GetDipValue stays 0, so none
            // of its data is kept.
            Assert.Equal(AsimpResult.aresTransmit, request.Result);
            Assert.Equal(0, request.GetDipValue());
        }

        [Fact]
        public void NakIsMappedToItsAsimpNak()
        {
            // A NAK frame, as a station sends when it refuses a DIP write,
            int port = Protocol.Station(r => Protocol.Reply(r, 0x02, 0x82));
            AsimpRequest write = Protocol.Send("127.0.0.1", new NgsRequest10E(1, 0x24), port);
            Assert.Equal(AsimpResult.aresNAK, write.Result);
            Assert.Equal(AsimpNAK.NoPermissions, write.NAK);

            // and a status byte in the answer's own frame.
            port = Protocol.Station(r => Protocol.Reply(r, 0x80, 0xDF, 0, 0x34, 0x12));
            AsimpRequest read = Protocol.Send("127.0.0.1", new NgsRequest10D(1), port);
            // A first data byte of 0xDF turns an otherwise ordinary 0x80 answer into aresNAK with
            // Busy.
            Assert.Equal(AsimpResult.aresNAK, read.Result);
            Assert.Equal(AsimpNAK.Busy, read.NAK);
        }

        [Fact]
        public void RequestThatNobodyAnswersEndsInTimeout()
        {
            // The station reads the request and sends nothing, so this test lasts as long as the
            // line's own timeout.
            int port = Protocol.Station(r => null);
            Assert.Equal(AsimpResult.aresTimeout, Protocol.Send("127.0.0.1", new ReqAsimp99(1, 1), port).Result);
        }

        [Fact]
        public void Frame90RequestAndExtendedReplyCarryTheirData()
        {
            byte[] sent = null;
            int port = Protocol.Station(r => { sent = r; return Protocol.Reply(r, 0x90, 0); });
            Assert.Equal(AsimpResult.aresOK, Protocol.Send("127.0.0.1", new ReqAsimp90(1, 0x1234), port).Result);
            // From offset 4 the request holds station 1, frame 0x90, four bytes the library adds,
            // and then 0x1234 low byte first as 34-12.
            Assert.Equal("01-90-04-04-00-00-34-12", BitConverter.ToString(sent, 4, 8));

            // An extended reply gives its length in two bytes, here 300, and has no checksum.
            port = Protocol.Station(r =>
            {
                byte[] reply = new byte[308];
                Array.Copy(r, reply, 4);
                // The length bytes 0x2C, 0x01 are read low byte first as 0x012C = 300, and 0xAB is
                // the first byte after them.
                new byte[] { 1, 0x80, 0x2C, 0x01, 0xAB }.CopyTo(reply, 4);
                return reply;
            });
            AsimpRequest extended = Protocol.Send("127.0.0.1", new AsimpRequest(1, 0x80, true, new byte[2]), port);
            Assert.Equal(AsimpResult.aresOK, extended.Result);
            // 304 is the 308 bytes minus the 4 echoed header bytes: station, frame and two length
            // bytes plus 300 data bytes. 0xAB sits at frame offset 4.
            Assert.Equal(304, extended.ReceiveFrame.Length);
            Assert.Equal(0xAB, extended.GetDataByte(4));
        }

        [Fact]
        public void EverySearchCompletesAndListsEachStationOnceUnderItsAdapter()
        {
            AsimpBroadcastFinder finder = new AsimpBroadcastFinder();
            // Two more adapters are up, with no IPv4 address and no station behind them.
            Ip("link add eth1 type veth peer name eth1p");
            Ip("link set eth1 up");
            Ip("link set eth1p up");
            try
            {
                // The event is an AutoResetEvent, so each WaitOne consumes one SearchComplete. The
                // failed search and the cancelled one must each signal completion of their own.
                using (AutoResetEvent complete = new AutoResetEvent(false))
                using (Socket taken = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
                {
                    finder.SearchComplete += delegate { complete.Set(); };
                    // Another program holds eth0's port 75,
                    taken.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, false);
                    // With address reuse off, this bind keeps the finder off port 75 on eth0. The
                    // search must still complete and list no station.
                    taken.Bind(new IPEndPoint(IPAddress.Parse("192.0.2.1"), 75));
                    finder.Find();
                    Assert.True(complete.WaitOne(60000));
                    Assert.Empty(finder.GetStationList());
                    taken.Close();

                    // then a search is cancelled as it starts, and the next one finds both stations.
                    finder.Find();
                    // A search cancelled as it starts must still raise SearchComplete, or the wait
                    // below times out.
                    finder.CancelDetect();
                    Assert.True(complete.WaitOne(60000));
                    finder.Find();
                    Assert.True(complete.WaitOne(60000));
                }
                Assert.Equal(new[] { "AMiNi4DW2 eth0", "CPM-OLD eth0" }, finder.GetStationList().Select(s => s.HwStrg + " " + s.Adapter.Name));
            }
            finally
            {
                Ip("link del eth1");
            }
        }

        [Fact]
        public void OneByteStatusAnswersTellTheOutcome()
        {
            // A station at 127.0.0.1, as a frame 0x90 without mask and gateway gives it,
            byte[] frame = new byte[101];
            // Only the frame number at offset 1 and the IPv4 address at offsets 28 to 31 are set,
            // so the mask and gateway are left empty.
            frame[1] = 0x90;
            new byte[] { 127, 0, 0, 1 }.CopyTo(frame, 28);
            AsimpStationInfo station = new AsimpStationInfo();
            station.Parse(frame);
            AsimpBroadcastFinder finder = new AsimpBroadcastFinder();

            // refuses new IP settings in a status byte of its own,
            Protocol.Station(r => Protocol.Reply(r, 0x02, 0xF7), 75);
            // The station is bound to the fixed port 75, which is where SetEthernetSettings sends.
            // The one-byte status 0xF7 comes back as NotSupported.
            Assert.Equal(AsimpBroadcastFinder.EthernetSettingsResult.NotSupported,
                finder.SetEthernetSettings(station, IPAddress.Loopback, station.IPMask, station.IPGateway, false));

            // and the DIP read too.
            Protocol.Station(r => Protocol.Reply(r, 0x02, 0xFD), 75);
            Assert.Equal(AsimpBroadcastFinder.EthernetSettingsResult.Error, finder.ReadDipSwitch(station));
        }

        [Fact]
        public void OldFirmwareStationIsFoundByFrame90AndChangedByUnicast()
        {
            AsimpStationInfo[] found = Protocol.Find();
            Assert.Equal(AsimpBroadcastFinder.DetectionMode.Frame8Fbroadcast, found.Single(s => s.HwStrg == "AMiNi4DW2").DetectionMode);
            AsimpStationInfo b = found.Single(s => s.HwStrg == "CPM-OLD");
            Assert.Equal(AsimpBroadcastFinder.DetectionMode.Frame90obsolete, b.DetectionMode);
            Assert.Equal("192.0.2.11 255.255.255.0 192.0.2.1 10000011 False", b.IpAddress + " " + b.IPMask + " " + b.IPGateway + " " + b.SerialNumber + " " + b.DHCP);

            IPAddress moved = IPAddress.Parse("192.0.2.21");
            AsimpBroadcastFinder finder = new AsimpBroadcastFinder();
            try
            {
                Assert.Equal(AsimpBroadcastFinder.EthernetSettingsResult.OK, finder.SetEthernetSettings(b, moved, b.IPMask, b.IPGateway, false));
                Assert.Equal(moved, Protocol.Find().Single(s => s.HwStrg == "CPM-OLD").IpAddress);
            }
            finally
            {
                // The restore starts from the station as found now, because b still carries the
                // old address. b only supplies the original values.
                AsimpStationInfo now = Protocol.Find().Single(s => s.HwStrg == "CPM-OLD");
                finder.SetEthernetSettings(now, b.IpAddress, b.IPMask, b.IPGateway, false);
            }
        }
    }
}
