using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace genkhord.Tests
{
    /// <summary> What the test classes share: the main window, the message loop, the windows' private members and events, the stand-ins </summary>
    static class Helpers
    {
        /// <summary> The main window as the program starts it, its settings read afresh </summary>
        internal static MainForm NewMainForm()
        {
            MainForm.SubConfig = new MainForm.SubConfigsStruct();
            return new MainForm();
        }

        /// <summary> Runs the message loop until the condition holds or the seconds are over </summary>
        internal static void Pump(Func<bool> until, double seconds)
        {
            var sw = Stopwatch.StartNew();
            while (!until() && sw.Elapsed.TotalSeconds < seconds)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        const BindingFlags All = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

        /// <summary> A field or property of the object, private ones included </summary>
        internal static object Get(object o, string name)
        {
            var field = o.GetType().GetField(name, All);
            return field != null ? field.GetValue(o) : o.GetType().GetProperty(name, All).GetValue(o);
        }

        internal static T Get<T>(object o, string name) => (T)Get(o, name);

        internal static void Set(object o, string name, object value) => o.GetType().GetField(name, All).SetValue(o, value);

        /// <summary> Runs a method of the object, a private one or a handler included </summary>
        internal static object Call(object o, string name, params object[] args) =>
            o.GetType().GetMethods(All).First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(o, args);

        /// <summary> The notes of the stand-in MIDI device's log lines (hex bytes) that match, in the order sent; the log starts over </summary>
        internal static List<int> NotesLogged(string log, Func<string[], bool> match)
        {
            var lines = File.Exists(log) ? File.ReadAllLines(log) : new string[0];
            File.Delete(log);
            return lines.Select(l => l.Split(' ')).Where(match).Select(b => Convert.ToInt32(b[1], 16)).ToList();
        }

        /// <summary> A note-on on the first channel </summary>
        internal static bool NoteOn(string[] b) => b[0] == "90" && b[2] != "00";

        /// <summary> Presses the button of the next message box that opens </summary>
        internal static void AnswerMessageBox(DialogResult answer)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                var b = box?.Controls.OfType<Button>().FirstOrDefault(x => x.Text == answer.ToString());
                if (b == null) return;
                timer.Dispose();
                b.PerformClick();
            };
            timer.Start();
        }

        internal static IEnumerable<ToolStripItem> MenuItems(Control form) =>
            form.Controls.OfType<Control>().SelectMany(c => c is MenuStrip m ? all(m.Items) : MenuItems(c));

        static IEnumerable<ToolStripItem> all(ToolStripItemCollection items) =>
            items.Cast<ToolStripItem>().SelectMany(i => new[] { i }.Concat(i is ToolStripDropDownItem d ? all(d.DropDownItems) : new ToolStripItem[0]));

        /// <summary> The menu item of that name, or (the main window's items have none) that caption </summary>
        internal static ToolStripItem item(Control form, string name) => MenuItems(form).First(i => i.Name == name || i.Text == name);

        /// <summary> A mouse event as the control gets it from the window system </summary>
        internal static void Mouse(Control c, string what, MouseButtons button, Point p) =>
            typeof(Control).GetMethod(what, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(c, new object[] { new MouseEventArgs(button, 1, p.X, p.Y, 0) });

        /// <summary> A press of the left button at from, moved to and released at to, as the window system's messages </summary>
        internal static void LeftDrag(Control c, Point from, Point to)
        {
            var wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (var (msg, p) in new[] { (0x201, from), (0x200, to), (0x202, to) })
            {
                // WM_LBUTTONDOWN, WM_MOUSEMOVE, WM_LBUTTONUP; the left button held until the release
                wndProc.Invoke(c, new object[] { Message.Create(c.Handle, msg, (IntPtr)(msg == 0x202 ? 0 : 1), (IntPtr)(p.Y << 16 | p.X)) });
            }
        }

        /// <summary>
        /// Ends the next drag as a release of the button would: Mono's X11 drag loop waits for one. A thread
        /// watches for the loop and hands the end to it as a message.
        /// </summary>
        internal static void ReleaseDragSoon(Control c)
        {
            var dndField = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11")?.GetField("Dnd", BindingFlags.NonPublic | BindingFlags.Static);
            new Thread(() =>
            {
                for (int i = 0; i < 100 && dndField?.GetValue(null) is object dnd; i++)
                {
                    Thread.Sleep(50);
                    var tracking = dnd.GetType().GetField("tracking", BindingFlags.NonPublic | BindingFlags.Instance);
                    if ((bool)tracking.GetValue(dnd))
                    {
                        c.BeginInvoke((Action)(() => tracking.SetValue(dnd, false)));
                        return;
                    }
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// The stand-in AI service at the address, the program set to use it with a key kept as the settings
        /// dialog keeps it (encrypted for this user); disposing it stops the service and closes the answers' windows
        /// </summary>
        internal sealed class AIService : IDisposable
        {
            readonly System.Net.HttpListener service;

            internal AIService(string url)
            {
                service = StandInService.Program.Start(url);
                Environment.SetEnvironmentVariable("GENKHORD_AI_URL", url);
                Program.GeminiApiKey_Crypt = Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes("key"), null, DataProtectionScope.CurrentUser));
                Program.UseGemini = true;
            }

            public void Dispose()
            {
                service.Close();
                Environment.SetEnvironmentVariable("GENKHORD_AI_URL", null);
                Program.UseGemini = false;
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Text == "AI").ToList()) f.Close();
            }
        }
    }
}
