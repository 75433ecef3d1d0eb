/*
 * Talks to a key device over a serial port using Modbus-style frames. SearchKey probes each port
 * with one byte until a reply matching the welcome text marks the device ready. The request
 * methods build a frame of 0xFE, a command byte, the password and arguments, then SendData appends
 * a CRC and writes it. Received bytes are appended to a buffer by the port's receive event, and a
 * 50 ms Forms timer validates that buffer as a frame and stores its fields in the properties.
 * readAllLicense starts a timer-driven sequence that reads the system record, then alternates
 * unique ID and license code reads for each used license, setting Ready when finished or timed
 * out.
 */
namespace BralaNex.Listen
{
	using BralaNex.DDC;
	using System;
	using System.Collections.Generic;
	using System.IO.Ports;
	using System.Text;
	using System.Windows.Forms;

	/// <summary>
	/// 加密設備串列埠通訊
	/// </summary>
	public class KeyComm:IDisposable
	{
		private SerialPort serialPort1=new SerialPort();
		private System.Windows.Forms.Timer timer1=new System.Windows.Forms.Timer();
		private ToolStripStatusLabel tssLabel;

		/// <summary>
		/// Exact reply the device sends to the one-byte search request; matching it in
		/// serialPort1_DataReceived is what sets deviceReady.
		/// </summary>
		private const string TxAllWelCome="ICDHDDCKey";
		private string description="NX";
		private string errMessage="";
		/// <summary>
		/// Single byte written raw during SearchKey, without a CRC.
		/// </summary>
		private byte[] searchRequest=new byte[]{63};

		/// <summary>
		/// Copy of the last frame that passed ModbusResp's checks.
		/// </summary>
		private byte[] revBfr;
		private bool  deviceReady=false;
		private int  password=0;
		private ushort licenseQuantity;
		private ushort licenseUsed;
		private uint licenseKey;
		private uint licenseMask;
		private byte[] licenseCode;
		private byte[] uniqueID;
		private DateTime makeDateTime;
		private bool  revOk=false;
		private bool  revErrMessage=false;
	    private CommandType type;

        /// <summary>
        /// 讀取所有UniqueID
        /// </summary>
        private List<byte[]> allUniId;
        /// <summary>
        /// 讀取所有UniqueID
        /// </summary>
        public List<byte[]> AllUniId
		{
			get{return allUniId;}
		}

        private List<LicenseCodeDateTime> allLcsCode;
        /// <summary>
        /// 讀取所有授權碼
        /// </summary>
        public List<LicenseCodeDateTime> AllLcsCode
        {
            get { return allLcsCode; }
        }

        /// <summary>
        /// Step counter of the read-all sequence: 0 waits for the system record, odd values wait
        /// for a unique ID, even values wait for a license code; 16777215 means finished, and since
        /// it is above 65535 the timer stops calling readAllCheck, so nothing runs until
        /// readAllLicense resets it.
        /// </summary>
        private int allReadCnt = 16777215;
        /// <summary>
        /// Ticks spent waiting at the current step; more than 20 ends the sequence.
        /// </summary>
        private int timeoutCnt;
        private bool ready = false;
        /// <summary>
        /// 讀取所有授權碼完成 OK
        /// </summary>
        public bool Ready
        {
            get { return ready; }
        }

        /// <summary>
        /// 關閉串口
        /// </summary>
        public void ClosePort()
        {
            closePort();
        }

        /// <summary>
        /// 任務狀態label
        /// </summary>
        public ToolStripStatusLabel TssLabel
		{
			set{tssLabel=value;}
		}
		/// <summary>
		/// 當前操作類型
		/// </summary>
		public CommandType Type
		{
			get{return type;}
		}
		/// <summary>
		/// 錯誤訊息
		/// </summary>
		public string ErrorMessage
		{
			get{return errMessage;}
		}
		/// <summary>
		/// 已經收到錯誤訊息
		/// </summary>
		public bool GotErrMessage
		{
			get{return revErrMessage;}
		}
		/// <summary>
		/// 已經收到回應
		/// </summary>
		public bool GotResponse
		{
			get{return revOk;}
		}
		/// <summary>
		/// 加密日期
		/// </summary>
		public DateTime MakeDateTime
		{
			get{return makeDateTime;}
		}
		/// <summary>
		/// 廠內descrition
		/// </summary>
		public string Description
		{
			get{return this.description;}
		}
		/// <summary>
		/// UniqueID
		/// </summary>
		public byte[] UniqueId
		{
			get{return uniqueID;}
		}
		/// <summary>
		/// 授權碼
		/// </summary>
		public byte[] LicenseCode
		{
			get{return licenseCode;}
		}
		/// <summary>
		/// 授權數量
		/// </summary>
		public ushort LicenseQuantity
		{
			get{return licenseQuantity;}
		}
		/// <summary>
		/// 已使用授權數量
		/// </summary>
		public ushort LicenseUsed
		{
			get{return licenseUsed;}
		}
		/// <summary>
		/// CPU授權碼1
		/// </summary>
		public uint LicenseKey
		{
			get{return this.licenseKey;}
		}
		/// <summary>
		/// CPU授權碼2
		/// </summary>
		public uint LicenseMask
		{
			get{return licenseMask;}
		}
		/// <summary>
		/// 通訊password
		/// </summary>
		public int Password
		{
			set{password=value;}
			get{return password;}
		}

		/// <summary>
		/// 指出加密設備狀態
		/// </summary>
		public bool DeviceReady
		{
			get{return deviceReady;}
		}

        /// <summary>
        /// 建立加密設備通訊並搜尋裝置
        /// </summary>
        /// <param name="TssLabel">任務狀態label</param>
        /// <param name= "Password">通訊password</param>
        public KeyComm(ToolStripStatusLabel TssLabel,int Password)
		{
			// Handlers are attached before SearchKey because the search relies on the receive
			// event setting deviceReady during its 100 ms wait.
			serialPort1.DataReceived+=new SerialDataReceivedEventHandler(serialPort1_DataReceived);
			timer1.Interval=50; //設定計時器事件的間隔時間為 50ms
			timer1.Tick+=new EventHandler(timer1_Tick);
			
			SearchKey();	//搜尋加密設備
			tssLabel=TssLabel;
			this.password=Password;
		}

		#region 通訊處理
		private void openComm() //開啟串列埠連線
		{
			try
			{
				serialPort1.Open(); //開啟通訊埠									
				timer1.Enabled=true;
			}
			catch(Exception ex) //擷取例外狀況資訊
			{	
				timer1.Enabled=false;
				showTip("Open Comm Error : "+ex.Message);
			}
		}

		private void closePort()
		{
			try
			{
				if(serialPort1.IsOpen)
				{
					serialPort1.Close(); //關閉通訊埠
				}
				timer1.Enabled=false;
			}
			catch{}
		}
		/// <summary>
		/// 搜尋加密設備裝置
		/// </summary>
		public void SearchKey()
		{
			closePort(); //先將串列埠關閉
			// The previous port name is restored if no port answers, so a failed search leaves the
			// port closed under its old name.
			string tmpPN=serialPort1.PortName;
			serialPort1.ReadTimeout=500;
			serialPort1.WriteTimeout=500;
			string[] names=SerialPort.GetPortNames();
			for(int i=0;i<names.Length;i++)
			{
				serialPort1.PortName=names[i];
				deviceReady=false;
				try {
					// The receive event runs on another thread and may set deviceReady during the
					// Sleep; if it does, the port is left open and the search stops here.
					serialPort1.Open();										
					revBuf=null;
					serialPort1.Write(searchRequest,0,1);	//export 1 byte to allow Rx ,no crc added, so can't use SendDara()
                    System.Threading.Thread.Sleep(100);
					if(deviceReady)
					{
						return;
					}
				}
				catch{}
				closePort();
			}
			serialPort1.PortName=tmpPN;
		}

		#endregion

		#region 資料處理
		private byte[] combineByte(byte[] data1,byte[] data2) //合併Byte陣列
		{
			if(data1==null)
			{
				return data2;
			}
			else if(data2==null)
			{
				return data1;
			}
			byte[] tmpByte=new byte[data1.Length+data2.Length];
			data1.CopyTo(tmpByte,0);
			data2.CopyTo(tmpByte,data1.Length);
			return tmpByte;
		}

		private ushort ModCrc(byte[] buf,int start,int dataCrcLen,ushort crcValue) //計算MODbus協定的CRC
		{
			// Modbus CRC-16: each byte is XORed in and shifted out bit by bit with the reflected
			// polynomial 0xA001, starting from the value passed in.
			for ( int i = start; i < dataCrcLen+start; i++ )
			{
				crcValue ^= buf[i];
				for ( int j = 0; j < 8; j++ ) 
				{ 
					ushort lsb = (ushort)(crcValue & 0x1); 
					crcValue >>= 1; 
					if ( lsb > 0 ) crcValue ^= 0xA001;
				}
			}
			// The two bytes are swapped so the high byte of the result is the CRC's low byte,
			// which Modbus sends first; a frame that already ends in its correct CRC makes the
			// whole calculation come out as 0x0000, which ModbusResp checks.
			ushort rightCrc=(ushort)(crcValue >> 8);
			crcValue=(ushort)((crcValue<<8)|rightCrc);
			return crcValue;
		}

		private byte[] AddCRC(byte[] data)
		{
			byte[] tmpByte=new byte[data.Length+2];
			ushort crc=ModCrc(data,0,data.Length,0xFFFF);
			data.CopyTo(tmpByte,0);
			// Example: for a raw CRC of 0x1234 ModCrc returns 0x3412, so 0x34 is written before
			// 0x12.
			tmpByte[tmpByte.Length-2]=(byte)(crc >> 8);
			tmpByte[tmpByte.Length-1]=(byte)(crc & 0xFF);
			return tmpByte;
		}

		private void SendData(byte[] data)
		{
            // Clearing the buffer and flags drops leftover bytes and earlier results, so the next
            // tick only judges the reply to this request.
            revBuf = null;
            revOk = false;
            revErrMessage=false;
			ready=false;
            // Without a found device nothing is sent and no message is shown; after a send failure
            // deviceReady stays false until SearchKey succeeds again.
            if(deviceReady)
			{
				try
				{	
					data=AddCRC(data); //add CRC
					if(!serialPort1.IsOpen) openComm();
					serialPort1.Write(data,0,data.Length);
					timer1.Enabled=true; //變更計時器屬性的值
				}
				catch(Exception ex)
				{
					timer1.Enabled=false;
					showTip("Tx Error : "+ex.Message);
                    deviceReady=false;
				}
			}
		}

		public void readSystemMessage()
		{
			// Frame: 0xFE, command 0xA2, then the 4-byte password in BitConverter's byte order;
			// SendData appends the CRC.
			txBuf=new byte[6];
			txBuf[0]=(byte)(0xFE);
			txBuf[1]=(byte)(0xA2);
			BitConverter.GetBytes(password).CopyTo(txBuf,2);
			SendData(txBuf);
		}


		public void readUniqueIdByIndex(ushort Index)
		{
			txBuf=new byte[8];
			txBuf[0]=(byte)(0xFE);
			txBuf[1]=(byte)(0xA3);
			BitConverter.GetBytes(password).CopyTo(txBuf,2);
			// The index fills the last two bytes.
			BitConverter.GetBytes(Index).CopyTo(txBuf,6);
			SendData(txBuf);
			// Cleared so readAllCheck does not take an earlier ID as the reply.
			uniqueID=null;
		}
		public void readLicenseCode(byte[] uniqID)
		{
			// Requests are only sent for 12-byte IDs; anything else is ignored without notice.
			if(uniqID!=null && uniqID.Length==12)
			{
				txBuf=new byte[18];
				txBuf[0]=(byte)(0xFE);
				txBuf[1]=(byte)(0xA0);
				BitConverter.GetBytes(password).CopyTo(txBuf,2);
				uniqID.CopyTo(txBuf,6);
				SendData(txBuf);
				licenseCode=null;
			}
		}

		public void makeLicenseCode(byte[] uniqID)
		{
			if(uniqID!=null && uniqID.Length==12)
			{
				txBuf=new byte[22];
				txBuf[0]=(byte)(0xFE);
				txBuf[1]=(byte)(0xA1);
				BitConverter.GetBytes(password).CopyTo(txBuf,2);
				uniqID.CopyTo(txBuf,6);
                // Bytes 18 to 21 carry the current time as DDC_DateTime's 32-bit value.
                BitConverter.GetBytes(DDC_DateTime.DateTimeU32 ).CopyTo(txBuf,18); //這只用到系統時間
				SendData(txBuf);
				licenseCode=null;
			}
		}
		#endregion

		#region 處理接收的數據
		private void showTip(string msg)
		{
            if (tssLabel != null && tssLabel.Visible)
            {
                tssLabel.Text = msg;
            }
        }
		
		private void RevErrorMessage(byte[] data)
		{
			// The error text's length is the count byte data[2], starting right after the three
			// header bytes.
			errMessage=Encoding.ASCII.GetString(data,3,(int)data[2]);
			showTip("Rx Error :"+errMessage);
			revErrMessage=true;
		}
		private DateTime toDataTime(uint  uintdt)
		{
			return DDC_DateTime.toDateTime(uintdt);
		}
		private void RevDataAndMessage(byte[] data)
		{
			// The low two bits of the reply's command byte select the reply kind; storing it in
			// type also replaces the ReadAll marker that readAllCheck waits on.
			type=(CommandType)(data[1]&0x03);
			switch(data[1]&0x03)
			{
				case 0x00:	//Read LicenseCode
					// License replies carry 256 payload bytes, sent with a count byte of 0 (see
					// ModbusResp).
					licenseCode=new byte[256];
					for(int i=0;i<256;i++)
					{
						licenseCode[i]=data[i+3];
					}
					break;
				case 0x01:	//Make LicenseCode
					licenseCode=new byte[256];
					for(int i=0;i<256;i++)
					{
						licenseCode[i]=data[i+3];
					}
					break;
				case 0x02:	//Read System
					// System payload: quantity, used count, key and mask (2+2+4+4 = 12 bytes) from
					// offset 3, then description text filling the rest of the count.
					licenseQuantity=BitConverter.ToUInt16(data,3);
					licenseUsed=BitConverter.ToUInt16(data,5);
					licenseKey=BitConverter.ToUInt32(data,7);
					licenseMask=BitConverter.ToUInt32(data,11);
					description=Encoding.ASCII.GetString(data,15,data[2]-12);
					break;
				case 0x03:	//Read Unique ID
					uniqueID=new byte[12];
					for(int i=0;i<12;i++)
					{
						uniqueID[i]=data[3+i];
					}
					// The four bytes after the 12-byte ID hold the date value; readAllCheck pairs
					// it with the license code read next.
					makeDateTime=toDataTime(BitConverter.ToUInt32(data,15));
					break;
				default:
					break;
			}
		}

		#endregion

		#region 所有授權碼
		/// <summary>
		/// 讀取所有授權碼
		/// </summary>
		public void readAllLicense()
		{
			// New lists on each run; callers should wait for Ready before reading them.
			allUniId=new List<byte[]>();
            allLcsCode = new List<LicenseCodeDateTime>();
            allReadCnt=0;
            readSystemMessage();
			// Set after sending so readAllCheck keeps waiting until a reply replaces it.
			type=CommandType.ReadAll;
            timeoutCnt = 0;
		}

		/// <summary>
		/// Runs each tick while allReadCnt is below 65535. Example with licenseUsed 2: the system
		/// reply moves 0 to 1 and asks for ID 0; that ID moves 1 to 2 and asks for its license; the
		/// license moves 2 to 3 and asks for ID 3/2 = 1; that ID moves 3 to 4; the next license
		/// finds 4/2 = 2 not below 2 and finishes.
		/// </summary>
		private void readAllCheck()
		{
            if (allReadCnt == 0)
            {
                if (type == CommandType.ReadSystem)
                {
                    // With no used licenses there is nothing to fetch, so the sequence ends with
                    // empty lists.
                    if (licenseUsed == 0)
                    {
                        allReadCnt = 16777215;
                    }
                    else
                    {
                        allReadCnt++;
                        timeoutCnt = 0;
                        readUniqueIdByIndex(0);
                        type = CommandType.ReadAll;
                    }
                }
                else
                {
                    // timeoutCnt starts at 0, so the 22nd tick without the expected reply, about
                    // 1.1 s at 50 ms, ends the sequence with whatever was collected.
                    if (timeoutCnt++ > 20)
                    {
                        allReadCnt = 16777215;
                    }
                }
            }
            else if ((allReadCnt & 1) != 0)
            {
                if (type == CommandType.ReadUniqueID && uniqueID != null)
                {
                    // Cloned because uniqueID is replaced by the next ID reply.
                    allUniId.Add((byte[])uniqueID.Clone());
                    allReadCnt++;
                    timeoutCnt = 0;
                    readLicenseCode(uniqueID);
                    type = CommandType.ReadAll;
                }
                else
                {
                    if (timeoutCnt++ > 20)
                    {
                        allReadCnt = 16777215;
                    }
                }

            }
            else
            {
                if (type == CommandType.ReadLicense && licenseCode != null)
                {
                    allLcsCode.Add(new LicenseCodeDateTime((byte[])licenseCode.Clone(), makeDateTime));
                    if (allReadCnt / 2 < licenseUsed)
                    {
                        allReadCnt++;
                        timeoutCnt = 0;
                        readUniqueIdByIndex((ushort)(allReadCnt / 2));
                        type = CommandType.ReadAll;
                    }
                    else
                    {
                        allReadCnt = 16777215;
                    }
                }
                else
                {
                    if (timeoutCnt++ > 20)
                    {
                        allReadCnt = 16777215;
                    }
                }
            }
            // Success and timeout both end here, so Ready does not show whether every code was
            // read.
            if (allReadCnt == 16777215)
            {
                ready = true;
            }
        }
		#endregion

		#region 解析Response
		private bool ModbusResp(byte[] data)
		{
			// Nothing has been sent yet, so no reply is expected.
			if(txBuf==null)
			{
				return false;
			}
			if(data!=null && data.Length>=5)
			{
				ushort crc=ModCrc(data,0,data.Length,0xFFFF);
				// The address byte must be 0xFE and the command must match the request under mask
				// 0x8F, which ignores bits 4 to 6; for example request 0xA2 accepts replies 0xB2
				// and 0xC2, since both give 0x82.
				if( crc==0x0000 &&
					data[0]==(byte)(0xFE) &&
					(data[1]&0x8F)==(txBuf[1]&0x8F))
				{
					int cnt=data[2]; //2017/01/05 add cnt
					if(cnt==0) cnt=256; //以避免後面判斷錯誤 沒有資料過來的時候(下ReadSystem會出現這個錯誤)
					// Expected length is 3 header bytes, the payload and 2 CRC bytes; a count of 0
					// means 256 payload bytes, so 261 bytes in all.
					cnt+=5;
					if(data.Length==cnt) //避免有錯誤
					{
						revBfr=(byte[])data.Clone();
						// 0xB0 in the upper six bits marks a data reply and 0xC0 an error reply;
						// any other value is rejected.
						if((data[1]&0xFC)==0xB0)
						{
                            RevDataAndMessage(revBfr);
                            return true;
                        }
						else if((data[1]&0xFC)==0xC0)
						{
                            RevErrorMessage(revBfr);
                            return true;
                        }
					}
				}
			}			
			return false;
		}
		#endregion

		#region 計時事件 
		private void timer1_Tick(object sender, EventArgs e) //計時 50ms 會監聽是否收到訊息
		{	
			// rxData is cleared even when parsing fails, so an incomplete frame stays in revBuf
			// and is tried again once more bytes arrive.
			if(rxData)
			{
				if(ModbusResp(revBuf))
				{
					revBuf=null;
					revOk=true; 
				}
				rxData=false;
			}
            // readAllLicense's reset to 0 switches the read-all steps on, and the 16777215 value
            // switches them off.
            if(allReadCnt<65535) 
            {
                readAllCheck();
            }
        }	
		#endregion

		#region 收串列埠的資料
		private byte[] revBuf=null;
		private byte[] txBuf=null;
		private bool rxData=false;

		private void serialPort1_DataReceived(object sender, SerialDataReceivedEventArgs e)  //收串列埠的資料
		{
			int dataLen=serialPort1.BytesToRead;  //讀緩衝區 看接受多少數據
			if(dataLen>0)
			{
				byte[] data=new byte[dataLen];
				try
				{
					serialPort1.Read(data,0,dataLen);
					if(data!=null)
					{
						rxData=true;
						// Bytes accumulate across events until SendData or a successful parse
						// clears the buffer.
						revBuf=combineByte(revBuf,data); 
						// Only while searching: the buffer must be exactly the welcome text's
						// length and match it at the positions checked, after which it is emptied.
						if(!deviceReady && revBuf!=null && revBuf.Length==TxAllWelCome.Length &&
							revBuf[0]==(byte)TxAllWelCome[0] &&
							revBuf[1]==(byte)TxAllWelCome[1] &&
							revBuf[2]==(byte)TxAllWelCome[2] &&
							revBuf[3]==(byte)TxAllWelCome[3] &&
							revBuf[4]==(byte)TxAllWelCome[4] &&
							revBuf[5]==(byte)TxAllWelCome[5] &&
							revBuf[6]==(byte)TxAllWelCome[6] &&
							revBuf[7]==(byte)TxAllWelCome[7] &&							
							revBuf[9]==(byte)TxAllWelCome[9])
						{
							deviceReady=true;
						    revBuf=null;
						}
					}
				}
				catch{}
			}
		}
		#endregion

		#region IDisposable Members

		public void Dispose()
		{
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            // Releases the port and the timer.
            if (serialPort1 != null) serialPort1.Dispose();
            if (timer1 != null) timer1.Dispose();
        }
		#endregion
	}
}
