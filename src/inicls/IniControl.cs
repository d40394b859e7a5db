/*
 * Reads one value from a UTF-8 INI file by scanning its lines in order and tracking whether the
 * current line lies inside the requested section, so that the first matching key there wins.
 */
using System;
using System.IO;
using System.Text;

namespace inicls
{
    /// <summary>
    /// INI 파일 읽기 (UTF-8).
    /// </summary>
    public static class IniControl
    {
        /// <summary>
        /// [section]의 key= 값을 돌려준다. 파일, 섹션, 키가 없으면 "" (GetPrivateProfileString의 빈 기본값과 같음).
        /// </summary>
        public static string getIni(string path, string section, string key)
        {
            // A missing file gives "", the same as a missing section or key, so callers need no
            // exception handling.
            if (!File.Exists(path))
            {
                return "";
            }
            bool insec = false;
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                string l = line.Trim();
                if (l.StartsWith("[") && l.EndsWith("]"))
                {
                    // Every header resets insec. For "[a] k=1 [b] k = 2", asking for b,k skips a's
                    // k and returns "2" once trimmed.
                    insec = string.Equals(l.Substring(1, l.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                }
                else if (insec)
                {
                    int eq = l.IndexOf('=');
                    // Requiring eq > 0 skips lines without '=' or with an empty key. The key
                    // comparison ignores case, and later duplicates are never reached.
                    if (eq > 0 && string.Equals(l.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    {
                        return l.Substring(eq + 1).Trim();
                    }
                }
            }
            return "";
        }
    }
}
