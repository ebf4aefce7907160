/*
 * Drives the SD-card steps of the wizard through the form. Each test prepares a card directory of
 * a given kind, opens the form, moves to the SD page and clicks or calls a handler. It then checks
 * labels, panel colours, the tab index, messages, files or the server log. Start bundles the usual
 * order of card, open, SD page and start click; tests that must act between those steps repeat
 * them by hand. The card path, the App folder and the server log are shared with the helpers, so
 * each test reads results from the places the form writes them.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

public class SdTests : FormTest
{
    /// <summary>
    /// Colour a panel takes when it marks the current state; tests only compare against it for
    /// equality or inequality.
    /// </summary>
    static readonly Color Highlight = Color.FromArgb(10, 115, 231);

    /// <summary>
    /// The click must come last, because the handler acts on whatever card and page the earlier
    /// calls set up.
    /// </summary>
    void Start(string kind, params string[] args)
    {
        Card(kind, args);
        Open();
        OnSdPage();
        Click("FlashPage_SDSelectStart_Click");
    }

    [Fact]
    public void SdStart_EmptyCard_BecomesAnUpdateTool()
    {
        Start("empty");
        Assert.Equal(Tr_("TR_SdAsUpdateTool"), Get<Label>("FlashPage_InforSDLabel").Text);
        // An empty card becomes a tool card: a tag file is written at its root and its path
        // appears in the user settings.
        Assert.True(File.Exists(Path.Combine(card, "papaya4.tag")));
        Assert.Contains(card, Read(Path.Combine(App, "Config", "User.ini")));
    }

    [Fact]
    public void SdStart_TaggedCard_AsksForTheDeviceInfo()
    {
        Start("tagged");
        Assert.Equal(Tr_("TR_GetDeviceInfo"), Get<Label>("FlashPage_InforSDLabel").Text);
    }

    [Fact]
    public void SdStart_CardWithDeviceInfo_TheLicenceCheckRefuses()
    {
        Start("carinfo");
        Assert.Contains(Tr_("TR_KeyFormatError"), Messages);
        Assert.Contains(Tr_("TR_KeyNotFound"), Messages);
        // Tab 1 is the SD page, so the refusal keeps the wizard there with Next disabled.
        Assert.Equal(1, Tab);
        Assert.False(Get<Button>("FlashPage_Next").Enabled);
    }

    [Fact]
    public void SdStart_ModelTheServerDoesNotKnow_IsUnknown()
    {
        Start("carpc", "--model", "XX123");
        Assert.Contains("Unknown Model: XX123", Messages);
        Assert.Equal(1, Tab);
    }

    [Fact]
    public void SdStart_RemovableModel_MarksTheTitle()
    {
        Start("removable");
        Assert.EndsWith(" + (removable sd card)", form.Text);
        Assert.Contains(Tr_("TR_KeyFormatError"), Messages);
    }

    [Fact]
    public void SdStart_ReadOnlyCard_IsRefused()
    {
        Card("empty");
        // Mounting a read-only tmpfs over the card directory hides the empty card behind a file
        // system that refuses writes; empty output is taken as a successful mount.
        Assert.Equal("", Run("mount", "-t tmpfs -o ro,size=1m tmpfs \"" + card + "\""));
        try
        {
            Open();
            OnSdPage();
            Click("FlashPage_SDSelectStart_Click");
            Assert.Contains("The removable disk is set to read only !", Messages);
        }
        finally
        {
            // Unmounting in finally gives later tests the writable directory back, even when an
            // assertion fails.
            Run("umount", "\"" + card + "\"");
        }
    }

    [Fact]
    public void DetectTimer_FollowsTheCardOutAndIn()
    {
        Card("carpc");
        Open();
        OnSdPage();
        Assert.True(Get<Button>("FlashPage_SDSelectStart").Enabled);
        // Renaming the directory makes the card vanish. Pump keeps the message loop running until
        // the detection timer notices, and moving it back must re-enable the start button and
        // restore the model.
        Directory.Move(card, card + ".out");
        Pump(() => (string)Sd("getDrive") == "");
        Assert.False(Get<Button>("FlashPage_SDSelectStart").Enabled);
        Directory.Move(card + ".out", card);
        Pump(() => Get<Button>("FlashPage_SDSelectStart").Enabled);
        Assert.Equal("PN700", Sd("getModel"));
    }

    [Fact]
    public void MapStatus_BehindTheCheck_ShowsTheCardAndItsState()
    {
        string id = Card("carpc");
        Open();
        BehindTheCheck();
        Assert.Equal("PN700", Get<TextBox>("checkPage_textBoxModel").Text);
        Assert.Equal(id, Get<TextBox>("checkPage_textBoxDeviceID").Text);
        Assert.Equal(Highlight, Get<Panel>("checkPage_mapUpdatePanel").BackColor);
        Assert.NotEqual(Highlight, Get<Panel>("checkPage_noUpdatePanel").BackColor);
        Assert.True(Get<Button>("checkPage_nextBtn").Enabled);
        Assert.Equal(Tr_("TR_MapOutOfDate"), Get<Label>("checkPage_mapUpdateLabel").Text);
    }

    [Fact]
    public void MapStatus_WarrantyByFirstUseDate_Expired_NeedsAKey()
    {
        string id = Card("carinfo");
        Open();
        // Setting the flag after Open and before the check makes the first-use-date branch run,
        // which uploads the device info; the server log must then show the upload and the id.
        Set("m_modelWarrantyByFud", true);
        BehindTheCheck();
        Assert.Equal(Highlight, Get<Panel>("checkPage_keyUpdatePanel").BackColor);
        Assert.True(Get<GroupBox>("checkPage_warrantyGroup").Visible);
        Assert.Contains("ul_devinfo", Read(ServerLog));
        Assert.Contains(id, Read(ServerLog));
    }

    [Fact]
    public void MapStatus_ServerStopped_ShowsTheNetworkErrorAndTheFailedPage()
    {
        Card("carpc");
        Open();
        OnSdPage();
        StopServer();
        // Calling the check directly makes the network failure surface in this call; tab 6 is the
        // page shown for a failed check.
        Call("CheckSdMapStatus");
        Assert.Contains(Tr_("TR_NetworkError"), Messages);
        Assert.Equal(6, Tab);
    }

    [Fact]
    public void MapStatus_CardWithoutDeviceInfo_HighlightsTheFirstPanel()
    {
        Card("tagged");
        Open();
        BehindTheCheck();
        Assert.Equal(Highlight, Get<Panel>("checkPage_noBananaPanel").BackColor);
        Assert.False(Get<Button>("checkPage_nextBtn").Enabled);
    }

    [Fact]
    public void ValidateSd_ComparesMapVersionsAndKeys()
    {
        Open();
        string dir = Path.Combine(App, "validate");
        Directory.CreateDirectory(dir);
        Func<string, string, string> file = (name, text) => { File.WriteAllText(Path.Combine(dir, name), text); return Path.Combine(dir, name); };
        string web = file("web.lst", "X817C,TWN_HKG,6.0117201\nTWN+1\nHKG+2\n");
        string same = file("same.lst", "X817C,TWN_HKG,6.0117201\nTWN+1\nHKG+2\n");
        string older = file("older.lst", "X817C,TWN_HKG,6.0116401\nTWN+1\nHKG+2\n");
        string older817 = file("older817.lst", "X817C,TWN_HKX,6.0116401\n");
        string key = file("all.key", "TWN+0000\nHKG+0000\n");
        string partKey = file("part.key", "TWN+0000\n");
        // validateSd takes the card list, the web list and the key file, and returns the result
        // name, compared here as text.
        Func<string, string, string, string> validate = (sd, w, k) => Call("validateSd", sd, w, k).ToString();

        Sd("setModel", "PN700");
        // With the full key, a list identical to the web one is current and an older version
        // string is out of date. A key without HKG, or no key file at all, gives KEY_EXPIRED.
        Assert.Equal("MAP_IS_UPDATE", validate(same, web, key));
        Assert.Equal("MAP_OUT_DATE", validate(older, web, key));
        Assert.Equal("KEY_EXPIRED", validate(same, web, partKey));
        Assert.Equal("KEY_EXPIRED", validate(same, web, Path.Combine(dir, "none.key")));
        // a missing or empty package list matches nothing
        Assert.True(IxlaDex.Utility.Instance.isMapOutOfDate(same, web));
        Assert.False(IxlaDex.Utility.Instance.isMapOutOfDate(Path.Combine(dir, "none.lst"), Path.Combine(dir, "none2.lst")));
        Assert.False(IxlaDex.Utility.Instance.isMapOutOfDate(file("empty.lst", ""), web));
        // 817C and 827C models compare the seven characters after the first comma only
        Sd("setModel", "X817C");
        // TWN_HKG equals TWN_HKG, so the older version still counts as current; TWN_HKX differs,
        // so that list is out of date.
        Assert.Equal("MAP_IS_UPDATE", validate(older, web, key));
        Assert.Equal("MAP_OUT_DATE", validate(older817, web, key));
        // the Android 2-step tool always needs a key
        Set("m_toolType", Enum.Parse(typeof(IxlaDex.Form1).Assembly.GetType("IxlaDex.ToolType"), "ANDROID_2STEP"));
        Assert.Equal("KEY_EXPIRED", validate(same, web, key));
    }
}
