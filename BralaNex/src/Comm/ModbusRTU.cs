/*
 * Drives a Modbus RTU master over a serial port. Public read and write calls build a request PDU,
 * Send prepends the unit id and appends the CRC, Write transmits the frame and collects bytes
 * until a reply of the expected length with a valid CRC arrives, and isError checks that reply
 * against the request. The last request and reply live in the txdata and rxdata fields, so
 * isError, GetRxShortArray and GetRxBoolArray must run right after the Send whose frames they
 * inspect. Most operations resend once when no reply comes, and failures go to ErrorCode and,
 * through ErrorMessage, to firmwareutility. The DDC and firmware routines chain many such
 * exchanges, and the firmware path switches the port to fixed loader settings and back.
 */
using BralaNex.IO;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Ports;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace BralaNex.Comm
{
    public class ModbusRTU : IDisposable
    {
        protected int _port;
        /// <summary>
        /// Last frame sent, including unit id and CRC; isError compares replies against it.
        /// </summary>
        byte[] txdata;
        /// <summary>
        /// Last reply accepted by Write, or null when nothing valid arrived; it is reset at the
        /// start of every Send.
        /// </summary>
        byte[] rxdata;
        /// <summary>
        /// Write-only: the setter shows the text through firmwareutility unless ErrorCode is one of
        /// the six listed Modbus exception codes. The filter reads ErrorCode as it is at that
        /// moment, so callers assign ErrorCode before the message.
        /// </summary>
        public String ErrorMessage
        {
            set
            {
                if(ErrorCode != Exception_Codes.SLAVE_DEVICE_FAILURE && 
                    ErrorCode != Exception_Codes.ILLEGAL_FUNCTION &&
                    ErrorCode != Exception_Codes.ILLEGAL_DATA_ADDRESS &&
                    ErrorCode != Exception_Codes.ILLEGAL_DATA_VALUE &&
                    ErrorCode != Exception_Codes.ACKNOWLEDGE &&
                    ErrorCode != Exception_Codes.Server_Busy)
                    firmwareutility.showMessage(value,true);
            }
        }
        public byte[] TxData
        {
            get { return txdata; }
        }
        public byte[] RxData
        {
            get { return rxdata; }
        }
        /// <summary>
        /// True only when a port exists and is open; the port opens lazily on the first Write, so a
        /// fresh instance reports false.
        /// </summary>
        public bool Connected
        {
            get
            {
                if (serialPort1 == null) return false;
                return serialPort1.IsOpen;
            }
        }
        /// <summary>
        /// Result of the most recent operation; it holds Unknow until the first exchange sets it.
        /// </summary>
        public Exception_Codes ErrorCode = Exception_Codes.Unknow;
        private SerialPort serialPort1 = null;
        /// <summary>
        /// Closes the caller's port if open and builds a separate, unopened SerialPort that copies
        /// only the name, baud rate, parity and stop bits; other settings keep SerialPort defaults.
        /// </summary>
        public ModbusRTU(SerialPort MySerialPort)
        {
            if(MySerialPort.IsOpen)
                MySerialPort.Close();
            serialPort1 = new SerialPort(MySerialPort.PortName);
            serialPort1.BaudRate = MySerialPort.BaudRate;
            serialPort1.Parity = MySerialPort.Parity;
            serialPort1.StopBits = MySerialPort.StopBits;
        }
        /// <summary>
        /// Accepts a frame of at least 5 bytes (unit, function, one data byte, two CRC bytes) when
        /// isError on the current rxdata and txdata gives OK and the CRC over the whole frame, its
        /// own CRC included, is zero.
        /// </summary>
        private bool ModbusResp(byte[] data)
        {
            Exception_Codes Ecode;
            if (data != null && data.Length >= 5 &&
                (Ecode = isError()) == Exception_Codes.OK)
            {
                UInt16 c = ModCrc(data, 0, data.Length, 0xFFFF);
                if (c == 0) return true;
            }
            return false;
        }
        /// <summary>
        /// Used by Write to decide whether the bytes received so far form a complete reply; Length
        /// is the count of valid bytes in data, which may be a larger buffer.
        /// </summary>
        private bool ModbusResp(byte[] data, int Length)
        {    
            if (data != null && Length >= 5)
            {
                // These function codes expect a fixed 8-byte frame: unit, function, four bytes,
                // two CRC bytes.
                if (data[1] == 0x05 || data[1] == 0x06 || data[1] == 0x0F || data[1] == 0x10
                    || data[1] == 0x33 || data[1] == 0x37 || data[1] == 0x38)
                    if (Length != 8) return false;
                // Read replies carry a byte count at index 2, so the frame is that count plus
                // unit, function, count and two CRC bytes; a count of 6 needs 11 bytes.
                if (data[1] == 0x01 || data[1] == 0x02 || data[1] == 0x03 || data[1] == 0x04)
                    if (Length != data[2] + 5) return false;
                // These codes use the same byte-count layout as the reads.
                if (data[1] == 0x2F || data[1] == 0x30)
                    if (Length != data[2] + 5) return false;
                // Running the Modbus CRC over a frame that ends with its own correct CRC yields
                // zero. Function codes not listed above reach this check with no length rule.
                UInt16 c = ModCrc(data, 0, Length, 0xFFFF);
                if (c == 0) return true;
            }
            return false;
        }
        /// <summary>
        /// Checks rxdata against txdata in order: presence, unit id, function code with the
        /// exception bit masked off, exception flag, then a per-function shape check.
        /// </summary>
        private Exception_Codes isError()
        {
            if (rxdata == null) return Exception_Codes.NoResponse;
            if (rxdata[0] != txdata[0]) return Exception_Codes.UnitIdError;
            if ((byte)(rxdata[1] & 0x7F) != txdata[1]) return Exception_Codes.FunctionError;
            // Bit 0x80 in the function byte marks a Modbus exception reply; the exception code in
            // byte 2 is returned cast to Exception_Codes.
            if ((rxdata[1] & 0x80) > 0)
            {
                Exception_Codes ec;
                try
                {
                    ec = (Exception_Codes)rxdata[2];
                }
                catch
                {
                    ec = Exception_Codes.Other;
                }
                return ec;
            }
            if (rxdata[1] == 0x05 || rxdata[1] == 0x06 || rxdata[1] == 0x0F || rxdata[1] == 0x10
                || rxdata[1] == 0x33 || rxdata[1] == 0x37 || rxdata[1] == 0x38)
            {
                // Write replies echo the request; bytes 3 to 5 of both frames are compared, and
                // any difference or a length other than 8 is a WriteFault.
                if (rxdata.Length != 8) return Exception_Codes.WriteFault;
                for (int e = 3; e < 6; e++)
                    if (rxdata[e] != txdata[e]) return Exception_Codes.WriteFault;
                return Exception_Codes.OK;
            }
            else if (rxdata[1] == 0x01 || rxdata[1] == 0x02 || rxdata[1] == 0x03 || rxdata[1] == 0x04)
            {
                Int32 i = rxdata.Length - 2;
                // The frame must be exactly byte count plus 5 long.
                if (rxdata.Length != rxdata[2] + 5) return Exception_Codes.DataLengthError;
                // Requested quantity, big-endian from request bytes 4 and 5.
                i = (txdata[4] << 8) | txdata[5];
                if (rxdata[1] == 0x01 || rxdata[1] == 0x02)
                {
                    // Coils and discrete inputs pack 8 per byte, rounding up: 10 requested gives
                    // (10+7)/8 = 2 bytes.
                    if (rxdata[2] != (i + 7) / 8) return Exception_Codes.DataLengthError;
                    return Exception_Codes.OK;
                }
                else
                {
                    // Registers take 2 bytes each: 3 requested need a count of 6.
                    if (rxdata[2] != i * 2) return Exception_Codes.DataLengthError;
                    return Exception_Codes.OK;
                }
            }
            else if (rxdata[1] == 0x2F || rxdata[1] == 0x30)
            {
                // For these codes only the count-versus-length relation is checked, with no tie to
                // the request.
                if (rxdata[2] != rxdata.Length - 5) return Exception_Codes.DataLengthError;
                return Exception_Codes.OK;
            }
            else
            {
                // Any other function code yields Unknow, which every caller treats as failure.
                return Exception_Codes.Unknow;
            }
        }
        /// <summary>
        /// Each big-endian byte pair from index 3 becomes one value, so bytes 0x01 0x2C give 300;
        /// the value count is the reply byte count halved.
        /// </summary>
        private UInt16[] GetRxShortArray()
        {
            UInt16[] ai = new UInt16[rxdata[2] / 2];
            for (int i = 0; i < ai.Length; i++)
            {
                ai[i] = (UInt16)((rxdata[3 + i * 2] << 8) | rxdata[4 + i * 2]);
            }
            return ai;
        }
        /// <summary>
        /// The item count comes from the request quantity, not the reply. Bits are read least
        /// significant first from byte 3 onward, so item index 8 is bit 0 of byte 4.
        /// </summary>
        private bool[] GetRxBoolArray()
        {
            int k = (txdata[4] << 8) | txdata[5];
            Boolean[] ai = new Boolean[k];
            int j = 1;
            int ptr = 3;
            for (int i = 0; i < k; i++)
            {
                if ((rxdata[ptr] & j) > 0)
                {
                    ai[i] = true;
                }
                else
                {
                    ai[i] = false;
                }
                // j walks 1, 2, 4 up to 128; reaching 256 moves to the next byte.
                j = j << 1;
                if (j >= 256)
                {
                    ptr++;
                    j = 1;
                }
            }
            return ai;
        }
        /// <summary>
        /// Builds the five-byte PDU (function, address, then quantity or value, each big-endian)
        /// shared by the single writes and all reads; Send adds unit id and CRC. It resends once on
        /// NoResponse and returns other errors unchanged.
        /// </summary>
        private Exception_Codes RWRegCoil(UInt16 RegAddr, UInt16 LenData, byte Func, byte UnitId)
        {
            byte[] data = new byte[] { Func, (byte)(RegAddr >> 8), (byte)(RegAddr & 0xFF), (byte)(LenData >> 8), (byte)(LenData & 0xFF) };
            Send(data, UnitId);
            Exception_Codes Ec = isError();
            ErrorCode = Ec;
            if(ErrorCode == Exception_Codes.NoResponse)
            {
                Send(data, UnitId);
                Ec = isError();
            }
            return Ec;
        }
        public bool Force_Single_Coil(UInt16 RegAddr, bool value, byte UnitId)
        {
            // Modbus encodes ON as 0xFF00 and OFF as 0x0000 in the value field.
            UInt16 temp = 0x00;
            if (value) temp = 0xff00;
            Exception_Codes Ec = RWRegCoil(RegAddr, temp, 0x05, UnitId);
            ErrorCode = Ec;
            if (Ec != Exception_Codes.OK) ErrorMessage = "Error : " + Ec;
            return (Ec == Exception_Codes.OK);
        }
        public bool Preset_Single_Register(UInt16 RegAddr, UInt16 value, byte UnitId)
        {
            Exception_Codes Ec = RWRegCoil(RegAddr, value, 0x06, UnitId);
            ErrorCode = Ec;
            if (Ec != Exception_Codes.OK) ErrorMessage = "Error : " + Ec;
            return (Ec == Exception_Codes.OK);
        }
        public bool Force_Multiple_Coils(UInt16 CoilAddr, Int16 Len, bool[] data, byte UnitId)
        {
            // A null array or one shorter than Len is rejected before anything is sent.
            if(data==null || data.Length < Len)
            {
                ErrorMessage = "Error : 資料長度錯誤";
                return false;
            }
            // Frame layout: function, address, quantity, byte count, then packed bits; Len 10
            // gives 6 + 2 = 8 bytes and a byte count of 2. This local shadows the field, which
            // Send then replaces with the framed request.
            byte[] txdata = new byte[6+(Len+7)/8];
            txdata[0] = 0x0F;
            txdata[1]=(byte)(CoilAddr >> 8);
            txdata[2] = (byte)(CoilAddr&0xFF);
            txdata[3] = (byte)(Len >> 8);
            txdata[4] = (byte)(Len & 0xFF);
            txdata[5] = (byte)((Len + 7) / 8);
            Int32 j = 1;
            Int32 ptr = 6;
            // Bits pack least significant first; a new array is all zero, so only true bits need
            // setting.
            for (int i = 0; i < Len; i++)
            {
                if(data[i])
                {
                    txdata[ptr] = (byte)(txdata[ptr] | j);
                }
                j = j << 1;
                if (j >= 256)
                {
                    j = 1;
                    ptr++;
                }
            }
            
            // Same single resend on NoResponse as RWRegCoil.
            Send(txdata, UnitId);
            Exception_Codes Ec = isError();
            if (Ec == Exception_Codes.NoResponse)
            {
                Send(txdata, UnitId);
                Ec = isError();
            }
            ErrorCode = Ec;
            if (Ec != Exception_Codes.OK) ErrorMessage = "Error : " + Ec;
            return (Ec == Exception_Codes.OK);
        }
        public bool Preset_Multiple_Regs(UInt16 CoilAddr, UInt16[] data, byte UnitId)
        {
            // Writes the whole array, its length cast to Int16.
            return Preset_Multiple_Regs(CoilAddr, (Int16)data.Length, data, UnitId);
        }
        public bool Preset_Multiple_Regs(UInt16 CoilAddr, Int16 Len, UInt16[] data, byte UnitId)
        {
            if (data == null || data.Length < Len)
            {
                ErrorMessage = "Error : 資料長度錯誤";
                return false;
            }
            // Frame layout: function, address, count, byte count, then big-endian register values;
            // 3 registers give 6 + 6 = 12 bytes and a byte count of 6.
            byte[] txdata = new byte[6 + Len * 2];
            txdata[0] = 0x10;
            txdata[1] = (byte)(CoilAddr >> 8);
            txdata[2] = (byte)(CoilAddr & 0xFF);
            txdata[3] = (byte)(Len >> 8);
            txdata[4] = (byte)(Len & 0xFF);
            txdata[5] = (byte)(Len * 2);
            for (int i = 0; i < Len; i++)
            {
                txdata[6 + i * 2] = (byte)(data[i] >> 8);
                txdata[7 + i * 2] = (byte)(data[i] & 0xFF);
            }
            
            Send(txdata, UnitId);
            Exception_Codes Ec = isError();
            if (Ec == Exception_Codes.NoResponse)
            {
                Send(txdata, UnitId);
                Ec = isError();
            }
            ErrorCode = Ec;
            if (Ec != Exception_Codes.OK) ErrorMessage = "Error : " + Ec;
            return (Ec == Exception_Codes.OK);
        }
        /// <summary>
        /// Returns null on any error, otherwise the values GetRxShortArray parses from rxdata.
        /// </summary>
        public UInt16[] Read_Holding_Registers(UInt16 RegAddr, UInt16 Length, byte UnitId)
        {
            Exception_Codes Ec = RWRegCoil(RegAddr, Length, 0x03, UnitId);
            ErrorCode = Ec;
            if (Ec != Exception_Codes.OK)
            {
                ErrorMessage = "Error : " + Ec;
                return null;
            }
            return GetRxShortArray();
        }
        public UInt16[] Read_Input_Registers(UInt16 RegAddr, UInt16 Length, byte UnitId)
        {
            Exception_Codes Ec = RWRegCoil(RegAddr, Length, 0x04, UnitId);
            ErrorCode = Ec;
            if (Ec != Exception_Codes.OK)
            {
                ErrorMessage = "Error : " + Ec;
                return null;
            }
            return GetRxShortArray();
        }
        /// <summary>
        /// Returns null on any error, otherwise one bool per requested coil.
        /// </summary>
        public bool[] Read_Coil_Status(UInt16 CoilAddr, UInt16 Length, byte UnitId)
        {
            Exception_Codes Ec = RWRegCoil(CoilAddr, Length, 0x01, UnitId);
            ErrorCode = Ec;
            if (Ec != Exception_Codes.OK)
            {
                ErrorMessage = "Error : " + Ec;
                return null;
            }
            return GetRxBoolArray();
        }
        public bool[] Read_Input_Status(UInt16 CoilAddr, UInt16 Length, byte UnitId)
        {
            Exception_Codes Ec = RWRegCoil(CoilAddr, Length, 0x02, UnitId);
            ErrorCode = Ec;
            if (Ec != Exception_Codes.OK)
            {
                ErrorMessage = "Error : " + Ec;
                return null;
            }
            return GetRxBoolArray();
        }
        /// <summary>
        /// Concatenates two arrays; when either is null the other is returned as is, not copied.
        /// </summary>
        private byte[] combineByte(byte[] data1, byte[] data2)
        {
            if (data1 == null) return data2;
            if (data2 == null) return data1;
            byte[] c = new byte[data1.Length + data2.Length];
            data1.CopyTo(c, 0);
            data2.CopyTo(c, data1.Length);
            return c;
        }
        /// <summary>
        /// Modbus CRC-16: callers start it at 0xFFFF, it uses the reflected polynomial 0xA001 with
        /// eight shifts per byte, and the final byte swap puts the CRC low byte in the high half,
        /// so AddCrc, writing the high half first, sends the low byte first as Modbus requires.
        /// </summary>
        private ushort ModCrc(byte[] buf, int start, int dataCrcLen, ushort crcValue)
        {
            for (int i = start; i < dataCrcLen + start; i++)
            {
                crcValue = (ushort)(crcValue ^ buf[i]);

                for (int j = 0; j < 8; j++)
                {
                    ushort temp = (ushort)(crcValue & 1);
                    crcValue >>= 1;
                    if (temp > 0) crcValue = (ushort)(crcValue ^ 0xA001);
                }
            }
            ushort hi = (ushort)(crcValue >> 8);
            crcValue = (ushort)((ushort)(crcValue << 8) | hi);
            return crcValue;
        }
        /// <summary>
        /// Returns a new array with the two CRC bytes appended; the input array is left unchanged.
        /// </summary>
        private byte[] AddCrc(byte[] data)
        {
            byte[] crcData = new byte[data.Length+2];
            ushort crcValue = ModCrc(data, 0, data.Length, 0xFFFF);
            data.CopyTo(crcData, 0);
            crcData[data.Length] = (byte)(crcValue >> 8);
            crcData[data.Length+1] = (byte)(crcValue & 0xff);
            return crcData;
        }
        /// <summary>
        /// Sends one frame and gathers the reply into a 512-byte buffer. Returns a trimmed copy
        /// once no more bytes are pending and ModbusResp accepts the data; returns null after 2000
        /// ms, on a full buffer, on a read timeout, or when no port exists.
        /// </summary>
        private byte[] Write(byte[] data)
        {
                if (serialPort1 != null){
                    // Read blocks at most this long before throwing TimeoutException, which is
                    // caught below.
                    serialPort1.ReadTimeout = 2000;
                    Int32 ReceiveLength = 0;
                    byte[] readbuf = new byte[512];
                    try
                    {
                        if (serialPort1.IsOpen == false) serialPort1.Open();
                        // Drops stale input so it is not mistaken for the reply.
                        serialPort1.DiscardInBuffer();
                        serialPort1.Write(data, 0, data.Length);
                        // Hex dump of the request to the console.
                        for (int i = 0; i < data.Length; i++) Console.Write(data[i].ToString("X2") + " ");
                        Console.WriteLine();
                        Stopwatch timer = new Stopwatch();
                        bool Recv_end = false;
                        timer.Start();
                        while (!Recv_end && timer.ElapsedMilliseconds < 2000L && ReceiveLength < 512)
                        {
                            Int32 ReadByte = serialPort1.Read(readbuf, ReceiveLength, 512 - ReceiveLength);
                            if (ReadByte >= 0) ReceiveLength += ReadByte;
                            Int32 BytesToRead = serialPort1.BytesToRead;
                            // A 1 ms pause lets trailing bytes arrive before the frame is judged
                            // complete.
                            if (BytesToRead == 0)
                            {
                                Thread.Sleep(1);
                                BytesToRead = serialPort1.BytesToRead;
                            }
                            // Accepts only when the line is quiet and the bytes so far pass the
                            // length and CRC checks; otherwise reading continues into the rest of
                            // the buffer.
                            if (BytesToRead == 0 && ReceiveLength >= 5 && ModbusResp(readbuf, ReceiveLength))
                            {
                                byte[] DataResult = new byte[ReceiveLength];
                                Array.Copy(readbuf, 0, DataResult, 0, ReceiveLength);
                                return DataResult;
                            }
                        }
                        
                        Console.WriteLine("Rx Error");
                        return null;
                    }
                    catch (TimeoutException)
                    {
                        Console.WriteLine("TimeoutException");
                        return null;
                    } 
                    
                }               
            Console.WriteLine("Unknow Error");
            return null;
        }
        /// <summary>
        /// Prepends the unit id to a PDU, appends the CRC, stores the result as txdata and
        /// transmits it.
        /// </summary>
        public void Send(byte[] message, byte Unit_Id)
        {
            message = combineByte(new byte[] { Unit_Id }, message);
            txdata = AddCrc(message);
            Send();
        }
        /// <summary>
        /// The message must already start with the unit id; only the CRC is added.
        /// </summary>
        public void Send(byte[] message)
        {
            txdata = AddCrc(message);
            Send();
        }
        /// <summary>
        /// Clearing rxdata first means a failed Write leaves it null, so isError reports
        /// NoResponse. Request and reply are passed to firmwareutility, the reply flagged unless it
        /// is OK or ACKNOWLEDGE. Exceptions become an ErrorMessage and are not rethrown.
        /// </summary>
        private void Send()
        {
            rxdata = null;
            try
            {
                firmwareutility.setCommData(true, txdata);
                firmwareutility.showNext();
                rxdata = Write(txdata);
                Exception_Codes Ec = isError();
                firmwareutility.setCommData(false, rxdata,(Ec!=Exception_Codes.OK && Ec!=Exception_Codes.ACKNOWLEDGE));
            }
            catch (System.ArgumentNullException e)
            {
                ErrorMessage = "ArgumentNullException: " + e.Message;
            }
            catch (System.Net.Sockets.SocketException e)
            {
                ErrorMessage = "SocketException:" + e.Message;
            }
            catch (System.Exception e)
            {
                ErrorMessage = "Exception:" + e.Message;
            }

        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Closes the port but keeps the instance usable; the next Write reopens it.
        /// </summary>
        public void Close()
        {
            if (serialPort1 != null)
                serialPort1.Close();
        }
        /// <summary>
        /// Only the disposing path releases the port; this class defines no finalizer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing )
            {
                if (serialPort1 != null)
                    serialPort1.Dispose();
            }
        }
        /// <summary>
        /// Sends a frame that already holds its unit id, resends once on NoResponse, stores the
        /// result in ErrorCode and returns true only on OK. With showError false ErrorCode is still
        /// set but no message is shown.
        /// </summary>
        bool checkSend(byte[] message,out Exception_Codes Ec)
        {
            return checkSend(message, out Ec,true);
        }
        bool checkSend(byte[] message, out Exception_Codes Ec, bool showError)
        {
            Send(message);
            Ec = isError();
            if (Ec == Exception_Codes.NoResponse)
            {
                Send(message);
                Ec = isError();
            }
            ErrorCode = Ec;
            if (Ec != Exception_Codes.OK)
            {
                if (showError)
                {
                    ErrorMessage = Ec.ToString();
                }
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Writes DDC data in blocks framed by SystemRegister, then sends a load command. The block
        /// count rounds up: with a buffer size of 64, 130 bytes give 3 steps. The first failed
        /// frame ends the run before the load command is sent.
        /// </summary>
        public void WriteDDC(byte[] DDC_Data, byte UnitId, Int32 firmwareVersion)
        {
            firmwareutility.Finish = false;
            Int32 NumberOfSteps = (DDC_Data.Length + DDC.DDC_Const.DDC_Comm_Buffer_Nb - 1) / DDC.DDC_Const.DDC_Comm_Buffer_Nb;
            for (int StepNum = 0; StepNum < NumberOfSteps; StepNum++)
            {
                byte[] message = SystemRegister.WriteDDC(DDC_Data, StepNum,UnitId, firmwareVersion);
                firmwareutility.showStep(StepNum.ToString() + "/" + NumberOfSteps.ToString());
                Exception_Codes Ec;
                if (!checkSend(message, out Ec))
                {
                    return;
                }
                // 10 ms gap between block frames.
                System.Threading.Thread.Sleep(10);
            }
            byte[] loadCommand = SystemRegister.SetProgramChange(eProgramChange.cDDC_PC_Load, UnitId);
            firmwareutility.showStep("Load DDC");
            Exception_Codes loadEc;
            if (!checkSend(loadCommand, out loadEc)) return;
            firmwareutility.showMessage(Language.LangTools.GetString("sWriteComplete"), false);
        }

        /// <summary>
        /// Reads DDC data block by block and appends each reply payload; returns null as soon as
        /// one request fails, and steps for which SystemRegister gives no frame are skipped.
        /// </summary>
        public byte[] ReadDDC(byte UnitId,int DDC_Length, Int32 firmwareVersion, int DDC_Start_Address)
        {
            byte[] DDC_Data = null;
            firmwareutility.Finish = false;
            Read_Holding_Registers(0, 2, UnitId);
            Int32 NumberOfSteps = (DDC_Length + DDC.DDC_Const.DDC_Comm_Buffer_Nb - 1) / DDC.DDC_Const.DDC_Comm_Buffer_Nb;
            for (int StepNum = 0; StepNum < NumberOfSteps; StepNum++)
            {
                byte[] message = SystemRegister.ReadDDC(DDC_Length, StepNum, UnitId, firmwareVersion);
                firmwareutility.showStep(StepNum.ToString() + "/" + NumberOfSteps.ToString());
                if (message != null)
                {
                    Exception_Codes Ec;
                    if (!checkSend(message, out Ec))
                    {
                        return null;
                    }
                    System.Threading.Thread.Sleep(10);
                    int count = 0;

                    // Payload length is the reply byte count at index 2, with data starting at
                    // index 3.
                    byte[] NewData = new byte[rxdata[2 + count]];
                    for (int i = 0; i < rxdata[2 + count]; i++) NewData[i] = rxdata[3 + i + count];


                    // Block offset in registers is the request address from bytes 2 and 3 minus
                    // DDC_Start_Address; start 0x1000 and request 0x1020 give 32. The block is
                    // appended only while the data so far is at most 32*2 = 64 bytes long, so a
                    // block overlapping collected data is dropped.
                    Int32 indexInData = ((message[2] << 8) + message[3]) - DDC_Start_Address;
                    if (DDC_Data==null || DDC_Data.Length <= indexInData * 2)
                        DDC_Data = CommControl.combineByte(DDC_Data, NewData);
                }
            }
            firmwareutility.showMessage(Language.LangTools.GetString("sReadComplete"), false);
            return DDC_Data;
        }
        
        /// <summary>
        /// Unit address used for every frame while the device is in loader mode.
        /// </summary>
        byte FirmwareAddr()
        {
            return 255;
        }


        /// <summary>
        /// Port settings saved by SaveCommType; preStopBits starts as StopBits.None, which
        /// LoadCommType reads as nothing saved.
        /// </summary>
        int preBaudRate = 9600;
        StopBits preStopBits;
        Parity preParity;

        void SaveCommType()
        {
            preBaudRate = serialPort1.BaudRate;
            preStopBits = serialPort1.StopBits;
            preParity = serialPort1.Parity;
        }
        /// <summary>
        /// Restores the saved settings only when preStopBits is not None.
        /// </summary>
        void LoadCommType()
        {
            if (preStopBits != StopBits.None)
            {
                serialPort1.BaudRate = preBaudRate;
                serialPort1.StopBits = preStopBits;
                serialPort1.Parity = preParity;
            }
        }
        /// <summary>
        /// Fixed settings used while talking to the loader.
        /// </summary>
        void ToLoaderCommType()
        {
            serialPort1.BaudRate = 9600;
            serialPort1.StopBits = StopBits.Two;
            serialPort1.Parity = Parity.None;
        }
        
        /// <summary>
        /// Identifies the device, checks its license, switches it to loader mode, then on the
        /// loader settings unlocks, sends code blocks and issues the load command. Saved port
        /// settings are restored at the end or on any failure after the switch.
        /// </summary>
        public void WriteFirmware(Listen.Firmware firmware, byte UnitId)
        {
            firmwareutility.Finish = false;
            byte[] ReadID = SystemRegister.ReadUniqueId(UnitId);
            Exception_Codes Ec;
            bool ChangeToLoaderNotRespone = false;
            // Errors stay hidden here; if the unit does not answer, a successful ReadCommType at
            // the loader address is accepted instead, and the license check and loader command are
            // skipped.
            if (!checkSend(ReadID, out Ec,false))
            {
                ReadID = SystemRegister.ReadCommType(FirmwareAddr());
                Send(ReadID);
                Ec = isError();
                if (Ec != Exception_Codes.OK)
                {
                    return;
                }
                else
                {
                    ChangeToLoaderNotRespone = true;
                }
            }
            if (!ChangeToLoaderNotRespone)
            {
                // The device license key is four bytes at rxdata offset 17 in machine byte order.
                // Only bits set in firmware.Mask are compared: a mask of 0xFFFF0000 compares the
                // upper 16 bits only.
                UInt32 licenseKey = BitConverter.ToUInt32(rxdata, 17);
                if ((firmware.LicenseKey & firmware.Mask) != (licenseKey & firmware.Mask))
                {
                    ErrorMessage = Language.LangTools.GetString("sFirmwareIncompatible");
                    return;
                }
                firmwareutility.showStep("Into loader mode");
                byte[] SetLoader = SystemRegister.WriteCommand(UnitId, 0x6601);
                // Sent with one resend on NoResponse; the flow continues whatever the result.
                Send(SetLoader);
                Ec = isError();
                if (Ec == Exception_Codes.NoResponse)
                {
                    Send(SetLoader);
                    Ec = isError();
                }
            } 
            // Current settings are saved before the switch so LoadCommType can restore them.
            SaveCommType();
            ToLoaderCommType();
            // One second pause before the first loader-mode frame.
            System.Threading.Thread.Sleep(1000);
            firmwareutility.showStep("Unlock Firmware");
            byte[] Unlock = SystemRegister.WriteCommand(FirmwareAddr(), 0xAA82);
            if (!checkSend(Unlock, out Ec))
            {
                LoadCommType();
                return;
            }
            // Block count rounds up over FirmwareBlockBytes.
            int NumberOfSteps = (firmware.Code.Length + SystemRegister.FirmwareBlockBytes - 1) / SystemRegister.FirmwareBlockBytes;
            for (int StepNum = 0; StepNum < NumberOfSteps; StepNum++)
            {
                firmwareutility.showStep(StepNum.ToString() + "/" + NumberOfSteps.ToString());
                byte[] message = SystemRegister.WriteFirmware(firmware.Code, StepNum, FirmwareAddr());
                if (!checkSend(message, out Ec))
                {
                    LoadCommType();
                    return;
                }
            }
            firmwareutility.showStep("Load Firmware");
            byte[] WriteFlashEnd = SystemRegister.LoadFirmware(FirmwareAddr(), firmware.Code.Length);
            if (!checkSend(WriteFlashEnd, out Ec))
            {
                LoadCommType();
                return;
            }
            firmwareutility.showMessage(Language.LangTools.GetString("sUpdateComplete"), false);
            // Settings are restored after success as well.
            LoadCommType();
        }
        
    }
}
