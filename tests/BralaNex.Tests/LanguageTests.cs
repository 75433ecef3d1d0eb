using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Text.RegularExpressions;
using System.Threading;
using Language;
using Xunit;

namespace BralaNex.Tests
{
	// LangTools keeps its state in statics and writes Language.conf beside the exe; each test
	// points StartupPath at a folder of its own and puts back the path, the thread's culture and
	// an unloaded table, so the next lookup anywhere loads afresh. The collection runs alone, so
	// no other test looks up a text meanwhile.
	[CollectionDefinition("LangTools", DisableParallelization = true)]
	public class LangToolsCollection
	{
	}

	[Collection("LangTools")]
	public class LanguageTests : IDisposable
	{
		private readonly string savedStartupPath = LangTools.StartupPath;
		private readonly CultureInfo savedCulture = Thread.CurrentThread.CurrentUICulture;
		private readonly string dir = Path.Combine(Path.GetTempPath(), "lang_" + Path.GetRandomFileName());

		public LanguageTests()
		{
			Directory.CreateDirectory(dir);
			LangTools.StartupPath = dir;
		}

		public void Dispose()
		{
			LangTools.RM = null;
			LangTools.StartupPath = savedStartupPath;
			Thread.CurrentThread.CurrentUICulture = savedCulture;
			Directory.Delete(dir, true);
		}

		[Fact]
		public void LookupFollowsTheChosenLanguage()
		{
			LangTools.LanguageType = "zh-TW";
			Assert.Equal("錯誤", LangTools.GetString("sError"));
			LangTools.LanguageType = "zh-CN";
			Assert.Equal("错误", LangTools.GetString("sError"));
			LangTools.LanguageType = "en-US";
			Assert.Equal("Error", LangTools.GetString("sError"));
		}

		[Fact]
		public void MissingKeyGivesQuestionMarkAndKey()
		{
			LangTools.LanguageType = "zh-TW";
			Assert.Equal("?sNoSuchKey", LangTools.GetString("sNoSuchKey"));
			Assert.Equal("?sNoSuchKey", LangTools.GetString("sNoSuchKey", "x"));
			Assert.Equal("?sNoSuchKey", LangTools.GetStringWithoutShortcut("sNoSuchKey"));
		}

		[Fact]
		public void GetStringPutsTheValueForPercentS()
		{
			LangTools.LanguageType = "en-US";
			Assert.Equal("Change the language to 简体中文?", LangTools.GetString("sRUChangLanguage", "简体中文"));
			LangTools.LanguageType = "zh-TW";
			Assert.Equal("R5 已經定義過", LangTools.GetString("sVariableHasDef", "R5"));
		}

		[Fact]
		public void GetStringWithoutShortcutCutsIt()
		{
			LangTools.LanguageType = "zh-TW";
			Assert.Equal("檔案(&F)", LangTools.GetString("sFile"));
			Assert.Equal("檔案", LangTools.GetStringWithoutShortcut("sFile"));
			LangTools.LanguageType = "en-US";
			Assert.Equal("Send to DDC", LangTools.GetStringWithoutShortcut("sSendToDDC"));
		}

		[Fact]
		public void ChosenLanguageIsReadBackOnTheNextStart()
		{
			LangTools.LanguageType = "zh-CN";
			Assert.Contains("Type=\"zh-CN\"", File.ReadAllText(Path.Combine(dir, "Language.conf")));

			// A new start: the culture says English, the file says zh-CN, and the file wins.
			Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
			LangTools.RM = null;
			Assert.Equal("错误", LangTools.GetString("sError"));
			Assert.Equal("zh-CN", LangTools.LanguageType);

			// A Type outside zh-TW, zh-CN and en-US is ignored and the culture's choice stands.
			File.WriteAllText(Path.Combine(dir, "Language.conf"), "<ICDTLANG><Language Type=\"fr-FR\"/></ICDTLANG>");
			Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-TW");
			LangTools.LoadLanguage();
			Assert.Equal("zh-TW", LangTools.LanguageType);
			Assert.Equal("錯誤", LangTools.GetString("sError"));
		}

		// MakeLang translates into the zh-TW it shows checked, without a click on it.
		[Fact]
		public void MakeLangStartsWithTheShownLanguage()
		{
			LangTools.LanguageType = "en-US";
			using (MakeLang form = new MakeLang())
			{
				Assert.Equal("錯誤", LangTools.GetString("sError"));
			}
		}

		// A table saved as CSV (NTC, Modbus Master) comes back as it was, Chinese text included.
		[Fact]
		public void CsvTableComesBackAsSaved()
		{
			string file = Path.Combine(dir, "table.csv");
			string[][] cases = { new[] { "zh-CN", "温度设定" }, new[] { "en-US", "溫度設定" } };
			foreach (string[] c in cases)
			{
				LangTools.LanguageType = c[0];
				Assert.True(BralaNex.Utility.CSV_Tool.toCSV(file, new List<string[]> { new[] { c[1], "1" } }, null));
				bool isError;
				Assert.Equal(new[] { c[1], "1" }, BralaNex.Utility.CSV_Tool.fromCSV(file, out isError)[0]);
			}
		}

		// Every key the sources look up with a literal is in each of the three tables itself, not
		// only through the fallback to English.
		[Fact]
		public void EveryLookedUpKeyIsInEachTable()
		{
			DirectoryInfo root = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
			while (!Directory.Exists(Path.Combine(root.FullName, "BralaNex")))
			{
				root = root.Parent;
			}
			SortedSet<string> keys = new SortedSet<string>();
			foreach (string part in new string[] { "BralaNex", "Language" })
			{
				foreach (string file in Directory.GetFiles(Path.Combine(root.FullName, part), "*.cs", SearchOption.AllDirectories))
				{
					foreach (Match m in Regex.Matches(File.ReadAllText(file), "LangTools\\.GetString(?:WithoutShortcut)?\\(\"(\\w+)\""))
					{
						keys.Add(m.Groups[1].Value);
					}
				}
			}
			Assert.True(keys.Count >= 274);
			ResourceManager rm = new ResourceManager("Language.ICDT", typeof(LangTools).Assembly);
			foreach (string lang in new string[] { "", "zh-TW", "zh-CN" })
			{
				ResourceSet table = rm.GetResourceSet(new CultureInfo(lang), true, false);
				List<string> missing = new List<string>();
				foreach (string key in keys)
				{
					if (table.GetString(key) == null)
					{
						missing.Add(key);
					}
				}
				Assert.True(missing.Count == 0, lang + ": " + string.Join(", ", missing));
			}
		}
	}
}
