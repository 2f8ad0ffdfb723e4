// Stand-in for the vendor's web service that LANRONOR's Common class talks to (accounts and
// membership, online PDF conversion, companion-tool downloads). Run: mono Service.exe PORT
// It listens on the loopback address only. Membership and licence questions are always refused;
// sign-in accepts any non-empty account and password; an uploaded PDF is converted with the
// stubs/Aspose library; the tool "installers" it serves are placeholders, not programs.
//
// URL paths (relative to http://127.0.0.1:PORT/):
//   POST upload                      multipart file (UploadFile) -> "Success" / "Error"
//   GET  convert?file=NAME&ext=.docx convert the uploaded NAME -> download URL / "lanronor_null"
//   GET  download/NAME               the converted file
//   POST login (account, password)   -> login key (the account) / "lanronor_null"
//   GET  user/vip|price|code|date|expire?key=   -> "lanronor_null" (refused)
//   GET  product?ptype=2|3|4         -> URL of files/NAME
//   GET  files/NAME                  a placeholder download, sent slowly so progress shows
//   anything else                    -> "lanronor_null"
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace Service
{
    class Program
    {
        const string NULL = "lanronor_null";

        static readonly Dictionary<string, string> Products = new Dictionary<string, string>
        {
            { "2", "yasuo360.exe" }, { "3", "video360.exe" }, { "4", "ocr360.exe" },
        };

        static string dir;

        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8650;
            dir = Path.Combine(Path.GetTempPath(), "lanronor-service-" + port);
            Directory.CreateDirectory(dir);
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://" + IPAddress.Loopback + ":" + port + "/");
            listener.Start();
            Console.WriteLine("Service listening on port " + port + ", files in " + dir);
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
            }
        }

        static void Handle(HttpListenerContext ctx)
        {
            HttpListenerRequest req = ctx.Request;
            string path = req.Url.AbsolutePath.TrimStart('/');
            string root = req.Url.GetLeftPart(UriPartial.Authority) + "/";
            Console.WriteLine(req.HttpMethod + " " + req.Url.PathAndQuery);
            try
            {
                if (path == "upload")
                {
                    Text(ctx, Upload(req) ? "Success" : "Error");
                }
                else if (path == "convert")
                {
                    string name = Convert(req.QueryString["file"], req.QueryString["ext"]);
                    Text(ctx, name == null ? NULL : root + "download/" + Uri.EscapeDataString(name));
                }
                else if (path.StartsWith("download/"))
                {
                    string file = Path.Combine(dir, Path.GetFileName(Uri.UnescapeDataString(path.Substring(9))));
                    if (File.Exists(file))
                    {
                        Send(ctx, File.ReadAllBytes(file), 0);
                    }
                    else
                    {
                        ctx.Response.StatusCode = 404;
                        Text(ctx, NULL);
                    }
                }
                else if (path == "login")
                {
                    Dictionary<string, string> form = Form(req);
                    string account, password;
                    form.TryGetValue("account", out account);
                    form.TryGetValue("password", out password);
                    Text(ctx, string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password) ? NULL : account);
                }
                else if (path == "product" && Products.ContainsKey(req.QueryString["ptype"] ?? ""))
                {
                    Text(ctx, root + "files/" + Products[req.QueryString["ptype"]]);
                }
                else if (path.StartsWith("files/") && Products.ContainsValue(path.Substring(6)))
                {
                    // 2 MB of zeros in 32 KB pieces, 25 ms apart: about 1.6 s of download.
                    Send(ctx, new byte[2 * 1024 * 1024], 25);
                }
                else
                {
                    // Membership, licence, OAuth and start reports included: never a success.
                    Text(ctx, NULL);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                try { ctx.Response.Abort(); } catch { }
            }
        }

        // The body UploadFile sends: "--B\r\n" part headers "\r\n\r\n" file bytes "\r\n--B\r\n".
        static bool Upload(HttpListenerRequest req)
        {
            string ct = req.ContentType ?? "";
            int b = ct.IndexOf("boundary=");
            if (req.HttpMethod != "POST" || b < 0)
            {
                return false;
            }
            string boundary = ct.Substring(b + 9).Trim('"');
            byte[] body;
            using (MemoryStream ms = new MemoryStream())
            {
                req.InputStream.CopyTo(ms);
                body = ms.ToArray();
            }
            int start = IndexOf(body, Encoding.ASCII.GetBytes("\r\n\r\n"), 0, false);
            int end = IndexOf(body, Encoding.ASCII.GetBytes("\r\n--" + boundary), start, true);
            if (start < 0 || end < start)
            {
                return false;
            }
            string head = Encoding.UTF8.GetString(body, 0, start);
            int f = head.IndexOf("filename=\"");
            if (f < 0)
            {
                return false;
            }
            f += 10;
            string name = Path.GetFileName(head.Substring(f, head.IndexOf('"', f) - f));
            if (name == "")
            {
                return false;
            }
            start += 4;
            using (FileStream fs = new FileStream(Path.Combine(dir, name), FileMode.Create))
            {
                fs.Write(body, start, end - start);
            }
            return true;
        }

        // Converts the uploaded file to ext; the new file's name, or null when it can't.
        static string Convert(string file, string ext)
        {
            if (string.IsNullOrEmpty(file) || string.IsNullOrEmpty(ext))
            {
                return null;
            }
            string src = Path.Combine(dir, Path.GetFileName(file));
            if (!File.Exists(src))
            {
                return null;
            }
            Aspose.Pdf.SaveFormat format;
            switch (ext.ToLower())
            {
                case ".doc": format = Aspose.Pdf.SaveFormat.Doc; break;
                case ".docx": format = Aspose.Pdf.SaveFormat.DocX; break;
                case ".xls":
                case ".xlsx": format = Aspose.Pdf.SaveFormat.Excel; break;
                case ".ppt":
                case ".pptx": format = Aspose.Pdf.SaveFormat.Pptx; break;
                default: return null;
            }
            string name = Path.GetFileNameWithoutExtension(src) + ext.ToLower();
            try
            {
                using (Aspose.Pdf.Document doc = new Aspose.Pdf.Document(src))
                {
                    doc.Save(Path.Combine(dir, name), format);
                }
                return name;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return null;
            }
        }

        static Dictionary<string, string> Form(HttpListenerRequest req)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            string body;
            using (StreamReader sr = new StreamReader(req.InputStream, Encoding.UTF8))
            {
                body = sr.ReadToEnd();
            }
            foreach (string pair in body.Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0)
                {
                    form[pair.Substring(0, eq)] = Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
                }
            }
            return form;
        }

        static int IndexOf(byte[] data, byte[] pattern, int from, bool last)
        {
            for (int n = 0; n <= data.Length - pattern.Length - Math.Max(from, 0); n++)
            {
                int i = last ? data.Length - pattern.Length - n : Math.Max(from, 0) + n;
                int k = 0;
                while (k < pattern.Length && data[i + k] == pattern[k])
                {
                    k++;
                }
                if (k == pattern.Length)
                {
                    return i;
                }
            }
            return -1;
        }

        static void Text(HttpListenerContext ctx, string text)
        {
            ctx.Response.ContentType = "text/plain; charset=utf-8";
            Send(ctx, Encoding.UTF8.GetBytes(text), 0);
        }

        static void Send(HttpListenerContext ctx, byte[] data, int delay)
        {
            ctx.Response.ContentLength64 = data.Length;
            using (Stream os = ctx.Response.OutputStream)
            {
                for (int i = 0; i < data.Length; i += 32768)
                {
                    os.Write(data, i, Math.Min(32768, data.Length - i));
                    if (delay > 0)
                    {
                        Thread.Sleep(delay);
                    }
                }
            }
        }
    }
}
