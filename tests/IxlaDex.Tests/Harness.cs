/*
 * Each test resets the Config files, deletes leftover state files and folders, selects the English
 * dictionary, restarts the local Python HTTP server and starts a background thread that closes
 * dialogs. Tests then open Form1 with Open(), reach its private handlers and fields through
 * reflection (Call, Get, Set, Sd) and wait on conditions with Pump, which keeps Windows messages
 * flowing. Texts of the boxes closed by that thread are read back through Messages.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using IxlaDex;
using Xunit;

// All tests share the program's folder and singletons: one at a time.
[CollectionDefinition("app", DisableParallelization = true)]
public class AppCollection { }

// Builds Form1 as Program does, in the program's folder with fresh settings, with the server stand-in running;
// drives it through its own handlers, and closes (and records) the message boxes that a job opens.
[Collection("app")]
public abstract class FormTest : IDisposable
{
    public static readonly string App = Application.StartupPath;
    public static readonly string Root = FindRoot();
    /// <summary>
    /// Defaults to 8931 when IXLADEX_PORT is unset. A non-numeric value makes int.Parse throw in
    /// the type initializer, which fails every test.
    /// </summary>
    public static readonly int Port = int.Parse(Environment.GetEnvironmentVariable("IXLADEX_PORT") ?? "8931");
    public static readonly string ServerLog = Path.Combine(App, "server.log");
    public static readonly string BrowserLog = Path.Combine(App, "browser.log");

    protected Form1 form;
    protected readonly List<string> messages = new List<string>();
    protected Action<Form> onForm;      // a test's own answer to a dialog other than a message box
    protected readonly string card = Path.Combine(Path.GetTempPath(), "ixladex-card");
    /// <summary>
    /// Static, so there is one server process for all tests. Every constructor restarts it, and it
    /// is killed at process exit.
    /// </summary>
    private static Process server;
    /// <summary>
    /// Forms already dispatched, so a later 50 ms pass never queues a second close or onForm call
    /// for the same form.
    /// </summary>
    private readonly HashSet<Form> handled = new HashSet<Form>();
    /// <summary>
    /// volatile so that the closer thread sees Dispose clear it.
    /// </summary>
    private volatile bool running = true;

    static FormTest()
    {
        // Registered once per process, so the Python server does not outlive the test run.
        AppDomain.CurrentDomain.ProcessExit += (s, e) => StopServer();
    }

    static string FindRoot()
    {
        string dir = App;
        // Walks up parent folders until one holds stubs/server.py. If none does, GetDirectoryName
        // returns null at the root, and Path.Combine then throws.
        while (!File.Exists(Path.Combine(dir, "stubs", "server.py")))
        {
            dir = Path.GetDirectoryName(dir);
        }
        return dir;
    }

    protected FormTest()
    {
        // Any relative path, in the program or in these tests, now resolves against the start-up
        // folder.
        Environment.CurrentDirectory = App;
        // Child processes inherit this variable. The purchase test reads BrowserLog to see which
        // page was opened.
        Environment.SetEnvironmentVariable("IXLADEX_BROWSER_LOG", BrowserLog);
        // Overwrites Config with the source copies, so a SetSetting in one test never carries over
        // into the next.
        foreach (string f in Directory.GetFiles(Path.Combine(Root, "src", "Config")))
        {
            File.Copy(f, Path.Combine(App, "Config", Path.GetFileName(f)), true);
        }
        // File.Delete does nothing for a missing file, so a clean folder needs no existence check.
        foreach (string f in new[] { ".mycookie", "recover.txt", "auto_update.txt", "auto_update.log", "server.log", "browser.log", "nodownloadconfig.txt" })
        {
            File.Delete(Path.Combine(App, f));
        }
        foreach (string d in new[] { "pkg", "sd_backup", "key" })
        {
            if (Directory.Exists(Path.Combine(App, d))) Directory.Delete(Path.Combine(App, d), true);
        }
        // Tr_ reads the same dictionary as the form, so expected texts match whatever the form
        // shows.
        Tr.Instance.setLang("english.dict");
        // Restarted after server.log is deleted, so the log holds only this test's requests.
        StartServer();
        new Thread(CloseDialogs) { IsBackground = true }.Start();
    }

    public void Dispose()
    {
        // Ends the closer thread's loop; a pass already under way may still finish.
        running = false;
        if (form != null && !form.IsDisposed) form.Dispose();
        // Handles queued messages so the disposal completes before the next test builds its form.
        Application.DoEvents();
    }

    // the server stand-in on the port that http_proxy names
    protected static void StartServer(params string[] args)
    {
        // Any running server is killed first, so a test can restart it with other arguments.
        StopServer();
        server = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(Root, "stubs", "server.py") + "\" --port " + Port
            + " --log \"" + ServerLog + "\" " + string.Join(" ", args)) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
        // Tries a TCP connect every 50 ms for up to 10 s. Until does not fail on timeout, so a
        // server that never starts shows up later as request errors.
        Until(() => { try { new TcpClient("127.0.0.1", Port).Close(); return true; } catch (SocketException) { return false; } }, 10000);
    }

    protected static void StopServer()
    {
        if (server != null && !server.HasExited)
        {
            server.Kill();
            server.WaitForExit();
        }
        server = null;
    }

    // a card laid out by the device stand-in; returns its device id
    protected string Card(string kind, params string[] args)
    {
        // card.py gets the kind and the card folder; its stdout, trimmed, is the device id.
        return Run("python3", "\"" + Path.Combine(Root, "stubs", "card.py") + "\" " + kind + " \"" + card + "\" " + string.Join(" ", args)).Trim();
    }

    protected static string Run(string exe, string args)
    {
        Process p = Process.Start(new ProcessStartInfo(exe, args) { UseShellExecute = false, RedirectStandardOutput = true });
        // Output is read to the end before WaitForExit, so a full pipe cannot stall the child.
        // Only stdout is redirected.
        string output = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        return output;
    }

    // Form1 as Program.Main builds it, shown, once its start-up check (the Loading box) is over
    protected Form1 Open()
    {
        // Cleared so that Seen<Loading>() reflects only this form's start-up.
        lock (seen) seen.Clear();
        form = new Form1();
        form.Show();
        // Done when the handle is gone, or when a Loading box has been seen and none is open now.
        // Requiring "seen" keeps it from returning before the box ever appears.
        Pump(() => !form.IsHandleCreated || Seen<Loading>() && !Application.OpenForms.OfType<Loading>().Any(), 30000);
        return form;
    }

    private readonly HashSet<string> seen = new HashSet<string>();

    protected bool Seen<T>()
    {
        lock (seen) return seen.Contains(typeof(T).Name);
    }

    // Message boxes are closed from here, on their own thread, even while the UI thread waits in a Join.
    private void CloseDialogs()
    {
        while (running)
        {
            Form[] forms;
            // Enumerating OpenForms while another thread opens or closes a form throws. The pass
            // is then retried at once.
            try { forms = Application.OpenForms.Cast<Form>().ToArray(); } catch (InvalidOperationException) { continue; }
            foreach (Form f in forms)
            {
                lock (seen) seen.Add(f.GetType().Name);
                // The message-box form is matched by its type name.
                bool message = f is MsgDialog || f.GetType().Name == "MessageBoxForm";
                // Skips the main form, forms already handled and forms without a handle, which
                // BeginInvoke needs. Other dialogs go to onForm only when a test set it; progress
                // and Loading boxes are always left to close themselves.
                if (f == form || handled.Contains(f) || !f.IsHandleCreated || !(message || onForm != null && !(f is ProgressDialog) && !(f is Loading)))
                {
                    continue;
                }
                handled.Add(f);
                try
                {
                    // Queued onto the thread that owns f, so this loop never blocks on the dialog.
                    f.BeginInvoke(new Action(() =>
                    {
                        if (!message)
                        {
                            onForm(f);
                            return;
                        }
                        // The text is recorded before Close, so Messages keeps every closed box's
                        // wording in order.
                        lock (messages) messages.Add(TextOf(f));
                        f.Close();
                    }));
                }
                catch (InvalidOperationException)
                {
                    // closed meanwhile
                }
            }
            Thread.Sleep(50);
        }
    }

    static string TextOf(Control c)
    {
        // Adds a private msgbox_text field when the type has one, then the texts of all child
        // controls, depth first. A MsgDialog titled "T" saying "x" gives "T x OK ".
        FieldInfo text = c.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
        return c.Text + " " + (text != null ? text.GetValue(c) : "") + string.Concat(c.Controls.Cast<Control>().Select(TextOf));
    }

    protected string Messages
    {
        get { lock (messages) return string.Join("\n", messages); }
    }

    protected static string Tr_(string label)
    {
        return Tr.Instance.text(label);
    }

    protected static void Pump(Func<bool> done, int ms = 20000)
    {
        Stopwatch w = Stopwatch.StartNew();
        while (!done())
        {
            // On timeout the test fails and names the forms still open, which shows which dialog
            // was left blocking.
            Assert.True(w.ElapsedMilliseconds < ms, "timed out; open: " + string.Join(", ", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name)));
            // DoEvents lets the UI thread run timers and posted actions while the test waits on
            // it.
            Application.DoEvents();
            Thread.Sleep(20);
        }
    }

    protected static void Until(Func<bool> done, int ms)
    {
        // Sleeps without handling messages and returns silently on timeout; callers assert
        // afterwards.
        Stopwatch w = Stopwatch.StartNew();
        while (!done() && w.ElapsedMilliseconds < ms) Thread.Sleep(50);
    }

    protected void Wait(int ms)
    {
        Stopwatch w = Stopwatch.StartNew();
        // The extra second keeps Pump's own timeout from firing before the wait is over.
        Pump(() => w.ElapsedMilliseconds > ms, ms + 1000);
    }

    // private members of the program, reached as its own handlers reach them
    protected object Call(string method, params object[] args)
    {
        return CallOn(form, method, args);
    }

    protected static object CallOn(object target, string method, params object[] args)
    {
        // Looks the method up by name only. An overloaded name throws AmbiguousMatchException; a
        // missing one gives null and then a NullReferenceException.
        MethodInfo m = target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
        try { return m.Invoke(target, args); }
        catch (TargetInvocationException e) { throw e.InnerException; }
    }

    protected void Click(string handler)
    {
        // Passes the form as sender with empty arguments.
        Call(handler, form, EventArgs.Empty);
    }

    protected T Get<T>(string field)
    {
        return Get<T>(form, field);
    }

    protected static T Get<T>(object target, string field)
    {
        return (T)target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(target);
    }

    protected void Set(string field, object value)
    {
        // Only non-public fields are found here, unlike Get.
        form.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, value);
    }

    protected int Tab
    {
        // Pages as these tests use them: 0 start, 1 SD, 2 check, 3 key, 4 copy, 6 failed.
        get { return Get<TabControl>("tabControl1").SelectedIndex; }
    }

    // a member of m_sd, the card
    protected object Sd(string method, params object[] args)
    {
        return CallOn(Get<object>("m_sd"), method, args);
    }

    protected void SetSetting(string file, string section, string key, string value)
    {
        // Lasts for this test only, since the next constructor recopies Config.
        new IniFile(Path.Combine(App, "Config", file)).IniWriteValue(section, key, value);
    }

    // the SD page with the card named in its drive box, as the detect timer reads it
    protected void OnSdPage()
    {
        Get<TabControl>("tabControl1").SelectedIndex = 1;
        // Pump waits until the card object reports a drive beginning with the card folder.
        Get<TextBox>("FlashPage_SDSelect").Text = card;
        Pump(() => ((string)Sd("getDrive")).StartsWith(card));
    }

    // the map status, behind the licence check: as FlashPage_SDSelectStart_Click goes on once the key is valid
    protected void BehindTheCheck(bool removable = false)
    {
        OnSdPage();
        if (removable)
        {
            // ToolType is looked up by name in the program's assembly and parsed from its member
            // name.
            Sd("setRemovable", true);
            Call("setToolType", Enum.Parse(typeof(Form1).Assembly.GetType("IxlaDex.ToolType"), "REMOVABLE"));
        }
        // Runs the check step directly; callers expect it to land on page 2.
        Call("CheckSdMapStatus");
        Pump(() => Tab == 2);
    }

    protected static string Read(string path)
    {
        // A missing file reads as "", so assertions fail on content instead of throwing.
        return File.Exists(path) ? File.ReadAllText(path) : "";
    }
}
