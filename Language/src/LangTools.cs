/*
 * Picks a UI language, saves it to an XML file beside the executable, and looks up localized
 * strings through a ResourceManager. LoadLanguage first takes the thread's UI culture when
 * EnableEnglish is set. A Language element in the config file then overrides it, and finally the
 * string table is built. The GetString overloads call LoadLanguage lazily while rm is null.
 * Setting LanguageType saves the file and rebuilds the table.
 */
using System;
using System.Text;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.IO;

namespace Language
{
    public static class LangTools
    {
        /// <summary>
        /// Stays null until LoadLanguage, the LanguageType setter or the RM setter assigns it; the
        /// lookups treat null as the signal to load.
        /// </summary>
        private static ResourceManager rm = null;
        private static String languageType = "zh-TW";
        private static String rootNodeName = "ICDTLANG";
        /// <summary>
        /// Rebuilt from StartupPath on every read, so changing StartupPath before loading or saving
        /// moves the file.
        /// </summary>
        private static String LangFileName { get { return StartupPath + "\\Language.conf"; } }
        public static String StartupPath = Application.StartupPath;
        private static TestLang testLang = new TestLang();
        /// <summary>
        /// When false, LoadLanguage keeps the current languageType (initially zh-TW) unless the
        /// file names a supported one.
        /// </summary>
        public static Boolean EnableEnglish = true;

        public static bool isZhTw
        {
            get { return languageType.Equals("zh-TW"); }
        }
        public static bool isZhCN
        {
            get { return languageType.Equals("zh-CN"); }
        }
        /// <summary>
        /// Any languageType other than the two Chinese ones, such as en-US, maps to ASCII.
        /// </summary>
        public static String CodeType
        {
            get
            {
                if (languageType == "zh-CN")
                    return "GB2312";
                else if (languageType == "zh-TW")
                    return "BIG5";
                else
                    return "ASCII";
            }
        }
        public static void LoadLanguage()
        {
            String s;
            if (EnableEnglish)
            {
                // Only zh-TW and zh-CN are kept as they are; for example, fr-FR becomes en-US.
                s = Thread.CurrentThread.CurrentUICulture.Name;
                if (s.Equals("zh-TW") || s.Equals("zh-CN"))
                    languageType = s;
                else
                    languageType = "en-US";
            }
            FileInfo fi = new FileInfo(LangFileName);
            if (fi.Exists)
            {
                try
                {
                    XmlDocument xmldoc = new XmlDocument();
                    xmldoc.Load(LangFileName);
                    // A missing root throws, and so does a non-element child at the cast below.
                    // The empty catch ends the scan, and any Type already read stays in effect.
                    XmlNodeList childnodes = xmldoc.SelectSingleNode(rootNodeName).ChildNodes;
                    foreach (XmlNode xmlnode in childnodes)
                    {
                        XmlElement el = (XmlElement)xmlnode;
                        // If several Language elements hold supported types, the last one wins;
                        // unsupported values are ignored.
                        if (el.Name == "Language")
                        {
                            String value = el.GetAttribute("Type");
                            if (value.Equals("zh-CN") || value.Equals("en-US") || value.Equals("zh-TW"))
                                languageType = value;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            testLang.setLang(languageType);
            // The resource base name is fixed; only the thread culture set by testLang.setLang chooses
            // which satellite resources are read, so this must run after setLang.
            rm = new ResourceManager("Language.ICDT", testLang.GetType().Assembly);
        }

        /// <summary>
        /// Rewrites the whole file with just the root and one Language element. Failure shows a box
        /// whose title comes from GetString, which may itself trigger LoadLanguage.
        /// </summary>
        private static bool saveLanguage(String LangType)
        {
            try
            {

                XmlDocument langdoc = new XmlDocument();
                XmlElement root = langdoc.CreateElement(rootNodeName);
                XmlElement lang = langdoc.CreateElement("Language");
                lang.SetAttribute("Type", LangType);
                root.AppendChild(lang);
                langdoc.AppendChild(root);
                langdoc.Save(LangFileName);
                return true;
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.ToString(), GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return false;
        }

        public static String LanguageType
        {
            get
            {
                return languageType;
            }

            set
            {
                // Unlike LoadLanguage, the value is not checked against the supported types. The
                // bool from saveLanguage is discarded, so a failed save is only shown in the
                // message box.
                languageType = value;
                testLang.setLang(value);
                saveLanguage(value);
                rm = new ResourceManager("Language.ICDT", testLang.GetType().Assembly);
            }
        }

        public static ResourceManager RM
        {
            set
            {
                // Assigning null makes the next GetString call reload from the culture and the
                // file.
                rm = value;
            }
        }

        public static String GetString(String txt)
        {
            try
            {
                if (rm == null)
                    LoadLanguage();
                return rm.GetString(txt) ?? "?" + txt;
            }
            catch 
            {
                // A missing table throws, and the caller gets "?" plus the key; a missing key gives
                // the same through "??" here, and in the overloads below through the null that
                // Replace or IndexOf throws on.
                return "?" + txt;
            }
        }
        public static String GetString(String txt, String replaceWith)
        {
            try
            {
                if (rm == null)
                    LoadLanguage();
                String s = rm.GetString(txt);
                // Every "%s" is replaced; for example, "Open %s" with "a.txt" gives "Open a.txt".
                return s.Replace("%s", replaceWith);
            }
            catch
            {
                return "?" + txt;
            }
        }

        public static String GetStringWithoutShortcut(String txt)
        {
            try
            {
                if (rm == null)
                    LoadLanguage();
                String s = rm.GetString(txt);
                int index;

                index = s.IndexOf("(&");

                // "File(&F)" gives index 4 and returns "File". With "(&" at index 0, the text
                // falls through to Replace, so "(&F)" becomes "(F)".
                if (index > 0)
                {
                    return s.Substring(0, index);
                }
                // Strips plain access-key markers; for example, "&Open" becomes "Open".
                return s.Replace("&", "");
            }
            catch
            {
                return "?" + txt;
            }
        }


    }


}
