/*
 * Holds the progress state of a firmware operation in static fields. showStep replaces Message,
 * showNext appends a dot to it, and showMessage sets the final text together with Finish and
 * Error, which nothing here resets.
 */
namespace BralaNex.Comm
{
	public static class firmwareutility
	{
		public static void showMessage(string message, bool error)
		{
			Message = message;
			Finish = true;
            Error = error;
		}
		public static void showStep(string step)
		{
			Message = step;
		}
		public static void showNext()
		{
			Message += ".";
		}
		public static void setCommData(bool forTx, byte[] data, bool isError)
		{
		}
		public static void setCommData(bool forTx, byte[] data)
		{
			setCommData(forTx,data,false);
		}
		public static bool Finish = false;
		public static bool Error = false;
		public static string Message = "";
	}
}
