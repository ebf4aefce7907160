/*
 * Tests the key page: entering the five-part code, the server's answers to a key request, the copy
 * once a key exists, and the purchase dialog. Most tests lay out a car PC card, open the form and
 * pass the check page before selecting page 3.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Xunit;

public class KeyPageTests : FormTest
{
    TextBox Box(int i)
    {
        return Get<TextBox>("keyPage_textBoxSC" + i);
    }

    void EnterCode(params string[] parts)
    {
        // Fills boxes 1–5 from parts and clears the rest; EnterCode("12") leaves boxes 2–5 empty.
        for (int i = 0; i < 5; i++) Box(i + 1).Text = i < parts.Length ? parts[i] : "";
    }

    // the key page for the card's device, as the check page's Next leaves it
    string OnKeyPage()
    {
        string id = Card("carpc");
        Open();
        BehindTheCheck();
        // Selecting page 3 directly leaves the form where the check page's Next would.
        Get<TabControl>("tabControl1").SelectedIndex = 3;
        return id;
    }

    [Fact]
    public void GetKey_MovesFromBoxToBox_RefusesBadCodes_AndShowsTheServersRefusal()
    {
        string id = OnKeyPage();
        Assert.Equal(id, Get<TextBox>("keyPage_textBoxDeviceID").Text);
        Box(1).Focus();
        // The box trims the spaces. With four characters in it, focus moves on to the next box.
        Box(1).Text = " 12AB ";
        Assert.Equal("12AB", Box(1).Text);
        Assert.True(Box(2).Focused);

        // Three tries: a short last part, a non-hex G, then a well-formed code. The expected
        // messages, in order, are incomplete, incorrect, incorrect.
        EnterCode("1234", "5678", "9ABC", "DEF0", "12");
        Click("keyPage_getKeyBtn_Click");
        EnterCode("1234", "5678", "9ABC", "DEFG", "1234");
        Click("keyPage_getKeyBtn_Click");
        EnterCode("1234", "5678", "9ABC", "DEF0", "1234");
        Click("keyPage_getKeyBtn_Click");
        Pump(() => messages.Count == 3);
        Assert.Collection(messages, m => Assert.Contains(Tr_("TR_ScIncomplete"), m), m => Assert.Contains(Tr_("TR_SC_Incorrect"), m),
            m => Assert.Contains(Tr_("TR_SC_Incorrect"), m));
        // The five parts are joined into sc_id: 1234+5678+9ABC+DEF0+1234 gives
        // 123456789ABCDEF01234.
        Assert.Contains("getKey(): device_id=" + id + "&sc_id=123456789ABCDEF01234&model=PN700, result=-3", Read(Path.Combine(App, "IxlaDex.log")));
        Assert.Equal(3, Tab);
        Assert.False(File.Exists(Path.Combine(App, "key", id + ".key")));
    }

    [Fact]
    public void GetKey_ServerStopped_ShowsTheNetworkError()
    {
        OnKeyPage();
        // Stopped after the page is set up, so only the key request finds no server.
        StopServer();
        EnterCode("1234", "5678", "9ABC", "DEF0", "1234");
        Click("keyPage_getKeyBtn_Click");
        Pump(() => Messages.Contains(Tr_("TR_NetworkError")));
        Assert.Equal(3, Tab);
    }

    [Fact]
    public void GetKey_KeyGiven_CopiesTheMapAndTheKey()
    {
        string id = OnKeyPage();
        new IxlaDex.MyCopy().copyFolder(Path.Combine(Root, "stubs", "data", "maps", "PN700"), Path.Combine(App, "pkg", "PN700"));
        // Writes the key file the request would bring, then calls the result handler directly with
        // 1.
        File.WriteAllText(Path.Combine(App, "key", id + ".key"), "TWN+0123456789abcdef\r\nHKG+0123456789abcdef\r\n");
        Call("showGetKeyResult", 1);
        Assert.Equal(4, Tab);
        Assert.True(File.Exists(Path.Combine(card, "Polnav6", "Map", "HKG.dat")));
        Assert.Equal(Read(Path.Combine(App, "key", id + ".key")), Read(Path.Combine(card, "Polnav6", "Map", id + ".key")));
        Assert.Equal(Tr_("TR_CopyMapOK"), Get<Label>("copyPage_updateLabel").Text);
    }

    [Fact]
    public void BuyOnline_ShowsVersionAndPrice_RefusesABadEmail_OpensThePurchasePage()
    {
        string id = OnKeyPage();
        Assert.True(Get<Button>("keyPage_buySCIDBtn").Visible);
        string price = null;
        // Answers the purchase dialog: it reads the price, then submits a bad address and a good
        // one.
        onForm = f =>
        {
            price = Get<Label>(f, "label_price").Text;
            TextBox mail = Get<TextBox>(f, "input_mailTextBox");
            mail.Text = "not-an-address";
            CallOn(f, "openBrowserBtn_Click", f, EventArgs.Empty);
            mail.Text = "driver@mail.example";
            CallOn(f, "openBrowserBtn_Click", f, EventArgs.Empty);
        };
        Click("keyPage_buySCIDBtn_Click");
        // Version and price are on two lines, each prefixed by its translated label.
        Assert.Equal(Tr_("TR_BuyOnlineMapVersion") + ": 2025Q2" + Environment.NewLine + Tr_("TR_BuyOnlinePrice") + ": TWD$ 960 1200 ", price);
        Assert.Contains(Tr_("TR_badEmail"), Messages);
        string url = "http://www.mapupdate.example/buy_online/diana.jsp?email=driver%40mail.example&device_id=" + id + "&model=PN700";
        // The page opens asynchronously, so the browser log is polled for up to 5 s.
        Until(() => Read(BrowserLog).Contains(url), 5000);
        Assert.Contains(url, Read(BrowserLog));
        // The local server answers the purchase URL itself, with a page saying not paid.
        Assert.Contains("not paid", new WebClient().DownloadString(url));
    }
}
