// Stand-in for WxPayApi of the WeChat Pay SDK (WxPayAPI). There is no merchant account here, so the
// billing service is never asked: every bill request is answered as the service answers a date
// without a bill (return_code FAIL). It never reports a payment.
namespace WxPayAPI
{
    public class WxPayApi
    {
        public static WxPayData DownloadBill(WxPayData inputObj)
        {
            WxPayData result = new WxPayData();
            result.SetValue("return_code", "FAIL");
            result.SetValue("return_msg", "No Bill Exist");
            return result;
        }
    }
}
