/*
 * Requests a bill statement: the date and type go into a WxPayData, which is passed to
 * WxPayApi.DownloadBill; the call is logged before and after, and the reply is returned as is.
 */
using System.Web;

namespace WxPayAPI
{
    public class DownloadBill
    {
        /**
        * 
        * 申请对账单
        * @param bill_date 对账单日期
        * @param bill_type 账单类型
        * @return 对账单结果
        */
        public static WxPayData Run(string bill_date, string bill_type)
        {
            Log.Info("DownloadBill", "DownloadBill is processing...");
            WxPayData data = new WxPayData();
            data.SetValue("bill_date", bill_date);
            data.SetValue("bill_type", bill_type);
            WxPayData result = WxPayApi.DownloadBill(data);//提交申请对账单申请
            // ToXml is called only to build this log line.
            Log.Info("DownloadBill", "DownloadBill process complete, result : " + result.ToXml());
            return result;
        }

    }
}
