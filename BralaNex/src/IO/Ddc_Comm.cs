using System.IO.Ports;
namespace BralaNex.IO
{
    /// <summary>
    /// DDC运行状况
    /// </summary>
    public enum eProgramStatus
    {
        /// <summary>
        /// 正常执行
        /// </summary>
        cDDC_PS_Run = 0,
        /// <summary>
        /// 依照RTC时间执行
        /// </summary>
        cDDC_PS_RunNRTC,
        /// <summary>
        /// 空闲
        /// </summary>
        cDDC_PS_Idle,
        /// <summary>
        /// 代码错误
        /// </summary>
        cDDC_PS_Err_Code,
        /// <summary>
        /// 没有汇编
        /// </summary>
        cDDC_PS_Err_Bf,
        /// <summary>
        /// 私有密码错误
        /// </summary>
        cDDC_PS_Err_PW,
        /// <summary>
        /// 暂停执行
        /// </summary>
        cDDC_PS_Pause,
        /// <summary>
        /// 序列号出错
        /// </summary>
        cDDC_PS_Err_License,
        /// <summary>
        /// 只读出错
        /// </summary>
        cDDC_PS_Err_ReadOutProtection,
        /// <summary>
        /// 试用版时间超时错误
        /// </summary>
        cDDC_PS_ErrDemoTimeout,
        /// <summary>
        /// 不支持执行
        /// </summary>
        cDDC_PS_Unsupport,
        /// <summary>
        /// 程序运行错误
        /// </summary>
        cDDC_PS_Error
    }

    /// <summary>
    /// DDC程序状态改变
    /// </summary>
    public enum eProgramChange
    {
        /// <summary>
        /// 程序已经准备好
        /// </summary>
        cDDC_PC_Ready = 0,
        /// <summary>
        /// 暂停
        /// </summary>
        cDDC_PC_Pause,
        /// <summary>
        /// 执行
        /// </summary>
        cDDC_PC_Run,
        /// <summary>
        /// 单步
        /// </summary>
        cDDC_PC_Step,
        /// <summary>
        /// 重新启动
        /// </summary>
        cDDC_PC_Restart,
        /// <summary>
        /// 卸载
        /// </summary>
        cDDC_PC_Unload,
        /// <summary>
        /// 重新载入
        /// </summary>
        cDDC_PC_Load,
        /// <summary>
        /// 中断
        /// </summary>
        cDDC_PC_Break,
        /// <summary>
        /// 错误
        /// </summary>
        cDDC_PC_Error
    }
}
