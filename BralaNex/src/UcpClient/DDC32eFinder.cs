/*
 * Turns either a controller's reply to a finder broadcast or an address typed as text into one
 * device record holding network settings, identity and capability values. The packet constructor
 * checks a 4-byte header against the finder port and ezUdpClient.IAM_Length, then reads fixed
 * offsets into private fields. The string constructor fills only the address, port and name,
 * through ValidIp. Most capability and mode properties decode the 16-bit iExpansion_Function word
 * on each read. copy lets an existing record take the network settings of another record that has
 * the same 12-byte unique ID.
 */
using System;
using System.Net;

namespace BralaNex.UcpClient
{
    /// <summary>
    /// 用於解釋 Finder.exe 所取得的資料
    /// </summary>
    public class DDC32eFinder
    {
        /// <summary>
        /// Stays all zero unless the packet constructor fills it; copy matches records on these 12
        /// bytes, and isVirtualMode treats all zeros as virtual.
        /// </summary>
        private byte[] uniqueID=new byte[12];
        private byte[] hwMAC=new byte[6];
        private byte[] ipAddr=new byte[4];
        private byte[] ipMSK=new byte[4];
        private byte[] ipGW=new byte[4];
        /// <summary>
        /// Raw port from the packet or from ValidIp; PORT maps one stored value before reporting
        /// it.
        /// </summary>
        private ushort ipPort;
        private string name="";
        private byte version;
        private byte revision;
        /// <summary>
        /// Set only by the packet constructor, so it is false for string-built records and for
        /// packets whose header check fails.
        /// </summary>
        private bool valid;
        private bool dhcp_enable;
        private bool isUnicast;
		/// <summary>
		/// Bit fields read by the properties below: bits 0-1 give the GPIO count, 2-3 the serial
		/// count, 4-9 feature flags, 10-11 the register count and 12-13 the schedule size. Some
		/// whole values also mark special modes.
		/// </summary>
		private ushort iExpansion_Function;
		/// <summary>
		/// Null for string-built records and invalid packets; when set, ipAddress and Description
		/// show it instead of the IP field.
		/// </summary>
		private IPAddress fromAddress;
        
        /// <summary>
        /// Gpio數量
        /// </summary>
        public int GpioNb 
        {
            get
            {
                // Bits 0-1 pick 20, 24, 28 or 32; for example 0x0003 gives 3*4+20 = 32.
                return (iExpansion_Function &0x03)*4 + 20;
            }
        }
        /// <summary>
        /// Comm數量
        /// </summary>
        public int CommNb 
        {
            get
            {
                // Bits 2-3 plus one, so 1 to 4; for example 0x000C gives 3+1 = 4.
                return ((iExpansion_Function >>2) & 0x03) + 1;
            }
        }

		/// <summary>
		/// 是否能支援RF24
		/// </summary>
		public bool CanBeRF24
		{
			get
			{
				// Bits 4 to 9 are one flag each, tested here and in the next five properties.
				return (iExpansion_Function & 0x10)>0;
			}
		}

		/// <summary>
		/// 是否能支援IR Rev
		/// </summary>
		public bool CanBeIRRev
		{
			get
			{
				return (iExpansion_Function & 0x20)>0;
			}
		}

		/// <summary>
		/// 是否能支援IR Tx
		/// </summary>
		public bool CanBeIRTx
		{
			get
			{
				return (iExpansion_Function & 0x40)>0;
			}
		}

		/// <summary>
		/// 是否能支援LCM
		/// </summary>
		public bool CanBeLCM
		{
			get
			{
				return (iExpansion_Function & 0x80)>0;
			}
		}

		/// <summary>
		/// 是否能支援BACnet
		/// </summary>
		public bool CanBeBACnet
		{
			get
			{
				return (iExpansion_Function & 0x100)>0;
			}
		}

		/// <summary>
		/// 是否能支援Gateway
		/// </summary>
		public bool CanBeGateway
		{
			get
			{
				return (iExpansion_Function & 0x200)>0;
			}
		}

        /// <summary>
        /// 是否為UnicastMode
        /// </summary>
        public bool UnicastMode
        {
            get{return isUnicast;}
        }


		/// <summary>
		/// Unicast模式時，發送方IP位址; Broadcast方式時以 Hostname 取代之
		/// </summary>
		public string ipAddress
		{
			get
			{
				if(fromAddress!=null)
					return fromAddress.ToString();
				return Hostname;
			}
		}

        /// <summary>
        /// 複製ddc32e內容供本身調用
        /// </summary>
        /// <param name="ddc"></param>
        /// <returns></returns>
        public bool copy(DDC32eFinder ddc)
        {
            // Compares the full 12-byte unique ID and needs a non-null ddc; on any mismatch
            // nothing changes and false is returned.
            bool bRet = true;
            for (int i = 0; i < uniqueID.Length; i++)
            {
                if (uniqueID[i] != ddc.UNIQUEID[i])
                {
                    bRet = false;
                    break;
                }
            }
            if (bRet == true)
            {
                // The arrays are taken by reference, so both records then share the same IP, MAC,
                // mask and gateway arrays. The port comes through PORT's mapping, so a source
                // holding 0xBAC0 leaves 502 here. Version, revision, the expansion word, the
                // unicast flag and the sender address are not copied.
                ipAddr = ddc.IP;
                hwMAC = ddc.MAC;
                ipMSK = ddc.MASK;
                ipGW = ddc.GATEWAY;
                ipPort = ddc.PORT;
                name = ddc.NAME;
                this.dhcp_enable = ddc.DHCP_Enable;
            }
            return bRet;
        }

        /// <summary>
        /// 計算 Register 個數
        /// </summary>
        public int RegisterNb
        {
            get
            {
                // Bits 10-11 index the table; for example 0x0800 gives code 2 and 1024 registers.
                int iCode = (this.iExpansion_Function >>10) & 0x03;
                int[] iRet = new int[] {64, 512 , 1024, 2048};
                return iRet[iCode];
            }
        }
        
        /// <summary>
        /// Schedule Size 容量
        /// </summary>
        public int DDC_Size
        {
            get
            {
                // Bits 12-13 index the table; for example 0x3000 gives code 3 and 16384.
                int iCode = ( this.iExpansion_Function >>12) & 0x03;
                int[] iRet = new int[] {1536, 2048 , 8192, 16384};
                return iRet[iCode];
            }
        }

        /// <summary>
        /// 取得 UNIQUEID
        /// </summary>
        public byte[] UNIQUEID { get { return uniqueID; } }
        /// <summary>
        /// 取得 MAC
        /// </summary>
        public byte[] MAC { get { return hwMAC; } }
        /// <summary>
        /// 取得 IP
        /// </summary>
        public byte[] IP { get { return ipAddr; } }
        /// <summary>
        /// 取得 MASK
        /// </summary>
        public byte[] MASK { get { return ipMSK; } }
        /// <summary>
        /// 取得 GATEWAY
        /// </summary>
        public byte[] GATEWAY { get { return ipGW; } }
        /// <summary>
        /// 取得 PORT
        /// </summary>
        public ushort PORT { 
        get 
            { 
            // A stored 0xBAC0 is reported as 502; every other value, 0 included, is returned
            // unchanged.
            if (ipPort == 0xBAC0) return 502; 
            else return ipPort;
            }
        }
		/// <summary>
		/// 用於辨認為BacnetIP ,以下兩個用於辨認是否為loader或 Virtual DDC
		/// </summary>
        public static int cExpansion_Function_BACnetIP {get{return 0x0000;}} 
        /// <summary>
        /// These mode values are compared against the whole expansion word, which the bit-field
        /// properties still decode; 0xFFFF, for example, reads as 32 GPIO, 4 serial ports and every
        /// flag set.
        /// </summary>
        public static int cExpansion_Function_Loader {get{return 0xFFFF;}} 
        public static int cExpansion_Function_VirtualDDC {get{return 0xFFFE;}} 
		
		/// <summary>
		/// These are the inclusive bounds used by isBACnetRouterMode, covering six values from
		/// 0xFFF1 to 0xFFF6; the range does not include the Loader or Virtual DDC values.
		/// </summary>
		public static int cExpansion_Function_BACnetRouterMode_L{get{return 0xFFF1;}} 
		public static int cExpansion_Function_BACnetRouterMode_H{get{return 0xFFF6;}} 

		/// <summary>
        /// 取得 VERSION
        /// </summary>
        public byte VERSION { get { return version; } }
        /// <summary>
        /// 取得 REVISION
        /// </summary>
        public byte REVISION { get { return revision; } }
        /// <summary>
        /// 取得 NAME
        /// </summary>
        public string NAME { get { return name; } }

		/// <summary>
		/// 取得是否為有效的DDC32eFinder封包
		/// </summary>
        public bool Valid { get { return valid; } }

        /// <summary>
        /// 取得是否為 DHCP
        /// </summary>
        public bool DHCP_Enable { get { return dhcp_enable; } }
        
        /// <summary>
		/// 對應的固件版本號"x.xx"
        /// </summary>
        public string FirmwareVersion { get { return version.ToString() + "." + revision.ToString().PadLeft(2, '0'); } }

        /// <summary>
        /// 對應的HOST名字
        /// </summary>
        public string Hostname { get { return IP[0].ToString() + "." + IP[1].ToString() + "." + IP[2].ToString() + "." + IP[3].ToString(); } }

        /// <summary>
        /// 對應的子網路等遮罩名字
        /// </summary>
        public string SubnetMask { get { return ipMSK[0].ToString() + "." + ipMSK[1].ToString() + "." + ipMSK[2].ToString() + "." + ipMSK[3].ToString(); } }

        /// <summary>
        /// 取得Gateway位址
        /// </summary>
        public string Gateway { get { return ipGW[0].ToString() + "." + ipGW[1].ToString() + "." + ipGW[2].ToString() + "." + ipGW[3].ToString(); } }
        /// <summary>
        /// 取得是否為LoaderMode
        /// </summary>
        public bool isLoaderMode {
            get { return iExpansion_Function == cExpansion_Function_Loader; }
        }
        /// <summary>
        /// 取得是否為BACnetIP模式
        /// </summary>
        public bool isBACnetIpMode {
            // A string-built record keeps the word at 0, so this property returns true for it.
            get { return iExpansion_Function == cExpansion_Function_BACnetIP; }
        }

        /// <summary>
        /// 取得是否為 Virtual DDC 模式 (UniqueID 全為 0 時亦視為 Virtual DDC)
        /// </summary>
        public bool isVirtualMode { 
            get {
                if (iExpansion_Function == cExpansion_Function_VirtualDDC) return true;
                else
                {
                    // A unique ID that was never filled, as with the string constructor or an
                    // invalid packet, is all zero, so such records count as virtual.
                    for (int i = 0; i < this.uniqueID.Length; i++)
                    {
                        if (uniqueID[i] != 0 )
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
        }
            
		/// <summary>
		/// 是否為 BacnetRouterMode
		/// </summary>
		public bool isBACnetRouterMode
		{
				// The ushort word is promoted to int for these comparisons, so 0xFFF1 through
				// 0xFFF6 match.
				get { return (iExpansion_Function >= cExpansion_Function_BACnetRouterMode_L && iExpansion_Function <= cExpansion_Function_BACnetRouterMode_H);}
		}

        /// <summary>
        /// 取得UniqueID
        /// </summary>
        public string UniqueID { 
            get
            {
                // Each byte becomes two uppercase hex digits, giving "0x" plus 24 digits; a byte
                // of 0x0A adds "0A".
                string ret="0x";
                for (int i = 0; i < this.uniqueID.Length; i++)
                {
                    ret += this.uniqueID[i].ToString("X").PadLeft(2, '0');
                }
                return ret;
            }
        }

        /// <summary>
        /// 取得 MAC Address
        /// </summary>
        public string MacAddr { 
            get
            {
                // The six MAC bytes use the same format: "0x" plus 12 digits, with no separators.
                string ret="0x";
                for (int i = 0; i < this.hwMAC.Length; i++)
                {
                    ret += this.hwMAC[i].ToString("X").PadLeft(2, '0');
                }
                return ret;
            }
        }
        
        /// <summary>
        /// 取得 描述 名稱@位址
        /// </summary>
        public string Description 
        { 
            get
            {
				if(fromAddress!=null)
					return name + "@" + fromAddress.ToString();
				else
                    return name + "@" + Hostname;
            }
        }

		/// <summary>
		/// 轉換 Byte數值成為以　0x0 結尾的[字串名稱]
		/// </summary>
        private string getName(byte[] data, int offset)
        {
            // Counts bytes from offset up to the first zero or the end of the array; bytes above
            // 0x7F decode as '?'.
            int length = 0;
            for (int i = offset; i < data.Length; i++)
            {
                if (data[i] == 0)
                    break;
                length++;
            }
            return System.Text.Encoding.ASCII.GetString(data, offset, length);
        }

		/// <summary>
		/// 檢驗是否為IP 協定，如果是就將資料存放到 IP 中
		/// </summary>
		public static bool ValidIp(string sIP, out byte[] ip, ref ushort theport)
		{
			// ip is allocated on every call and may be left partly filled when a later part fails.
			ip = new byte[4];
            ushort port;
            // The text after the first colon must parse as a ushort other than 0 and 0xFFFF.
            // theport is set here, before the address part is checked, and is left unchanged when
            // there is no colon.
            if (sIP.Contains(":"))
            {
                port = 0;
                if (!ushort.TryParse(sIP.Substring(sIP.IndexOf(':') + 1), out port))
                    return false;
                if (port == 0 || port == 0xFFFF) return false;
                sIP = sIP.Substring(0, sIP.IndexOf(':'));
                theport = port;
            }

            string[] ips = sIP.Split('.');
			if (ips.Length != 4) 
				return false;
            int cnt = 0;
            foreach (string ipstring in ips)
            {
                if (ipstring.Length < 1 || ipstring.Length > 3)
                    return false;
                byte ipbyte;
                if(!byte.TryParse(ipstring, out ipbyte))
                {
                    return false;
                }
                ip[cnt++] = ipbyte;
            }
            return true;
        }


    #region Constructor and Destructor
        /// <summary>
        /// 初始化 DDC32eFinder class
        /// </summary>
        /// <param name="instring"></param>
		public DDC32eFinder(string instring)
		{
            // This is the port used when the text carries none; valid stays false and the unique
            // ID stays zero for records built this way.
            ipPort = 502;
            byte[] ip;
            if (ValidIp(instring, out ip , ref ipPort))
            {
                this.ipAddr = ip;
                this.name = instring;
            }
        }
    
        /// <summary>   
        /// 轉換來自ServerFinder所發出的資料
        /// </summary>
        /// <param name="data"></param>
        /// <param name="Finder_PORT"></param>
        /// <param name="unicast"></param>
        /// <param name="fromAddr"></param>
        public DDC32eFinder(byte[] data , int Finder_PORT , bool unicast , IPAddress fromAddr)
        {
            int index = 4;

            // first check packet stately
            valid = true;
            // The total length must be IAM_Length plus the 4 header bytes, bytes 0-1 read
            // big-endian must equal Finder_PORT, and bytes 2-3 must equal IAM_Length; the && stops
            // before a wrong-length array is indexed.
            valid &= data.Length == (ezUdpClient.IAM_Length + index);
            valid = valid && Finder_PORT == ((data[0] << 8) | data[1]);
            valid = valid && ((data[2] << 8) | data[3]) == ezUdpClient.IAM_Length;

            // On failure every field keeps its default, including isUnicast and fromAddress.
            if (valid == false)
                return;
            this.isUnicast = unicast;
            // tranform data to this class struct
            version = data[index++];
            revision = data[index++];

            // Payload offsets: version 4, revision 5, unique ID 6-17, MAC 18-23, IP 24-27, mask
            // 28-31, gateway 32-35.
            for (int i = 0; i < 12; i++) uniqueID[i] = data[index++];
            for (int i = 0; i < 6; i++) hwMAC[i] = data[index++];
            for (int i = 0; i < 4; i++) ipAddr[i] = data[index++];
            for (int i = 0; i < 4; i++) ipMSK[i] = data[index++];
            for (int i = 0; i < 4; i++) ipGW[i] = data[index++];
            // C# evaluates operands left to right, so the first byte is the high one: the port
            // sits at 36-37, the expansion word at 38-39 and the DHCP flag at 40.
            ipPort = (UInt16)((data[index++] << 8) | data[index++]);
            iExpansion_Function = (UInt16)((data[index++] << 8) | data[index++]);
            dhcp_enable = data[index++] > 0;
            // The name starts at the fixed offset 68, not at the running index, and ends at the
            // first zero byte.
            name = getName(data, 68);
			fromAddress=fromAddr;
        }
    #endregion
	}
}
