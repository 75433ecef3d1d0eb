/*
 * Helpers for DDC file names: the file and project extensions with their dialog filters, replacing
 * invalid characters, and splitting paths into parent folder and bare name. The path helpers catch
 * errors and return a fallback value instead of throwing.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace BralaNex.Project {
	public static class UtilityClass {
		public static readonly string ddcFileExtension = ".ddc";
		/// <summary>
		/// Yields "DDC File(*.ddc)|*.ddc", the description and pattern pair used by file dialogs.
		/// </summary>
		public static readonly string ddcFileFilter = "DDC File(*" + ddcFileExtension + ")|" + "*" + ddcFileExtension;

		public static readonly string ddcProjectExtension = ".ddcp";
		public static readonly string ddcProjectFilter = "DDC Project(*" + ddcProjectExtension + ")|" + "*" + ddcProjectExtension;

		/// <summary>
		/// Replaces every character that is invalid in file names or paths with "_"; on Windows,
		/// "a:b?.ddc" becomes "a_b_.ddc".
		/// </summary>
		public static string ValidFileName(string pName) {
			string regexSearch = new string(Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars());
			Regex removeInvalidChars = new Regex(string.Format("[{0}]", Regex.Escape(regexSearch)));
			return removeInvalidChars.Replace(pName, "_");
		}

		/// <summary>
		/// True only for a non-empty name that ValidFileName leaves unchanged.
		/// </summary>
		public static bool isValidFileName(string pName) {
			if (pName.Equals(string.Empty)) {
				return false;
			}
			else {
				return pName.Equals(UtilityClass.ValidFileName(pName));
			}
		}

		/// <summary>
		/// Returns the full path of the parent folder; for a root, whose Parent is null, or for an
		/// invalid path, the exception is caught and the input comes back unchanged.
		/// </summary>
		public static string getPathParent(string pName) {
			try {
				DirectoryInfo d = new DirectoryInfo(pName);
				return d.Parent.FullName;
			}
			catch {
				return pName;
			}
		}

		/// <summary>
		/// Strips only the last extension, so "pump.ddcp" gives "pump" and "a.tar.gz" gives
		/// "a.tar"; an invalid path gives "".
		/// </summary>
		public static string getFileName(string pName) {
			try {
				FileInfo f = new FileInfo(pName);
				return f.Name.Substring(0, (f.Name.Length - f.Extension.Length));
			}
			catch {
			}
			return "";
		}
	}

}
