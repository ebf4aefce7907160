/*
 * Runs the start-up and the welcome page against the test server. Two tests start the real program
 * as a separate process, to see whether it hands over to the self-updater or keeps running. The
 * rest drive the welcome start click in the form. They check how a served Config.ini is taken or
 * refused, and how a stopped server is reported.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

public class WelcomeTests : FormTest
{
    // the real program, started as its users start it
    Process StartProgram()
    {
        // UseShellExecute is off so the working directory applies to the child, which lets mono
        // find the program inside App.
        return Process.Start(new ProcessStartInfo("mono", "IxlaDex.exe") { WorkingDirectory = App, UseShellExecute = false });
    }

    [Fact]
    public void SelfUpdate_NewerToolVersion_StartsAutoUpdateAndEnds()
    {
        StartServer("--tool-version 11");
        File.Copy(Path.Combine(Root, "stubs", "auto_update.exe"), Path.Combine(App, "auto_update.exe"), true);
        Process p = StartProgram();
        // The program must end by itself once the server reports a newer tool version; the
        // updater's log can appear a little later, hence the separate wait.
        Assert.True(p.WaitForExit(30000), "the program did not end");
        Until(() => File.Exists(Path.Combine(App, "auto_update.log")), 5000);
        Assert.Contains("started", Read(Path.Combine(App, "auto_update.log")));
    }

    [Fact]
    public void SelfUpdate_NewerToolVersionAgainWithin60s_Stays()
    {
        StartServer("--tool-version 11");
        // An update recorded 20 seconds ago lies inside the 60-second window, so the newer version
        // must not trigger another update.
        File.WriteAllText(Path.Combine(App, "auto_update.txt"), DateTime.Now.AddSeconds(-20).ToString());
        string log = Path.Combine(App, "IxlaDex.log");
        // Only log text written after this offset counts, so lines from earlier runs cannot
        // satisfy the wait.
        int before = Read(log).Length;
        Process p = StartProgram();
        Until(() => Read(log).Substring(before).Contains("getToolVersion(): result=11"), 30000);
        Wait(3000);
        // The program gets a few seconds after reading the version; a process still running is
        // killed so it cannot outlive the test.
        bool ended = p.WaitForExit(5000);
        if (!ended) p.Kill();
        Assert.False(ended, "the program ended");
        Assert.False(File.Exists(Path.Combine(App, "auto_update.log")));
    }

    [Fact]
    public void WelcomeStart_ReplacesConfigIni_AndOpensTheSdPage()
    {
        string served = Path.Combine(App, "served.ini");
        File.WriteAllText(served, Read(Path.Combine(Root, "stubs", "data", "Config.ini")).Replace("extra_label=MapUpdate", "extra_label=Served"));
        StartServer("--config \"" + served + "\"");
        Open();
        Click("welcomePage_start_Click");
        Pump(() => Tab == 1);
        Assert.Contains("extra_label=Served", Read(Path.Combine(App, "Config", "Config.ini")));
        Assert.Equal(Tr_("TR_PressStart"), Get<System.Windows.Forms.Label>("FlashPage_InforSDLabel").Text);
        Assert.Equal("", Messages);
    }

    [Theory]
    [InlineData("[OTHER]\ntool_location=papaya4\n")]
    [InlineData("")]
    public void WelcomeStart_ServedConfigWithoutSystem_IsRefusedWithAWarning(string text)
    {
        string served = Path.Combine(App, "served.ini");
        File.WriteAllText(served, text);
        string config = Read(Path.Combine(App, "Config", "Config.ini"));
        StartServer("--config \"" + served + "\"");
        Open();
        Click("welcomePage_start_Click");
        Pump(() => Tab == 1);
        Assert.Contains("The downloading [Config.ini] is incorrect !", Messages);
        // The refused download must leave the local Config.ini exactly as it was.
        Assert.Equal(config, Read(Path.Combine(App, "Config", "Config.ini")));
    }

    [Fact]
    public void WelcomeStart_ServerStopped_ShowsTheNetworkError()
    {
        Open();
        StopServer();
        Click("welcomePage_start_Click");
        Pump(() => Messages.Contains(Tr_("TR_NetworkError")));
        // The pause gives a late page switch time to happen, so the tab check shows the wizard
        // stayed on the welcome page.
        Wait(1500);
        Assert.Equal(0, Tab);
    }
}
