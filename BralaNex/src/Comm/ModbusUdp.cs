using System;
using System.Threading;
using System.Net.Sockets;
using System.Diagnostics;
using System.Collections.Generic;
using BralaNex.DDC;


namespace BralaNex.Comm
{
    /// <summary>
    /// Manages the Modbus protocol over UDP for modbus communications.
    /// </summary>
    public class ModbusUdp : IDisposable
    {
        protected string _hostname;
        protected int _port;
        protected ushort TransId;
        protected UDP_Server udpClient;
        public string ErrorMessage
        {
            // This filter reads ErrorCode at the moment of assignment, so ErrorCode must already
            // hold the new result. Otherwise the wrong code decides whether the text is shown. The
            // listed Modbus exception codes are not shown here.
            set
            {
                // Modbus錯誤訊息
                if (ErrorCode != Exception_Codes.SLAVE_DEVICE_FAILURE && ErrorCode != Exception_Codes.ILLEGAL_FUNCTION && ErrorCode != Exception_Codes.ILLEGAL_DATA_ADDRESS && ErrorCode != Exception_Codes.ILLEGAL_DATA_VALUE && ErrorCode != Exception_Codes.ACKNOWLEDGE && ErrorCode != Exception_Codes.Server_Busy)
                    firmwareutility.showMessage(value, true);

            }
        }
        public Exception_Codes ErrorCode = Exception_Codes.Unknow;

        private byte[] txdata = null;
        public byte[] TxData
        {
            get
            {
                return txdata;
            }
        }
        private byte[] rxdata;
        public byte[] RxData
        {
            get
            {
                return rxdata;
            }
        }

        List<byte[]> udpArray = new List<byte[]>();

        #region Public method
        public ModbusUdp(string hostname, int port)
        {
            _hostname = hostname;
            _port = port;
            udpClient = new UDP_Server(_port, udpArray);
        }

        /// <summary>
        /// Determines of the Modbus service message have errors
        /// </summary>
        private Exception_Codes isError()
        {
            // 確保有回應
            if (rxdata == null)
                return Exception_Codes.NoResponse;

            if (txdata == null)
                return Exception_Codes.TxError;

            if (txdata.Length < 12)
                return Exception_Codes.TxError;

            if (rxdata.Length < 9)
                return Exception_Codes.DataTooShort;

            // 比較TransId, ProtocolId
            if (rxdata[0] != txdata[0] || rxdata[1] != txdata[1]
                || rxdata[2] != txdata[2] || rxdata[3] != txdata[3])
            {
                return Exception_Codes.HeadDataError;
            }

            // 比較UnitId
            if (rxdata[6] != txdata[6])
            {
                return Exception_Codes.UnitIdError;
            }

            // 接收資料長度
            int tmp = (rxdata[4] << 8) + rxdata[5];
            // The length field counts everything after byte 5. For example, a 2-register read
            // reply has unit, function, count and 4 data bytes: length 7, total 13.
            if (rxdata.Length != (tmp + 6))
                return Exception_Codes.DataLengthError;

            // 比較Function Code
            if ((byte)(rxdata[7] & 0x7F) != txdata[7])
            {
                return Exception_Codes.FunctionError;
            }
            else
            {
                // Function Code >= 0x80 產生錯誤
                if ((rxdata[7] & 0x80) > 0)
                {
                    try
                    {
                        // The exception byte is cast straight to the enum. A value with no named
                        // member comes back as an unnamed Exception_Codes value.
                        return (Exception_Codes)rxdata[8];
                    }
                    catch
                    {
                        return Exception_Codes.Other;
                    }
                }
                else
                {
                    // 確保寫入資料有被正確寫入
                    if (rxdata[7] == 0x05 || rxdata[7] == 0x06 || rxdata[7] == 0x0F || rxdata[7] == 0x10 || rxdata[7] == 0x33 || rxdata[7] == 0x37 || rxdata[7] == 0x38)
                    {
                        // An echo of a write is 12 bytes: 7 header bytes, the function and 4 bytes
                        // of address and value or quantity. Only bytes 9 to 11 are compared with
                        // the request.
                        if (rxdata.Length != 12)
                            return Exception_Codes.WriteFault;

                        for (int i = 9; i < 12; i++)
                        {
                            if (rxdata[i] != txdata[i])
                            {
                                return Exception_Codes.WriteFault;
                            }
                        }
                        return Exception_Codes.OK;
                    } // 確保讀取資料長度正確
                    else if (rxdata[7] == 0x01 || rxdata[7] == 0x02 || rxdata[7] == 0x03 || rxdata[7] == 0x04)
                    {
                        if (rxdata.Length != (rxdata[8] + 9))
                            return Exception_Codes.DataLengthError;

                        // The requested quantity is taken from the request, bytes 10-11. For
                        // example, 10 coils need (10+7)/8 = 2 data bytes, and 3 registers need 6.
                        tmp = (txdata[10] << 8) + txdata[11];
                        // Bit資料
                        if (rxdata[7] == 0x01 || rxdata[7] == 0x02)
                        {
                            //預期資料長度((tmp + 7)/8)不符合
                            if (rxdata[8] != ((tmp + 7) / 8))
                                return Exception_Codes.DataLengthError;
                        }
                        else if (rxdata[8] != tmp * 2)
                            return Exception_Codes.DataLengthError;

                        return Exception_Codes.OK;
                    }
                    else if (rxdata[7] == 0x2F || rxdata[7] == 0x30)
                    {
                        // tmp here is still the length field from the header. The data byte count
                        // must equal it minus unit, function and count, so length 11 means 8 data
                        // bytes.
                        if (rxdata[8] != (tmp - 3))
                            return Exception_Codes.DataLengthError;
                        else
                            return Exception_Codes.OK;
                    }

                    // Any other function code ends up here, and every caller treats it as a
                    // failure.
                    return Exception_Codes.Unknow;
                }
            }
        }
        private UInt16[] GetRxShortArray()
        {
            // rxdata[8] is the byte count, so half of it is the register count. Each register is
            // big-endian, starting at byte 9.
            UInt16[] msg = new UInt16[rxdata[8] / 2];
            for (int i = 0; i < msg.Length; i++)
            {
                msg[i] = (UInt16)((rxdata[9 + i * 2] << 8) + rxdata[10 + i * 2]);
            }
            return msg;
        }
        private bool[] GetRxBoolArray()
        {
            // The bit count comes from the request, not from the reply. Bits are unpacked least
            // significant first, moving to the next byte after 8.
            int num = (txdata[10] << 8) + txdata[11]; // 讀取的bit數量
            int mask = 0x01;
            int index = 9;
            bool[] msg = new bool[num];
            for (int j = 0; j < num; j++)
            {
                if ((rxdata[index] & mask) > 0)
                    msg[j] = true;
                else
                    msg[j] = false;

                mask <<= 1;
                if (mask >= 0x100)
                {
                    index++;
                    mask = 0x01;
                }
            }
            return msg;
        }
        /// <summary>
        /// Read/Write a Modbus discrete/coil
        /// </summary>
        /// <param name="RegAddr">The address to begin reading (Big endian)</param>
        /// <param name="LenData">The number of bits to read (Big endian)</param>
        /// <param name="Func">function</param>
        /// <param name="UnitId">Modbus Unit Identifier</param>
        private Exception_Codes RWRegCoil(UInt16 RegAddr, UInt16 LenData, byte Func, byte UnitId)
        {
            // For functions 05 and 06, LenData carries the value to write rather than a count.
            byte[] data = new byte[5];
            data[0] = Func;
            data[1] = (byte)(RegAddr >> 8);
            data[2] = (byte)(RegAddr & 0xFF);
            data[3] = (byte)(LenData >> 8);
            data[4] = (byte)(LenData & 0xFF);

            Send(data, UnitId);
            Exception_Codes err = isError();
            ErrorCode = err;
            // Retries once only on silence. Any error reply is returned at once, without a retry.
            if (err == Exception_Codes.NoResponse)
            {
                Send(data, UnitId);
                err = isError();
            }
            return err;
        }
        /// <summary>
        /// Force Modbus coil to ON or OFF (05_write a single Modbus coil)
        ///
        /// A single coil is to turn ON or OFF. ON is denoted by a value of 65280 (0xFF00) in the data field of the request. 
        /// OFF is denoted by a value of 0 (0x0000) in the data field of the request.
        /// </summary>
        /// <param name="RegAddr">The coil address(Big endian)</param>
        /// <param name="value">State of the coil (true for ON and false for OFF)</param>
        /// <param name="UnitId">Modbus Unit Identifier </param>
        /// <returns></returns>
        public bool Force_Single_Coil(UInt16 RegAddr, bool value, byte UnitId)
        {
            // ON is sent as 0xFF00 and OFF as 0x0000.
            UInt16 tmp = 0;
            if (value)
                tmp = 0xFF00;

            Exception_Codes err = RWRegCoil(RegAddr, tmp, 0x05, UnitId);
            ErrorCode = err;
            if (err != Exception_Codes.OK)
                ErrorMessage = "Error : " + err;

            return err == Exception_Codes.OK;
        }


        /// <summary>
        /// Preset Modbus register(06_Preset single register)
        /// This function code writes a value into a holding register.
        /// Use normal register addressing (0-65535).
        /// </summary>
        /// <param name="RegAddr">Register address. The address of the register to write.</param>
        /// <param name="value">Register value. The data field specifies the value to write to the register.</param>
        /// <param name="UnitId">Modbus Unit Identifier</param>
        public bool Preset_Single_Register(UInt16 RegAddr, UInt16 value, byte UnitId)
        {
            Exception_Codes err = RWRegCoil(RegAddr, value, 0x06, UnitId);
            ErrorCode = err;
            if (err != Exception_Codes.OK)
                ErrorMessage = "Error : " + err;

            return err == Exception_Codes.OK;
        }
        /// <summary>
        /// Force Modbus coils to ON or OFF (15_Force Multiple Coils)
        /// </summary>
        /// <param name="CoilAddr">The beginning coil address (Big endian)</param>
        /// <param name="Len">The number of coils to write (Big endian) </param>
        /// <param name="data">An array of coils to be forced to ON or OFF</param>
        /// <param name="UnitId">Modbus Unit Identifier</param>
        public bool Force_Multiple_Coils(UInt16 CoilAddr, Int16 Len, bool[] data, byte UnitId)
        {
            if (data == null || data.Length < Len)
            {
                this.ErrorMessage = "Error : 資料長度錯誤";
                return false;
            }
            // One data byte per 8 coils, rounded up. For example, 10 coils give 2 data bytes and
            // an 8-byte PDU.
            byte[] request = new byte[6 + (Len + 7) / 8];
            request[0] = 0x0F;
            request[1] = (byte)(CoilAddr >> 8); 		// Coil number (Hi byte)
            // CoilAddr is promoted to int, so the shifts keep all bits. The byte cast is what
            // keeps the low byte.
            request[2] = (byte)((CoilAddr << 8) >> 8); // Coil number (Low byte)
            request[3] = (byte)(Len >> 8);		// Data length (Hi byte)
            request[4] = (byte)((Len << 8) >> 8);// Data length (Low byte)
            request[5] = (byte)((Len + 7) / 8);
            // data byte 
            int mask = 0x01;
            int index = 6;
            // The array starts zeroed, so only ON coils need OR-ing in. Coils are packed least
            // significant bit first.
            for (int i = 0; i < Len; i++)
            {
                if (data[i])
                    request[index] |= (byte)mask;
                // shift bit mask
                mask <<= 1;
                if (mask >= 0x100)
                {
                    mask = 0x01;
                    index++;
                }
            }

            Send(request, UnitId);
            Exception_Codes err = isError();
            if (err == Exception_Codes.NoResponse)
            {
                Send(request, UnitId);
                err = isError();
            }
            ErrorCode = err;
            if (err != Exception_Codes.OK)
                ErrorMessage = "Error : " + err;
            return err == Exception_Codes.OK;
        }
        /// <summary>
        /// Preset 16-bit value of registers (16_Preset Multiple Registers)
        /// This function code writes to the holding registers in a remote device.
        /// </summary>
        /// <param name="CoilAddr">First register address. The other registers are written to sequentially.</param>
        /// <param name="data">An array of register values</param>
        /// <param name="UnitId">Modbus Unit Identifier</param>
        public bool Preset_Multiple_Regs(UInt16 CoilAddr, UInt16[] data, byte UnitId)
        {
            return Preset_Multiple_Regs(CoilAddr, (Int16)data.Length, data, UnitId);
        }
        public bool Preset_Multiple_Regs(UInt16 CoilAddr, Int16 Len, UInt16[] data, byte UnitId)
        {
            if (data == null || data.Length < Len)
            {
                this.ErrorMessage = "Error : 資料長度錯誤";
                return false;
            }

            byte[] request = new byte[6 + Len * 2];
            request[0] = 0x10;
            request[1] = (byte)(CoilAddr >> 8); 		// Coil number (Hi byte)
            request[2] = (byte)((CoilAddr << 8) >> 8); // Coil number (Low byte)
            request[3] = (byte)(Len >> 8);		// Data length (Hi byte)
            request[4] = (byte)((Len << 8) >> 8);// Data length (Low byte)
            // Two bytes per register. For example, 10 registers give a byte count of 20.
            request[5] = (byte)(Len * 2);
            // data byte 
            for (int i = 0; i < Len; i++)
            {
                request[i * 2 + 6] = (byte)(data[i] >> 8);
                request[i * 2 + 7] = (byte)((data[i] << 8) >> 8);
            }
            Send(request, UnitId);
            Exception_Codes err = isError();
            if (err == Exception_Codes.NoResponse)
            {
                Send(request, UnitId);
                err = isError();
            }
            ErrorCode = err;
            if (err != Exception_Codes.OK)
                ErrorMessage = "Error : " + err;
            return err == Exception_Codes.OK;
        }
        /// <summary>
        /// Read Modbus holding register in variable Logic Controller (03_Read Holding Registers)
        /// This function code is used to read the contents of a contiguous block of holding registers in a remote
        /// device. The Request PDU specifies the starting register address and the number of registers. 
        /// Registers are addressed starting at zero, So register 1-16 are adddressed as 0-15.
        /// </summary>
        /// <param name="RegAddr">The starting address of the register to be read.</param>
        /// <param name="Length">The total number of registers requested to read.</param>
        /// <param name="UnitId">Modbus Unit Identifier.</param> 
        public UInt16[] Read_Holding_Registers(UInt16 RegAddr, UInt16 Length, byte UnitId)
        {
            Exception_Codes err = RWRegCoil(RegAddr, Length, 0x03, UnitId);
            ErrorCode = err;
            if (err != Exception_Codes.OK)
            {
                ErrorMessage = "Error : " + err;
                return null;
            }

            return GetRxShortArray();
        }

        /// <summary>
        /// Read input registers (04_Read Input Registers)
        /// </summary>
        /// <param name="RegAddr">The starting address of the register to be read.</param>
        /// <param name="Length">The total number of registers requested to read.</param>
        /// <param name="UnitId">Modbus Unit Identifier.</param> 
        public UInt16[] Read_Input_Registers(UInt16 RegAddr, UInt16 Length, byte UnitId)
        {
            Exception_Codes err = RWRegCoil(RegAddr, Length, 0x04, UnitId);
            ErrorCode = err;
            if (err != Exception_Codes.OK)
            {
                ErrorMessage = "Error : " + err;
                return null;
            }

            return GetRxShortArray();
        }
        /// <summary>
        /// Read Coil Status (01_Read Coil Status)
        /// This function code is used to read the contents of a contiguous block of discrete register in a remote
        ///device. The Request PDU specifies the starting register address and the number of registers. 
        ///Registers are addressed starting at zero, So register 1-16 are adddressed as 0-15.
        /// </summary>
        /// <param name="CoilAddr">The starting address of the register to be read.</param>
        /// <param name="Length">The total number of registers requested to read.</param>
        /// <param name="UnitId">Modbus Unit Identifier.</param>
        public bool[] Read_Coil_Status(UInt16 CoilAddr, UInt16 Length, byte UnitId)
        {
            Exception_Codes err = RWRegCoil(CoilAddr, Length, 0x01, UnitId);
            ErrorCode = err;
            if (err != Exception_Codes.OK)
            {
                ErrorMessage = "Error : " + err;
                return null;
            }

            return GetRxBoolArray();
        }

        /// <summary>
        /// Read Input Status (02_Read Input Status)
        /// This function code is used to read the ON/OFF states of discretes in a remote device. The Request PDU specifies
        /// the starting discrete address and the number of discretes. Discretes are addressed starting at zero.
        /// </summary>
        /// <param name="CoilAddr">The starting address of the register to be read.</param>
        /// <param name="Length">The total number of registers requested to read.</param>
        /// <param name="UnitId">Modbus Unit Identifier.</param> 
        public bool[] Read_Input_Status(UInt16 CoilAddr, UInt16 Length, byte UnitId)
        {
            Exception_Codes err = RWRegCoil(CoilAddr, Length, 0x02, UnitId);
            ErrorCode = err;
            if (err != Exception_Codes.OK)
            {
                ErrorMessage = "Error : " + err;
                return null;
            }
            return GetRxBoolArray();
        }

        private void Send()
        {
            // rxdata must start as null. The wait loop stops on a non-null value, and isError
            // reports NoResponse on null, which is what triggers the single retry.
            rxdata = null;

            try
            {
                firmwareutility.setCommData(true, txdata);
                rxdata = null;
                firmwareutility.showNext();
                udpClient.Send(txdata, _hostname);

                Stopwatch timer = new Stopwatch();
                timer.Start();
                // Busy-waits on the list shared with UDP_Server for up to 4000 ms. The loop only
                // ends early once a datagram is there, so a silent controller blocks the calling
                // thread for the full 4 seconds.
                while (rxdata == null && timer.ElapsedMilliseconds < 4000)
                {

                    if (udpArray.Count > 0 && udpArray[0] != null)
                    {

                        // Only the first queued datagram is taken. It is cloned so that clearing
                        // the shared list next does not affect the bytes that are checked.
                        rxdata = (byte[])udpArray[0].Clone();
                        break;
                    }

                }
                // Clears every queued datagram, including late replies to earlier requests, so
                // they cannot be taken as the answer to the next request.
                udpArray.Clear();
                Exception_Codes err = isError();
                // The exchange is marked as failed for any result except OK and ACKNOWLEDGE.
                firmwareutility.setCommData(false, rxdata, (err != Exception_Codes.OK && err != Exception_Codes.ACKNOWLEDGE));
            }
            catch (ArgumentNullException e)
            {
                // 用MessageBox.Show代替,會使Timer計時器時間誤差                 
                ErrorMessage = "ArgumentNullException: " + e.Message;
            }
            catch (SocketException e)
            {
                // 用MessageBox.Show代替,會使Timer計時器時間誤差                 
                ErrorMessage = "SocketException:" + e.Message;
            }
            catch (Exception e)
            {
                // 用MessageBox.Show代替,會使Timer計時器時間誤差                 
                ErrorMessage = "Exception:" + e.Message;
            }
        }

        /// <summary>
        /// Send UDP message and wait up to 4 seconds for the response.
        /// </summary>
        /// <param name="message">Modbus Service Data Unit</param>
        /// <param name="UnitId">Modbus Unit Identifier.</param> 
        public void Send(byte[] message, byte UnitId)
        {
            // The transaction id comes from UDP_Server, and isError checks that it is echoed.
            TransId = UDP_Server.TransId;
            this.txdata = new byte[message.Length + 7];

            this.txdata[0] = (byte)(TransId >> 8);
            this.txdata[1] = (byte)(TransId);
            // Protocol identifier: 0 for Modbus
            this.txdata[2] = 0;
            this.txdata[3] = 0;
            // Length field
            this.txdata[4] = (byte)((message.Length + 1) >> 8);
            this.txdata[5] = (byte)(message.Length + 1);
            // Unit Identifier
            this.txdata[6] = UnitId;
            //message
            message.CopyTo(this.txdata, 7);
            this.Send();
        }
        /// <summary>
        /// This overload adds no unit id byte. isError treats byte 6 as the unit id and byte 7 as
        /// the function, so message[0] and message[1] must carry those.
        /// </summary>
        public void Send(byte[] message)
        {
            TransId = UDP_Server.TransId;

            this.txdata = new byte[message.Length + 6];

            this.txdata[0] = (byte)(TransId >> 8);
            this.txdata[1] = (byte)(TransId);
            // Protocol identifier: 0 for Modbus
            this.txdata[2] = 0;
            this.txdata[3] = 0;
            // Length field
            this.txdata[4] = (byte)((message.Length) >> 8);
            this.txdata[5] = (byte)(message.Length);

            //message
            message.CopyTo(this.txdata, 6);
            this.Send();

        }

        /// <summary>
        /// Close UDP connection
        /// </summary>
        public void Dispose()
        {
            // Take yourself off the Finalization queue 
            // to prevent finalization code for this object
            // from executing a second time.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        public void Close()
        {
            if (udpClient != null)
                udpClient.Close();
        }
        /// <summary>
        /// Only udpClient is released here. Close shuts it without disposing it.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // If disposing equals false, the method has been called by the 
            // runtime from inside the finalizer and you should not reference  
            // other objects. Only unmanaged resources can be disposed. 
            if (disposing)
            {
                // If disposing equals true, the method has been called directly 
                // or indirectly by a user's code. Managed and unmanaged resources 
                // can be disposed.
                if (udpClient != null)
                    udpClient.Dispose();
            }
        }
        #endregion

        #region Firmware Method
        /// <summary>
        /// All firmware requests after the loader command go to unit 0xFF.
        /// </summary>
        byte FirmwareAddr()
        {
            return 0xFF;
        }
        /// <summary>
        /// Sends a request without a unit id and retries once on silence. Any other failure is
        /// shown and returns false.
        /// </summary>
        bool checkSend(byte[] message, out Exception_Codes Ec)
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
                ErrorMessage = Ec.ToString();
                return false;
            }
            return true;
        }
        public void WriteDDC(byte[] DDC_Data, byte UnitId,int firmwareVersion)
        {
            // Finish is cleared before the transfer, and none of the early returns set it again.
            firmwareutility.Finish = false;
            Exception_Codes err;
            // Rounds up to whole buffers. For example, with a buffer of 128, 300 bytes need 3
            // blocks.
            int numberOfDDC = (DDC_Data.Length + DDC_Const.DDC_Comm_Buffer_Nb - 1) / DDC_Const.DDC_Comm_Buffer_Nb;

            for (int i = 0; i < numberOfDDC; i++)
            {                
                byte[] req = SystemRegister.WriteDDC(DDC_Data, i, UnitId,firmwareVersion);
                firmwareutility.showStep(i.ToString() + "/" + numberOfDDC.ToString());
                if (!checkSend(req, out err))
                    return;
                // Pauses 10 ms between blocks.
                System.Threading.Thread.Sleep(10);
            }
            // The program change is only sent after every block succeeded.
            byte[] loadCommand = SystemRegister.SetProgramChange(IO.eProgramChange.cDDC_PC_Load, UnitId);
            firmwareutility.showStep("Load DDC");
            if (!checkSend(loadCommand, out err))
                return;
            firmwareutility.showMessage(Language.LangTools.GetString("sWriteComplete"), false);
        }
        public byte[] ReadDDC(byte UnitId, int DDC_Length, int firmwareVersion,int DDC_Start_Address)
        {
            byte[] allData = null;

            firmwareutility.Finish = false;
            Exception_Codes err;
            byte[] req0;
            int numberOfDDC = (DDC_Length + DDC_Const.DDC_Comm_Buffer_Nb - 1) / DDC_Const.DDC_Comm_Buffer_Nb;

            for (int i = 0; i < numberOfDDC; i++)
            {
                req0 = SystemRegister.ReadDDC(DDC_Length, i, UnitId, firmwareVersion);                
                firmwareutility.showStep(i.ToString() + "/" + numberOfDDC.ToString());
               
                if (req0 != null)
                {
                    
                    if (!checkSend(req0, out err))
                        return null;
                    System.Threading.Thread.Sleep(10);
                    int headOffset = 6;
                    // Reply byte 8 is the data byte count, and the data follows from byte 9.
                    byte[] tmpdata = new byte[rxdata[2 + headOffset]];
                    for (int j = 0; j < rxdata[2 + headOffset]; j++)
                        tmpdata[j] = rxdata[3 + j + headOffset];
                    // req0[2..3] is the register address of this block, and the offset is in
                    // registers, so it is doubled to compare with a byte count. A block is only
                    // appended while allData does not already extend past its position.
                    int nowPosition = (req0[2] << 8) + req0[3] - DDC_Start_Address;
                    if (allData == null || allData.Length <= nowPosition * 2)
                        allData = CommControl.combineByte(allData, tmpdata);


                }
            }
            firmwareutility.showMessage(Language.LangTools.GetString("sReadComplete"), false);
            return allData;
        }
        public void WriteFirmware(BralaNex.Listen.Firmware firmware, byte UnitId)
        {
            firmwareutility.Finish = false;
            Exception_Codes id;
            byte[] req0 = SystemRegister.ReadUniqueId(UnitId);
            if (!checkSend(req0, out id))
                return;
            // The licence key sits at reply bytes 23-26, so at least 27 bytes are needed.
            if (rxdata == null || rxdata.Length < 23 + sizeof(UInt32))
            {
                ErrorCode = Exception_Codes.DataTooShort;
                ErrorMessage = ErrorCode.ToString();
                return;
            }
            // BitConverter uses the machine's byte order, which is little-endian on usual Windows
            // hardware.
            UInt32 licenseKey = BitConverter.ToUInt32(rxdata, 23);
            // Only the bits set in firmware.Mask must agree between the file and the controller.
            if ((firmware.LicenseKey & firmware.Mask) != (licenseKey & firmware.Mask))
            {
                
                ErrorMessage = Language.LangTools.GetString("sFirmwareIncompatible");
                
                return;
            }
            firmwareutility.showStep("Into loader mode");
            req0 = SystemRegister.WriteCommand(UnitId, 0x6601);
            if (!checkSend(req0, out id))
                return;
            // The controller is given a second after the loader command before the unlock request
            // is sent to the firmware address.
            Thread.Sleep(1000);
            firmwareutility.showStep("Unlock Firmware");
            req0 = SystemRegister.WriteCommand(FirmwareAddr(), 0xAA82);
            if (!checkSend(req0, out id))
                return;
            // The firmware goes in 128-byte blocks, rounded up. For example, 1000 bytes make 8
            // blocks, and the last holds 104.
            int numberOfFirmware = (firmware.Code.Length + SystemRegister.FirmwareBlockBytes - 1) / SystemRegister.FirmwareBlockBytes;
            for (int i = 0; i < numberOfFirmware; i++)
            {
                firmwareutility.showStep(i.ToString() + "/" + numberOfFirmware.ToString());
                req0 = SystemRegister.WriteFirmware(firmware.Code, i, this.FirmwareAddr());
                if (!checkSend(req0, out id))
                    return;
            }
            firmwareutility.showStep("Load Firmware");
            // Load is only requested after every block was accepted. Any failed block returns
            // before this point.
            req0 = SystemRegister.LoadFirmware(this.FirmwareAddr(), firmware.Code.Length);
            if (!checkSend(req0, out id))
                return;
            firmwareutility.showMessage(Language.LangTools.GetString("sUpdateComplete"), false);
        }
        #endregion
    }
}
