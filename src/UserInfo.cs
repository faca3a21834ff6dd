namespace Common
{
    /// <summary>
    /// 登录用户信息
    /// </summary>
    public class UserInfo
    {
    }
}
