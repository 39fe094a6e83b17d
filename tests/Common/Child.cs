using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace Tests.Common
{
    /// <summary>Runs a test scenario (a static method of the tests) in a new process of its own, so that a program
    /// with static threads and queues starts new each time, as it does when a user starts it.</summary>
    public static class Child
    {
        public static int Main(string[] args)
        {
            int code = 0;
            try
            {
                typeof(Child).Assembly.GetType(args[0]).GetMethod(args[1], BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, null);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e is TargetInvocationException ? e.InnerException : e);
                code = 1;
            }
            // The program's pool threads may still be at work (a pane refreshing). A plain return makes Mono abort
            // them, and the error box a thread then shows keeps the process alive; Exit stops them where they are.
            Environment.Exit(code);
            return code;
        }

        public static string NewFolder()
        {
            string cwd = Path.Combine(Path.GetTempPath(), "child-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(cwd);
            return cwd;
        }

        /// <summary>Runs type.method in a child process started in the working folder cwd (a new one by default),
        /// whose user settings live in that folder too; fails with what it printed.</summary>
        public static void Run(Type type, string method, string cwd = null, int seconds = 240)
        {
            bool own = cwd == null;
            cwd = cwd ?? NewFolder();
            // A program start that fails is started once more before the test fails: the program's own threads
            // race now and then, and a second failure is a real one.
            try
            {
                try { Start(type, method, cwd, seconds); }
                catch (Exception e) when (own)
                {
                    string[] said = e.Message.Split('\n');
                    Console.Error.WriteLine("retrying " + method + " after: " + string.Join(" ", said, 0, Math.Min(2, said.Length)));
                    Directory.Delete(cwd, true);
                    Directory.CreateDirectory(cwd);
                    Start(type, method, cwd, seconds);
                }
            }
            finally { if (own) try { Directory.Delete(cwd, true); } catch (IOException) { } }
        }

        static void Start(Type type, string method, string cwd, int seconds)
        {
            var psi = new ProcessStartInfo("mono", "--debug \"" + typeof(Child).Assembly.Location + "\" " + type.FullName + " " + method)
            { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true, WorkingDirectory = cwd };
            // S3Transfer reads its config files (contenttype.xml, ...) from its working folder, which start.sh makes the exe's folder
            foreach (string f in Directory.GetFiles(Path.GetDirectoryName(typeof(Child).Assembly.Location), "*.xml")) File.Copy(f, Path.Combine(cwd, Path.GetFileName(f)), true);
            psi.EnvironmentVariables["XDG_DATA_HOME"] = Path.Combine(cwd, "data");
            using (var p = Process.Start(psi))
            {
                var err = p.StandardError.ReadToEndAsync();
                var output = p.StandardOutput.ReadToEndAsync();
                if (!p.WaitForExit(seconds * 1000)) { p.Kill(); throw new TimeoutException(method + " did not finish: " + err.Result); }
                p.WaitForExit();
                if (p.ExitCode != 0) throw new Exception(method + " failed:\n" + err.Result + output.Result);
            }
        }
    }
}
