using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace GamePay
{
    /// <summary>
    /// config.ini 读写类（[节] 键=值）
    /// </summary>
    public class iniClass
    {
        public string inipath;

        public iniClass(string INIPath)
        {
            //路径中的 \ 换成本机的目录分隔符
            inipath = INIPath.Replace('\\', Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// 写INI文件
        /// </summary>
        public void IniWriteValue(string Section, string Key, string Value)
        {
            List<string> lines = new List<string>();
            if (ExistINIFile())
            {
                lines.AddRange(File.ReadAllLines(inipath, Encoding.Default));
            }
            int secIndex = -1;
            int keyIndex = -1;
            int endIndex = lines.Count;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    if (secIndex >= 0)
                    {
                        endIndex = i;
                        break;
                    }
                    if (string.Equals(line.Substring(1, line.Length - 2).Trim(), Section, StringComparison.OrdinalIgnoreCase))
                    {
                        secIndex = i;
                    }
                }
                else if (secIndex >= 0 && line.IndexOf('=') > 0 && string.Equals(line.Substring(0, line.IndexOf('=')).Trim(), Key, StringComparison.OrdinalIgnoreCase))
                {
                    keyIndex = i;
                }
            }
            if (keyIndex >= 0)
            {
                lines[keyIndex] = Key + "=" + Value;
            }
            else if (secIndex >= 0)
            {
                lines.Insert(endIndex, Key + "=" + Value);
            }
            else
            {
                lines.Add("[" + Section + "]");
                lines.Add(Key + "=" + Value);
            }
            File.WriteAllLines(inipath, lines.ToArray(), Encoding.Default);
        }

        /// <summary>
        /// 读取INI文件，没有该键时返回空串
        /// </summary>
        public string IniReadValue(string Section, string Key)
        {
            if (!ExistINIFile())
            {
                return "";
            }
            bool inSection = false;
            foreach (string l in File.ReadAllLines(inipath, Encoding.Default))
            {
                string line = l.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), Section, StringComparison.OrdinalIgnoreCase);
                }
                else if (inSection && line.IndexOf('=') > 0 && string.Equals(line.Substring(0, line.IndexOf('=')).Trim(), Key, StringComparison.OrdinalIgnoreCase))
                {
                    return line.Substring(line.IndexOf('=') + 1).Trim();
                }
            }
            return "";
        }

        /// <summary>
        /// 验证文件是否存在
        /// </summary>
        public bool ExistINIFile()
        {
            return File.Exists(inipath);
        }
    }
}
