using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Tests.Common
{
    /// <summary>Runs test code on its own STA thread and answers the modal windows it opens.</summary>
    public static class Ui
    {
        public static void Run(Action body)
        {
            Exception error = null;
            var t = new Thread(() => { try { body(); } catch (Exception e) { error = e; } });
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            if (!t.Join(TimeSpan.FromMinutes(3))) throw new TimeoutException("UI test did not finish");
            if (error != null) throw new Exception("UI thread failed: " + error.Message, error);
        }

        /// <summary>Clicks the control at the point with the real pointer, then types the text, as a user does (xdotool);
        /// the window's messages are handled meanwhile and for 300 ms after.</summary>
        public static void Pointer(Control c, System.Drawing.Point at, string text = "")
        {
            at = c.PointToScreen(at);
            var x = Process.Start("xdotool", $"mousemove {at.X} {at.Y} sleep 0.2 click 1 sleep 0.3 type --delay 60 '{text}'");
            for (var until = DateTime.Now.AddSeconds(30); !x.HasExited; Thread.Sleep(10))
            {
                if (DateTime.Now > until) throw new TimeoutException("xdotool did not finish");
                Application.DoEvents();
            }
            Pump(300);
        }

        /// <summary>Handles the window's messages for the given milliseconds.</summary>
        public static void Pump(int ms)
        {
            var until = DateTime.Now.AddMilliseconds(ms);
            do { Application.DoEvents(); Thread.Sleep(10); } while (DateTime.Now < until);
        }

        /// <summary>The caption and text of a message box, or the title of another modal form.</summary>
        public static string Describe(Form f)
        {
            var text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return text == null ? f.Text : f.Text + "|" + text.GetValue(f);
        }
    }

    /// <summary>While it lives, closes each modal window that opens on this thread with the answer
    /// the given function picks, and keeps what each one said.</summary>
    public sealed class ModalAnswerer : IDisposable
    {
        public readonly List<string> Seen = new List<string>();
        readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
        readonly HashSet<Form> handled = new HashSet<Form>();

        public ModalAnswerer(Func<Form, DialogResult> answer)
        {
            timer.Tick += (s, e) =>
            {
                foreach (Form f in new List<Form>(EnumerateOpen()))
                {
                    if (!f.Modal || !f.Visible || handled.Contains(f)) continue;
                    handled.Add(f);
                    Seen.Add(Ui.Describe(f));
                    DialogResult r = answer(f);
                    // a box the program shows on one of its own threads is closed on that thread
                    if (f.InvokeRequired) f.BeginInvoke((Action)(() => f.DialogResult = r)); else f.DialogResult = r;
                }
            };
            timer.Start();
        }

        public ModalAnswerer(DialogResult answer) : this(f => answer) { }

        static IEnumerable<Form> EnumerateOpen()
        {
            foreach (Form f in Application.OpenForms) yield return f;
        }

        public void Dispose() { timer.Stop(); timer.Dispose(); }
    }
}
