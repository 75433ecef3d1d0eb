/*
 * Shared helpers: finding the local IPv4 address, mask and subnet broadcast address for a chosen
 * network adapter, computing a Modbus-style CRC-16, and picking the brand's about box and icon.
 * The network helpers share the static selected adapter name and its IP. SelectInterface must name
 * an existing adapter before getLocalBroadcast is called.
 */
using System;

using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;

namespace BralaNex.Utility
{
	public static class myNetworkInterface
	{
		/// <summary>
		/// 取得某一個網卡的IP
		/// </summary>
		/// <param name="interfaceName"></param>
		/// <returns></returns>
		static IPAddress getIpByInterface(string interfaceName)
		{
			// Matches the adapter's Description text exactly and returns its first IPv4 unicast
			// address, or null when no adapter or no IPv4 address matches.
			foreach (NetworkInterface item in NetworkInterface.GetAllNetworkInterfaces())
			{
				if (item.Description == interfaceName)
				{
					foreach (UnicastIPAddressInformation address in item.GetIPProperties().UnicastAddresses)
					{
						if (address.Address.AddressFamily == AddressFamily.InterNetwork)
						{
							return address.Address;
						}
					}
				}
			}
			return null;
		}

        static string selectInterface = "";
        static IPAddress myIp = null;

        public static string SelectInterface
		{
            get { return selectInterface; }
            set 
            {
                selectInterface = value;
				// Setting an empty name leaves myIp at its previous value, while a name with no
				// match sets it to null.
				if(selectInterface != "")
	                myIp = getIpByInterface(selectInterface);
            }
        }
        public static IPAddress MyIp
        {
            get
            {
				return myIp;
            }
        }
        
        static public IPAddress GetSubnetMask(IPAddress address)
        {
            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                // Searches every adapter for this exact address and returns its IPv4 mask; throws
                // ArgumentException when no adapter holds the address.
                foreach (UnicastIPAddressInformation unicastIPAddressInformation in adapter.GetIPProperties().UnicastAddresses)
                {
                    if (unicastIPAddressInformation.Address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        if (address.Equals(unicastIPAddressInformation.Address))
                        {
                            return unicastIPAddressInformation.IPv4Mask;
                        }
                    }
                }
            }
            throw new ArgumentException(string.Format("Can't find subnetmask for IP address '{0}'", address));
        }
        static public IPAddress getLocalBroadcast()
        {
            // Needs MyIp to be set: a null value throws here, and an address that no adapter holds
            // makes GetSubnetMask throw.
            byte[] ipBytes = MyIp.GetAddressBytes();
            byte[] maskBytes = GetSubnetMask(MyIp).GetAddressBytes();
            byte[] broadcastBytes = new byte[ipBytes.Length ];
            string dotted = "";
            for( int i = 0 ; i < maskBytes.Length ; i++) {
				broadcastBytes[i] = (byte)(ipBytes[i] | (~maskBytes[i]) & 0xFF)  ;
				dotted += broadcastBytes[i].ToString() + ".";
			}
			return IPAddress.Parse(dotted.Substring(0 ,dotted.Length -1));
        }
    }
	
    /// <summary>
    /// 裝載著為系統共通提供的功能函數
    /// </summary>
    public static class utilityTool
    {
        /// <summary>
        /// 為後台 MODBUS CRC 計算
        /// </summary>
        /// <param name="buf">封包緩衝區</param>
        /// <param name="start">開始位置</param>
        /// <param name="dataCrcLen">計算長度</param>
        /// <param name="crcValue">初始值</param>
        /// <returns></returns>
        public static ushort ModCrc(byte[] buf, int start, int dataCrcLen, ushort crcValue)
        {
            int i, j;
            // Reflected CRC-16 with polynomial 0xA001, run over buf[start] through
            // buf[start+dataCrcLen-1] from the start value the caller passes in crcValue.
            for (i = start; i < dataCrcLen + start; i++)
            {
                crcValue ^= (ushort)(buf[i]);
                for (j = 0; j < 8; j++)
                {
                    ushort flag = (ushort)(crcValue & 0x01);
                    crcValue >>= 1;
                    if (flag != 0)
                    {
                        crcValue ^= 0xA001;
                    }
                }
            }
            // The two result bytes are swapped, so a CRC of 0x1234 returns 0x3412; writing the
            // result high byte first therefore puts the CRC's low byte first.
            UInt16 CRCTemp = (UInt16)(crcValue >> 8);
            crcValue <<= 8;
            crcValue += CRCTemp;
            return crcValue;
        }
    }

    public static class defined
    {
        /// <summary>
        /// Both dialogs are created when the class is first used, whatever the brand, and every
        /// showAbout call reuses them.
        /// </summary>
        public static AboutBoxGARBETRO aboutGARBETRO = new AboutBoxGARBETRO();
        public static AboutBoxPRIVOVO aboutPRIVOVO = new AboutBoxPRIVOVO();

        public static void showAbout()
        {
            // ShowDialog blocks until the dialog is closed.
            if (isGARBETRO)
                aboutGARBETRO.ShowDialog();
            else
                aboutPRIVOVO.ShowDialog();
        }

        public static System.Drawing.Icon myIcon
        {
            get
            {
                if (isGARBETRO)
                    return aboutGARBETRO.Icon;
                else
                    return aboutPRIVOVO.Icon;
            }

        }
        public static string CompanyName
        {
            // The brand is fixed here, so isGARBETRO is always false and the PRIVOVO about box is
            // always used.
            get { return "PRIVOVO"; }
        }
        public static bool isPRIVOVO
        {
            get { return CompanyName == "PRIVOVO"; }
        }

        public static bool isGARBETRO
        {
            get { return CompanyName == "GARBETRO"; }
        }
    }
}
