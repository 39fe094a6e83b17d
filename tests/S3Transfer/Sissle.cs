using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using OptionsSpace;
using S3Transfer.Forms;
using Tests.Common;

namespace Tests.S3Transfer
{
    /// <summary>Starts and drives the program in a test's child process, against moto_server on 127.0.0.1.</summary>
    public static class Sissle
    {
        static Process moto;

        /// <summary>Port of the S3 server: one moto_server for the whole test run, stopped when the run ends.</summary>
        public static int S3Port
        {
            get
            {
                lock (typeof(Sissle))
                {
                    string port = Environment.GetEnvironmentVariable("SISSLE_TEST_S3_PORT");
                    if (port != null) return int.Parse(port);
                    int p = FreePort();
                    moto = Process.Start(new ProcessStartInfo("moto_server", "-H 127.0.0.1 -p " + p) { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true });
                    moto.ErrorDataReceived += (s, e) => { };
                    moto.BeginErrorReadLine(); moto.BeginOutputReadLine();
                    StopAtEnd(moto);
                    for (int i = 0; i < 100 && !Listening(p); i++) Thread.Sleep(100);
                    Environment.SetEnvironmentVariable("SISSLE_TEST_S3_PORT", p.ToString());
                    return p;
                }
            }
        }

        /// <summary>Stops a server the tests started when the run ends (the runner unloads the tests' domain).</summary>
        public static void StopAtEnd(Process server)
        {
            EventHandler stop = (s, e) => { try { server.Kill(); } catch { } };
            AppDomain.CurrentDomain.DomainUnload += stop;
            AppDomain.CurrentDomain.ProcessExit += stop;
        }

        public static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0); l.Start();
            int p = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop(); return p;
        }

        static bool Listening(int port)
        {
            try { using (new TcpClient("127.0.0.1", port)) return true; } catch { return false; }
        }

        /// <summary>Runs the scenario type.method in a program process of its own (see Child), with the S3 server
        /// started first when it needs one.</summary>
        public static void Run(Type type, string method, bool withS3 = false, string cwd = null)
        {
            if (withS3) { int unused = S3Port; }
            Child.Run(type, method, cwd);
        }

        /// <summary>Builds the main form as Main does, behind the licence check (test code only sets RegStatus),
        /// with access codes and the S3 endpoint at the local server, and shows it.</summary>
        public static AmazonS3Transfer Start()
        {
            LicenseStrings.RegStatus = true;
            string port = Environment.GetEnvironmentVariable("SISSLE_TEST_S3_PORT");
            global::S3Transfer.Properties.Settings.Default.S3Host = "127.0.0.1";
            global::S3Transfer.Properties.Settings.Default.S3Port = port == null ? 1 : int.Parse(port);
            var form = new AmazonS3Transfer();
            Options.AwsAccessKeyId = "AKIDSISSLETEST";
            Options.AwsSecretAccessKey = "sissle-test-secret";
            form.Show();
            Ui.Pump(500);
            return form;
        }

        /// <summary>Lets the UI thread work until the condition holds.</summary>
        public static void WaitFor(Func<bool> done, int seconds = 60)
        {
            var until = DateTime.Now.AddSeconds(seconds);
            while (!done())
            {
                if (DateTime.Now > until) throw new TimeoutException("condition not reached");
                Ui.Pump(50);
            }
        }

        /// <summary>A control or menu item of the form, by its field name.</summary>
        public static T Field<T>(object owner, string name)
        {
            var f = owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            return (T)f.GetValue(owner);
        }

        public static void Click(object owner, string name)
        {
            object c = Field<object>(owner, name);
            if (c is ToolStripItem item) item.PerformClick(); else ((Button)c).PerformClick();
        }
    }
}
