/*
 * Checks that BytesConvert round-trips a sequential struct field by field and gives null for input
 * shorter than the struct. It also checks that three message types round-trip with and without
 * compression, and through the overloads that take no compression flag.
 */
using System;
using System.Runtime.InteropServices;
using Common;
using Xunit;

public class BytesConvertTests
{
    /// <summary>
    /// Sequential layout fixes the field order, so the byte array must be exactly Marshal.SizeOf
    /// long, padding included.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct Header
    {
        public int Id;
        public short Kind;
        public long Stamp;
    }

    [Fact]
    public void StructRoundTripsAndShortInputGivesNull()
    {
        // Stamp is 1L << 40, beyond int range, so a truncated copy of the long field would fail
        // the check below.
        byte[] bytes = BytesConvert.StructToBytes(new Header { Id = 7, Kind = -2, Stamp = 1L << 40 });
        Assert.Equal(Marshal.SizeOf(typeof(Header)), bytes.Length);
        Header back = (Header)BytesConvert.BytesToStruct(bytes, typeof(Header));
        Assert.Equal(7, back.Id);
        Assert.Equal(-2, back.Kind);
        Assert.Equal(1L << 40, back.Stamp);
        // Three bytes are fewer than the struct needs, and BytesToStruct must answer null rather
        // than throw.
        Assert.Null(BytesConvert.BytesToStruct(new byte[3], typeof(Header)));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void MessagesRoundTrip(bool isCompress)
    {
        var share = new ShareMessage { Status = false, MsgType = "share", MsgContent = "推荐", Uid = "u1" };
        var broad = new BroadMessage { Id = 3, Content = "内容", Type = 2, Title = "通知", Time = new DateTime(2026, 1, 2, 3, 4, 5) };
        var category = new Category { Catid = 9, Title = "分类" };

        var share2 = BytesConvert.BytesToObject<ShareMessage>(BytesConvert.ObjectToBytes(share, isCompress), isCompress);
        var broad2 = BytesConvert.BytesToObject<BroadMessage>(BytesConvert.ObjectToBytes(broad, isCompress), isCompress);
        var category2 = BytesConvert.BytesToObject<Category>(BytesConvert.ObjectToBytes(category, isCompress), isCompress);

        Assert.Equal(new object[] { false, "share", "推荐", "u1" }, new object[] { share2.Status, share2.MsgType, share2.MsgContent, share2.Uid });
        // Time is compared to the original DateTime, so the round trip must keep its full value
        // down to the second.
        Assert.Equal(new object[] { 3, "内容", 2, "通知", broad.Time }, new object[] { broad2.Id, broad2.Content, broad2.Type, broad2.Title, broad2.Time });
        Assert.Equal(new object[] { 9, "分类" }, new object[] { category2.Catid, category2.Title });
    }

    [Fact]
    public void PlainOverloadsRoundTrip()
    {
        var back = BytesConvert.BytesToObject<Category>(BytesConvert.ObjectToBytes(new Category { Catid = 1, Title = "t" }));
        Assert.Equal("t", back.Title);
    }
}
