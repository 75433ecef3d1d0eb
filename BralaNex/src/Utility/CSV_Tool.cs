/*
 * Saves and loads tables of string rows as comma-separated text files, encoded in a code page
 * chosen from the UI language. toCSV writes optional description lines, then one line per row,
 * escaping commas and slashes inside fields. fromCSV decodes the file, drops comments, trailing
 * commas and blank lines, splits on commas and reverses the escaping. Both report file or encoding
 * failures with a message box instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace BralaNex.Utility
{
    public static class CSV_Tool
    {
        /// <summary>
        /// Only zh-CN selects GB2312; every other language name maps to Big5.
        /// </summary>
        private static string GetCodeType()
        {
            if (Language.LangTools.LanguageType == "zh-CN")
                return "GB2312";
            else
                return "BIG5"; /// English uses Big5 too, so Chinese text saved there comes back
        }

        /// <summary>
        /// When the file is missing it returns null with isError true and shows no message; after
        /// an exception the returned list is null or holds the rows parsed before it.
        /// </summary>
        public static List<string[]> fromCSV(string filename , out bool isError)
        {
            List<string[]> lst = null;
            if (System.IO.File.Exists(filename))
            {
                try
                {
                    byte[] buffer=null;

                    using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
                    {
                        buffer = new byte[fs.Length];
                        fs.Read(buffer, 0, (int)fs.Length);
                    }
                    byte[] utf8bytes;
                    // The file is read in the code page toCSV writes: GB2312 for zh-CN, Big5
                    // otherwise (GetCodeType); Big5 reads an ASCII file as ASCII does.
                    if(Language.LangTools.LanguageType == "en-US")
                    {
                        utf8bytes = System.Text.Encoding.Convert(
                            System.Text.Encoding.GetEncoding(GetCodeType()),
                            System.Text.Encoding.UTF8, buffer);
                    }
                    else
                    {
                        utf8bytes= System.Text.Encoding.Convert(
                            System.Text.Encoding.GetEncoding(GetCodeType()), 
                            System.Text.Encoding.UTF8 , buffer);
                    }

                    // The bytes are converted to UTF-8 and then decoded, so the string holds the
                    // code page's text.
                    System.Text.UTF8Encoding utf = new System.Text.UTF8Encoding();
                    string str = utf.GetString(utf8bytes);


                    lst = new List<string[]>();
                    // Lines are split on '\n' only; Trim then removes a trailing '\r' and
                    // surrounding blanks.
                    string[] allstrings = str.Split('\n');
                    foreach (string astr in allstrings)
                    {
                        string t = astr;
                        t = t.Trim();
                        
                        // Anything after "//" is treated as a comment; toCSV writes a field's
                        // "/" as "%2F".
                        int l = t.IndexOf("//");
                        if (l >= 0)
                            t = t.Substring(0, l).Trim();

                        // Trailing commas are dropped before splitting, so "a,b,," yields two
                        // fields and a line of only commas is skipped as empty.
                        while (t.EndsWith(","))
                        {
                            t = t.Substring(0, t.Length - 1);
                        }

                        char[] tmp = new char[] { ',' };

                        if (t.Equals(String.Empty))
                            continue;

                        // Empty fields inside a line are kept: "a,,b" yields "a", "" and "b".
                        string[] thestring = t.Split(tmp);
                        for (int i = 0; i < thestring.Length; i++)
                        {
                            thestring[i] = thestring[i].Trim();
                            // Literal commas and slashes are stored as "%2C" and "%2F" and
                            // restored here, matching toCSV.
                            thestring[i] = thestring[i].Replace("%2C", ",").Replace("%2F", "/");
                        }
                        lst.Add(thestring);
                    }
                    isError = false;
                }
                catch
                {

                    System.Windows.Forms.MessageBox.Show(Language.LangTools.GetString("sOpenCSVFault") , Language.LangTools.GetString("sError"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    isError = true;
                }

            }
            else
            {
                isError = true;
            }


            return lst;

        }

        /// <summary>
        /// Returns false when data is null or empty, when nothing ends up to be written, or when
        /// writing fails.
        /// </summary>
        public static bool toCSV(string filename, List<string[]> data, string[] Description)
        {
            if (data == null || data.Count == 0) return false;
            string strbuffer = "";


            // Description lines are written unescaped, so fromCSV reads them back as data rows
            // unless a "//" makes them comments.
            if (Description != null)
            {
                foreach (string str in Description)
                {
                    strbuffer += str + "\n";
                }
            }

            foreach (string[] strs in data)
            {
                string aline = "";
                foreach (string str in strs)
                {
                    // Commas in a field are escaped as "%2C" so they don't split the field on
                    // reading, and slashes as "%2F" so "//" doesn't start a comment.
                    aline += str.Trim().Replace(",", "%2C").Replace("/", "%2F") + ",";
                }
                // A row with no fields leaves aline empty, so that row is not written.
                if (aline.EndsWith(","))
                {
                    aline = aline.Substring(0, aline.Length - 1);
                    strbuffer += aline + "\n";
                }
            }
            if (strbuffer != "")
            {
                try
                {

                    // The file is written in the language's code page (GetCodeType), the one
                    // fromCSV reads it in.
                    byte[] encoded = Encoding.Convert(Encoding.Unicode, Encoding.GetEncoding(GetCodeType()), Encoding.Unicode.GetBytes(strbuffer));
                    // FileMode.Create replaces any existing file; each line ends in '\n' alone.
                    using (FileStream fs = new FileStream(filename, FileMode.Create))
                    {
                        fs.Write(encoded, 0, encoded.Length);
                    }
                    return true;
                }
                catch
                {
                    System.Windows.Forms.MessageBox.Show(Language.LangTools.GetString("sOpenCSVFault"), Language.LangTools.GetString("sError"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
            return false;

        }

    }

}
