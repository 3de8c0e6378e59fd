/*
 * xUnit checks on shared helpers and the login window: SFP field decoding from a 256-byte buffer,
 * MD5 output, caption language switching through a registry value, and the registry helper round
 * trip. Parallel runs are turned off for the whole assembly, which keeps tests that write and
 * delete the same registry values from running at once.
 */
using System.Text;
using System.Windows.Forms;
using project_1;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FormLoginTests
{
    [Fact]
    public void SFPCodeReadsTheFieldsAtTheirOffsets()
    {
        byte[] data = new byte[256];
        // Every byte outside the fields is '#', so the expected values pass only if each field is
        // read at its fixed width with trailing spaces trimmed.
        for (int i = 0; i < data.Length; i++) data[i] = (byte)'#';
        Encoding.ASCII.GetBytes("OEM             ").CopyTo(data, 20);
        Encoding.ASCII.GetBytes("SFP-10G-SR      ").CopyTo(data, 40);
        Encoding.ASCII.GetBytes("A   ").CopyTo(data, 56);
        Encoding.ASCII.GetBytes("SN0001          ").CopyTo(data, 68);
        Encoding.ASCII.GetBytes("240105  ").CopyTo(data, 84);
        SFPCode sfp = new SFPCode(data);
        Assert.Equal(new[] { "OEM", "SFP-10G-SR", "A", "SN0001", "240105" },
            new[] { sfp.VendorName, sfp.VendorPN, sfp.VendorRev, sfp.VendorSN, sfp.DateCode });
    }

    [Fact]
    public void MD5IsLowercaseHexOfUtf8()
    {
        // The second case covers non-ASCII input, whose digest depends on the UTF-8 encoding.
        Assert.Equal("e10adc3949ba59abbe56e057f20f883e", Common.MD5("123456"));
        Assert.Equal("db06c78d1e24cf708a14ce81c9b617ec", Common.MD5("测试"));
    }

    [Fact]
    public void LoginWindowFollowsTheLanguageValue()
    {
        // The finally removes the value even when an assertion fails, so later tests see no
        // language value and get Chinese.
        try
        {
            foreach (var lang in new[] { new[] { "1", "User:", "Password:", "Login" }, new[] { "0", "用户：", "密码：", "登录" } })
            {
                // The value is written before the form is created and shown. "1" expects English
                // captions and "0" expects Chinese.
                RegistryHelper.WTRegedit("language", lang[0]);
                using (FormLogin form = new FormLogin())
                {
                    form.Show();
                    Assert.Equal(lang[1], form.Controls.Find("label3", true)[0].Text);
                    Assert.Equal(lang[2], form.Controls.Find("label4", true)[0].Text);
                    Assert.Equal(lang[3], form.Controls.Find("btnLogin", true)[0].Text);
                }
            }
        }
        finally { RegistryHelper.DeleteRegist("language"); }
    }

    [Fact]
    public void RegistryValueIsWrittenFoundReadAndDeleted()
    {
        RegistryHelper.WTRegedit("login", "1");
        Assert.True(RegistryHelper.IsRegeditExit("login"));
        Assert.Equal("1", RegistryHelper.GetRegistData("login"));
        // IsRemember follows the login value: "1" while it exists and "0" once it is deleted.
        Assert.Equal("1", new FormLogin().IsRemember);
        RegistryHelper.DeleteRegist("login");
        Assert.False(RegistryHelper.IsRegeditExit("login"));
        Assert.Equal("0", new FormLogin().IsRemember);
    }
}
