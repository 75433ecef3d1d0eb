using System.IO;
using BralaNex.Listen;
using Xunit;

namespace BralaNex.Tests
{
	public class FirmwareTests
	{
		// The upgrade starts only with a file whose checksum holds; a file whose last two bytes
		// are not its checksum, or a missing file, leaves Ok false, so nothing is sent.
		[Fact]
		public void FileWithoutMatchingChecksumIsRefused()
		{
			string file = Path.GetTempFileName();
			try
			{
				byte[] data = new byte[200];
				for (int i = 0; i < data.Length; i++)
				{
					data[i] = (byte)(i * 7);
				}
				File.WriteAllBytes(file, data);
				Assert.False(new Firmware(file).Ok);
				Assert.Null(new Firmware(file).Code);
			}
			finally
			{
				File.Delete(file);
			}
			Assert.False(new Firmware(file).Ok);
		}
	}
}
