// Stand-in for the CAD host ARCHline.XP, which is not here. It is not the host: it only
// (1) seeds the registry keys an ARCHline.XP install leaves ("--seed DIR"), and
// (2) serves as ARCHlineXP<ver>.exe and as the old installer setup8.dat: it appends the
//     name it was started under and its arguments to a log file.
// The log file is $ARCHLINE_STUB_LOG, or "archline-started.log" in the working folder.
using System;
using System.IO;
using Microsoft.Win32;

public static class Program
{
    static readonly string[] Versions = { "2006", "2007", "2008", "2009" };

    static int Main(string[] args)
    {
        if (args.Length == 2 && args[0] == "--seed")
        {
            Seed(Path.GetFullPath(args[1]));
            return 0;
        }
        string log = Environment.GetEnvironmentVariable("ARCHLINE_STUB_LOG");
        if (string.IsNullOrEmpty(log)) log = "archline-started.log";
        string self = Path.GetFileName(Environment.GetCommandLineArgs()[0]);
        File.AppendAllText(log, self + " " + string.Join(" ", args) + Environment.NewLine);
        return 0;
    }

    // Writes each key only where it is absent, so that a second start keeps what the user changed.
    public static void Seed(string dir)
    {
        string exeDir = Path.Combine(dir, "exe");
        Directory.CreateDirectory(exeDir);
        string self = typeof(Program).Assembly.Location;
        string projects = Path.Combine(dir, "projects");
        Directory.CreateDirectory(projects);
        string sample = Path.Combine(projects, "Sample.pro");
        if (!File.Exists(sample)) File.WriteAllText(sample, "ARCHline.XP sample project\n");
        File.Copy(self, Path.Combine(exeDir, "setup8.dat"), true);
        foreach (string v in Versions)
        {
            File.Copy(self, Path.Combine(exeDir, "ARCHlineXP" + v + ".exe"), true);
            SetIfAbsent(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\ARCHlineXP" + v + ".exe", "Path", dir);
            SetIfAbsent(Registry.LocalMachine, @"SOFTWARE\GalvaRix\ARCHline.XP" + v, "Serial", "");
        }
        SetIfAbsent(Registry.CurrentUser, @"SOFTWARE\GalvaRix", "UserName", "");
        SetIfAbsent(Registry.CurrentUser, @"SOFTWARE\GalvaRix\ARCHline.XP2009\CurrentProject", "", sample);
        SetIfAbsent(Registry.CurrentUser, @"SOFTWARE\GalvaRix\ARCHline.XP2008\Environment Params", "DRAWINGDIR", projects);
        SetIfAbsent(Registry.LocalMachine, @"SOFTWARE\GalvaRix\ARCHline.XP2008\Environment Params", "DRAWINGDIR", projects);
    }

    static void SetIfAbsent(RegistryKey root, string path, string name, string value)
    {
        using (RegistryKey k = root.CreateSubKey(path))
            if (k.GetValue(name) == null) k.SetValue(name, value);
    }
}
