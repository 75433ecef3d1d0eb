namespace BralaNex.Comm
{
    /// <summary>
    /// The numeric values are fixed explicitly, so new states must keep 0 to 3 unchanged.
    /// </summary>
    public enum DdcSecuriry
    {
        Locked = 0,
        Unlocked = 1,
        WriteOnly = 2,
        Error = 3,
    }
   
    /// <summary>
    /// 执行命令
    /// </summary>
    public enum toDo
    {
        /// <summary>
        /// 停止执行
        /// </summary>
        Stop,
        /// <summary>
        /// 读取一般状态
        /// </summary>
        ReadNormal,
        /// <summary>
        /// 读取DDC状态
        /// </summary>
        ReadDDC,
        /// <summary>
        /// 写入一般寄存器
        /// </summary>
        WriteNormalRegister,
        /// <summary>
        /// 写入一般线圈
        /// </summary>
        WriteNormalCoil,
        /// <summary>
        /// 写入系统寄存器
        /// </summary>
        WriteSystemRegister,
        /// <summary>
        /// 写入DDC,指二进制下载模式(DDC8及DDC32)
        /// </summary>
        WriteDDC,
        /// <summary>
        ///  写入系统时间
        /// </summary>
        WriteTime,
        /// <summary>
        ///  写入系统NTC
        /// </summary>
        WriteNTC,
        /// <summary>
        /// 读取系统NTC
        /// </summary>
        ReadNTC,
        /// <summary>
        ///  写入RF设备
        /// </summary>
        WriteRF,
        /// <summary>
        ///  读取RF设备
        /// </summary>
        ReadRF,
        /// <summary>
        ///  写入BACnet
        /// </summary>
        WriteBACnet,
        /// <summary>
        ///  读取BACnet
        /// </summary>
        ReadBACnet,
        /// <summary>
        ///  停止DDC8执行
        /// </summary>
        StopDDC,
        /// <summary>
        ///  运行DDC8执行
        /// </summary>
        RunDDC,
        /// <summary>
        /// DDC8单步执行
        /// </summary>
        StepDDC,
        /// <summary>
        ///  DDC8中断设置
        /// </summary>
        BreakDDC,
        /// <summary>
        /// DDC8擦除
        /// </summary>
        EraseDDC,
        /// <summary>
        /// 读取唯一的ID
        /// </summary>
        ReadUniqueId,
        /// <summary>
        /// 读取唯授权码
        /// </summary>
        ReadLicenseCode,
        /// <summary>
        /// 写入唯授权码
        /// </summary>
        WriteLicenseCode,
        /// <summary>
        /// 设置访问的通讯类型
        /// </summary>
        SetCommType,
        /// <summary>
        /// 读取访问的通讯类型
        /// </summary>
        GetCommType,
        /// <summary>
        /// 下载内置固件
        /// </summary>
        SendFirmware,

        /// <summary>
        /// These three commands get values after SendFirmware; inserting members above them
        /// renumbers them.
        /// </summary>
        ReadTranslator,

        WriteTranslator,
        ReadGwState,
        /// <summary>
        /// Nothing scheduled: the idle value Stop under the name callers test.
        /// </summary>
        None = Stop,
    };
    /// <summary>
    /// 在BACnet头中的错误码
    /// </summary>
    public enum Exception_Codes
    {
        /// <summary>
        /// 无错误
        /// </summary>
        OK,          // 0x00
        /// <summary>
        /// 不支持的功能码
        /// </summary>
        ILLEGAL_FUNCTION,      // 0x01
        /// <summary>
        /// 无效地址
        /// </summary>
        ILLEGAL_DATA_ADDRESS,  // 0x02
        /// <summary>
        /// 非法数据
        /// </summary>
        ILLEGAL_DATA_VALUE,    // 0x03
        /// <summary>
        /// 不支持写入,只读
        /// </summary>
        SLAVE_DEVICE_FAILURE,  // 0x04
        /// <summary>
        /// 确认,正常应答回复
        /// </summary>
        ACKNOWLEDGE,          // 0x05
        /// <summary>
        /// 从机忙
        /// </summary>
        Server_Busy,         // 0x06
        /// <summary>
        /// The gap after Server_Busy is deliberate; Targeted_Dev_Failed follows as 0x0B.
        /// </summary>
        Gateway_Problem = 0x0A,
        /// <summary>
        /// 无响应
        /// </summary>
        Targeted_Dev_Failed,
        /// <summary>
        /// Local communication errors start at 20 so they never collide with codes reported by the
        /// device.
        /// </summary>
        NoResponse = 0x14,    // 20
        /// <summary>
        /// 数据错误
        /// </summary>
        DataError,         // 21
        /// <summary>
        /// 数据不足
        /// </summary>
        DataTooShort,     // 22
        /// <summary>
        /// 发送错误
        /// </summary>
        TxError,          // 23
        /// <summary>
        /// 头格式错误
        /// </summary>
        HeadDataError,   // 24
        /// <summary>
        /// 功能码错误
        /// </summary>
        FunctionError,   // 25
        /// <summary>
        /// ID错误
        /// </summary>
        UnitIdError,    // 26
        /// <summary>
        /// 数据长度错误
        /// </summary>
        DataLengthError,// 27 
        /// <summary>
        /// 写入故障
        /// </summary>
        WriteFault,   // 28
        /// <summary>
        /// 其他故障
        /// </summary>
        Other,        // 29
        /// <summary>
        /// 未知故障
        /// </summary>
        Unknow,        // 30 Unknow

        /// <summary>
        /// Value 31 is left unused between Unknow and these alignment and address errors.
        /// </summary>
        MustAlign128 = 32,
        MustLength128 = 33,
        UnknowAddr = 34,

        /// <summary>
        /// 无法确定
        /// </summary>
        ProcessFailure=35,
    }

}
