using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace BralaNex.Listen
{
	/// <summary>
	/// The network counterpart of KeyComm: asks a licence server for the licence code of a
	/// controller's unique ID. The server's address is the setting SERVER= in licenseserver.ini
	/// beside the program (default http://127.0.0.1:47390/). The request is
	///   GET &lt;SERVER&gt;license?uid=&lt;24 hex digits&gt;
	/// and a server that grants answers 200 with the 256-byte code as 512 hex digits; any other
	/// answer is a refusal whose body text is the reason.
	/// </summary>
	public class WebComm
	{
		public const string SettingFile = "licenseserver.ini";
		public const string DefaultServer = "http://127.0.0.1:47390/";

		private ToolStripStatusLabel tssLabel;
		private string server;
		private Thread thread;
		private HttpWebRequest request;
		private volatile bool revOk = false;
		private volatile bool revErrMessage = false;
		private string errMessage = "";
		private byte[] licenseCode;
		private byte[] uniqueID;

		public WebComm(ToolStripStatusLabel TssLabel)
		{
			tssLabel = TssLabel;
			server = readServer();
		}

		/// <summary>
		/// True once the server answered or the exchange failed.
		/// </summary>
		public bool GotResponse
		{
			get
			{
				return revOk;
			}
		}

		/// <summary>
		/// True when the answer was a refusal or the server could not be reached.
		/// </summary>
		public bool GotErrMessage
		{
			get
			{
				return revErrMessage;
			}
		}

		public string ErrorMessage
		{
			get
			{
				return errMessage;
			}
		}

		/// <summary>
		/// The code the server granted, or null.
		/// </summary>
		public byte[] LicenseCode
		{
			get
			{
				return licenseCode;
			}
		}

		/// <summary>
		/// Starts asking the server for the code of a 12-byte unique ID; the answer comes in on a
		/// worker thread and GotResponse turns true when it is in.
		/// </summary>
		public void makeLicenseCode(byte[] uniqID)
		{
			if (uniqID == null || uniqID.Length != 12)
			{
				return;
			}
			Close();
			uniqueID = (byte[])uniqID.Clone();
			licenseCode = null;
			errMessage = "";
			revErrMessage = false;
			revOk = false;
			showTip("License server " + server + " ...");
			thread = new Thread(new ThreadStart(ask));
			thread.IsBackground = true;
			thread.Start();
		}

		/// <summary>
		/// Stops a pending request.
		/// </summary>
		public void Close()
		{
			HttpWebRequest r = request;
			if (r != null)
			{
				try
				{
					r.Abort();
				}
				catch
				{
				}
			}
			if (thread != null)
			{
				thread.Join(2000);
				thread = null;
			}
		}

		private void ask()
		{
			string body;
			HttpStatusCode status = 0;
			try
			{
				request = (HttpWebRequest)WebRequest.Create(server.TrimEnd('/') + "/license?uid=" + LicenseCodeClass.toHex(uniqueID));
				request.Timeout = 5000;
				request.ReadWriteTimeout = 5000;
				using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
				{
					status = response.StatusCode;
					body = readBody(response);
				}
			}
			catch (WebException ex)
			{
				HttpWebResponse response = ex.Response as HttpWebResponse;
				if (response == null)
				{
					finish(null, ex.Message);
					return;
				}
				status = response.StatusCode;
				body = readBody(response);
				response.Close();
			}
			catch (Exception ex)
			{
				finish(null, ex.Message);
				return;
			}
			finally
			{
				request = null;
			}
			if (status != HttpStatusCode.OK)
			{
				finish(null, ((int)status).ToString() + " " + body);
				return;
			}
			byte[] code = LicenseCodeClass.fromHex(body, 256);
			if (code == null)
			{
				finish(null, "invalid answer");
				return;
			}
			finish(code, "");
		}

		private void finish(byte[] code, string message)
		{
			licenseCode = code;
			errMessage = message;
			revErrMessage = (code == null);
			revOk = true;
			showTip(code == null ? "License server: " + message : "License server: Ok");
		}

		private void showTip(string msg)
		{
			ToolStripStatusLabel label = tssLabel;
			if (label == null)
			{
				return;
			}
			ToolStrip owner = label.Owner;
			if (owner != null && owner.IsHandleCreated && owner.InvokeRequired)
			{
				owner.BeginInvoke(new MethodInvoker(delegate { label.Text = msg; }));
			}
			else if (owner == null || !owner.InvokeRequired)
			{
				label.Text = msg;
			}
		}

		private static string readBody(HttpWebResponse response)
		{
			try
			{
				using (StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
				{
					return sr.ReadToEnd().Trim();
				}
			}
			catch
			{
				return "";
			}
		}

		/// <summary>
		/// licenseserver.ini holds lines "KEY=value"; SERVER= is the server's address.
		/// </summary>
		private static string readServer()
		{
			string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SettingFile);
			try
			{
				if (File.Exists(file))
				{
					foreach (string line in File.ReadAllLines(file))
					{
						string t = line.Trim();
						if (t.StartsWith("SERVER=", StringComparison.OrdinalIgnoreCase) && t.Length > 7)
						{
							return t.Substring(7).Trim();
						}
					}
				}
			}
			catch
			{
			}
			return DefaultServer;
		}
	}
}
