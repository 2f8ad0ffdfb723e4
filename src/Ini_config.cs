/*
 * Reads and writes key/value entries in an INI file beside the running executable, through the
 * Windows kernel32 profile-string functions. Every read or write rebuilds the full path from the
 * executable's directory plus the stored file name. Entries go under the section "Node" unless
 * another section is passed.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace LANRONOR
{
    class Ini_config
    {
        /// <summary>
        /// 写文件
        /// </summary>
        [DllImport("kernel32")]
        private static extern bool WritePrivateProfileString(string section, string key, string val, string filePath);

        /// <summary>
        /// 读文件
        /// </summary>
        [DllImport("kernel32")]
        private static extern bool GetPrivateProfileString(string section, string key, string defVal, StringBuilder retVal, int size, string filePath);

        private string ini_name;

        public Ini_config(string file_name)
        {
            this.ini_name = file_name;
        }

        /// <summary>
        /// 写方法
        /// </summary>
        public bool Write_ini(string node_name, string str, string section_name = "Node")
        {
            // Returns the API's success flag, so a failed write shows up as false rather than an
            // exception.
            return WritePrivateProfileString(section_name, node_name, str, Get_app_dic() + ini_name);
        }

        /// <summary>
        /// 读方法
        /// </summary>
        public string Read_ini(string node_name, string section_name = "Node")
        {
            StringBuilder temp = new StringBuilder(10000);
            // A key or section that is not found yields the empty default. Values longer than the
            // 10000-character buffer come back truncated, and the API's return value is ignored.
            GetPrivateProfileString(section_name, node_name, "", temp, 10000, Get_app_dic() + ini_name);
            return temp.ToString();
        }
        /// <summary>
        /// 得到应用程序工作目录
        /// </summary>
        private String Get_app_dic()
        {
            String app_path;
            app_path = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;
            // The result keeps everything up to and including the last backslash, e.g.
            // C:\app\tool.exe gives C:\app\, so ini_name is simply appended after it.
            return app_path.Substring(0, app_path.LastIndexOf("\\") + 1);
        }


    }
}
