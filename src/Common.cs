/*
 * Wraps the exchanges with the conversion service and a few local helpers in one class. Requests
 * are built from the configured base address, a path, and a query or form whose string values go
 * through Esc. Each request then goes through Http, which turns any failure into null. Ask and
 * Reply map a null or empty body to the lanronor_null marker and trim the rest, so callers compare
 * results with marker strings; SendRequest, SendPostRequest and SendModelRequest map failure to an
 * empty string instead. GetMNum hashes local machine facts into the code ReportStart sends, and
 * GetAppPath finds installed helper programs through the registry.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using LitJson;
using Microsoft.Win32;

namespace LANRONOR
{
    /// <summary>
    /// 与服务端通信（账户、会员、在线转换、工具下载）及一些公共方法。
    /// 服务地址取自 App.config 的 ServiceUrl；服务失败时统一返回 "lanronor_null"。
    /// </summary>
    public class Common
    {
        public static readonly string title = "PDF转换器";

        /// <summary>服务根地址（以 / 结尾），如 http://127.0.0.1:8650/</summary>
        public static string ServiceUrl = ConfigurationManager.AppSettings["ServiceUrl"] ?? "";

        /// <summary>上传地址（UploadFile 的 multipart POST）</summary>
        public static string UploadAddress { get { return ServiceUrl + "upload"; } }

        /// <summary>在线转换地址（GetPDFWebUrl）</summary>
        public static string ConvertAddress { get { return ServiceUrl + "convert"; } }

        /// <summary>
        /// Marker returned in place of a failed or empty reply; the dialogs compare service results
        /// with this literal string, so both must stay equal.
        /// </summary>
        private const string NULL = "lanronor_null";

        /// <summary>
        /// 本机识别码：机器名、machine-id 与处理器数的 MD5，取前 16 位。
        /// </summary>
        public string GetMNum()
        {
            string id = "";
            // The first of the two machine-id files that exists is used; when neither does, id
            // stays empty and the hash rests on the machine name and processor count alone.
            foreach (string f in new[] { "/etc/machine-id", "/var/lib/dbus/machine-id" })
            {
                if (File.Exists(f))
                {
                    id = File.ReadAllText(f).Trim();
                    break;
                }
            }
            string source = Environment.MachineName + "|" + id + "|" + Environment.ProcessorCount;
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(source));
                // The 16-byte digest prints as 47 characters like "AB-CD-…"; dropping the dashes
                // leaves 32 uppercase hex digits, of which the first 16 are kept.
                return BitConverter.ToString(hash).Replace("-", "").Substring(0, 16);
            }
        }

        /// <summary>
        /// 统计启动次数，失败忽略。
        /// </summary>
        public void ReportStart(string isReg, string title, string source, string buytype)
        {
            // The reply is discarded and Http swallows exceptions, so a failed report has no
            // effect on the caller.
            Http(ServiceUrl + "start?isreg=" + Esc(isReg) + "&title=" + Esc(title) + "&source=" + Esc(source)
                + "&by=" + Esc(buytype) + "&code=" + Esc(GetMNum()));
        }

        public static string SendRequest(string url)
        {
            // Unlike Ask, a failure here yields an empty string, not the lanronor_null marker.
            return Http(url) ?? "";
        }

        public static string SendPostRequest(string url, string code, string machineCode, string nickname, int type, string by)
        {
            // type is an int and is appended as is; each string field goes through Esc, so null
            // becomes an empty value.
            string form = "code=" + Esc(code) + "&machinecode=" + Esc(machineCode) + "&nickname=" + Esc(nickname)
                + "&type=" + type + "&by=" + Esc(by);
            return Http(url, form) ?? "";
        }

        public static string SendModelRequest(string url)
        {
            return Http(url) ?? "";
        }

        /// <summary>
        /// 账户登录：成功返回登录 key，失败返回 "lanronor_null"。
        /// </summary>
        public static string Login(string account, string password)
        {
            // Credentials go in a POST form body rather than the query; Reply turns a failed
            // request into the marker that Login_Click checks.
            return Reply(Http(ServiceUrl + "login", "account=" + Esc(account) + "&password=" + Esc(password)));
        }

        /// <summary>会员状态，只有 "lanronor_success" 表示会员</summary>
        public static string GetUser(string key)
        {
            return Ask("user/vip?key=" + Esc(key));
        }

        public static string GetUserPrice(string key)
        {
            return Ask("user/price?key=" + Esc(key));
        }

        /// <summary>会员绑定的机器码</summary>
        public static string GetUserCode(string key)
        {
            return Ask("user/code?key=" + Esc(key));
        }

        /// <summary>会员到期日期</summary>
        public static string GetUserDate(string key)
        {
            return Ask("user/date?key=" + Esc(key));
        }

        /// <summary>即将到期时的到期时间，否则 "lanronor_null"</summary>
        public static string GetExpireDate(string key)
        {
            return Ask("user/expire?key=" + Esc(key));
        }

        public static string GetRefreshTokenResult(string refreshToken)
        {
            return Ask("oauth/refresh?refresh_token=" + Esc(refreshToken));
        }

        /// <summary>
        /// 第三方登录用户资料，失败返回 null。
        /// </summary>
        public static OAuthUser Get_UserInfo(string token, string openId)
        {
            // Any exception while mapping the body, such as a reply that does not fit OAuthUser,
            // ends in the catch below.
            string json = Http(ServiceUrl + "oauth/userinfo?access_token=" + Esc(token) + "&openid=" + Esc(openId));
            try
            {
                return JsonMapper.ToObject<OAuthUser>(json);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 工具安装包的下载地址（"2" 压缩, "3" 视频, "4" OCR）。
        /// </summary>
        public static string GetProductUrl(string ptype)
        {
            return Ask("product?ptype=" + Esc(ptype));
        }

        /// <summary>
        /// 请求服务端把已上传的 fileName 转换为 ext，返回下载地址或 "lanronor_null"。
        /// </summary>
        public static string GetPDFWebUrl(string fileName, string ext, string address)
        {
            // The timeout is 3,000,000 ms (fifty minutes) against the default 100,000 ms, so a
            // conversion may run that long before the request fails; form is null, so this is a
            // GET.
            return Reply(Http(address + "?file=" + Esc(fileName) + "&ext=" + Esc(ext), null, 3000000));
        }

        /// <summary>
        /// 删除文件夹及其全部内容。
        /// </summary>
        public static void DeleteDir(string path)
        {
            try
            {
                if (Directory.Exists(path))
                {
                    // Recursive delete; any failure, such as a locked file, is swallowed and may
                    // leave part of the folder behind.
                    Directory.Delete(path, true);
                }
            }
            catch
            {
            }
        }

        public static string GetOCRPath()
        {
            return GetAppPath("ocr360.exe");
        }

        public static string GetPDF360Path()
        {
            return GetAppPath("yasuo360.exe");
        }

        public static string GetVideoPath()
        {
            return GetAppPath("video360.exe");
        }

        /// <summary>
        /// 已安装工具的程序路径（注册表 App Paths），未安装返回 ""。
        /// </summary>
        private static string GetAppPath(string exe)
        {
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\" + exe))
                {
                    // The key's default value holds the program path; a missing key gives null
                    // through ?. and so an empty result.
                    string path = key?.GetValue("") as string;
                    // A registry entry whose file no longer exists counts as not installed.
                    return !string.IsNullOrEmpty(path) && File.Exists(path) ? path : "";
                }
            }
            catch
            {
                return "";
            }
        }

        private static string Ask(string path)
        {
            return Reply(Http(ServiceUrl + path));
        }

        private static string Reply(string body)
        {
            // Trimming drops surrounding whitespace such as a trailing newline, so exact
            // comparisons like == "lanronor_success" still match.
            return string.IsNullOrEmpty(body) ? NULL : body.Trim();
        }

        private static string Esc(string s)
        {
            // Null becomes an empty value, so the parameter is still sent; EscapeDataString
            // percent-encodes reserved characters and non-ASCII text as UTF-8.
            return Uri.EscapeDataString(s ?? "");
        }

        /// <summary>
        /// GET（form 为 null）或表单 POST，返回响应内容，失败返回 null。
        /// </summary>
        private static string Http(string url, string form = null, int timeout = 100000)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                // Timeout is in milliseconds; the default 100,000 is 100 seconds.
                request.Timeout = timeout;
                if (form != null)
                {
                    byte[] data = Encoding.UTF8.GetBytes(form);
                    request.Method = "POST";
                    request.ContentType = "application/x-www-form-urlencoded";
                    // ContentLength must hold the byte count before the request stream is opened.
                    request.ContentLength = data.Length;
                    using (Stream s = request.GetRequestStream())
                    {
                        s.Write(data, 0, data.Length);
                    }
                }
                // GetResponse throws for an error status as well as for network faults, so both
                // end in the catch and return null.
                using (WebResponse response = request.GetResponse())
                using (StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    return sr.ReadToEnd();
                }
            }
            catch
            {
                return null;
            }
        }
    }
}
