/*
 * Carries request/reply exchanges with one module over UDP. Callers queue AsimpRequest objects
 * with SendPacket or SendPacketSync. A sender thread frames and sends them, and a receiver thread
 * matches each reply to its pending request by a 16-bit packet ID echoed in the first two bytes.
 * Start creates the socket and both threads and must run before anything is sent; Stop sets the
 * shared abort flag and tears them down. The sender moves requests from queueTx into
 * activeRequestList; the receiver (on reply) or the sender (on expiry) removes them, sets Result,
 * calls Done, raises ReceivePacket and clears Used.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Zalrator.Communication.Asimp
{
	/// <summary>
	/// Trida UDPLine - obsluha odchozich UDP packetu
	/// </summary>
	public class AsimpUdpLine
	{
		public enum PacketStatus : int { OK = 0, Timeout = 1, InvalidSum = 2, NAK = 3 }
		public delegate void ReceivePacketHandler(object sender, AsimpPacketEventArg e);
		public delegate void RequestDoneEvent(AsimpRequest request);
		/// <summary>
		/// Value in the frame-ID byte of a reply that marks it as a negative acknowledgement; the
		/// NAK code then sits in the first data byte.
		/// </summary>
		private const byte NAK = 0x02;
        private const int BUFF_LEN = 512;
        private const int REPEAT_PACKET = 4;		

		/// <summary>
		/// Endpoint of the module; every framed request is sent here.
		/// </summary>
		private IPEndPoint receivePoint;
		public event ReceivePacketHandler ReceivePacket;
		private byte[] rxBuf = new byte[BUFF_LEN];
		/// <summary>
		/// Next packet ID, written into bytes 0-1 of each outgoing datagram low byte first; as a
		/// ushort it wraps from 65535 to 0.
		/// </summary>
		private ushort packetID = 0;
		/// <summary>
		/// Requests sent and awaiting a reply or timeout, keyed by packet ID; both worker threads
		/// lock it.
		/// </summary>
		private System.Collections.Generic.Dictionary<int, AsimpRequest> activeRequestList = new System.Collections.Generic.Dictionary<int, AsimpRequest>();
		/// <summary>
		/// Requests waiting to be sent, in the order they were queued.
		/// </summary>
		private System.Collections.Generic.Queue<AsimpRequest> queueTx = new System.Collections.Generic.Queue<AsimpRequest>();

		/// <summary>
		/// Event argument pro udalost
		/// </summary>
		public class AsimpPacketEventArg
		{
			public AsimpRequest req = null;

			public AsimpPacketEventArg(AsimpRequest req)
			{
				this.req = req;
			}			
		}

		Socket sock = null;
		Thread sender = null, receive = null;
		IPAddress ip = null;
		int port = 0;
		/// <summary>
		/// Volatile so both worker loops and SendPacketSync see Stop's request to end without
		/// taking a lock.
		/// </summary>
		volatile bool abort = false;

		/// <summary>
		/// Reply deadline in milliseconds, added to the send time to give each request's ValidTo.
		/// </summary>
		int iTimeout = 2000;
		bool isRunning = false;
		int packetCount = 0;
		/// <summary>
		/// Konstruktor lajny
		/// </summary>
		/// <param name="ipAddress">IP adresa modulu</param>
		/// <param name="Port">UDP port modulu</param>
        public AsimpUdpLine(string ipAddress, int Port)
		{
            ip = IPAddress.Parse(ipAddress);
            port = Port;
		}

		/// <summary>
		/// Zapne obsluhu linky
		/// </summary>
		public void Start()
		{
			// Calling Start again while running does nothing; Stop must come first.
			if(isRunning) return;

			sock = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
			receivePoint = new IPEndPoint(ip, port);
			
			abort = false;

			// Both threads use sock, so it is created before either starts.
			sender = new Thread(SenderThread);
			sender.Start();
			receive = new Thread(ReceiveThread);
			receive.Start();

            isRunning = true;
		}

		/// <summary>
		/// Vypne obsluhu linky
		/// </summary>
		public void Stop()
		{
		    if(!isRunning) return;
            System.Diagnostics.Debug.WriteLine("Closing");
			// Setting abort first lets both loops leave on their next pass; Abort and Join run
			// only for a thread still alive after the short sleep.
			abort = true;
			Thread.Sleep(50);
			if(sender != null) 
			{
				if(sender.IsAlive)
				{
					sender.Abort();
					sender.Join(1000);
				}
			}
			Thread.Sleep(100);
			if(receive != null) 
			{
				if(receive.IsAlive)
				{
					receive.Abort();
					receive.Join(1000);
				}
			}
            Thread.Sleep(50);
			// The socket is closed only after both threads are down, since they send and receive
			// on it.
			if(sock != null) 
			{
				sock.Shutdown(SocketShutdown.Both);
				sock.Close();
			}
            System.Diagnostics.Debug.WriteLine("client closed");
            isRunning = false;
		}
		public int PacketCount
		{
			get {return packetCount;}
			set {packetCount = value;}
		}

		private void SenderThread()
		{
			while(!abort)
			{
				// Short sleep keeps the poll loop from spinning.
				Thread.Sleep(2);
				AsimpRequest req;
				// Expires each pending request whose ValidTo has passed: result aresTimeout, Done,
				// ReceivePacket event, then Used cleared. IDs are collected first because the
				// dictionary cannot be changed while it is enumerated.
				lock(activeRequestList) 
				{					
					System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();
					foreach(int id in activeRequestList.Keys)
					{
						AsimpRequest r = activeRequestList[id];
						// zkontroluje platnost
						if(DateTime.Now > r.ValidTo)
						{
							r.Result = AsimpResult.aresTimeout;
							r.Done();

							if(ReceivePacket != null)
								ReceivePacket(this, new AsimpPacketEventArg(r));
									
							r.Used = false;
							list.Add(id);
						}
					}
					foreach(int id in list) activeRequestList.Remove(id);
					// While any request is still pending nothing new is sent, so at most one
					// request is in flight at a time.
					if(activeRequestList.Count > 0) continue;
				}

				lock(queueTx) 
				{
					if(queueTx.Count > 0)
					{
						req = queueTx.Dequeue();
						// Registered under its packet ID before the datagram leaves, so an early
						// reply finds it.
						lock(activeRequestList) {activeRequestList.Add(packetID, req);}

                        System.Diagnostics.Debug.WriteLine("Tx: "+req.ToString());
                        byte[] buff = WrapAsimpMessage(req.Adresa, req.FrameId, req.SendFrame);
                        // Overwrites the first two of the four zero prefix bytes with the packet
                        // ID, low byte first; ID 0x0102 gives 0x02, 0x01.
                        buff[0] = (byte)packetID;
                        buff[1] = (byte)(packetID >> 8);
						
						req.ValidTo = DateTime.Now.AddMilliseconds(iTimeout);
						packetID++;
						sock.SendTo(buff, receivePoint);
					}
				}
			}
			System.Diagnostics.Debug.WriteLine("Thread ASIMPUdpLine sender ending ");
		}
		private void ReceiveThread()
		{
			AsimpRequest req;
            EndPoint tmpRemote = new IPEndPoint(IPAddress.Any, 75);

			while(!abort)
			{
				Thread.Sleep(5);
				// Polls Available every 5 ms instead of blocking in ReceiveFrom, so the loop can
				// notice abort.
				if(sock.Available > 0)
				{
                    int receiveCount;
                    System.Byte[] receiveBytes = new Byte[2048];
                    try
                    {
                        // Any receive error drops this attempt and polling resumes.
                        receiveCount = sock.ReceiveFrom(receiveBytes, ref tmpRemote);
                    }
                    catch (SocketException)
                    {
                        continue;
                    }
                    catch (ArgumentException)
                    {
                        // Unkwon remote endpoint
                        continue;
                    }
                    catch
                    {
                        continue;
                    }
                    if (receiveCount == 0)
                    {
                        continue;
                    }

                    // vrátí packetID
                    ushort id = (ushort)(receiveBytes[0] | receiveBytes[1] << 8);

					lock(activeRequestList) 
					{
						// Replies whose ID is not pending, such as ones arriving after a timeout,
						// are dropped with no event.
						if(activeRequestList.ContainsKey(id))
						{
							req = activeRequestList[id];
							activeRequestList.Remove(id);
						}
						else
						{
                            // záporný packet, nemám kam ulozit
							continue;	
						}
					}

					// ma packet spravewnou adresu?
					if(receiveBytes[4] != req.Adresa)
					{
						// Byte 4 holds the replying module's address; a different address ends the
						// exchange as a mismatch.
						req.Result = AsimpResult.aresMismatch;
					}
					else
					{
						// je v odpovedi potvrzeno přijetí?
						bool isNAK = (receiveBytes[5] == NAK);

						// je to odpoved na nas packet? Testujeme zda je to odpoved s jinym FrameID, nebo natvrdo NAK
						if(receiveBytes[5] != req.FrameId && !isNAK)
						{
							// Byte 5 must echo the request's frame ID unless it is the NAK marker.
							req.Result = AsimpResult.aresMismatch;
						}
						else
						{
							// delka packetu, v extend packetu je to 16bitova delka
							if(!req.Extend && receiveBytes[6] != receiveBytes[7])
							{
								// A standard reply repeats its one-byte length in bytes 6 and 7;
								// an extended reply uses them as a 16-bit length, low byte first.
								req.Result = AsimpResult.aresTransmit;
							}
							else
							{
                                // delka prijateho packety vcetne CRC, header=4, checksum=2 
								int rxLen = 0;
								// Expected datagram size: 4 prefix bytes, 4 header bytes and the
								// data, plus 2 checksum bytes for standard replies only. Standard
								// length 3 gives 13; extended length 0x0105 gives 261 + 8 = 269.
								if (!req.Extend)
									rxLen = receiveBytes[6] + 4 + 4 + 2; // data + ARH + CRC
								else
									rxLen = receiveBytes[6] + receiveBytes[7] * 256 + 4 + 4; // data + ARH
						
								// A datagram shorter than its declared length fails as a
								// transmission error.
								if(rxLen > receiveCount)
								{
									req.Result = AsimpResult.aresTransmit;
								}
								else
								{
                                    bool crcOk = true;
                                    // testuju CRC pokud nejde o extend packet
                                    if (!req.Extend)
                                    {
                                        // The checksum sits in the last two bytes of the declared
                                        // frame, low byte first. It is compared with
                                        // AsimpRequest.CRC over address, frame byte, both lengths
                                        // and the data from byte 8. For length 3 it reads bytes
                                        // 11-12 and sums data bytes 8-10.
                                        ushort crc = (ushort)((receiveBytes[rxLen - 1] << 8) | (receiveBytes[rxLen - 2]));
                                        if (crc != AsimpRequest.CRC(req.Adresa, isNAK ? NAK : req.FrameId, receiveBytes, 8, rxLen - 4 - 4 - 2))
                                        {
                                            req.Result = AsimpResult.aresTransmit;
                                            crcOk = false;
                                        }
                                    }

									if(crcOk && isNAK)
									{
										req.Result = AsimpResult.aresNAK;
										// In a NAK reply the first data byte carries the NAK code.
										req.NAK = (AsimpNAK)receiveBytes[8];
									}
									else if(crcOk)
									{
										req.Result = AsimpResult.aresOK;
										req.NAK = AsimpNAK.OK;
										if(receiveBytes.Length>0)
										{
                                            // podava datovou casti bez CRC
                                            if (!req.Extend)
                                            {
                                                // Standard reply: ReceiveFrame drops the 4-byte
                                                // prefix and the 2 trailing bytes. Index 0 is the
                                                // address, 1 the frame ID, 2-3 the lengths and 4
                                                // onward the data.
                                                req.ReceiveFrame = new byte[receiveCount - 6];
                                                Array.Copy(receiveBytes, 4, req.ReceiveFrame, 0, receiveCount - 6);
                                                req.Result = AsimpResult.aresOK;
                                            }
                                            else // v pripade expamd packetu se kopiruje cely packet
                                            {
                                                // Extended reply: everything after the 4-byte prefix
                                                // is kept, with the same header layout at indexes
                                                // 0-3.
                                                req.ReceiveFrame = new byte[receiveCount - 4];
                                                Array.Copy(receiveBytes, 4, req.ReceiveFrame, 0, receiveCount - 4);
                                                req.Result = AsimpResult.aresOK;
                                            }
										}
									}
								}
							}
						}
					}

					// On shutdown the matched request gets no Done or event; SendPacketSync
					// returns on abort by itself.
					if(abort) break;

					// Done runs before the event, so subclass decoding has finished before
					// ReceivePacket handlers read the request.
					req.Done();

                    System.Diagnostics.Debug.WriteLine("Rx: "+req.ReceiveDebugString());

					if(ReceivePacket != null)
						ReceivePacket(this, new AsimpPacketEventArg(req));
					req.Used = false;
				}
			}
			System.Diagnostics.Debug.WriteLine("Thread ASIMPUdpLine receiver ending ");
		}

		/// <summary>
		/// Odesle request
		/// </summary>
		/// <param name="req"></param>
		public void SendPacket(AsimpRequest req)
		{
			lock(queueTx)
			{
				queueTx.Enqueue(req);
			}
		}
		/// <summary>
		/// Odesle request kde čeká na jeho dokončení a výsledek
		/// </summary>
		/// <param name="req">Request</param>
		public void SendPacketSync(AsimpRequest req)
		{
			// Used is set before queuing so the wait below cannot see a stale false; Done clears
			// it once the reply is handled or the request times out.
			lock(req) {req.Used = true;}
			SendPacket(req);
			while(true)
			{
				// Also returns when the line is stopping, whether or not a reply came.
				if(abort) return;
				Thread.Sleep(5);
				lock(req) 
				{
					if(req.Used == false)
						return;
				}
			}
		}
		/// <summary>
		/// Vrátí počet requestů ve frontě
		/// </summary>
		/// <returns></returns>
		public int GetTxQueueCount()
		{
			int count = 0;
			lock(queueTx)
			{
				count = queueTx.Count;
			}
			return count;
		}
		/// <summary>
		/// Builds a standard frame: 4 zero prefix bytes, then address, frame ID, the data length
		/// twice (one byte each), the data and a 16-bit checksum low byte first. The checksum is
		/// zero minus every header and data byte, the same value AsimpRequest.CRC gives. Address 1,
		/// frame 0x80 and data {0x09, 0x01} total 143, giving 0xFF71, stored as 0x71, 0xFF.
		/// </summary>
		public static byte[] WrapAsimpMessage(int adr, int frameId, byte[] msg)
		{
			byte[] m = new byte[msg.Length+6];
			byte[] outMsg = new byte[m.Length+4];

			// header
			m[0] = (byte)adr;
			m[1] = (byte)frameId;
			m[2] = (byte)msg.Length;
			m[3] = (byte)msg.Length;

			// data
			for(int i=0; i<msg.Length; i++)
				m[4+i] = msg[i];

			// crc
			short checksum = 0;
			for(int i=0; i<m.Length-2; i++) checksum -= m[i];            
			m[4+msg.Length] = (byte)checksum;
			m[5+msg.Length] = (byte)(checksum >> 8);

			outMsg[0] = 0x00;
			outMsg[1] = 0x00;
			outMsg[2] = 0x00;
			outMsg[3] = 0x00;

			// kopie
			int o = 4;
			foreach(byte b in m) outMsg[o++] = b;
			return outMsg;
		}
    }

    /// <summary>
    /// NAK codes a module reports in the first data byte of a NAK reply; OK means accepted.
    /// </summary>
    public enum AsimpNAK : byte
    {
        OK = 0x00,
        UnknownFrame = 0xFD,
        InvalidCRC = 0xFB,
        CommandReject = 0xF7,
        NeedAuth = 0xF0,
        NoPermissions = 0x82,
        Busy = 0xDF
    }
}
