// Stand-in for WxPayData of the WeChat Pay SDK (WxPayAPI): the request/response parameter set.
using System.Collections.Generic;
using System.Security;
using System.Text;

namespace WxPayAPI
{
    public class WxPayData
    {
        private readonly SortedDictionary<string, object> m_values = new SortedDictionary<string, object>();

        public void SetValue(string key, object value)
        {
            m_values[key] = value;
        }

        public object GetValue(string key)
        {
            object o;
            m_values.TryGetValue(key, out o);
            return o;
        }

        public string ToXml()
        {
            StringBuilder xml = new StringBuilder("<xml>");
            foreach (KeyValuePair<string, object> pair in m_values)
            {
                // Escapes text and writes null as empty, where the SDK uses CDATA and throws on
                // null.
                xml.Append("<").Append(pair.Key).Append(">").Append(SecurityElement.Escape(pair.Value + "")).Append("</").Append(pair.Key).Append(">");
            }
            return xml.Append("</xml>").ToString();
        }
    }
}
