/*
 * Converts between the current local time and a 32-bit count of whole seconds since midnight on 1
 * January 2012, local time, in both directions.
 */
using System;

namespace BralaNex.DDC
{
    /// <summary>
    /// 提供DDC系统的日期转换功能。
    /// </summary>
    public static class DDC_DateTime
    {
        // DDC于2012年1月1日开始工作
        static DateTime dt2012 { get { return new DateTime(2012, 1, 1, 0, 0, 0, DateTimeKind.Local); } }

        /// <summary>
        /// 返回DDC.Date相当于2012年1月1日午夜12点到现在时刻的秒数。
        /// </summary>
        /// <value>秒数；早于2012年1月1日时为0。</value>
        public static UInt32 DateTimeU32
        {
            get
            {
                TimeSpan ts;
                ts = DateTime.Now - dt2012;
                long tn = ts.Ticks;
                if (tn < 0) return 0;
                // Integer division drops the part-second ticks, so 1.9 s after the start gives 1.
                // Times before 2012 already returned 0.
                tn /= TimeSpan.TicksPerSecond;
                return (UInt32)tn;
            }
        }

        /// <summary>
        /// 返回从当前计数中加上 2012年1月1日起经过的秒数表示的时间，是 DateTime.Local 类型
        /// </summary>
        /// <param name="Ticks">自2012年1月1日起经过的秒数</param>
        /// <returns>DateTime. Local 类型</returns>
        public static DateTime toDateTime(UInt32 Ticks)
        {
            // The count is widened to 64 bits before it is multiplied by 10,000,000 ticks per
            // second, because that product does not fit in 32 bits. For example, 60 becomes
            // 600,000,000 ticks, which is 00:01:00 on 1 January 2012.
            Int64 tk = Ticks;
            tk *= TimeSpan.TicksPerSecond;
            tk += dt2012.Ticks;
            return new DateTime(tk);
        }

    }
}
