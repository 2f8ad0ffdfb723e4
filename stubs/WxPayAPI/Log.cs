// Stand-in for Log of the WeChat Pay SDK (WxPayAPI): the SDK writes its log to files; here the
// messages go to the trace listeners.
using System;
using System.Diagnostics;

namespace WxPayAPI
{
    public class Log
    {
        public static void Info(string className, string content)
        {
            Trace.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " INFO " + className + ": " + content);
        }
    }
}
