/*
 * Integration tests of Web and the main window against a local server, started once on port 8012
 * with its data in the test output folder. Each test first reads the server info and logs in as
 * test, so every call runs with a known user and base address. The tests cover login failures, the
 * folder and file lists, a downloaded code, work log lines written to orders.txt, update info with
 * the picture address, and the main window's lists and code box.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using project_1;
using project_1.Model;
using Xunit;

public class WebTests
{
    /// <summary>
    /// 测试自己启动的云服务器替身（App.config 指向的端口），并以 test 登录
    /// </summary>
    static WebTests()
    {
        // A static constructor runs once for the class, so the listener starts only once even
        // though every test calls Login.
        CloudServer.Program.Start(8012);
    }

    static void Login()
    {
        string msg = string.Empty;
        // An empty msg means the server info was read. Login must then succeed for test, whose
        // password MD5 is stored in the server's users.txt.
        Web.IntiServerInfo(ref msg);
        Assert.Equal(string.Empty, msg);
        Assert.True(Web.Login("test", "123456", ref msg), msg);
    }

    [Fact]
    public void LoginChecksThePasswordAndTheServer()
    {
        Login();
        Assert.Equal("test", Web.user);
        Assert.Equal("http://127.0.0.1:8012", Web.baseUrl);
        string msg = string.Empty;
        Assert.False(Web.Login("test", "654321", ref msg));
        Assert.Equal("密码不正确", msg);

        string url = Web.serverInfoURl;
        // Nothing listens on port 8013, so reading the server info must fail with a message. The
        // finally restores the address for the other tests.
        Web.serverInfoURl = "http://127.0.0.1:8013/server.xml";
        try
        {
            msg = string.Empty;
            Web.IntiServerInfo(ref msg);
            Assert.NotEqual(string.Empty, msg);
        }
        finally { Web.serverInfoURl = url; }
    }

    [Fact]
    public void FoldersFilesAndADownloadedCode()
    {
        Login();
        Datas folders = Web.GetFolderList();
        Datas files = Web.GetFileList();
        // The server sorts folders by ordinal name and numbers them in that order, so the second
        // folder is SFP-1G-LX and its file's FSORTID is that folder's FID.
        Assert.Equal(new[] { "SFP-10G-SR", "SFP-1G-LX" }, folders.data.Select(d => d.FNAME));
        Data lx = files.data.Single(d => d.FNAME == "LX-1310nm.bin");
        Assert.Equal(folders.data[1].FID, lx.FSORTID);
        // Three files in total across both folders.
        Assert.Equal(3, files.data.Count);

        SFPCode sfp = new SFPCode(Web.DownLoadFile(lx.FID));
        Assert.Equal("SFP-1G-LX", sfp.VendorPN);
        Assert.Equal("GN1G7788", sfp.VendorSN);
    }

    [Fact]
    public void WorkLogIsKeptByTheServer()
    {
        Login();
        string orders = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "orders.txt");
        // The second entry holds &, #, % and +, so it passes only if the text reaches the server
        // intact through the query string. The GUID makes each line unique, so the last line of
        // orders.txt is the one just written.
        foreach (string log in new[] { "日记 " + Guid.NewGuid(), "A&B #1 100% a+b " + Guid.NewGuid() })
        {
            project_1.Model.Message msg = Web.AddWorker(new Worker() { fbrand = "SFP-1G-LX", fpn = "SFP-1G-LX", fvendor = "GENERIC", fsn = "GN1G7788", fdate = "231130", fnumber = "5", fdes = "LX-1310nm.bin", fdescript = log });
            Assert.Equal(200, msg.status);
            // The line is the user followed by the eight fields, tab-separated, with the log text
            // last.
            Assert.Equal("test\tSFP-1G-LX\tSFP-1G-LX\tGENERIC\tGN1G7788\t231130\t5\tLX-1310nm.bin\t" + log, File.ReadAllLines(orders).Last());
        }
    }

    [Fact]
    public void UpdateInfoAndPictureAddress()
    {
        Login();
        string updateName = string.Empty, version = string.Empty;
        Web.GetUpdateInfo(ref updateName, ref version);
        Assert.Equal("1.0.1.0", version);
        Assert.Equal("Update_zn.exe", updateName);
        // The server answers only the path /ad/info.png, so this full address shows Web joins it
        // to baseUrl before returning it.
        Assert.Equal("http://127.0.0.1:8012/ad/info.png", Web.GetImgInfo().data.FPIC);
    }

    [Fact]
    public void MainWindowShowsFoldersFilesAndTheChosenCode()
    {
        Login();
        using (Form form = new FrmVersion1())
        {
            form.Show();
            ListBox folders = (ListBox)form.Controls.Find("listFolder", true)[0];
            ListBox files = (ListBox)form.Controls.Find("listFile", true)[0];
            Control code = form.Controls.Find("txtCode", true)[0];
            // With no language value in the registry, the Chinese format text is used.
            Assert.Equal("当前用户 test", form.Controls.Find("labUser", true)[0].Text);
            Assert.Equal(2, folders.Items.Count);
            // Setting SelectedIndex in code raises SelectedIndexChanged, so the handlers run just
            // as for a click.
            folders.SelectedIndex = 0;
            // SR-850nm-B.bin comes first in ordinal order because '-' sorts below '.'.
            Assert.Equal(new[] { "SR-850nm-B.bin", "SR-850nm.bin" }, files.Items.Cast<Data>().Select(d => d.FNAME));
            files.SelectedIndex = 0;
            Assert.Contains("Vendor PN: SFP-10G-SR-B", code.Text);
            files.SelectedIndex = 1;
            Assert.Contains("Vendor SN: OEM10G0001", code.Text);
            folders.SelectedIndex = 1;
            // Switching folders clears the file list and its selection, which empties the code
            // box.
            Assert.Equal("", code.Text);
        }
    }
}
