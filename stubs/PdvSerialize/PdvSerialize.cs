// Stands in for the native PdvSerialize.dll: one process-wide set of named fields, saved to and loaded from a record file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ClsSerializar
{
    /// <summary>
    /// Key/value record store. The file holds one "Field=Value" line per field, in the order the
    /// fields were first set; line breaks inside a value are written as \n and \r, a backslash as \\.
    /// </summary>
    public static class PdvSerialize
    {
        static readonly List<string> names = new List<string>();
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static bool Clear()
        {
            names.Clear();
            values.Clear();
            return true;
        }

        public static bool LoadFile(string FileName)
        {
            if (!File.Exists(FileName)) return false;
            Clear();
            foreach (string line in File.ReadAllLines(FileName, Encoding.UTF8))
            {
                int i = line.IndexOf('=');
                if (i < 0) continue;
                setValue(line.Substring(0, i), Unescape(line.Substring(i + 1)));
            }
            return true;
        }

        public static bool SaveFile(string FileName)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string name in names)
                sb.Append(name).Append('=').Append(Escape(values[name])).Append("\r\n");
            File.WriteAllText(FileName, sb.ToString(), Encoding.UTF8);
            return true;
        }

        public static bool setValue(string Field, string Value)
        {
            if (!values.ContainsKey(Field)) names.Add(Field);
            values[Field] = Value ?? "";
            return true;
        }

        public static string getValue(string Field)
        {
            string value;
            return values.TryGetValue(Field, out value) ? value : "";
        }

        public static string getFieldName(int Index)
        {
            return Index >= 0 && Index < names.Count ? names[Index] : "";
        }

        public static int getFieldCount()
        {
            return names.Count;
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n");
        }

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }
    }
}
