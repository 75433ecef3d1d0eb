/*
 * Builds Modbus TCP frames, sends them over a TCP client with a 2000 ms timeout, and checks each
 * reply against its request. Each public read or write method builds a PDU (function code,
 * address, then a count, a value or packed data). Send wraps the PDU in the MBAP header and stores
 * the frame in txdata, and the reply, or null on failure, in rxdata. isError compares those two
 * buffers. Its result goes into ErrorCode, and failures are reported through ErrorMessage and
 * firmwareutility. Both buffers are overwritten by every exchange, so the GetRx helpers must run
 * before the next send. The DDC and firmware routines chain many exchanges with progress steps and
 * stop at the first one that fails.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BralaNex.myModbus;
using System.IO.Ports;
using BralaNex;
using BralaNex.DDC;
using BralaNex.IO;
using BralaNex.Listen;
using System.Threading;
using BralaNex.myTcpClient;


namespace BralaNex.Comm
{
  /// <summary>
  /// Modbus Protocol encapsulated in a TCP Package
  /// </summary>
  public class ModbusTcp : IDisposable
  {
    protected string _hostname;
    protected int _port;
    /// <summary>
    /// Created in the constructor with a 2000 ms timeout; Connected, Close and Dispose all tolerate
    /// it being null.
    /// </summary>
    protected BralaNex.myTcpClient.TcpClientWithTimeout tcpClient;
    /// <summary>
    /// Last frame sent, MBAP header included; the request count at bytes 10-11 is read back when
    /// the reply is decoded.
    /// </summary>
    private byte[] txdata;
    /// <summary>
    /// Last reply, or null when the previous send threw; isError reports null as NoResponse.
    /// </summary>
    private byte[] rxdata;

    /// <summary>
    /// Write-only; the value is shown only when ErrorCode is not one of the six exception codes
    /// listed, and ErrorCode is read at assignment time, so callers set ErrorCode before setting
    /// this.
    /// </summary>
    public string ErrorMessage
    {
      set
      {
        if ((ErrorCode != Exception_Codes.SLAVE_DEVICE_FAILURE) &&
            (ErrorCode != Exception_Codes.ILLEGAL_FUNCTION) &&
            (ErrorCode != Exception_Codes.ILLEGAL_DATA_ADDRESS) &&
            (ErrorCode != Exception_Codes.ILLEGAL_DATA_VALUE) &&
            (ErrorCode != Exception_Codes.ACKNOWLEDGE) &&
            (ErrorCode != Exception_Codes.Server_Busy))
        {
          firmwareutility.showMessage(value, true);
        }
      }
    }

    /// <summary>
    /// Holds the outcome of the most recent exchange; paths that return early on bad arguments
    /// leave it unchanged.
    /// </summary>
    public Exception_Codes ErrorCode = Exception_Codes.Unknow;

    /// <summary>
    /// Incremented before every frame; as a ushort it wraps from 65535 back to 0.
    /// </summary>
    protected ushort TransId;

    public byte[] TxData { get { return txdata; } }
    public byte[] RxData { get { return rxdata; } }

    public bool Connected
    {
      get
      {
        if (tcpClient == null)
        {
          return false;
        }
        else
        {
          return tcpClient.IsOpen;
        }
      }
    }

    #region 通訊處理
    public ModbusTcp(string hostname, int port)
    {
      _hostname = hostname;
      _port = port;
      tcpClient = new TcpClientWithTimeout(_hostname, _port, 2000);
    }

    /// <summary>
    /// 檢查訊息格式
    /// </summary>
    private Exception_Codes isError()
    {
      // Checks run in order and the first failure wins: missing reply, request shorter than the 12
      // bytes a basic request needs, then reply shorter than 8 bytes.
      if (rxdata == null)
      {
        return Exception_Codes.NoResponse;
      }
      if (txdata == null)
      {
        return Exception_Codes.TxError;
      }
      if (txdata.Length < 12)
      {
        return Exception_Codes.TxError;
      }
      if (rxdata.Length < 8)
      {
        return Exception_Codes.DataTooShort;
      }
      // Transaction id (bytes 0-1) and protocol id (bytes 2-3) must echo the request.
      if ((rxdata[0] != txdata[0]) || (rxdata[1] != txdata[1]) || (rxdata[2] != txdata[2]) || (rxdata[3] != txdata[3]))
      {
        return Exception_Codes.HeadDataError;
      }
      if (rxdata[6] != txdata[6])
      {
        return Exception_Codes.UnitIdError;
      }
      // The MBAP length counts the bytes after the length field, so the total is Length + 6; a
      // reply carrying 2 registers has unit, function, count and 4 data bytes, so Length is 7 and
      // the frame is 13 bytes.
      int Length = (rxdata[4] << 8) | rxdata[5];
      if (rxdata.Length != Length + 6)
      {
        return Exception_Codes.DataLengthError;
      }
      // The function code is compared with its high bit masked, so an exception reply still passes
      // this check.
      if ((rxdata[7] & 0x7F) != txdata[7])
      {
        return Exception_Codes.FunctionError;
      }
      // A set high bit marks an exception reply, and byte 8 carries the device's exception code,
      // returned as the enum value.
      if ((rxdata[7] & 0x80) > 0)
      {
        try
        {
          return (Exception_Codes)rxdata[8];
        }
        catch (Exception ex)
        {
          return Exception_Codes.Other;
        }
      }
      else if ((rxdata[7] == 0x05) || (rxdata[7] == 0x06) || (rxdata[7] == 0x0F) || (rxdata[7] == 0x10) || (rxdata[7] == 0x33) || (rxdata[7] == 0x37) || (rxdata[7] == 0x38))
      {
        //5, 6, 15, 16(0x0F,0x10)
        if (rxdata.Length != 12)//錯誤的寫入返回長度
        {
          // Write echoes are always 12 bytes: 7 header bytes plus function, address and the 2-byte
          // value or quantity.
          return Exception_Codes.WriteFault;
        }
        // Bytes 10-11 hold the echoed value (function 6) or quantity (functions 15 and 16).
        for (int i = 9; i < 12; i++)
        {
          //除了開始位置外都要比對
          if (rxdata[i] != txdata[i])
          {
            return Exception_Codes.WriteFault;
          }
        }
        return Exception_Codes.OK;
      }
      else if ((rxdata[7] == 0x01) || (rxdata[7] == 0x02) || (rxdata[7] == 0x03) || (rxdata[7] == 0x04))
      {
        //1, 2, 3 (0x01,0x02, 0x03)
        if (rxdata.Length != rxdata[8] + 9)
        {
          return Exception_Codes.DataLengthError;
        }
        // Length is reused here for the count requested in txdata bytes 10-11.
        Length = (txdata[10] << 8) | txdata[11];
        if ((rxdata[7] == 0x01) || (rxdata[7] == 0x02))
        {
          // Coils pack 8 per byte, so 10 coils need (10+7)/8 = 2 bytes.
          if (rxdata[8] != (Length + 7) / 8)//多取1個byte
          {
            return Exception_Codes.DataLengthError;
          }
        }
        else
        {
          // Registers take 2 bytes each, so 3 registers need 6 bytes.
          if (rxdata[8] != Length * 2)
          {
            return Exception_Codes.DataLengthError;
          }
        }
        return Exception_Codes.OK;
      }
      else if ((rxdata[7] == 0x2F) || (rxdata[7] == 0x30))
      {
        // For 0x2F and 0x30, Length still holds the MBAP length; minus the unit, function and
        // count bytes it gives the data size, so Length 11 means 8 data bytes.
        if (rxdata[8] != Length - 3)
        {
          return Exception_Codes.DataLengthError;
        }
        return Exception_Codes.OK;
      }
      // Any other function code yields Unknow, which every caller treats as failure.
      return Exception_Codes.Unknow;
    }

    /// <summary>
    /// 取得接收到的short資料
    /// </summary>
    private UInt16[] GetRxShortArray()
    {
      // Only valid after isError returned OK for a register read; data starts at byte 9 as
      // big-endian pairs, so bytes 0x01 0x2C decode to 300.
      ushort[] data = new ushort[rxdata[8] / 2];
      for (int i = 0; i < data.Length; i++)
      {
        data[i] = (ushort)((rxdata[9 + i * 2] << 8) | rxdata[10 + i * 2]);
      }
      return data;
    }

    /// <summary>
    /// 取得接收到的bool資料
    /// </summary>
    private bool[] GetRxBoolArray()
    {
      // The bit count comes from the request, not the reply, because the reply's byte count is
      // rounded up to whole bytes.
      int Len = (txdata[10] << 8) | txdata[11];
      int WorkByte = 1;
      int WorkIndex = 9;
      bool[] data = new bool[Len];
      for (int i = 0; i < Len; i++)
      {
        // Bits are LSB-first; a first data byte of 0x05 gives true, false, true for the first
        // three coils.
        if ((rxdata[WorkIndex] & WorkByte) > 0)
        {
          data[i] = true;
        }
        else
        {
          data[i] = false;
        }
        WorkByte <<= 1;
        // After 8 bits the mask moves on to the next data byte.
        if (WorkByte >= 256)
        {
          WorkIndex++;
          WorkByte = 1;
        }
      }
      return data;
    }

    /// <summary>
    /// 開關與更新Register
    /// </summary>
    private Exception_Codes RWRegCoil(ushort RegAddr, ushort LenData, byte Func, byte UnitId)
    {
      // Same five-byte layout for reads (count in bytes 3-4) and single writes (value in bytes
      // 3-4).
      byte[] message = new byte[5];
      message[0] = Func;
      message[1] = (byte)(RegAddr >> 8);
      message[2] = (byte)(RegAddr & 0xFF);
      message[3] = (byte)(LenData >> 8);
      message[4] = (byte)(LenData & 0xFF);
      Send(message, UnitId);
      Exception_Codes Ec = isError();
      // Only a missing reply triggers one resend; the retry result is returned but not stored
      // here, so each caller stores it in ErrorCode itself.
      ErrorCode = Ec;
      if (Ec == Exception_Codes.NoResponse)
      {
        //傳送Behind寫入命令
        Send(message, UnitId);
        Ec = isError();
      }
      return Ec;
    }

    /// <summary>
    /// Ontact N.O. , Offcontact N.C.
    /// </summary>
    public bool Force_Single_Coil(ushort RegAddr, bool value, byte UnitId)
    {
      ushort LenData = 0;
      if (value)
      {
        // 0xFF00 switches the coil on and 0x0000 switches it off.
        LenData = 0xFF00;
      }
      Exception_Codes Ec = RWRegCoil(RegAddr, LenData, 0x05, UnitId);
      ErrorCode = Ec;
      if (Ec != Exception_Codes.OK)
      {
        ErrorMessage = "Error : " + Ec.ToString();
      }
      return Ec == Exception_Codes.OK;
    }

    /// <summary>
    /// Preset 16-Bit Register
    /// </summary>
    public bool Preset_Single_Register(ushort RegAddr, ushort value, byte UnitId)
    {
      Exception_Codes Ec = RWRegCoil(RegAddr, value, 0x06, UnitId);
      ErrorCode = Ec;
      if (Ec != Exception_Codes.OK)
      {
        ErrorMessage = "Error : " + Ec.ToString();
      }
      return Ec == Exception_Codes.OK;
    }

    /// <summary>
    /// Ontact N.O. , Offcontact N.C.
    /// </summary>
    public bool Force_Multiple_Coils(UInt16 CoilAddr, Int16 Len, Boolean[] data, byte UnitId)
    {
      // Rejects null or short input without touching ErrorCode, so whether the message shows
      // depends on the previous exchange.
      if (data == null)
      {
        ErrorMessage = "Error : 資料長度錯誤";
        return false;
      }
      if (data.Length < Len)
      {
        ErrorMessage = "Error : 資料長度錯誤";
        return false;
      }

      // A new array is all zeros, so the loop only needs to OR in the set bits; 10 coils give a
      // 2-byte payload and an 8-byte PDU.
      byte[] message = new byte[6 + (Len + 7) / 8];
      message[0] = 15;
      message[1] = (byte)(CoilAddr >> 8);
      message[2] = (byte)(CoilAddr & 0xFF);
      message[3] = (byte)(Len >> 8);
      message[4] = (byte)(Len & 0xFF);
      message[5] = (byte)((Len + 7) / 8);
      // Packs LSB-first into message[6] onward, the reverse of GetRxBoolArray.
      int WorkByte = 1;
      int WorkIndex = 6;
      for (int i = 0; i < Len; i++)
      {
        if (data[i])
        {
          message[WorkIndex] |= (byte)WorkByte;
        }
        WorkByte <<= 1;
        if (WorkByte >= 256)
        {
          WorkByte = 1;
          WorkIndex++;
        }
      }
      Send(message, UnitId);
      Exception_Codes Ec = isError();
      // Same single retry on a missing reply as RWRegCoil, but ErrorCode takes the final result.
      if (Ec == Exception_Codes.NoResponse)
      {
        //傳送Behind寫入命令
        Send(message, UnitId);
        Ec = isError();
      }
      ErrorCode = Ec;
      if (Ec != Exception_Codes.OK)
      {
        ErrorMessage = "Error : " + Ec.ToString();
      }
      return Ec == Exception_Codes.OK;
    }

    /// <summary>
    /// Preset N 16-Bit Register
    /// </summary>
    public bool Preset_Multiple_Regs(UInt16 CoilAddr, ushort[] data, byte UnitId)
    {
      // Uses the whole array; the length is cast to Int16.
      return Preset_Multiple_Regs(CoilAddr, (Int16)data.Length, data, UnitId);
    }

    /// <summary>
    /// Preset N 16-Bit Register
    /// </summary>
    public bool Preset_Multiple_Regs(UInt16 CoilAddr, Int16 Len, ushort[] data, byte UnitId)
    {
      if (data == null)
      {
        ErrorMessage = "Error : 資料長度錯誤";
        return false;
      }
      if (data.Length < Len)
      {
        ErrorMessage = "Error : 資料長度錯誤";
        return false;
      }
      // Each register takes 2 bytes after the 6-byte PDU header, stored big-endian.
      byte[] message = new byte[6 + Len * 2];
      message[0] = 16;
      message[1] = (byte)(CoilAddr >> 8);
      message[2] = (byte)(CoilAddr & 0xFF);
      message[3] = (byte)(Len >> 8);
      message[4] = (byte)(Len & 0xFF);
      message[5] = (byte)(Len * 2);
      for (int i = 0; i < Len; i++)
      {
        message[6 + i * 2] = (byte)(data[i] >> 8);
        message[7 + i * 2] = (byte)(data[i] & 0xFF);
      }
      Send(message, UnitId);
      Exception_Codes Ec = isError();
      if (Ec == Exception_Codes.NoResponse)
      {
        //傳送Behind寫入命令
        Send(message, UnitId);
        Ec = isError();
      }
      ErrorCode = Ec;
      if (Ec != Exception_Codes.OK)
      {
        ErrorMessage = "Error : " + Ec.ToString();
      }
      return Ec == Exception_Codes.OK;
    }

    /// <summary>
    /// Read 16-Bit Register (Device local Register)
    /// </summary>
    public ushort[] Read_Holding_Registers(ushort RegAddr, ushort Length, byte UnitId)
    {
      // The read methods return null on any failure; otherwise they decode from rxdata, which
      // still holds this exchange's reply.
      Exception_Codes Ec = RWRegCoil(RegAddr, Length, 0x03, UnitId);
      ErrorCode = Ec;
      if (Ec != Exception_Codes.OK)
      {
        ErrorMessage = "Error : " + Ec.ToString();
        return null;
      }
      return GetRxShortArray();
    }

    /// <summary>
    /// Read 16-Bit Register (Device local Register)
    /// </summary>
    public ushort[] Read_Input_Registers(ushort RegAddr, ushort Length, byte UnitId)
    {
      Exception_Codes Ec = RWRegCoil(RegAddr, Length, 0x04, UnitId);
      ErrorCode = Ec;
      if (Ec != Exception_Codes.OK)
      {
        ErrorMessage = "Error : " + Ec.ToString();
        return null;
      }
      return GetRxShortArray();
    }

    /// <summary>
    /// Ontact N.O. , Offcontact N.C.
    /// </summary>
    public bool[] Read_Coil_Status(ushort CoilAddr, ushort Length, byte UnitId)
    {
      Exception_Codes Ec = RWRegCoil(CoilAddr, Length, 0x01, UnitId);
      ErrorCode = Ec;
      if (Ec != Exception_Codes.OK)
      {
        ErrorMessage = "Error : " + Ec.ToString();
        return null;
      }
      // Decodes exactly the number of coils requested, not the rounded-up bit count carried in the
      // reply.
      return GetRxBoolArray();
    }

    /// <summary>
    /// Ontact N.O. , Offcontact N.C.
    /// </summary>
    public bool[] Read_Input_Status(ushort CoilAddr, ushort Length, byte UnitId)
    {
      Exception_Codes Ec = RWRegCoil(CoilAddr, Length, 0x02, UnitId);
      ErrorCode = Ec;
      if (Ec != Exception_Codes.OK)
      {
        ErrorMessage = "Error : " + Ec.ToString();
        return null;
      }
      return GetRxBoolArray();
    }

    private void Send()
    {
      // Cleared first so that an exception during the write leaves null, which isError then
      // reports as NoResponse.
      rxdata = null;
      try
      {
        firmwareutility.setCommData(true, txdata);
        firmwareutility.showNext();
        rxdata = tcpClient.Write(txdata);
        // Evaluated only to decide the error flag for display; callers run isError again on the
        // same buffers.
        Exception_Codes Ec = isError();
        if (Ec == Exception_Codes.ACKNOWLEDGE)
        {
          // An ACKNOWLEDGE reply is shown without the error flag.
          firmwareutility.setCommData(false, rxdata, false);
        }
        else
        {
          firmwareutility.setCommData(false, rxdata, Ec != Exception_Codes.OK);
        }
      }
      catch (ArgumentNullException ae)
      {
        // Exceptions are caught here and not rethrown; callers learn of them only through the null
        // rxdata.
        ErrorMessage = "ArgumentNullException: " + ae.Message;
      }
      catch (System.Net.Sockets.SocketException se)
      {
        ErrorMessage = "SocketException:" + se.Message;
      }
      catch (Exception e)
      {
        ErrorMessage = "Exception:" + e.Message;
      }
    }

    public void Send(byte[] message, byte UnitId)
    {
      // Header: transaction id big-endian, protocol id 0, then length = PDU + unit byte; a 5-byte
      // PDU gives length 6 and a 12-byte frame.
      TransId++;
      txdata = new byte[message.Length + 7];
      txdata[0] = (byte)(TransId >> 8);
      txdata[1] = (byte)(TransId & 0xFF);
      txdata[2] = 0;
      txdata[3] = 0;
      txdata[4] = (byte)((message.Length + 1) >> 8);
      txdata[5] = (byte)((message.Length + 1) & 0xFF);
      txdata[6] = UnitId;
      message.CopyTo(txdata, 7);
      Send();
    }

    public void Send(byte[] message)
    {
      // Here the message must already start with its unit byte, so the length equals the message
      // length and the header is 6 bytes; message[0] lands at index 6, where isError expects the
      // unit id.
      TransId++;
      txdata = new byte[message.Length + 6];
      txdata[0] = (byte)(TransId >> 8);
      txdata[1] = (byte)(TransId & 0xFF);
      txdata[2] = 0;
      txdata[3] = 0;
      txdata[4] = (byte)((message.Length) >> 8);
      txdata[5] = (byte)((message.Length) & 0xFF);
      message.CopyTo(txdata, 6);
      Send();
    }


    #endregion

    #region IDisposable Members

    /// <summary>
    /// Suppressing finalization is harmless because the class declares no finalizer.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Closes the client but keeps the object, unlike Dispose.
    /// </summary>
    public void Close()
    {
      if (tcpClient != null)
      {
        tcpClient.Close();
      }
    }

    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (tcpClient != null)
        {
          tcpClient.Dispose();
        }
      }
    }

    #endregion

    /// <summary>
    /// Unit id used for the unlock, block and load commands of the firmware routine.
    /// </summary>
    private Byte FirmwareAddr()
    {
      return 0xFF;
    }
    /// <summary>
    /// 將所選資料傳送到Unit上
    /// </summary>
    private bool checkSend(byte[] message, out Exception_Codes Ec)
    {
      // Reports failures by default.
      return checkSend(message, out Ec, true);
    }

    private bool checkSend(byte[] message, out Exception_Codes Ec, bool stopThread)
    {
      // Same single retry on NoResponse as the public writers, using the header-only Send.
      Send(message);
      Ec = isError();
      if (Ec == Exception_Codes.NoResponse)
      {
        //傳送Behind寫入命令
        Send(message);
        Ec = isError();
      }
      ErrorCode = Ec;
      if (Ec != Exception_Codes.OK)
      {
        // With stopThread false a failure is silent, which lets a caller retry without showing a
        // message each time.
        if (stopThread)
        {
          ErrorMessage = Ec.ToString();
        }
        return false;
      }
      return true;
    }

    /// <summary>
    /// 將所選資料傳送到DDC上
    /// </summary>
    /// <param name="DDC_Data"></param>
    /// <param name="UnitId"></param>
    /// <param name="firmwareVersion"></param>
    public void WriteDDC(byte[] DDC_Data, byte UnitId, int firmwareVersion)
    {
      // Chunk count is the ceiling of length over the buffer size; with a buffer of 100 bytes, 250
      // bytes would take 3 chunks.
      firmwareutility.Finish = false;
      int times = (DDC_Data.Length + DDC_Const.DDC_Comm_Buffer_Nb - 1) / DDC_Const.DDC_Comm_Buffer_Nb;
      for (int i = 0; i < times; i++)
      {
        Exception_Codes Ec;
        byte[] DDC_DataTemp = SystemRegister.WriteDDC(DDC_Data, i, UnitId, firmwareVersion);
        firmwareutility.showStep(i.ToString() + "/" + times.ToString());
        // Any failed chunk ends the write without sending the load command or the completion
        // message.
        if (!checkSend(DDC_DataTemp, out Ec))
        {
          return;
        }
        Thread.Sleep(10);
      }
      //Set Program Mode
      byte[] loadCommand = SystemRegister.SetProgramChange(eProgramChange.cDDC_PC_Load, UnitId);
      // Only after every chunk is accepted is the load command sent, and the completion message
      // appears only if that succeeds.
      Exception_Codes loadEc;
      firmwareutility.showStep("Load DDC");
      if (!checkSend(loadCommand, out loadEc))
      {
        return;
      }
      firmwareutility.showMessage(Language.LangTools.GetString("sWriteComplete"), false);
    }

    /// <summary>
    /// 從DDC讀出資料
    /// </summary>
    /// <param name="UnitId"></param>
    /// <param name="DDC_Length"></param>
    public byte[] ReadDDC(byte UnitId, int DDC_Length, int firmwareVersion, int DDC_Start_Address)
    {
      // Chunk requests that come back null are skipped, and a failed exchange returns null rather
      // than a partial buffer.
      byte[] DDC_Buffer = null;
      firmwareutility.Finish = false;
      int times = (DDC_Length + DDC_Const.DDC_Comm_Buffer_Nb - 1) / DDC_Const.DDC_Comm_Buffer_Nb;
      for (int i = 0; i < times; i++)
      {
        Exception_Codes Ec;
        byte[] DDC_DataTemp = SystemRegister.ReadDDC(DDC_Length, i, UnitId, firmwareVersion);
        firmwareutility.showStep(i.ToString() + "/" + times.ToString());
        if (DDC_DataTemp != null)
        {
          if (!checkSend(DDC_DataTemp, out Ec))
          {
            return null;
          }
          Thread.Sleep(10);
          // Offset 6 skips the MBAP header, so rxdata[8] is the byte count and data starts at
          // index 9.
          int PackIndex = 6;
          byte[] temp = new byte[rxdata[2 + PackIndex]];
          for (int j = 0; j < rxdata[2 + PackIndex]; j++)
          {
            temp[j] = rxdata[3 + j + PackIndex];
          }
          // Register offset of this chunk from request bytes 2-3; with a start of 0x1000 and a
          // request at 0x1040, to is 64 and the chunk is appended only while the buffer holds 128
          // bytes or fewer.
          int to = (DDC_DataTemp[2] << 8) + DDC_DataTemp[3] - DDC_Start_Address;
          if (DDC_Buffer == null || DDC_Buffer.Length <= to * 2)
          {
            DDC_Buffer = CommControl.combineByte(DDC_Buffer, temp);
          }
        }
      }
      firmwareutility.showMessage(Language.LangTools.GetString("sReadComplete"), false);
      return DDC_Buffer;
    }

    /// <summary>
    /// 將所選資料傳送到Unit上
    /// </summary>
    public void WriteFirmware(BralaNex.Listen.Firmware firmware, byte UnitId)
    {
      firmwareutility.Finish = false;
      // The device id must be read first, because its masked value has to match the firmware's
      // license key before anything is written.
      byte[] DDC_DataTemp = SystemRegister.ReadUniqueId(UnitId);
      Exception_Codes Ec;
      if (!checkSend(DDC_DataTemp, out Ec))
      {
        return;
      }
      // Reads four bytes at offset 23 in the machine's byte order.
      UInt32 uid = BitConverter.ToUInt32(rxdata, 23);
      if ((firmware.LicenseKey & firmware.Mask) != (uid & firmware.Mask))
      {
        ErrorMessage = Language.LangTools.GetString("sFirmwareIncompatible");
        return;
      }

      //Into Loader Mode
      firmwareutility.showStep("Into loader mode");
      // Command 0x6601 goes to the device's own unit id; the 2 s pause follows before the loader
      // at FirmwareAddr is addressed.
      DDC_DataTemp = SystemRegister.WriteCommand(UnitId, 0x6601);
      if (!checkSend(DDC_DataTemp, out Ec))
      {
        return;
      }
      Thread.Sleep(2000);
      //Unlock Firmware
      firmwareutility.showStep("Unlock Firmware");
      DDC_DataTemp = SystemRegister.WriteCommand(FirmwareAddr(), 0xAA82);
      // Tries up to three times; the first two attempts are silent, and short-circuiting stops at
      // the first success.
      if (!checkSend(DDC_DataTemp, out Ec, false) && !checkSend(DDC_DataTemp, out Ec, false) && !checkSend(DDC_DataTemp, out Ec))
      {
        return;
      }

      // Block count is the ceiling of code length over block size, so one partial last block is
      // still sent.
      int times = (firmware.Code.Length + SystemRegister.FirmwareBlockBytes - 1) / SystemRegister.FirmwareBlockBytes;
      for (int i = 0; i < times; i++)
      {
        firmwareutility.showStep(i.ToString() + "/" + times.ToString());
        DDC_DataTemp = SystemRegister.WriteFirmware(firmware.Code, i, FirmwareAddr());
        if (!checkSend(DDC_DataTemp, out Ec))
        {
          return;
        }
      }
      firmwareutility.showStep("Load Firmware");
      // The load command carries the total code length, and completion is shown only if it
      // succeeds.
      DDC_DataTemp = SystemRegister.LoadFirmware(FirmwareAddr(), firmware.Code.Length);
      if (!checkSend(DDC_DataTemp, out Ec))
      {
        return;
      }
      firmwareutility.showMessage(Language.LangTools.GetString("sUpdateComplete"), false);

    }

  }


}
