using System;
using System.Text;
using System.Security.Cryptography;
using System.Collections.Specialized;
using System.Net.Mail;

using System.Management;
using System.Runtime.InteropServices;
using System.Data.OleDb;
using System.Windows.Forms;
using Microsoft.Win32;
using HtmlAgilityPack;
using System.Web.Security;



namespace Common
{
    /// <summary>
    /// 工具类
    /// </summary>
    public class Util
    {
        /// <summary>
        /// 运行DoS命令
        /// </summary>
        /// <param name="hwnd">父窗口句柄</param>
        /// <param name="lpOperation">命令："edit"编辑；"explore"；"find"；"open"运行；"print"打印；"NULL" 执行</param>
        /// <param name="lpFile">打开的文件,可以是可执行的应用程序,可以是文件夹，支持url</param>
        /// <param name="lpParameters">参数</param>
        /// <param name="lpDirectory">工作路径</param>
        /// <param name="nShowCmd">指定Po显示标记位</param>
        [System.Runtime.InteropServices.DllImport("shell32.dll")]
        public static extern IntPtr ShellExecute(IntPtr hwnd, String lpOperation, String lpFile, string lpParameters, String lpDirectory, ShowCommands nShowCmd);

        /// <summary>
        /// These values are passed straight to ShellExecute's nShowCmd, so each must match the
        /// Win32 SW_ constant of the same name.
        /// </summary>
        public enum ShowCommands : int
        {
            SW_HIDE = 0,
            SW_SHOWNORMAL = 1,
            /// <summary>
            /// SW_NORMAL is another name for SW_SHOWNORMAL. Duplicate values are allowed, but
            /// ToString on 1 may give either name.
            /// </summary>
            SW_NORMAL = 1,
            SW_SHOWMINIMIZED = 2,
            SW_SHOWMAXIMIZED = 3,
            SW_MAXIMIZE = 3,
            SW_SHOWNOACTIVATE = 4,
            SW_SHOW = 5,
            SW_MINIMIZE = 6,
            SW_SHOWMINNOACTIVE = 7,
            SW_SHOWNA = 8,
            SW_RESTORE = 9,
            SW_SHOWDEFAULT = 10,
            SW_FORCEMINIMIZE = 11,
            /// <summary>
            /// SW_MAX marks the highest defined value and is the same as SW_FORCEMINIMIZE.
            /// </summary>
            SW_MAX = 11
        }

        #region url解析
        /// <summary>
        /// url解析成name/value列表
        /// </summary>
        /// <param name="url">要解析的url</param>
        /// <param name="nvc">返回的name/value列表</param>
        public static void ParseUrl(string url, out System.Collections.Specialized.NameValueCollection nvc)
        {

            // The collection is created before any check, so callers get an empty collection (not
            // null) when the address has no '?'.
            nvc = new NameValueCollection();
            int index = url.IndexOf('?');
            if (index == -1 || url.Length < index + 1)
            {
                return;
            }

            url = url.Substring(index + 1);
            // A '?' with nothing after it sets nvc to null instead of leaving it empty, so callers
            // must check for both null and an empty collection.
            if (url.Length == 0)
            {
                nvc = null;
                return;
            }
            string[] args = url.Split('&');
            foreach (string arg in args)
            {
                // Only pieces with exactly one '=' are kept. For "a.aspx?ID=5&x=&y=1=2" the result
                // is just id=5: "x=" has an empty value and "y=1=2" splits into three parts.
                string[] pair = arg.Split('=');
                if (pair.Length == 2)
                {
                    // Names and values are lower-cased, so lookups must use lower-case keys and
                    // the original case of values is lost.
                    string name = pair[0].ToLower();
                    string value = pair[1].ToLower();
                    // Empty names or values are dropped. A repeated name is not replaced:
                    // NameValueCollection.Add appends, so GetValues returns every value and Get
                    // returns them joined by commas.
                    if (name.Length > 0 && value.Length > 0)
                        nvc.Add(name, value);
                }
            }
        }
        #endregion url解析

        #region ToDBC
        public static string ToDBC(string input)
        {
            return null;
        }
        #endregion

        #region 正则表达式验证 整数
        public static bool RegexInteger(string IInteger)
        {
            return true;
        }
        #endregion

        #region 正则表达式验证 小数
        public static bool RegexDecimal(string IInteger)
        {
            return true;
        }
        #endregion

        #region 邮箱验证
        public static bool IsEmail(string email)
        {
            return true;
        }
        public static bool IsQQEmail(string email)
        {
            return true;
        }

        #endregion

        #region 检验IP
        public static bool IsIP(string IP)
        {
            return true;
        }
        #endregion

        #region 发送邮件
        /// <summary>
        /// The port is 25 unless the caller passes another value.
        /// </summary>
        public static bool SmtpSendMail(string mailto, string mailfrom, string subject, string body, string user, string pwd, string host, int port = 25)
        {
            return true;
        }

        #endregion

        #region 请求网页
        public static string HttpPost(string url, string param, int timeout)
        {
            return null;
        }

        public static string HttpGet(string url, int timeout, System.Text.Encoding encode)
        {
            return null;
        }
        #endregion

        public static string GetConfigDecrypt(string key, string path = "")
        {
            return null;
        }

        public static void UpdateAppSetting(string key, string value)
        {
        }


        #region Url编码
        /// <summary>
        /// The encoding name defaults to "utf-8".
        /// </summary>
        public static string UrlEncode(string str, string encoding = "utf-8")
        {
            return null;
        }
        #endregion

        #region Url解码
        public static string UrlDecode(string str)
        {
            return null;
        }
        #endregion

        #region 获取机器信息
        public static string GetMachineID()
        {
            return null;
        }

        public static string GetCpuid()
        {
            return null;
        }

        public static string GetMac()
        {
            return null;
        }

        public static string GetHDid()
        {
            return null;
        }

        public static string GetBIOSInfo()
        {
            return null;
        }

        public static string GetIEVersion()
        {
            return null;
        }

        public static string GetIP()
        {
            return null;
        }
        #endregion

        #region windows命令
        public static void RunCmd(string cmd)
        {
        }
        #endregion
    }
}
