/*
 * Defines the request object that AsimpUdpLine sends and completes, typed readers and writers for
 * its payload, and request subclasses for specific frames. A caller builds a request from address,
 * frame ID and data. The line sends SendFrame and, on reply or timeout, sets Result, NAK and
 * ReceiveFrame and calls Done. Subclasses override Done to decode the reply before base.Done
 * clears Used and raises RequestDone. Multi-byte values are read and written through the
 * overlapping byte fields of MyUnion and unionInt, so they follow the host's byte order.
 */
using System;
using System.Runtime.InteropServices;

namespace Zalrator.Communication.Asimp
{
    /// <summary>
    /// Outcome of one exchange, set by AsimpUdpLine or a subclass's Done: aresTimeout for no reply
    /// in time, aresMismatch for a wrong address or frame ID, aresTransmit for length or checksum
    /// errors, aresNAK for a negative acknowledgement, and aresDECODE when the reply could not be
    /// parsed.
    /// </summary>
    public enum AsimpResult
    {
        aresOK = 0x00,
        aresTimeout = 0x01,
        aresReset = 0x02,
        aresNAK = 0x03,
        aresTransmit = 0x04,
        aresMismatch = 0x05,
        aresAuthorization = 0x06,
        aresDECODE = 0x0A
    }
    /// <summary>
    /// Třída AsimpRequest
    /// </summary>
    public class AsimpRequest
    {
        /// <summary>
        /// Raised by Done after Used is cleared, on whichever line thread completed the request.
        /// </summary>
        public event AsimpUdpLine.RequestDoneEvent RequestDone;
        private byte _adresa;
        private byte _frameId;
        private int packetLenght = 0;
        private byte[] sendFrame;
        private byte[] receiveFrame;

        /// <summary>
        /// Defaults to aresOK, the enum's zero value, until the line or Done sets it.
        /// </summary>
        private AsimpResult result;
        /// <summary>
        /// Stays UnknownFrame until a reply is processed and sets OK or a NAK code.
        /// </summary>
        private AsimpNAK nak = AsimpNAK.UnknownFrame;
        private bool _extend = false;
        /// <summary>
        /// True while a SendPacketSync caller waits. It is cleared under lock(this), the same
        /// monitor SendPacketSync locks.
        /// </summary>
        private bool used = false;
        /// <summary>
        /// Reply deadline, set by the sender thread when the request is sent.
        /// </summary>
        private DateTime validTo = DateTime.MinValue;
        private object tag = null;

        public AsimpRequest()
        {
        }
        public AsimpRequest(byte adresa, byte frameId, byte[] data)
        {
            _adresa = adresa;
            _frameId = frameId;
            // The data is cloned, so later changes to the caller's array do not alter SendFrame.
            sendFrame = (byte[])data.Clone();
        }
        public AsimpRequest(byte adresa, byte frameId, bool extend, byte[] data)
        {
            _adresa = adresa;
            _frameId = frameId;
            _extend = extend;
            sendFrame = (byte[])data.Clone();
        }
        public byte Adresa
        {
            get { return _adresa; }
            set { _adresa = value; }
        }
        public bool Extend
        {
            get { return _extend; }
            set { _extend = value; }
        }
        public int PacketLenght
        {
            get { return packetLenght; }
            set { packetLenght = value; }
        }
        public byte FrameId
        {
            get { return _frameId; }
            set { _frameId = value; }
        }
        public bool Used
        {
            get { return used; }
            set { lock (this) { used = value; } } // zámek proti opřesazení
        }
        public DateTime ValidTo
        {
            get { return validTo; }
            set { validTo = value; }
        }
        public byte[] SendFrame
        {
            get { return sendFrame; }
            set { sendFrame = value; }
        }
        public byte[] ReceiveFrame
        {
            get { return receiveFrame; }
            set { receiveFrame = value; }
        }
        public AsimpNAK NAK
        {
            get { return nak; }
            set { nak = value; }
        }
        public AsimpResult Result
        {
            get { return result; }
            set { result = value; }
        }
        /// <summary>
        /// Uzivatelský tag u requestu, např. pro poznačkovani
        /// </summary>
        public object Tag
        {
            get { return tag; }
            set { tag = value; }
        }
        /// <summary>
        /// Hex digits are not padded, so 0x0A prints as A.
        /// </summary>
        public override string ToString()
        {
            string str = "Adr:" + _adresa.ToString("X") + " Frame:" + _frameId.ToString("X") + " Data:";
            for (int i = 0; i < sendFrame.Length; i++) str += sendFrame[i].ToString("X") + ",";
            return str;
        }
        /// <summary>
        /// Shows the request's own address and frame ID, then the received bytes, or no bytes while
        /// ReceiveFrame is null.
        /// </summary>
        public string ReceiveDebugString()
        {
            string str = "Adr:" + _adresa.ToString("X") + " Frame:" + _frameId.ToString("X") + " Data:";
            if (receiveFrame != null)
            {
                for (int i = 0; i < receiveFrame.Length; i++) str += receiveFrame[i].ToString("X") + ",";
            }
            return str;
        }
        /// <summary>
        /// Zpracuje 1 byte ze vstupních dat
        /// </summary>
        /// <param name="index">index v bufferu </param>
        /// <returns></returns>
        public byte GetDataByte(int index)
        {
            // Indexes count from the start of ReceiveFrame, whose first four bytes are the reply
            // header; data starts at index 4.
            if (index >= receiveFrame.Length) throw (new Exception("Pro požadovaný index nejsou data.\nIndex=" + index.ToString()));
            return receiveFrame[index];
        }
        /// <summary>
        /// Zpracuj datovou zprávu a rozloží to na UInt16
        /// </summary>
        /// <param name="index">Datový index v bufferu, na kterém se způbnost nachází</param>
        /// <returns></returns>
        public UInt16 GetDataWord(int index)
        {
            // Two bytes are read from index, so index + 2 may equal Length but not exceed it.
            if ((index + 2) > receiveFrame.Length) throw (new Exception("Pro požadovaný index nejsou data.\nIndex=" + index.ToString()));
            // b0 and b1 overlay the 16-bit value, so bytes 0x34, 0x12 give 0x1234 on a
            // little-endian host.
            unionInt myUnion;
            myUnion.ui = 0;
            myUnion.b0 = receiveFrame[index];
            myUnion.b1 = receiveFrame[index + 1];
            return myUnion.ui;
        }
        /// <summary>
        /// Zpracuj datovou zprávu a rozloží to na Int16
        /// </summary>
        /// <param name="index">Datový index v bufferu, na kterém se způbnost nachází</param>
        /// <returns></returns>
        public Int16 GetDataInt(int index)
        {
            if ((index + 2) > receiveFrame.Length) throw (new Exception("Pro požadovaný index nejsou data.\nIndex=" + index.ToString()));
            // Same overlay as GetDataWord, read as signed: bytes 0xFF, 0xFF give -1.
            unionInt myUnion;
            myUnion.i = 0;
            myUnion.b0 = receiveFrame[index];
            myUnion.b1 = receiveFrame[index + 1];
            return myUnion.i;
        }
        /// <summary>
        /// Zpracuj datovou zprávu a rozloží to na UInt32
        /// </summary>
        /// <param name="index">Datový index v bufferu, na kterém se způbnost nachází</param>
        /// <returns></returns>
        public UInt32 GetDataDWord(int index)
        {
            if ((index + 4) > receiveFrame.Length) throw (new Exception("Pro požadovaný index nejsou data.\nIndex=" + index.ToString()));
            // Four bytes overlaid on a 32-bit value; 0x78, 0x56, 0x34, 0x12 give 0x12345678 on a
            // little-endian host.
            MyUnion myUnion;
            myUnion.dw = 0;
            myUnion.b0 = receiveFrame[index];
            myUnion.b1 = receiveFrame[index + 1];
            myUnion.b2 = receiveFrame[index + 2];
            myUnion.b3 = receiveFrame[index + 3];
            return myUnion.dw;
        }
        /// <summary>
        /// Zpracuj datovou zprávu a rozloží to na Int32
        /// </summary>
        /// <param name="index">Datový index v bufferu, na kterém se způbnost nachází</param>
        /// <returns></returns>
        public Int32 GetDataLong(int index)
        {
            if ((index + 4) > receiveFrame.Length) throw (new Exception("Pro požadovaný index nejsou data.\nIndex=" + index.ToString()));
            // Signed reading of the same four bytes; all 0xFF gives -1.
            MyUnion myUnion;
            myUnion.l = 0;
            myUnion.b0 = receiveFrame[index];
            myUnion.b1 = receiveFrame[index + 1];
            myUnion.b2 = receiveFrame[index + 2];
            myUnion.b3 = receiveFrame[index + 3];
            return myUnion.l;
        }
        /// <summary>
        /// Zpracuj datovou zprávu a rozloží to na float
        /// </summary>
        /// <param name="index">Datový index v bufferu, na kterém se způbnost nachází</param>
        /// <returns></returns>
        public float GetDataFloat(int index)
        {
            if ((index + 4) > receiveFrame.Length) throw (new Exception("Pro požadovaný index nejsou data.\nIndex=" + index.ToString()));
            // The four bytes are reinterpreted as an IEEE 754 single, not converted numerically.
            MyUnion myUnion;
            myUnion.f = 0;
            myUnion.b0 = receiveFrame[index];
            myUnion.b1 = receiveFrame[index + 1];
            myUnion.b2 = receiveFrame[index + 2];
            myUnion.b3 = receiveFrame[index + 3];
            return myUnion.f;
        }
        /// <summary>
        /// Zpracuj datovou zprávu a rozloží to na DateTime
        /// </summary>
        /// <param name="index">Datový index v bufferu, na kterém se způbnost nachází</param>
        /// <returns></returns>
        public DateTime GetDataDateTime(int index)
        {
            if ((index + 4) > receiveFrame.Length) throw (new Exception("Pro požadovaný index nejsou data.\nIndex=" + index.ToString()));
            // The four bytes are an unsigned count of seconds added to the start of year 2000;
            // 3600 yields one hour past that start.
            DateTime dt = new DateTime(2000, 1, 1, 0, 0, 0);
            uint sec = GetDataDWord(index);
            return dt.AddSeconds(sec);
        }
        /// <summary>
        /// Zpracuj datovou zprávu a rozloží to na string
        /// </summary>
        /// <param name="offset">Datový index v bufferu, na kterém řetězec začíná</param>
        /// <returns></returns>
        public string GetDataString(byte offset)
        {
            string s = "";
            // Reads from offset up to the first zero byte or the end of ReceiveFrame, mapping each
            // byte to the char with the same code. A zero at offset gives an empty string.
            for (byte i = offset; i < receiveFrame.Length; i++)
            {
                if (receiveFrame[i] == 0)
                {
                    break;
                }
                s += Convert.ToChar(receiveFrame[i]).ToString();
            }
            return s;
        }
        public void SetData4Byte(int index, object value)
        {
            // Four bytes are always written, so the index needs room for four even for one-byte
            // values.
            if ((index + 4) > SendFrame.Length) throw (new Exception("Od požadovaného indexu není pro data místo.\nIndex=" + index.ToString()));
            MyUnion myUnion;
            // A zeroed union leaves the unused high bytes at zero: short -1 becomes 0xFF, 0xFF,
            // 0x00, 0x00 and true becomes 1, 0, 0, 0.
            myUnion = new MyUnion();
            if (value is sbyte)
            {
                // Cast so a negative sbyte keeps its bit pattern; -1 is stored as 0xFF.
                myUnion.b0 = (byte)(sbyte)value;
            }
            else if (value is byte)
            {
                myUnion.b0 = Convert.ToByte(value);
            }
            else if (value is short)
            {
                myUnion.i = Convert.ToInt16(value);
            }
            else if (value is ushort)
            {
                myUnion.w = Convert.ToUInt16(value);
            }
            else if (value is int)
            {
                myUnion.l = Convert.ToInt32(value);
            }
            else if (value is uint)
            {
                myUnion.dw = Convert.ToUInt32(value);
            }
            else if (value is float)
            {
                myUnion.f = Convert.ToSingle(value);
            }
            else if (value is bool)
            {
                myUnion.b0 = Convert.ToByte(value);
            }
            else
            {
                // Other types, such as long or double, are rejected.
                throw (new InvalidCastException("Unsupported data type."));
            }
            SendFrame[index] = myUnion.b0;
            SendFrame[index + 1] = myUnion.b1;
            SendFrame[index + 2] = myUnion.b2;
            SendFrame[index + 3] = myUnion.b3;
        }
        /// <summary>
        /// Hook the line runs on reply or timeout. The overrides here decode first and call this
        /// last in finally, so Used goes false only after decoding, and RequestDone is raised after
        /// that.
        /// </summary>
        internal virtual void Done()
        {
            lock (this) { used = false; }
            if (RequestDone != null)
                RequestDone(this);
        }
        /// <summary>
        /// Spočítá vzájemný součet
        /// </summary>
        /// <param name="bAddr">Adresa</param>
        /// <param name="bFunc">Frame ID</param>
        /// <param name="data">Datová část</param>
        /// <param name="iLen">Délka dat</param>
        /// <returns></returns>
        internal static ushort CRC(byte bAddr, byte bFunc, byte[] data, int iLen)
        {
            // Subtracts from zero, with 16-bit wraparound, the address, the frame byte, the length
            // twice and each data byte. Address 1, frame 0x80 and data {0x09, 0x01} give 0 - 143 =
            // 0xFF71. With null data only the address and frame byte are subtracted.
            ushort result = 0;
            result -= bAddr;
            result -= bFunc;
            if (data == null) return result;
            result -= (ushort)(iLen);
            result -= (ushort)(iLen);
            int index = 0;
            for (; iLen > 0; iLen--) { result -= data[index++]; }
            return result;
        }
        /// <summary>
        /// Spočítá vzájemný součet
        /// </summary>
        /// <param name="bAddr">Adresa</param>
        /// <param name="bFunc">Frame ID</param>
        /// <param name="data">Datová část</param>
        /// <param name="iLen">Délka dat</param>
        /// <returns></returns>
        internal static ushort CRC(byte bAddr, byte bFunc, byte[] data, int iStart, int iLen)
        {
            // Same sum over iLen bytes starting at iStart, so a reply can be checked in place in
            // its receive buffer.
            ushort result = 0;
            result -= bAddr;
            result -= bFunc;
            if (data == null) return result;
            result -= (ushort)(iLen);
            result -= (ushort)(iLen);
            for (; iLen > 0; iLen--) { result -= data[iStart++]; }
            return result;
        }

    }

    /// <summary>
    /// All fields start at offset 0 except b1-b3. Writing one member and reading the byte fields
    /// splits it into bytes, and the reverse assembles them.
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
        [FieldOffset(0)]
        public float f;
        [FieldOffset(0)]
        public UInt32 dw;
        [FieldOffset(0)]
        public Int32 l;
        [FieldOffset(0)]
        public UInt16 w;
        [FieldOffset(0)]
        public Int16 i;
    }
    /// <summary>
    /// Two-byte counterpart of MyUnion, used for 16-bit reads.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct unionInt
    {
        [FieldOffset(0)]
        public byte b0;
        [FieldOffset(1)]
        public byte b1;
        [FieldOffset(0)]
        public Int16 i;
        [FieldOffset(0)]
        public UInt16 ui;
    }
    /// <summary>
    /// Trida NGS packetu
    /// </summary>
    public class NgsRequest : AsimpRequest
    {
        /// <summary>
        /// Constructor requestu s daty
        /// </summary>
        /// <param name="address">Adresa modulu</param>
        /// <param name="ngsID">NGS číslo</param>
        /// <param name="data">Data</param>
        public NgsRequest(byte address, UInt16 ngsID, byte[] data)
            : base()
        {
            // Every NGS request uses frame ID 0x80; the payload starts with the NGS number low
            // byte first, so 0x109 becomes 0x09, 0x01.
            Adresa = address;
            FrameId = 0x80;
            // kontrola na takové údaje
            if (data == null)
            {
                // With no data the frame holds only the NGS number.
                byte[] req = new byte[2];
                req[0] = (byte)(ngsID & 0xFF);
                req[1] = (byte)((ngsID >> 8) & 0xFF);
                SendFrame = req;
            }
            else
            {
                byte[] req = new byte[data.Length + 2];
                req[0] = (byte)(ngsID & 0xFF);
                req[1] = (byte)((ngsID >> 8) & 0xFF);
                // Caller data follows the two NGS bytes.
                Array.Copy(data, 0, req, 2, data.Length);
                SendFrame = req;
            }
        }
    }
    /// <summary>
    /// Read Date And Time
    /// </summary>
    public class NgsRequest109 : NgsRequest
    {
        const UInt16 NGSID = 0x109;
        /// <summary>
        /// Holds the decoded timestamp; it stays DateTime.MinValue until a decode succeeds.
        /// </summary>
        DateTime dt = DateTime.MinValue;
        public NgsRequest109(byte address)
            : base(address, NGSID, null)
        {
            Adresa = address;
        }
        /// <summary>
        /// Událost při zpracování
        /// </summary>
        internal override void Done()
        {
            try
            {
                System.Diagnostics.Debug.WriteLine("Zpracovávám odpověď 0x109");
                // Reply data bytes 1-6 (ReceiveFrame indexes 5-10) hold second, minute, hour, day,
                // month and the year offset from 2000 as plain binary values; a year byte of 0-255
                // maps to 2000-2255.
                Int32 seconds = ReceiveFrame[5];
                Int32 minutes = ReceiveFrame[6];
                Int32 hours = ReceiveFrame[7];
                Int32 day = ReceiveFrame[8];
                Int32 month = ReceiveFrame[9];
                Int32 year = ReceiveFrame[10];
                year += 2000;
                // Formatting and parsing with the invariant culture rejects impossible values.
                // Month 13 fails, so an otherwise OK result becomes aresDECODE.
                if (DateTime.TryParseExact(string.Format("{0}.{1}.{2} {3}:{4}:{5}", day, month, year, hours, minutes, seconds), "d.M.yyyy H:m:s", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dt))
                {
                    System.Diagnostics.Debug.WriteLine("Datum: " + dt.ToString());
                }
                else if (Result == AsimpResult.aresOK)
                    Result = AsimpResult.aresDECODE;
            }
            catch (Exception)
            {
                // A null or short ReceiveFrame throws here, as after a timeout. Only an aresOK
                // result is changed, so timeout and NAK results are kept.
                if (Result == AsimpResult.aresOK)
                    Result = AsimpResult.aresDECODE;
            }
            finally
            {
                // base.Done sits in finally, so Used is cleared and RequestDone raised even when
                // decoding fails.
                base.Done();
            }
        }
        /// <summary>
        /// Vrátí přečtený datum a čas z modulu
        /// </summary>
        /// <returns></returns>
        public DateTime GetDateTime()
        {
            return dt;
        }
    }
    public class NgsRequest10B : NgsRequest
    {
        const UInt16 NGSID = 0x10B; // 267
        UInt16 count = 0;
        public NgsRequest10B(byte address)
            : base(address, NGSID, null)
        {
            Adresa = address;
        }
        /// <summary>
        /// Událost při zpracování
        /// </summary>
        internal override void Done()
        {
            try
            {
                System.Diagnostics.Debug.WriteLine("Zpracovávám odpověď 0x10B");
                // The count comes from reply data bytes 1-2 (ReceiveFrame indexes 5-6).
                if (ReceiveFrame != null)
                    count = GetDataWord(5);
            }
            catch (Exception)
            {
                if (Result == AsimpResult.aresOK)
                    Result = AsimpResult.aresDECODE;
            }
            finally
            {
                base.Done();
            }
        }
        public UInt16 GetStringItemCount()
        {
            return count;
        }
    }
    public class NgsRequest10C : NgsRequest
    {
        const UInt16 NGSID = 0x10C; // 268
        UInt16 index = 0;
        string sid = "";
        public NgsRequest10C(byte address, UInt16 index)
            : base(address, NGSID, new byte[4])
        {
            Adresa = address;
            // The base builds a six-byte frame: the NGS number, the index low byte first at 2-3,
            // and two zero bytes at 4-5.
            SendFrame[2] = (byte)(index & 0xFF);
            SendFrame[3] = (byte)((index >> 8) & 0xFF);
        }
        /// <summary>
        /// Událost při zpracování
        /// </summary>
        internal override void Done()
        {
            try
            {
                System.Diagnostics.Debug.WriteLine("Zpracovávám odpověď 0x10C");
                if (ReceiveFrame != null)
                {
                    // The reply echoes an index at data bytes 1-2 and carries a zero-terminated
                    // string from data byte 3 onward.
                    index = GetDataWord(5);
                    sid = GetDataString(7);
                }
            }
            catch (Exception)
            {
                if (Result == AsimpResult.aresOK)
                    Result = AsimpResult.aresDECODE;
            }
            finally
            {
                base.Done();
            }
        }
        public UInt16 GetIndex()
        {
            return index;
        }
        public string GetString()
        {
            return sid;
        }
    }
    public class NgsRequest10D : NgsRequest
    {
        const UInt16 NGSID = 0x10D; // 269
        UInt16 dipvalue = 0;
        public NgsRequest10D(byte address)
            : base(address, NGSID, null)
        {
            Adresa = address;
        }
        /// <summary>
        /// Událost při zpracování
        /// </summary>
        internal override void Done()
        {
            try
            {
                // Decoding runs only for OK replies, so after a timeout the null ReceiveFrame is
                // never touched.
                if (Result == AsimpResult.aresOK)
                {
                    // Needs the four header bytes plus the status byte at index 4.
                    if (ReceiveFrame.Length < 5)
                    {
                        Result = AsimpResult.aresDECODE;
                        return;
                    }
                    // The first data byte is a status code; anything but OK turns the result into
                    // aresNAK, keeping that code in NAK.
                    NAK = (AsimpNAK)GetDataByte(4);
                    if (NAK != AsimpNAK.OK)
                    {
                        Result = AsimpResult.aresNAK;
                        return;
                    }
                    if (ReceiveFrame.Length < 8)
                    {
                        Result = AsimpResult.aresDECODE;
                        return;
                    }
                    System.Diagnostics.Debug.WriteLine("Zpracovávám odpověď 0x10D");
                    // dipvalue comes from data bytes 2-3 (indexes 6-7); data byte 1 is not read.
                    dipvalue = GetDataWord(6);
                }
            }
            finally
            {
                base.Done();
            }
        }
        public UInt16 GetDipValue()
        {
            return dipvalue;
        }
    }
    public class NgsRequest10E : NgsRequest
    {
        const UInt16 NGSID = 0x10E; // 270
        public NgsRequest10E(byte address, UInt16 dipsw)
            : base(address, NGSID, new byte[2])
        {
            Adresa = address;
            // The frame is four bytes: the NGS number, then dipsw low byte first.
            SendFrame[2] = (byte)(dipsw & 0xFF);
            SendFrame[3] = (byte)((dipsw >> 8) & 0xFF);
        }
        /// <summary>
        /// Událost při zpracování
        /// </summary>
        internal override void Done()
        {
            try
            {
                // Only the status byte is checked; this reply has no further payload to decode.
                if (Result == AsimpResult.aresOK)
                {
                    if (ReceiveFrame.Length < 5)
                    {
                        Result = AsimpResult.aresDECODE;
                        return;
                    }
                    NAK = (AsimpNAK)GetDataByte(4);
                    if (NAK != AsimpNAK.OK)
                    {
                        Result = AsimpResult.aresNAK;
                        return;
                    }
                }
            }
            finally
            {
                base.Done();
            }
        }
    }
    /// <summary>
    /// Request o hodnotu z Modbus ID pro dané index
    /// </summary>
    public class ReqAsimp90 : AsimpRequest
    {
        public ReqAsimp90(byte address, UInt16 index)
        {
            Adresa = address;
            FrameId = 0x90;
            // Four-byte payload: two zero bytes, then the index low byte first.
            SendFrame = new byte[4];
            SendFrame[2] = (byte)(index & 0xFF);
            SendFrame[3] = (byte)((index >> 8) & 0xFF);
        }
        internal override void Done()
        {
            try
            {
                // Done only logs; ReceiveFrame is left for the caller to read.
                System.Diagnostics.Debug.WriteLine("Zpracovávám odpověď 0x90");
            }
            catch (Exception)
            {
            }
            finally
            {
                base.Done();
            }
        }
    }
    /// <summary>
    /// Request Cyklické odpovědi hodnoty
    /// </summary>
    public class ReqAsimp99 : AsimpRequest
    {
        public ReqAsimp99(byte address, byte cmd)
        {
            Adresa = address;
            FrameId = 0x99;
            // Single-byte payload carrying cmd.
            SendFrame = new byte[] { cmd };
        }
        internal override void Done()
        {
            try
            {
                // Same status-byte check as NgsRequest10E: a short reply gives aresDECODE, a
                // non-OK status gives aresNAK.
                if (Result == AsimpResult.aresOK)
                {
                    if (ReceiveFrame.Length < 5)
                    {
                        Result = AsimpResult.aresDECODE;
                        return;
                    }
                    NAK = (AsimpNAK)GetDataByte(4);
                    if (NAK != AsimpNAK.OK)
                    {
                        Result = AsimpResult.aresNAK;
                        return;
                    }
                }
            }
            finally
            {
                base.Done();
            }
        }
    }
}
