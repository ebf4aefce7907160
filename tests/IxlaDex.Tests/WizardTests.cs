/*
 * Walks through wizard pages that need user input. It covers the language choice and its
 * persistence across reopening, and the Android 2-step page with its device-id check and map
 * download. It also covers the help and support links, whose targets are read from the browser
 * log.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class WizardTests : FormTest
{
    static string Dict(string file, string key)
    {
        // Returns the text after "key=" on the one line that starts with it; Single throws if the
        // key is missing or appears twice.
        return File.ReadAllLines(Path.Combine(App, "Lang", file)).Single(l => l.StartsWith(key + "=")).Substring(key.Length + 1);
    }

    [Fact]
    public void Language_ShowsTheChosenTexts_AndTheNextStartKeepsIt()
    {
        Open();
        Get<ComboBox>("comboBox_lang").SelectedIndex = 1;
        Assert.Equal(Dict("persian.dict", "TR_Start"), Get<Button>("welcomePage_start").Text);
        Get<ComboBox>("comboBox_lang").SelectedIndex = 2;
        Assert.Equal(Dict("taiwan.dict", "TR_Welcome"), Get<Label>("welcomePage_title").Text);
        // Disposing and reopening the form checks that the chosen index was stored, not just
        // shown.
        form.Dispose();

        Open();
        Assert.Equal(2, Get<ComboBox>("comboBox_lang").SelectedIndex);
        Assert.Equal(Dict("taiwan.dict", "TR_Start"), Get<Button>("welcomePage_start").Text);
    }

    static string DeviceId(string first11)
    {
        // The last character is a check letter: the sum of the eleven character codes modulo 26,
        // plus 65. For FD500000052 the codes add up to 582, and 582 mod 26 is 10, giving K, so
        // FD500000052A is refused.
        return first11 + (char)(first11.Sum(c => c) % 26 + 65);
    }

    [Fact]
    public void Android2Step_ChecksTheDeviceId_DownloadsTheMap_AndOpensTheKeyPage()
    {
        SetSetting("Config.ini", "SYSTEM", "tool_type", "ANDROID_2STEP");
        Card("empty");
        Open();
        Click("welcomePage_start_Click");
        Pump(() => Tab == 5);
        ComboBox models = Get<ComboBox>("Flash2Page_comboBox_model");
        Assert.Equal(new[] { "PN700", "FD500" }, models.Items.Cast<string>());

        Get<TextBox>("Flash2Page_deviceId").Text = "FD500000052A";
        Click("Flash2_button_next_Click");
        Assert.Contains("Incorrect device id: FD500000052A", Messages);

        string id = DeviceId("FD500000052");
        // Index 1 selects FD500, matching the id. With a valid card path, the map is downloaded
        // into pkg/FD500 and the key page, tab 3, opens with that model and id.
        models.SelectedIndex = 1;
        Get<TextBox>("Flash2Page_deviceId").Text = id;
        Get<TextBox>("Flash2Page_SDSelect").Text = card;
        Click("Flash2_button_next_Click");
        Pump(() => Tab == 3);
        Assert.True(File.Exists(Path.Combine(App, "pkg", "FD500", "Voice", "voice.dat")));
        Assert.Equal("FD500", Get<TextBox>("keyPage_textBoxModel").Text);
        Assert.Equal(id, Get<TextBox>("keyPage_textBoxDeviceID").Text);

        Click("Flash2_button_help_Click");
        Until(() => Read(BrowserLog).Contains("http://www.mapupdate.example/video/flash2_en.html"), 5000);
        Assert.Contains("http://www.mapupdate.example/video/flash2_en.html", Read(BrowserLog));
    }

    [Fact]
    public void SupportLink_OpensAMailToTheSupportAddress()
    {
        Open();
        // An event argument with no link is enough to run the handler, which must pass a mail link
        // to the browser.
        CallOn(form, "welcomePage_FaeMailLink_LinkClicked", form, new LinkLabelLinkClickedEventArgs(null));
        Until(() => Read(BrowserLog).Contains("mailto:support@mapupdate.example"), 5000);
        Assert.Contains("mailto:support@mapupdate.example", Read(BrowserLog));
    }
}
