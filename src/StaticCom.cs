/*
 * Process-wide mutable state in static fields. The login user, server address, version JSON and
 * local IP start empty until other code assigns them.
 */
namespace Common
{
    public static class StaticCom
    {
        //登录信息
        public static UserInfo LoginUI = new UserInfo();
        //服务器地址
        public static string server = string.Empty;
        //服务器版本信息
        public static string version_json = string.Empty;
        //本机ip
        public static string Login_ip = string.Empty;
        //联系我们
        public static string ContactUs = "http://wpa.qq.com/msgrd?V=1&Uin=21776025&Site=www.garbetro.com&Menu=yes";
    }
}
