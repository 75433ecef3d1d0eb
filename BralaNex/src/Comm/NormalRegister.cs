/*
 * Builds request frames for reading a block of 64 registers and for writing one or two registers,
 * and decodes a read reply into a local cache of 64 16-bit registers. The constructor runs Read on
 * a reply buffer. Read reports bad input through Error instead of throwing, and leaves the cache
 * unchanged when it fails. Typed getters and setters then view that cache as signed or unsigned
 * 16-bit values, scaled decimals, 32-bit integers or floats. 32-bit values use two adjacent
 * entries, with the high word first. Out-of-range indices give 0 or false.
 */
using System;
using System.Windows.Forms;

namespace BralaNex.Comm
{    
    public class NormalRegister
    {
        /// <summary>
        /// Block size shared by the read frame's count field and by Read, which expects exactly
        /// twice this many data bytes.
        /// </summary>
        const int NorRegisterNb = 64;

        /// <summary>
        /// One entry per register, already assembled from big-endian byte pairs.
        /// </summary>
        ushort[] Register = new ushort[NorRegisterNb];
        /// <summary>
        /// Stays false until a Read call rejects its input.
        /// </summary>
        bool error = false;
        public bool Error
        {
            get { return error; }
        }

        /// <summary>
        /// The start address is cut to its low 16 bits and sent high byte first, so 0x0102 gives
        /// 0x01, 0x02. The count is always 0x00 then 64.
        /// </summary>
        public byte[] ReadNormalRegister(byte slaveAddress, int startAddr)
        {
            byte[] retVal = new byte[]
            {
                slaveAddress, 
                SystemRegister.FC_ReadRegisters, 
                (byte) (startAddr >> 8), 
                (byte) (startAddr & 255), 
                0x00, 
                NorRegisterNb
            };

            return retVal;
        }

        /// <summary>
        /// Single-register write: the value is sent high byte first, so 0x1234 gives 0x12, 0x34.
        /// </summary>
        public byte[] WriteNormalRegister(byte slaveAddress, int id, ushort Value)
        {
            byte[] retVal = new byte[]
            {
                slaveAddress,           //设备地址
                SystemRegister.FC_WriteRegister, //功能码
                (byte) (id >> 8),       //参数地址（16位）
                (byte) (id & 255),
                (byte) (Value / 256),   //写入寄存器数据
                (byte) (Value % 256)
            };

            return retVal;
        }

        /// <summary>
        /// Two-register write with a byte count of 4. Reading GetBytes output from index 3 down to
        /// 0 sends big-endian bytes on a little-endian host, so 0x12345678 gives 12 34 56 78.
        /// </summary>
        public byte[] WriteNormalRegister(byte slaveAddress, int id, uint Value)
        {
            Byte[] iByte = BitConverter.GetBytes(Value);
            byte[] retVal = new byte[]
            {
                slaveAddress,
                SystemRegister.FC_WriteRegisters,
                (byte) (id >> 8),
                (byte) (id & 255),
                0,
                2,
                4,
                iByte[3],
                iByte[2],
                iByte[1],
                iByte[0]
            };

            return retVal;
        }

       
        /// <summary>
        /// Same layout as the uint overload, applied to the IEEE 754 bits of the float.
        /// </summary>
        public byte[] WriteNormalRegister(byte slaveAddress, int id, float Value)
        {
            Byte[] fByte = BitConverter.GetBytes(Value);
            byte[] retVal = new byte[]
            {
                slaveAddress,
                SystemRegister.FC_WriteRegisters,
                (byte) (id >> 8),
                (byte) (id & 255),
                0,
                2,
                4,
                fByte[3],
                fByte[2],
                fByte[1],
                fByte[0]
            };

            return retVal;
        }


        public NormalRegister(byte[] data,int offset)
        {
            Read(data, offset);
        }

        public void Read(byte[] data, int offset)
        {
            if ((data == null) || (data.Length <= offset))
            {
                error = true;
                return;
            }
            
            // The total length must equal the byte count plus the offset plus 3: the count byte
            // and two trailing bytes that the loop never reads. With offset 2 and count 128, that
            // is 133.
            if (data.Length != (data[offset] + offset + 3))
            {
                error = true;
                return;
            }

            // Only a complete 64-register block is accepted.
            if (data[offset] != NorRegisterNb * 2) { error = true; return; }
            offset++;

            for (int i = 0; i < NorRegisterNb; i++)
            {
                Register[i] = (ushort)((data[offset + i * 2] << 8) |
                                        (data[offset + 1 + i * 2]));
            }

            error = false;
        }

        public ushort getRegister_U16(int RegisterId)
        {
            // An out-of-range id returns 0, which looks the same as a register that really holds
            // 0.
            if ((RegisterId >= 0) && (RegisterId < NorRegisterNb))
            {
                return Register[RegisterId];
            }
            return 0;
        }

        /// <summary>
        /// Reads the register as signed, so a raw 0xFF83 (-125) gives -12.5.
        /// </summary>
        public float getRegister_D1(int RegisterId)
        {
            float data;
            data = getRegister_S16(RegisterId);
            return (data / 10);
        }

        /// <summary>
        /// A raw 1234 gives 12.34.
        /// </summary>
        public float getRegister_D2(int RegisterId)
        {
            float data;
            data = getRegister_S16(RegisterId);
            return (data / 100);
        }

        public short getRegister_S16(int RegisterId)
        {
            if ((RegisterId >= 0) && (RegisterId < NorRegisterNb))
            {
                return (short)Register[RegisterId];
            }
            return 0;
        }

        public uint getRegister_U32(int RegisterId)
        {
            // The upper bound leaves room for RegisterId + 1, so valid ids run from 0 to 62.
            if ((RegisterId >= 0) && (RegisterId < (NorRegisterNb - 1)))
            {
                return (uint)(Register[RegisterId] << 16 | Register[RegisterId + 1]);
            }
            return 0;
        }

        public int getRegister_S32(int RegisterId)
        {
            if ((RegisterId >= 0) && (RegisterId < (NorRegisterNb - 1)))
            {
                // The high word 0xFFFF and low word 0xFFFE give -2.
                return (int)(Register[RegisterId] << 16 | Register[RegisterId + 1]);
            }
            return 0;
        }

        public float getRegister_Float(int RegisterId)
        {
            Byte[] fByte = new byte[4];
            // Rebuilds the little-endian byte order that BitConverter.ToSingle expects from the
            // high-word-first register pair.
            if ((RegisterId >= 0) && (RegisterId < (NorRegisterNb - 1)))
            {
                fByte[0] = (byte)(Register[RegisterId + 1] & 0xFF);
                fByte[1] = (byte)((Register[RegisterId + 1] >> 8) & 0xFF);
                fByte[2] = (byte)(Register[RegisterId] & 0xFF);
                fByte[3] = (byte)((Register[RegisterId] >> 8) & 0xFF);
                return BitConverter.ToSingle(fByte, 0);
            }

            return 0;
        }

        public bool setRegister_U16(int RegisterId, ushort data)
        {
            if ((RegisterId >= 0) && (RegisterId < NorRegisterNb))
            {
                Register[RegisterId] = data;
                return true;
            }
            return false;
        }

        public bool setRegister_S16(int RegisterId, short data)
        {
            if ((RegisterId >= 0) && (RegisterId < NorRegisterNb))
            {
                Register[RegisterId] = (ushort)data;
                return true;
            }
            return false;
        }

        public bool setRegister_U32(int RegisterId, uint data)
        {
            // Mirrors getRegister_U32: the high word goes to RegisterId and the low word to the
            // next entry.
            if ((RegisterId >= 0) && (RegisterId < (NorRegisterNb - 1)))
            {
                Register[RegisterId] = (ushort)(data >> 16 & 0xFFFF);
                Register[RegisterId + 1] = (ushort)(data & 0xFFFF);
                return true;
            }
            return false;
        }

        public bool setRegister_S32(int RegisterId, int data)
        {
            if ((RegisterId >= 0) && (RegisterId < (NorRegisterNb - 1)))
            {
                Register[RegisterId] = (ushort)(data >> 16 & 0xFFFF);
                Register[RegisterId + 1] = (ushort)(data & 0xFFFF);
                return true;
            }
            return false;
        }

        public bool setRegister_Float(int RegisterId, float data)
        {
            Byte[] fByte;
            if ((RegisterId >= 0) && (RegisterId < (NorRegisterNb - 1)))
            {
                fByte = BitConverter.GetBytes(data);
                // Inverse of getRegister_Float, so a value that is set and then read returns the
                // same float.
                Register[RegisterId] = (ushort)((fByte[3] << 8) + (fByte[2]));
                Register[RegisterId + 1] = (ushort)((fByte[1] << 8) + (fByte[0]));
                return true;
            }
            return false;
        }
    }
};
