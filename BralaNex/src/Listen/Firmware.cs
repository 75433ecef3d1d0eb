/*
 * Loads a firmware image from disk, checks its trailing two-byte checksum, then decrypts a working
 * copy to extract a license key and a mask. The constructor does all the work, with ModCrc feeding
 * the check. Code keeps the bytes as read, before decryption.
 */
using System;
using System.IO;

namespace BralaNex.Listen
{
    public class Firmware
    {
        private uint licenseKey;
        private uint mask;
        private byte[] code;
        private uint FirmwareKey = 0x52938332;

        public uint LicenseKey { get { return licenseKey; } }
        public uint Mask { get { return mask; } }
        public byte[] Code { get { return code; } }

        /// <summary>
        /// Ok is false when the file is missing or the checksum fails; LicenseKey and Mask then
        /// stay zero.
        /// </summary>
        public bool Ok { get {return code != null; } }

        /// <summary>
        /// CRC-16 with reflected polynomial 0xA001; the result is byte-swapped, e.g. 0x1234 is
        /// returned as 0x3412.
        /// </summary>
        private ushort ModCrc(byte[] buf, int start, int dataCrcLen, ushort crcValue)
        {
            int i, j;
            ushort tempH;
            for (i = start; i < dataCrcLen + start; i++)
            {
                crcValue = (ushort)(crcValue ^ (ushort)buf[i]);
                for (j = 0; j < 8; j++)
                {
                    ushort bIfOutFlag = (ushort)(crcValue & 0x0001);
                    crcValue = (ushort)(crcValue >> 1);
                    if (bIfOutFlag > 0)
                    {
                        crcValue = (ushort)(crcValue ^ 0xA001);
                    }
                }
            }

            tempH = (ushort)(crcValue >> 8);
            crcValue = (ushort)((crcValue << 8) | tempH);
            return crcValue;
        }

        public Firmware(string fileName)
        {
            FileInfo loadFile = new FileInfo(fileName);
            if (loadFile.Exists)
            {
                using (FileStream lpStream = File.Open(fileName, FileMode.Open))
                {
                    using (BinaryReader lpReader = new BinaryReader(lpStream))
                    {
                        byte[] data = lpReader.ReadBytes((int)lpReader.BaseStream.Length);
                        code = (byte[])data.Clone();
                        // The checksum skips the last two bytes and is XORed with bits 8 to 23 of
                        // FirmwareKey.
                        ushort crc = (ushort)((ModCrc(data, 0, data.Length - 2, 0xFFFF) ^ (FirmwareKey >> 8)) & 0xFFFF);
                        // The last two bytes must hold the checksum, high byte first.
                        if (data[data.Length - 2] != (byte)(crc >> 8) ||
                            data[data.Length - 1] != (byte)(crc & 0xFF))
                        {
                            code = null;
                            return;
                        }
                        byte[] keyBytes = BitConverter.GetBytes(FirmwareKey);
                        // 解密
                        byte xor = (byte)(keyBytes[0] ^ keyBytes[1] ^ keyBytes[2] ^ keyBytes[3]);
                        for (int i = 0; i < data.Length; i++)
                        {
                            data[i] ^= xor;
                            // The key byte absorbs bits 1 to 6 of each decrypted byte, chaining
                            // every byte to those before it.
                            xor = (byte)(xor ^ (data[i] & 0x7E));
                        }
                        // The low nibble of decrypted byte 7 picks offset 16 to 31, e.g. 0x2A
                        // gives 26; the mask uses byte 11 likewise with offsets 48 to 63.
                        licenseKey = BitConverter.ToUInt32(data, (data[7] & 0x0F) + 16) ^ FirmwareKey;
                        mask = BitConverter.ToUInt32(data, (data[11] & 0x0F) + 48) ^ FirmwareKey;
                    }
                }
            }
        }
    }
}
