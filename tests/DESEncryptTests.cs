/*
 * Checks DES round trips with the default and an explicit key, and reading encrypted values from
 * an explicit config file and from the program's own settings.
 */
using System.IO;
using Common;
using Xunit;

public class DESEncryptTests
{
    [Fact]
    public void RoundTripsWithDefaultAndGivenKey()
    {
        string text = "密码 password 123";
        string byDefault = DESEncrypt.Encrypt(text);
        string byKey = DESEncrypt.Encrypt(text, "other");
        Assert.NotEqual(text, byDefault);
        // A different key must give a different ciphertext for the same text.
        Assert.NotEqual(byDefault, byKey);
        Assert.Equal(text, DESEncrypt.Decrypt(byDefault));
        Assert.Equal(text, DESEncrypt.Decrypt(byKey, "other"));
    }

    [Fact]
    public void GetConfigDecryptReadsTheFileAtPath()
    {
        string path = Path.GetTempFileName();
        // A minimal hand-written config with one appSettings entry; GetConfigDecrypt with a path
        // reads and decrypts it.
        File.WriteAllText(path, "<configuration><appSettings><add key=\"conn\" value=\"" + DESEncrypt.Encrypt("server=.;uid=sa") + "\"/></appSettings></configuration>");
        Assert.Equal("server=.;uid=sa", Util.GetConfigDecrypt("conn", path));
        File.Delete(path);
    }

    [Fact]
    public void UpdateAppSettingIsReadBack()
    {
        Util.UpdateAppSetting("secret", DESEncrypt.Encrypt("one"));
        // Writing the same key twice must replace the value, not add a second entry.
        Util.UpdateAppSetting("secret", DESEncrypt.Encrypt("two"));
        Assert.Equal("two", Util.GetConfigDecrypt("secret"));
    }
}
