/*
 * Tests the map update end to end and step by step: download from the local server, unpacking,
 * backup of a removable card, copy of map and key onto the card, and the finish and failed pages.
 * Full flows pass the check with BehindTheCheck and click the check page's Next. Single steps are
 * called through reflection, some on a form opened without a card whose drive and model are then
 * set by hand.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using IxlaDex;
using Xunit;

public class MapTests : FormTest
{
    const string MapUri = "http://maptool.mapupdate.example/maps/";

    static string Served(string model, string file)
    {
        // Path of the file the local server serves, used to compare what arrives on the card.
        return Path.Combine(Root, "stubs", "data", "maps", model, file);
    }

    // the copy page's outcome
    string Finish
    {
        // The banner and the status joined by "|", so one assertion checks both.
        get { return Get<Label>("label_finishBanner").Text + "|" + Get<Label>("copyPage_updateLabel").Text; }
    }

    [Fact]
    public void MapOutOfDate_FlashCard_DownloadsUnpacksCopiesAndFinishes()
    {
        string id = Card("carpc");
        Open();
        BehindTheCheck();
        Click("checkPage_nextBtn_Click");
        Assert.Equal(4, Tab);
        // The package is unpacked under pkg/<model> in the start-up folder before it is copied.
        Assert.True(File.Exists(Path.Combine(App, "pkg", "PN700", "Polnav6", "package.lst")));
        Assert.Equal(File.ReadAllText(Served("PN700", "Polnav6/package.lst")), Read(Path.Combine(card, "Polnav6", "package.lst")));
        Assert.True(File.Exists(Path.Combine(card, "Polnav6", "Map", "HKG.dat")));
        // the copy page puts the card's key into the new map
        Assert.Equal(Read(Path.Combine(card, "carpc", id + ".key")), Read(Path.Combine(card, "Polnav6", "Map", id + ".key")));
        Assert.Equal(Tr_("TR_FINISH") + "|" + Tr_("TR_CopyMapOK"), Finish);
        // The server log shows the update was reported with model, tool and device id.
        Assert.Contains("save_map_update_log model=PN700 tool=papaya4 device_id=" + id, Read(ServerLog));
        Assert.Contains("status=map", Read(ServerLog));
        // No message box opened anywhere on this path.
        Assert.Equal("", Messages);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void MapOutOfDate_RemovableCard_BacksUpThenReplacesTheMap(bool fullBackup)
    {
        // Set before Open; Config.ini is recopied by the next test's constructor.
        SetSetting("Config.ini", "WINCE_SD", "full_sd_backup", fullBackup ? "1" : "0");
        string id = Card("removable");
        Directory.CreateDirectory(Path.Combine(card, "Polnav_gis", "MyData"));
        File.WriteAllText(Path.Combine(card, "Polnav_gis", "MyData", "fav.txt"), "home");
        Open();
        BehindTheCheck(removable: true);
        // the backup folder already holds this device's key, from an earlier run
        string saved = Path.Combine((string)Sd("getBackupPath"), "Polnav_gis");
        Directory.CreateDirectory(Path.Combine(saved, "Map"));
        File.WriteAllText(Path.Combine(saved, "Map", id + ".key"), "old");
        Click("checkPage_nextBtn_Click");
        Assert.Equal(4, Tab);
        // The run's backup is the single folder under sd_backup; Single() fails if there are none
        // or several.
        saved = Path.Combine(Directory.GetDirectories(Path.Combine(App, "sd_backup")).Single(), "Polnav_gis");
        foreach (string f in new[] { "pinfo.txt", "Map/" + id + ".key", "Config/Preference.ini", "Default/Preference.ini", "MyData/fav.txt" })
        {
            Assert.True(File.Exists(Path.Combine(saved, f)), f);
        }
        // Only a full backup copies map data such as TWN.dat.
        Assert.Equal(fullBackup, File.Exists(Path.Combine(saved, "Map", "TWN.dat")));
        // The card now holds the served TWN.dat, replacing the old one.
        Assert.Equal(File.ReadAllText(Served("RM900", "Polnav_gis/Map/TWN.dat")), Read(Path.Combine(card, "Polnav_gis", "Map", "TWN.dat")));
        // the device's GPS port survives the new map's Preference.ini
        Assert.Contains("GPS_ComPort_Port=COM2", Read(Path.Combine(card, "Polnav_gis", "Config", "Preference.ini")));
        Assert.Contains("GPS_ComPort_Baud=9600", Read(Path.Combine(card, "Polnav_gis", "Default", "Preference.ini")));
        Assert.True(File.Exists(Path.Combine(card, "Polnav_gis", "Map", "SGP.dat")));
        Assert.True(File.Exists(Path.Combine(card, "Polnav_gis", "Map", id + ".key")));
        Assert.True(File.Exists(Path.Combine(card, "Polnav_gis", "MyData", "fav.txt")));
        // The success text is formatted with the backup path.
        Assert.Equal(Tr_("TR_FINISH") + "|" + string.Format(Tr_("TR_CopyMapOK_SD"), Sd("getBackupPath")), Finish);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void MapOutOfDate_RemovableCard_BackupFails_KeepsTheOldMap(bool fullBackup)
    {
        SetSetting("Config.ini", "WINCE_SD", "full_sd_backup", fullBackup ? "1" : "0");
        Card("removable");
        string old = Read(Path.Combine(card, "Polnav_gis", "Map", "TWN.dat"));
        string backup = Path.Combine(App, "sd_backup");
        Directory.CreateDirectory(backup);
        // Mounts a 1 MB read-only tmpfs over sd_backup, so every write there fails. mount printing
        // nothing means it succeeded.
        Assert.Equal("", Run("mount", "-t tmpfs -o ro,size=1m tmpfs \"" + backup + "\""));   // a write-protected backup drive
        try
        {
            Open();
            BehindTheCheck(removable: true);
            Click("checkPage_nextBtn_Click");
        }
        finally
        {
            // Unmounted in finally, so a failure cannot leave sd_backup read-only for later tests.
            Run("umount", "\"" + backup + "\"");
        }
        // A failed backup leads to the failed page, and the card keeps its old map.
        Assert.Equal(6, Tab);
        Assert.Equal(old, Read(Path.Combine(card, "Polnav_gis", "Map", "TWN.dat")));
        // The message box is expected only when full_sd_backup is 0.
        Assert.Equal(!fullBackup, Messages.Contains("Error at backup SD !"));
    }

    [Fact]
    public void KeyExpired_DownloadsAndUnpacks_ThenOpensTheKeyPage()
    {
        Card("carpc");
        Open();
        BehindTheCheck();
        // Forces KEY_EXPIRED after the check: Next then downloads and unpacks, but copies nothing
        // and goes to the key page.
        Sd("setMapState", Enum.Parse(typeof(Form1).Assembly.GetType("IxlaDex.MAP_STATUS"), "KEY_EXPIRED"));
        Click("checkPage_nextBtn_Click");
        Assert.Equal(3, Tab);
        Assert.True(File.Exists(Path.Combine(App, "pkg", "PN700", "Polnav6", "Map", "TWN.dat")));
        Assert.False(Directory.Exists(Path.Combine(card, "Polnav6")));
    }

    [Theory]
    [InlineData(MapUri + "NOSUCH.zip", "HttpStatusCode.NotFound")]
    [InlineData("http://maptool.mapupdate.example/packagelst/PN700.pkg", "Failed to decompress the downloaded file")]
    public void FailedDownloadOrBrokenArchive_GoesToTheFailedPage(string uri, string message)
    {
        Card("carpc");
        Open();
        BehindTheCheck();
        // The private download URI is replaced: a missing file fails the download, and a served
        // non-archive fails the unpacking.
        Set("m_downloadMapUri", uri);
        Click("checkPage_nextBtn_Click");
        Assert.Equal(6, Tab);
        Assert.Contains(message, Messages);
        Assert.Equal(Tr_("TR_CopyMapFail"), Get<Label>("label_failedPage_status").Text);
    }

    [Fact]
    public void Download_ResumesAPartlyDownloadedFile()
    {
        Open();
        byte[] zip = new WebClient().DownloadData(MapUri + "PN700.zip");
        string dir = Path.Combine(App, "pkg", "Download");
        Directory.CreateDirectory(dir);
        byte[] part = zip.Take(zip.Length / 2).ToArray();
        // Flipping byte 10 marks the partial file. A restart would overwrite it; a resume keeps
        // the first half and appends only the rest.
        part[10] ^= 0xff;   // a mark that only a resumed download keeps
        File.WriteAllBytes(Path.Combine(dir, "PN700.DownloadMap"), part);
        // The .txt beside the partial file records which URI it came from.
        File.WriteAllText(Path.Combine(dir, "PN700.txt"), MapUri + "PN700.zip\n");

        string file = (string)Call("downloadMap", MapUri + "PN700.zip", "PN700");

        byte[] got = File.ReadAllBytes(file);
        Assert.Equal(zip.Length, got.Length);
        Assert.Equal(part[10], got[10]);
        // Past the mark, the resumed file matches the served one byte for byte.
        Assert.Equal(zip.Skip(11), got.Skip(11));
    }

    [Fact]
    public void Decompress_ZipAndRar_ByContent_AndOnlyOnceUnlessAlways()
    {
        Open();
        string zip = Path.Combine(App, "map.rar");   // downloadMap names every download .rar
        File.WriteAllBytes(zip, new WebClient().DownloadData(MapUri + "FD500.zip"));
        string folder = Path.Combine(App, "pkg", "unpacked");
        Func<string, bool, bool> unpack = (file, always) =>
        {
            DecompressForm d = new DecompressForm(file, folder) { Owner = form };
            d.setAlwaysUncompress(always);
            d.ShowDialog();
            return d.result();
        };
        // always = true forces unpacking even if it was done before.
        Assert.True(unpack(zip, true));
        Assert.True(File.Exists(Path.Combine(folder, "Voice", "voice.dat")));
        // already unpacked: not again
        Assert.True(unpack(Path.Combine(App, "data", "map.rar"), false));
        Assert.Equal(File.ReadAllText(Served("FD500", "Polnav6/Map/TWN.dat")), Read(Path.Combine(folder, "Polnav6", "Map", "TWN.dat")));
        // Forced, the rar's content replaces the folder, and the zip's Voice folder is gone, so
        // the target is cleared before unpacking.
        Assert.True(unpack(Path.Combine(App, "data", "map.rar"), true));
        Assert.Equal("rar map data\n", Read(Path.Combine(folder, "Polnav6", "Map", "TWN.dat")));
        Assert.False(Directory.Exists(Path.Combine(folder, "Voice")));
        // Neither zip nor rar gives false. map.rar holding zip data shows the format is judged by
        // content, not extension.
        Assert.False(unpack(Path.Combine(App, "Config", "System.ini"), true));
    }

    void Package(string model, params string[] files)
    {
        // Each file's content is its own relative path, so copies can be traced to their source.
        foreach (string f in files)
        {
            string path = Path.Combine(App, "pkg", model, f);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, f);
        }
    }

    [Fact]
    public void CopyMapToSD_OneFolderToPolnav6_SeveralFoldersToTheRoot_OnlyOnePackageList()
    {
        // An empty card. Steps follow: one top folder, then two top folders, then no package list.
        Card("empty");
        Open();
        Sd("setDrive", card);
        Sd("setModel", "ONE");
        Package("ONE", "Polnav6/package.lst", "Polnav6/Map/A.dat");
        // A folder left from an old map, which the copy must remove.
        Directory.CreateDirectory(Path.Combine(card, "Polnav6", "Old"));
        Assert.True((bool)Call("copyMapToSD"));
        // A package with one top folder goes into the card's Polnav6, replacing its old contents.
        Assert.True(File.Exists(Path.Combine(card, "Polnav6", "Map", "A.dat")));
        Assert.False(Directory.Exists(Path.Combine(card, "Polnav6", "Old")));

        Sd("setModel", "TWO");
        Package("TWO", "Polnav6/package.lst", "Voice/v.dat");
        // With Polnav6 and Voice at the top, each is copied to the card's root.
        Assert.True((bool)Call("copyMapToSD"));
        Assert.True(File.Exists(Path.Combine(card, "Voice", "v.dat")));

        Sd("setModel", "NONE");
        Package("NONE", "Polnav6/Map/A.dat");
        // A package without package.lst is refused and reports the count found.
        Assert.False((bool)Call("copyMapToSD"));
        Assert.Contains("0 package.lst found", Messages);
    }

    [Fact]
    public void CopyPage_CarinfoCard_PutsTheKeyIntoAFreshKeyFolder()
    {
        string id = Card("carinfo");
        // A stale key from another device, which must not survive the copy.
        Directory.CreateDirectory(Path.Combine(card, "key"));
        File.WriteAllText(Path.Combine(card, "key", "OTHER.key"), "x");
        Open();
        OnSdPage();
        Get<TabControl>("tabControl1").SelectedIndex = 4;
        // Only this device's key remains in the card's key folder.
        Assert.Equal(new[] { id + ".key" }, Directory.GetFiles(Path.Combine(card, "key")).Select(Path.GetFileName));
        // A carinfo card gets no key inside Polnav6\Map.
        Assert.False(File.Exists(Path.Combine(card, "Polnav6", "Map", id + ".key")));
        Assert.Equal(Tr_("TR_FINISH") + "|" + Tr_("TR_CopyMapOK"), Finish);
    }

    [Fact]
    public void CopyPage_NoKeyFile_Fails_AndARemovableCardGetsARecoveryNote()
    {
        string id = Card("carpc");
        // Without the device's key file the copy page has nothing to put into the map.
        File.Delete(Path.Combine(card, "carpc", id + ".key"));
        Open();
        OnSdPage();
        Get<TabControl>("tabControl1").SelectedIndex = 4;
        Assert.Equal(Tr_("TR_FAILED") + "|" + Tr_("TR_CopyMapFail"), Finish);
        Assert.Contains("key file not found", Messages);

        id = Card("removable");
        File.Delete(Path.Combine(card, "Polnav_gis", "Map", id + ".key"));
        // The card object is reset before the folder is laid out again as a removable card.
        Sd("reset");
        Sd("setRemovable", true);
        Call("setToolType", Enum.Parse(typeof(Form1).Assembly.GetType("IxlaDex.ToolType"), "REMOVABLE"));
        // Page 4 is already selected, so the copy page is started through its init method.
        Call("init_tabPage_copy");
        Assert.StartsWith(Tr_("TR_FAILED"), Finish);
        // The recovery note names the device and the local package folder.
        Assert.Contains("device_id=" + id, Read(Path.Combine(App, "recover.txt")));
        Assert.Contains(".\\pkg\\RM900", Read(Path.Combine(App, "recover.txt")));
    }

    [Fact]
    public void FinishAndFailedPages_CloseEndsTheProgram_TryAgainGoesBack()
    {
        Open();
        Get<TabControl>("tabControl1").SelectedIndex = 6;
        // Try again returns to the first page.
        Click("button_failedPage_tryAgain_Click");
        Assert.Equal(0, Tab);
        Click("button_failedPage_close_Click");
        // Close ends the form, so a fresh one is opened to check the finish button.
        Assert.True(form.IsDisposed);
        Open();
        Click("copyPage_updateFinishBtn_Click");
        Assert.True(form.IsDisposed);
    }
}
