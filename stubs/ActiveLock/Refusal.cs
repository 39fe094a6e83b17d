// Stand-in for the ActiveLock licensing library: what both versions share. The licence server cannot be had
// here, so this stand-in never grants a licence: Acquire always throws, there is no key and no trial, and no
// input, setting, file or date makes a licence valid. It keeps the properties its caller sets and reads back
// only plain values (an installation code made from the machine name; no registration, no expiry).
using System;
using System.Security.Cryptography;
using System.Text;

namespace ActiveLockStandIn
{
    internal static class Refusal
    {
        internal static Exception NoLicence(string softwareName, string softwareVersion)
        {
            return new InvalidOperationException("No licence: " + softwareName + " " + softwareVersion +
                " has no valid licence on this machine, and no licence can be obtained here.");
        }

        // A code that names this installation (machine, software, user); it is no licence and unlocks nothing.
        internal static string InstallationCode(string softwareName, string softwareVersion, string user)
        {
            string text = Environment.MachineName + "|" + softwareName + "|" + softwareVersion + "|" + user;
            using (SHA1 sha = SHA1.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(text));
                return BitConverter.ToString(hash, 0, 8).Replace("-", "");
            }
        }
    }
}
