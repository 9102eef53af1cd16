using System.Linq;
using System.Net;
using Xunit;
using Zalrator.Communication.Asimp;

namespace EvraRex.Tests
{
    public class ProtocolTests
    {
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
            Assert.Equal(AsimpResult.aresNAK, read.Result);
            Assert.Equal(AsimpNAK.Busy, read.NAK);
        }

        [Fact]
        public void RequestThatNobodyAnswersEndsInTimeout()
        {
            int port = Protocol.Station(r => null);
            Assert.Equal(AsimpResult.aresTimeout, Protocol.Send("127.0.0.1", new ReqAsimp99(1, 1), port).Result);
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
                AsimpStationInfo now = Protocol.Find().Single(s => s.HwStrg == "CPM-OLD");
                finder.SetEthernetSettings(now, b.IpAddress, b.IPMask, b.IPGateway, false);
            }
        }
    }
}
