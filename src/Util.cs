/*
 * Static helpers for a Windows client: regex input checks, query parsing, full-width conversion,
 * SMTP mail, HTTP GET and POST, appSettings access, machine fingerprinting and shell commands.
 * Private helpers are shared: ReadResponse serves both HTTP calls, OpenConfig both configuration
 * methods, and GetWmiValue and GetAdapters feed the lookups that GetMachineID combines.
 * GetConfigDecrypt reads values through DESEncrypt.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using System.Collections.Specialized;
using System.Net.Mail;

using System.Management;
using System.Runtime.InteropServices;
using System.Data.OleDb;
using System.Windows.Forms;
using Microsoft.Win32;
using HtmlAgilityPack;
using System.Web;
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
        /// Passed as nShowCmd to ShellExecute. Several names share a number, such as SW_NORMAL and
        /// SW_SHOWNORMAL at 1, since only the integer reaches the Win32 call.
        /// </summary>
        public enum ShowCommands : int
        {
            SW_HIDE = 0,
            SW_SHOWNORMAL = 1,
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

            nvc = new NameValueCollection();
            int index = url.IndexOf('?');
            if (index == -1 || url.Length < index + 1)
            {
                return;
            }

            // Only text after the first '?' is parsed. A URL ending in '?' gives an empty
            // collection.
            url = url.Substring(index + 1);
            if (url.Length == 0)
            {
                return;
            }
            string[] args = url.Split('&');
            foreach (string arg in args)
            {
                // A piece is kept only with exactly one '=' and both sides non-empty. It is
                // lowercased and not URL-decoded, so '?ID=5&x=&y&a=b=c' yields just id=5. Repeated
                // names append, so 'a=1&a=2' reads back as '1,2'.
                string[] pair = arg.Split('=');
                if (pair.Length == 2)
                {
                    string name = pair[0].ToLower();
                    string value = pair[1].ToLower();
                    if (name.Length > 0 && value.Length > 0)
                        nvc.Add(name, value);
                }
            }
        }
        #endregion url解析

        #region ToDBC
        /// <summary>
        /// Maps U+3000 to ' ' and shifts U+FF01..U+FF5E down by 0xFEE0 onto ASCII U+0021..U+007E,
        /// so U+FF21 becomes 'A' (U+0041). Other characters are unchanged.
        /// </summary>
        public static string ToDBC(string input)
        {
            char[] c = input.ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                if (c[i] == '\u3000')
                    c[i] = ' ';
                else if (c[i] >= '\uFF01' && c[i] <= '\uFF5E')
                    c[i] = (char)(c[i] - 0xFEE0);
            }
            return new string(c);
        }
        #endregion

        #region 正则表达式验证 整数
        /// <summary>
        /// An optional sign, then digits with no length limit, so values too large for int still
        /// match. Spaces or '1,000' fail.
        /// </summary>
        public static bool RegexInteger(string IInteger)
        {
            return Regex.IsMatch(IInteger, @"^[+-]?[0-9]+$");
        }
        #endregion

        #region 正则表达式验证 小数
        /// <summary>
        /// A dot needs digits on both sides: '-2' and '3.14' match, while '.5' and '5.' do not.
        /// </summary>
        public static bool RegexDecimal(string IInteger)
        {
            return Regex.IsMatch(IInteger, @"^[+-]?[0-9]+(\.[0-9]+)?$");
        }
        #endregion

        #region 邮箱验证
        /// <summary>
        /// After '@' at least one dot is required, and the last label needs two or more letters, so
        /// a bare host name fails.
        /// </summary>
        public static bool IsEmail(string email)
        {
            return Regex.IsMatch(email, @"^[\w.+-]+@[\w-]+(\.[\w-]+)*\.[A-Za-z]{2,}$");
        }
        /// <summary>
        /// Only the one domain in the pattern matches, compared without regard to case.
        /// </summary>
        public static bool IsQQEmail(string email)
        {
            return Regex.IsMatch(email, @"^[\w.+-]+@qq\.com$", RegexOptions.IgnoreCase);
        }

        #endregion

        #region 检验IP
        /// <summary>
        /// Four dotted octets, each 0-255 with no leading zero. An octet of '256' or '01' fails.
        /// </summary>
        public static bool IsIP(string IP)
        {
            return Regex.IsMatch(IP, @"^((25[0-5]|2[0-4][0-9]|1[0-9][0-9]|[1-9]?[0-9])\.){3}(25[0-5]|2[0-4][0-9]|1[0-9][0-9]|[1-9]?[0-9])$");
        }
        #endregion

        #region 发送邮件
        /// <summary>
        /// Only SmtpException becomes false. Other errors, such as a malformed address rejected by
        /// the MailMessage constructor, reach the caller.
        /// </summary>
        public static bool SmtpSendMail(string mailto, string mailfrom, string subject, string body, string user, string pwd, string host, int port = 25)
        {
            try
            {
                using (MailMessage message = new MailMessage(mailfrom, mailto, subject, body))
                using (SmtpClient client = new SmtpClient(host, port))
                {
                    client.Credentials = new NetworkCredential(user, pwd);
                    client.Send(message);
                }
                return true;
            }
            catch (SmtpException)
            {
                return false;
            }
        }

        #endregion

        #region 请求网页
        public static string HttpPost(string url, string param, int timeout)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            request.Timeout = timeout;
            byte[] data = Encoding.UTF8.GetBytes(param);
            // The body must be written and its stream closed before ReadResponse calls
            // GetResponse. The param string is sent as given, so the caller must form-encode it.
            // timeout is in milliseconds.
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(data, 0, data.Length);
            }
            return ReadResponse(request, Encoding.UTF8);
        }

        public static string HttpGet(string url, int timeout, System.Text.Encoding encode)
        {
            // Uses the default GET method. The encode argument, not the response charset header,
            // decides decoding.
            WebRequest request = WebRequest.Create(url);
            request.Timeout = timeout;
            return ReadResponse(request, encode);
        }

        /// <summary>
        /// 按指定编码读取响应内容
        /// </summary>
        private static string ReadResponse(WebRequest request, Encoding encode)
        {
            // For HTTP, a non-success status makes GetResponse throw WebException, so error pages
            // are not returned as text.
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), encode))
            {
                return reader.ReadToEnd();
            }
        }
        #endregion

        /// <summary>
        /// 读取appSettings中key的值并解密；path为空时读取本程序的配置文件
        /// </summary>
        public static string GetConfigDecrypt(string key, string path = "")
        {
            if (string.IsNullOrEmpty(path))
                path = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            // A missing key makes Settings[key] null, so this throws instead of returning null.
            // The stored value must be Base64 from DESEncrypt.Encrypt with the default key.
            return DESEncrypt.Decrypt(OpenConfig(path).AppSettings.Settings[key].Value);
        }

        /// <summary>
        /// 修改（或添加）本程序配置文件appSettings中的key并保存
        /// </summary>
        public static void UpdateAppSetting(string key, string value)
        {
            Configuration config = OpenConfig(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
            // The value is stored as given, so anything GetConfigDecrypt will read must be
            // encrypted by the caller first.
            if (config.AppSettings.Settings[key] == null)
                config.AppSettings.Settings.Add(key, value);
            else
                config.AppSettings.Settings[key].Value = value;
            config.Save(ConfigurationSaveMode.Modified);
            // Without RefreshSection, ConfigurationManager.AppSettings keeps serving cached values
            // after the file changes.
            ConfigurationManager.RefreshSection("appSettings");
        }

        /// <summary>
        /// 打开path处的配置文件（每次从文件读取）
        /// </summary>
        private static Configuration OpenConfig(string path)
        {
            // Mapping the path can open any config file, not only this program's, and it reads
            // from disk on every call.
            ExeConfigurationFileMap map = new ExeConfigurationFileMap { ExeConfigFilename = path };
            return ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
        }


        #region Url编码
        public static string UrlEncode(string str, string encoding = "utf-8")
        {
            // Encoding.GetEncoding throws ArgumentException for an unknown name. Spaces become
            // '+'.
            return HttpUtility.UrlEncode(str, Encoding.GetEncoding(encoding));
        }
        #endregion

        #region Url解码
        public static string UrlDecode(string str)
        {
            // Decodes as UTF-8, so text that UrlEncode encoded with another encoding does not
            // round-trip.
            return HttpUtility.UrlDecode(str);
        }
        #endregion

        #region 获取机器信息
        /// <summary>
        /// 由CPU、硬盘、BIOS序列号和MAC地址的MD5生成本机标识
        /// </summary>
        public static string GetMachineID()
        {
            using (MD5 md5 = MD5.Create())
            {
                // The four values are joined with no separator, and a null piece adds nothing. The
                // 16-byte hash becomes 32 uppercase hex digits, so a change in any piece, such as
                // a different first adapter, changes the ID.
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(GetCpuid() + GetHDid() + GetBIOSInfo() + GetMac()));
                return BitConverter.ToString(hash).Replace("-", "");
            }
        }

        public static string GetCpuid()
        {
            return GetWmiValue("Win32_Processor", "ProcessorId");
        }

        public static string GetMac()
        {
            // The first adapter's address as 12 hex digits without separators, or null when no
            // adapter is up. Adapter order comes from GetAllNetworkInterfaces.
            foreach (NetworkInterface adapter in GetAdapters())
                return adapter.GetPhysicalAddress().ToString();
            return null;
        }

        public static string GetHDid()
        {
            return GetWmiValue("Win32_DiskDrive", "SerialNumber");
        }

        public static string GetBIOSInfo()
        {
            return GetWmiValue("Win32_BIOS", "SerialNumber");
        }

        public static string GetIEVersion()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Internet Explorer"))
            {
                // svcVersion is preferred, with Version used when it is absent. Returns null when
                // the key is missing.
                return key == null ? null : (string)(key.GetValue("svcVersion") ?? key.GetValue("Version"));
            }
        }

        public static string GetIP()
        {
            // The first IPv4 unicast address on the first up, non-loopback adapter that has one.
            // IPv6 is skipped, and null means none was found.
            foreach (NetworkInterface adapter in GetAdapters())
                foreach (UnicastIPAddressInformation address in adapter.GetIPProperties().UnicastAddresses)
                    if (address.Address.AddressFamily == AddressFamily.InterNetwork)
                        return address.Address.ToString();
            return null;
        }

        /// <summary>
        /// 第一个WMI类实例的属性值
        /// </summary>
        private static string GetWmiValue(string wmiClass, string property)
        {
            using (ManagementClass mc = new ManagementClass(wmiClass))
            {
                // Returns inside the loop, so only the first instance counts: with two disks, only
                // the first serial is used. Returns null for no instance or a null property.
                foreach (ManagementObject mo in mc.GetInstances())
                    return mo[property]?.ToString();
            }
            return null;
        }

        /// <summary>
        /// 已启用的非回环网卡
        /// </summary>
        private static System.Collections.Generic.IEnumerable<NetworkInterface> GetAdapters()
        {
            // A lazy iterator: adapters are filtered as the caller enumerates, so GetMac and GetIP
            // stop at their first match.
            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
                if (adapter.OperationalStatus == OperationalStatus.Up && adapter.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    yield return adapter;
        }
        #endregion

        #region windows命令
        public static void RunCmd(string cmd)
        {
            // cmd /c runs the string and exits. No window is shown, the call blocks until the
            // process ends, and output and exit code are not read.
            ProcessStartInfo info = new ProcessStartInfo("cmd.exe", "/c " + cmd) { UseShellExecute = false, CreateNoWindow = true };
            using (Process process = Process.Start(info))
            {
                process.WaitForExit();
            }
        }
        #endregion
    }
}
