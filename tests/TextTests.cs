/*
 * Checks query-string parsing, the integer, decimal, email and IP pattern checks, full-width to
 * half-width conversion, and URL encoding in UTF-8 and gb2312.
 */
using System.Collections.Specialized;
using Common;
using Xunit;

public class TextTests
{
    [Fact]
    public void ParseUrlKeepsWholePairsLowerCased()
    {
        NameValueCollection nvc;
        // "x=" has an empty value and "y=1=2" has two '=' signs, so both are dropped; keys and
        // values are lower-cased, and the two ids join as "5,6".
        Util.ParseUrl("http://a/b.aspx?ID=5&Name=Tom&x=&y=1=2&id=6", out nvc);
        Assert.Equal(new[] { "id", "name" }, nvc.AllKeys);
        Assert.Equal("5,6", nvc["id"]);
        Assert.Equal("tom", nvc["name"]);
    }

    [Fact]
    public void ParseUrlGivesEmptyCollectionWithoutQuery()
    {
        NameValueCollection nvc;
        // A trailing '?' with nothing after it, or no '?' at all, must give an empty collection.
        Util.ParseUrl("http://a/b.aspx?", out nvc);
        Assert.Empty(nvc);
        Util.ParseUrl("http://a/b.aspx", out nvc);
        Assert.Empty(nvc);
    }

    [Fact]
    public void ChecksTellGoodFromBad()
    {
        Assert.True(Util.RegexInteger("-42"));
        Assert.False(Util.RegexInteger("4.2"));
        Assert.True(Util.RegexDecimal("+3.14"));
        // A decimal point must be followed by digits.
        Assert.False(Util.RegexDecimal("3."));
        Assert.True(Util.IsEmail("li.ming@example.com.cn"));
        Assert.False(Util.IsEmail("li.ming@example"));
        Assert.True(Util.IsQQEmail("12345@QQ.com"));
        // The address must end exactly in qq.com, matched case-insensitively.
        Assert.False(Util.IsQQEmail("12345@qq.com.cn"));
        Assert.True(Util.IsIP("192.168.0.255"));
        // 256 is outside the 0–255 octet range.
        Assert.False(Util.IsIP("192.168.0.256"));
        Assert.False(Util.IsIP("abc"));
    }

    [Fact]
    public void ToDBCTurnsFullWidthToHalfWidth()
    {
        // Full-width letters, digits, comma and tilde become ASCII, U+3000 becomes a plain space,
        // and CJK text stays unchanged.
        Assert.Equal("Ab1, ~中文", Util.ToDBC("Ａｂ１，\u3000～中文"));
    }

    [Fact]
    public void UrlEncodeUsesTheNamedEncoding()
    {
        string encoded = Util.UrlEncode("中 a&b");
        // By default 中 encodes as its three UTF-8 bytes in lower-case hex, space as '+', and '&'
        // as %26.
        Assert.Equal("%e4%b8%ad+a%26b", encoded);
        Assert.Equal("中 a&b", Util.UrlDecode(encoded));
        Assert.Equal("%d6%d0", Util.UrlEncode("中", "gb2312"));
    }
}
