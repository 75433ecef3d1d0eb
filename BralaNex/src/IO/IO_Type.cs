/*
 * Lists the layouts an I/O port can take, numbered 0 to 11, with gpio_port_Error as the last
 * value.
 */
using BralaNex.DDC;
namespace BralaNex.IO
{
    /// <summary>
    /// 输入输出类型
    /// </summary>
    public enum IO_Type
    {
        gpio_port_None=0,
        gpio_port_4AI=1,
        gpio_port_4AO = 2,
        gpio_port_2AI2AO = 3,
        gpio_port_4DI = 4,
        gpio_port_4DO = 5,
        gpio_port_2DI2DO = 6,//i1,i2,o1,o2
        gpio_port_2DOR = 7,//o3,o4
        gpio_port_2PWM = 8,//o5,o6
        gpio_port_SPI = 9,
        gpio_port_4AI16 = 10,
        gpio_port_Error=11
    }

}
