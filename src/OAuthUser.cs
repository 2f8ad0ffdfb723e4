namespace LANRONOR
{
    /// <summary>
    /// 第三方登录的用户资料，由 LitJson 从服务返回的 JSON 映射（Common.Get_UserInfo）。
    /// </summary>
    public class OAuthUser
    {
        public string nickname { get; set; }
    }
}
