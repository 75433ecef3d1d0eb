using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace BralaNex.Listen
{
	/// <summary>
	/// A set of licence codes, each 256 bytes, keyed by the controller's 12-byte unique ID, and
	/// its .lcs file. The .lcs format is defined here only: a UTF-8 text file whose first line is
	/// "LCS 1", then one line per code:
	///   UID,CODE,DATE
	/// UID is the unique ID as 24 hex digits, CODE the licence code as 512 hex digits or empty for
	/// a unique ID saved without a code yet, DATE the issue time "yyyy-MM-dd HH:mm:ss" or empty
	/// when the code came without one. Blank lines are ignored; a unique ID appears at most once.
	/// </summary>
	public class LicenseCodeClass
	{
		private const string Header = "LCS 1";
		private const string DateFormat = "yyyy-MM-dd HH:mm:ss";
		private const int UniqueIdLength = 12;
		private const int LicenseCodeLength = 256;

		private List<byte[]> uniqueIds = new List<byte[]>();
		private List<byte[]> licenseCodes = new List<byte[]>();
		private List<string> dates = new List<string>();
		private string licenseMessage = null;

		/// <summary>
		/// An empty set.
		/// </summary>
		public LicenseCodeClass()
		{
		}

		/// <summary>
		/// Loads a .lcs file. A missing file gives an empty set, so codes can be added and saved to
		/// a new file. A file that is not a valid .lcs leaves the set empty and LicenseMessage says
		/// why.
		/// </summary>
		public LicenseCodeClass(string fileName)
		{
			if (!File.Exists(fileName))
			{
				return;
			}
			string[] lines;
			try
			{
				lines = File.ReadAllLines(fileName, Encoding.UTF8);
			}
			catch (Exception ex)
			{
				licenseMessage = ex.Message;
				return;
			}
			bool gotHeader = false;
			for (int i = 0; i < lines.Length; i++)
			{
				string line = lines[i].Trim();
				if (line == "")
				{
					continue;
				}
				if (!gotHeader)
				{
					if (line != Header)
					{
						licenseMessage = "not a .lcs file";
						break;
					}
					gotHeader = true;
					continue;
				}
				string[] fields = line.Split(',');
				byte[] uid = (fields.Length == 3) ? fromHex(fields[0].Trim(), UniqueIdLength) : null;
				byte[] code = (fields.Length == 3) ? fromHex(fields[1].Trim(), LicenseCodeLength) : null;
				if (uid == null || (code == null && fields[1].Trim() != ""))
				{
					licenseMessage = "line " + (i + 1).ToString() + " is not UID,CODE,DATE";
					break;
				}
				if (indexOf(uid) >= 0)
				{
					licenseMessage = "line " + (i + 1).ToString() + " repeats a unique ID";
					break;
				}
				uniqueIds.Add(uid);
				licenseCodes.Add(code);
				dates.Add(fields[2].Trim());
			}
			if (licenseMessage == null && !gotHeader)
			{
				licenseMessage = "not a .lcs file";
			}
			if (licenseMessage != null)
			{
				uniqueIds.Clear();
				licenseCodes.Clear();
				dates.Clear();
			}
		}

		/// <summary>
		/// Null when the file loaded well (or did not exist); otherwise why it was refused.
		/// </summary>
		public string LicenseMessage
		{
			get
			{
				return licenseMessage;
			}
		}

		/// <summary>
		/// Adds a unique ID without a code (the unique-ID save). False if the ID is already in the
		/// set or is not 12 bytes.
		/// </summary>
		public bool AddUniqueId(byte[] uniqueId)
		{
			if (uniqueId == null || uniqueId.Length != UniqueIdLength || indexOf(uniqueId) >= 0)
			{
				return false;
			}
			uniqueIds.Add((byte[])uniqueId.Clone());
			licenseCodes.Add(null);
			dates.Add("");
			return true;
		}

		/// <summary>
		/// Adds a code for a unique ID, or fills in the code of an ID saved without one. False if
		/// the ID already has a code, or the ID is not 12 bytes, or the code not 256 bytes.
		/// </summary>
		public bool AddLicenseCode(byte[] uniqueId, byte[] licenseCode)
		{
			return add(uniqueId, licenseCode, "");
		}

		/// <summary>
		/// Adds a code with the time the key issued it (KeyComm's export).
		/// </summary>
		public bool AddLicenseCode(byte[] uniqueId, LicenseCodeDateTime licenseCode)
		{
			if (licenseCode == null)
			{
				return false;
			}
			return add(uniqueId, licenseCode.LicenseCode, licenseCode.Date.ToString(DateFormat, CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// The code stored for a unique ID, or null when the set holds none for it.
		/// </summary>
		public byte[] GetLicenseCode(byte[] uniqueId)
		{
			int i = indexOf(uniqueId);
			if (i < 0 || licenseCodes[i] == null)
			{
				return null;
			}
			return (byte[])licenseCodes[i].Clone();
		}

		/// <summary>
		/// Writes the set as a .lcs file; false if the file cannot be written.
		/// </summary>
		public bool Save(string fileName)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(Header).Append("\r\n");
			for (int i = 0; i < uniqueIds.Count; i++)
			{
				sb.Append(toHex(uniqueIds[i])).Append(',').Append(licenseCodes[i] == null ? "" : toHex(licenseCodes[i])).Append(',').Append(dates[i]).Append("\r\n");
			}
			try
			{
				File.WriteAllText(fileName, sb.ToString(), new UTF8Encoding(false));
				return true;
			}
			catch
			{
				return false;
			}
		}

		private bool add(byte[] uniqueId, byte[] licenseCode, string date)
		{
			if (uniqueId == null || uniqueId.Length != UniqueIdLength || licenseCode == null || licenseCode.Length != LicenseCodeLength)
			{
				return false;
			}
			int i = indexOf(uniqueId);
			if (i >= 0)
			{
				if (licenseCodes[i] != null)
				{
					return false;
				}
				licenseCodes[i] = (byte[])licenseCode.Clone();
				dates[i] = date;
				return true;
			}
			uniqueIds.Add((byte[])uniqueId.Clone());
			licenseCodes.Add((byte[])licenseCode.Clone());
			dates.Add(date);
			return true;
		}

		private int indexOf(byte[] uniqueId)
		{
			if (uniqueId == null)
			{
				return -1;
			}
			for (int i = 0; i < uniqueIds.Count; i++)
			{
				byte[] u = uniqueIds[i];
				if (u.Length != uniqueId.Length)
				{
					continue;
				}
				int j = 0;
				while (j < u.Length && u[j] == uniqueId[j])
				{
					j++;
				}
				if (j == u.Length)
				{
					return i;
				}
			}
			return -1;
		}

		internal static string toHex(byte[] data)
		{
			StringBuilder sb = new StringBuilder(data.Length * 2);
			foreach (byte b in data)
			{
				sb.Append(b.ToString("X2"));
			}
			return sb.ToString();
		}

		internal static byte[] fromHex(string text, int length)
		{
			if (text.Length != length * 2)
			{
				return null;
			}
			byte[] data = new byte[length];
			for (int i = 0; i < length; i++)
			{
				if (!byte.TryParse(text.Substring(i * 2, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out data[i]))
				{
					return null;
				}
			}
			return data;
		}
	}
}
