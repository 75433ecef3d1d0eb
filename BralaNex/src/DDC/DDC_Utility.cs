/*
 * Helpers for DDC operand names and bytes. Names such as R5, C12, P3, B2 and, in 32-bit mode, U2R7
 * or U2C7 are parsed into numeric ids, with -1 meaning not valid, and the is… tests are built on
 * those parsers. Function prototypes are looked up by title or by code and returned as clones. The
 * rest joins byte arrays and reads the DDC float format.
 */
using System;
using System.Collections.Generic;

namespace BralaNex.DDC
{
    // DDC使用的工具集
    public class DDC_Utility
    {
        /// <summary>
        /// Used both as the highest slave number and as the number of slots per slave.
        /// </summary>
        public const int gwSlaveMax = 64;
        public static int SlaveRegisterId(string txt)
        {
            if (!DDC_Const.isDDC32Mode) return -1;

            // The form is U<slave>R<index>. Requiring IndexOf('R') >= 2 means at least one
            // character sits between U and R, and the first R is used. For example, "U2R7" gives
            // slave 2 and index 7, so the result is SlaveCoilRegId + 64 + 7.
            if (txt.StartsWith("U") && txt.IndexOf('R') >= 2)
            {
                // 找到R
                int idxr = txt.IndexOf('R');
                int rid = -1;
                if (!int.TryParse(txt.Substring(idxr + 1), out rid)) return -1;
                if (rid < 0 || rid >= gwSlaveMax) return -1;
                // 找到U
                int uid = 0;
                if (!int.TryParse(txt.Substring(1, idxr - 1), out uid)) return -1;
                if (uid < 1 || uid > gwSlaveMax) return -1;
                // Slave 1 starts at SlaveCoilRegId with 64 slots per slave, so the largest id, for
                // U64R63, is SlaveCoilRegId + 4095.
                return DDC_Const.SlaveCoilRegId + (uid - 1) * gwSlaveMax + rid;
            }
            return -1;
        }

        public static int SlaveCoilId(string txt)
        {
            if (!DDC_Const.isDDC32Mode) return -1;

            if (txt.StartsWith("U") && txt.IndexOf('C') >= 2)
            {
                // 找到C
                int idxc = txt.IndexOf('C');
                int cid = -1;
                if (!int.TryParse(txt.Substring(idxc + 1), out cid)) return -1;
                if (cid < 0 || cid >= gwSlaveMax) return -1;
                // 找到U
                int uid = 0;
                if (!int.TryParse(txt.Substring(1, idxc - 1), out uid)) return -1;
                if (uid < 1 || uid > gwSlaveMax) return -1;
                // Coils use the same id range as registers, so "U2C7" and "U2R7" map to the same
                // number.
                return DDC_Const.SlaveCoilRegId + (uid - 1) * gwSlaveMax + cid;
            }
            return -1;
        }


        // 类型判断

        // 寄存器判断
        // 从0开始
        public static int RegisterId(string txt)
        {
            int rId = -1;
            bool isregister = (txt.Length > 1 && txt.StartsWith("R"));
            // Accepted ids run from 0 up to CoilRegisterNb - 1. A signed text such as "R-1" parses
            // but fails the range check.
            if (isregister && int.TryParse(txt.Substring(1), out rId))
            {
                if (rId < 0 || rId >= DDC_Const.CoilRegisterNb) rId = -1;
            }
            else rId = -1;
            return rId;
        }

        /// <summary>
        /// 判断是否为脉冲，则返回脉冲的编号，否则返回-1
        /// </summary>
        public static int PulseId(string txt)
        {
            int pId = -1;
            bool ispulse = (txt.Length > 1 && txt.StartsWith("P"));
            if (ispulse && int.TryParse(txt.Substring(1), out pId))
            {
                // Pulses run from P0 to P31.
                if (pId < 0 || pId > 31) pId = -1;
            }
            else pId = -1;
            return pId;
        }

        public static byte[] listToBytes(List<byte[]> bbs)
        {
            // A null or empty list yields null. Null entries are skipped, so a list holding only
            // nulls yields a zero-length array.
            if (bbs == null || bbs.Count == 0) return null;
            int size = 0;
            for (int N = 0; N < bbs.Count; N++)
            {
                if (bbs[N] != null) size += bbs[N].Length;
            }
            byte[] bt = new byte[size];
            size = 0;
            // The second pass copies in list order; for example, [{1,2}, null, {3}] becomes
            // {1,2,3}.
            for (int N = 0; N < bbs.Count; N++)
            {
                if (bbs[N] != null)
                {
                    bbs[N].CopyTo(bt, size);
                    size += bbs[N].Length;
                }
            }
            return bt;
        }

        // 按文本查找相应函数
        public static FunctionBaseClass getFunctionByString(string txt)
        {
            for (int N = 0; N < DDC_Const.FunctionList.Length; N++)
            {
                // Titles match exactly and case-sensitively, and the first match wins. A clone is
                // returned, so the object a caller changes through Init is not the entry in
                // FunctionList.
                if (txt.Equals(DDC_Const.FunctionList[N].Title)) return (FunctionBaseClass)DDC_Const.FunctionList[N].Clone();
            }
            return null;
        }

        // 按代码查找相应函数
        public static FunctionBaseClass getFunctionByCode(byte code)
        {
            for (int N = 0; N < DDC_Const.FunctionList.Length; N++)
            {
                // The first entry whose FunctionCode matches is cloned; an unknown code gives
                // null, which Decode reports as a failure.
                if (code.Equals(DDC_Const.FunctionList[N].FunctionCode)) return (FunctionBaseClass)DDC_Const.FunctionList[N].Clone();
            }
            return null;
        }

        // 把字节转成字节数组
        public static byte[] toByte1(byte data)
        {
            return new byte[1] { data };
        }

        
        // 寄存器判断
        // 从0开始
        public static bool isRegister(string txt)
        {
            return RegisterId(txt) >= 0;
        }
        /// <summary>
        /// 从0开始，其它情况均返回-1
        /// </summary>
        public static int CoilsId(string txt)
        {
            int cId = -1;
            bool iscoils = (txt.Length > 1 && txt.StartsWith("C"));
            if (iscoils && int.TryParse(txt.Substring(1), out cId))
            {
                if (cId < 0 || cId >= DDC_Const.CoilRegisterNb) cId = -1;
            }
            else cId = -1;
            return cId;
        }

        // 从线圈判断，这里的线圈包括线圈(bool) 及 寄存器()
        public static bool isSlaveCoil(string txt)
        {
            // Any successful parse is at least SlaveCoilRegId, because the slave number is at
            // least 1 and the index at least 0.
            return SlaveCoilId(txt) >= DDC_Const.SlaveCoilRegId;
        }
        // 从寄存器判断，这里的寄存器包括线圈(bool) 及 寄存器()
        public static bool isSlaveRegister(string txt)
        {
            return SlaveRegisterId(txt) >= DDC_Const.SlaveCoilRegId;
        }

        // 线圈判断
        // 从0开始
        public static bool isCoil(string txt)
        {
            return txt.StartsWith("C") && CoilsId(txt) >= 0;
        }

        // 从0开始
        public static int BranchId(string txt)
        {
            int bId = -1;
            bool isbranch = (txt.Length > 1 && txt.StartsWith("B"));
            if (isbranch && int.TryParse(txt.Substring(1), out bId))
            {
                // Branches run from B0 to B7.
                if (bId < 0 || bId > 7) bId = -1;
            }
            else bId = -1;
            return bId;
        }
        // 分支判断
        // 从0开始
        public static bool isBranch(string txt)
        {
            return BranchId(txt) >= 0;
        }
        // 脉冲判断
        // 从0开始
        public static bool isPulse(string txt)
        {
            return PulseId(txt) >= 0;
        }

        // 按系统变量
        public static bool isSystemParameter(string txt)
        {
            // Upper-casing first makes the match case-insensitive, so "sec" counts as SEC.
            txt = txt.ToUpper();
            return txt == "INIT" || txt == "ADDR" || txt == "SEC" || txt == "MIN" || txt == "HOUR" ||
                txt == "DMIN" || txt == "DAY" || txt == "YEAR" || txt == "MON" || txt == "DOW";
        }

        // 把DDC的Float格式转为Single
        public static Single getDDC_Float(byte[] data, int offset)
        {
            // Fewer than four bytes from offset gives NaN. DDC stores floats high byte first, so
            // the bytes are reversed for BitConverter on a little-endian machine. For example, 3F
            // 80 00 00 reads as 1.0.
            if (data.Length < offset + 4) return Single.NaN;
            byte[] data1 = new byte[4];
            data1[0] = data[offset + 3];
            data1[1] = data[offset + 2];
            data1[2] = data[offset + 1];
            data1[3] = data[offset];
            return BitConverter.ToSingle(data1, 0);
        }
    }
}
