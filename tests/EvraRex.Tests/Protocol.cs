using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;
using Zalrator.Communication.Asimp;

namespace EvraRex.Tests
{
    /// <summary>
    /// Talks to stations the way Form1 does, and plays a station that answers as a test says.
    /// </summary>
    static class Protocol
    {
        public static AsimpRequest Send(string ip, AsimpRequest request, int port = 75)
        {
            AsimpUdpLine line = new AsimpUdpLine(ip, port);
            line.Start();
            line.SendPacketSync(request);
            line.Stop();
            return request;
        }

        public static ushort ReadDip(string ip)
        {
            NgsRequest10D request = new NgsRequest10D(1);
            Send(ip, request);
            Assert.Equal(AsimpResult.aresOK, request.Result);
            return request.GetDipValue();
        }

        public static AsimpStationInfo[] Find()
        {
            AsimpBroadcastFinder finder = new AsimpBroadcastFinder();
            using (ManualResetEvent complete = new ManualResetEvent(false))
            {
                finder.SearchComplete += delegate { complete.Set(); };
                finder.Find();
                Assert.True(complete.WaitOne(60000));
            }
            return finder.GetStationList();
        }

        /// <summary>
        /// A loopback port, any free one by default, whose first request gets what answer makes of
        /// it; null answers nothing.
        /// </summary>
        public static int Station(Func<byte[], byte[]> answer, int port = 0)
        {
            UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, port));
            Thread thread = new Thread(() =>
            {
                using (udp)
                {
                    IPEndPoint from = null;
                    byte[] reply = answer(udp.Receive(ref from));
                    if (reply != null)
                        udp.Send(reply, reply.Length, from);
                }
            });
            thread.IsBackground = true;
            thread.Start();
            return ((IPEndPoint)udp.Client.LocalEndPoint).Port;
        }

        /// <summary>
        /// An answer to request, with its packet id, from the address it was sent to.
        /// </summary>
        public static byte[] Reply(byte[] request, byte frame, params byte[] data)
        {
            byte[] reply = AsimpUdpLine.WrapAsimpMessage(request[4], frame, data);
            reply[0] = request[0];
            reply[1] = request[1];
            return reply;
        }
    }
}
