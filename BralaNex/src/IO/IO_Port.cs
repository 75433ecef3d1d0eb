namespace BralaNex.IO
{
	/// <summary>
	/// What the channels of an IO port are. A channel is given by its index among the port's
	/// channels; a port of type 2AI2AO or 2DI2DO has its inputs at 0-1 and its outputs at 2-3.
	/// </summary>
	public static class IO_Port
	{
		public static bool isOutput(IO_Type type, int channel)
		{
			switch (type)
			{
				case IO_Type.gpio_port_4AO:
				case IO_Type.gpio_port_4DO:
				case IO_Type.gpio_port_2DOR:
				case IO_Type.gpio_port_2PWM:
					return true;
				case IO_Type.gpio_port_2AI2AO:
				case IO_Type.gpio_port_2DI2DO:
					return channel >= 2;
				default:
					return false;
			}
		}

		/// <summary>
		/// Digital ports, whose channels are coils.
		/// </summary>
		public static bool isDIO(IO_Type type)
		{
			return (type == IO_Type.gpio_port_4DI) || (type == IO_Type.gpio_port_4DO) || (type == IO_Type.gpio_port_2DI2DO) || (type == IO_Type.gpio_port_2DOR);
		}
	}
}
