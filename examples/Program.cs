/*
 * Round-trips a BroadMessage through BytesConvert with compression and prints what comes back;
 * when given an argument, it stores that argument DES-encrypted under the "secret" app setting and
 * prints it read back and decrypted.
 */
using System;
using Common;

/// <summary>
/// 示例：消息经BytesConvert压缩往返；给出参数时加密存入配置后再读出
/// </summary>
class Program
{
    static void Main(string[] args)
    {
        var message = new BroadMessage { Id = 1, Type = 2, Title = "通知", Content = "系统将于今晚升级" };
        byte[] bytes = BytesConvert.ObjectToBytes(message, true);
        var back = BytesConvert.BytesToObject<BroadMessage>(bytes, true);
        Console.WriteLine("{0} bytes -> Id={1} Type={2} Title={3} Content={4} Time={5}", bytes.Length, back.Id, back.Type, back.Title, back.Content, back.Time);

        if (args.Length > 0)
        {
            Util.UpdateAppSetting("secret", DESEncrypt.Encrypt(args[0]));
            Console.WriteLine("secret = " + Util.GetConfigDecrypt("secret"));
        }
    }
}
