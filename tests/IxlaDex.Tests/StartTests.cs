/*
 * Checks what opening the form does by itself: the first page, the title and lists, the clean-up
 * of the application folder, and the text lookup used throughout the form.
 */
using System;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using IxlaDex;
using Xunit;

public class StartTests : FormTest
{
    [Fact]
    public void Start_OpensTheWelcomePageInEnglish_WithTheTitleFromTheSettings()
    {
        Directory.CreateDirectory(Path.Combine(App, "sd_backup"));
        // Nine backup folders whose names differ only in the last digit of the stem, 1 to 9. After
        // opening, only the seven highest names, 3 to 9, may remain, so the clean-up orders by
        // name and drops the lowest.
        for (int i = 1; i <= 9; i++) Directory.CreateDirectory(Path.Combine(App, "sd_backup", "2026120" + i + "_101010"));
        Directory.CreateDirectory(Path.Combine(App, "key"));
        File.WriteAllText(Path.Combine(App, "key", "OLD.key"), "x");
        File.WriteAllText(Path.Combine(App, "webPackage.lst"), "x");

        Open();

        Assert.Equal(0, Tab);
        // The title joins the tool name, a hyphen and the extra label from the settings, then the
        // version in brackets; an empty label drops the hyphen part, as the next test shows.
        Assert.Equal("papaya4-MapUpdate (0.10)", form.Text);
        Assert.Equal("Start", Get<Button>("welcomePage_start").Text);
        Assert.Equal("Welcome to the map update wizard", Get<Label>("welcomePage_title").Text);
        Assert.Equal(new[] { "English", "فارسی", "正體中文" }, Get<ComboBox>("comboBox_lang").Items.Cast<string>());
        Assert.Equal(new[] { "PN700", "FD500" }, Get<ComboBox>("Flash2Page_comboBox_model").Items.Cast<string>());
        // initFS: the web files and the key folder cleared, the newest seven backups kept
        Assert.False(File.Exists(Path.Combine(App, "webPackage.lst")));
        Assert.Empty(Directory.GetFiles(Path.Combine(App, "key")));
        Assert.Equal(new[] { "20261203_101010", "20261209_101010" },
            new[] { Directory.GetDirectories(Path.Combine(App, "sd_backup")).Min(Path.GetFileName), Directory.GetDirectories(Path.Combine(App, "sd_backup")).Max(Path.GetFileName) });
        Assert.Equal(7, Directory.GetDirectories(Path.Combine(App, "sd_backup")).Length);
        // the start-up check found the same tool version: no self-update, the program stays
        Assert.False(File.Exists(Path.Combine(App, "auto_update.log")));
        Assert.True(form.Visible);
    }

    [Fact]
    public void Title_LeavesOutAnEmptyExtraLabel()
    {
        SetSetting("Config.ini", "SYSTEM", "extra_label", "");
        Open();
        Assert.Equal("papaya4 (0.10)", form.Text);
    }

    [Fact]
    public void Tr_BreaksLinesAtBars_AndGivesAnUnknownLabelBack()
    {
        Assert.Equal("a" + Environment.NewLine + "b", Tr.Instance.section("a|b"));
        // An unknown label comes back unchanged, and a label that differs only in letter case
        // gives the same text.
        Assert.Equal("TR_NoSuchText", Tr.Instance.text("TR_NoSuchText"));
        Assert.Equal(Tr.Instance.text("TR_BuyOnline"), Tr.Instance.text("TR_BuyOnLine"));
    }
}
