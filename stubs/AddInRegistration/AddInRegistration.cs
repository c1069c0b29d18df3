// Stand-in for the CAD host's add-in registration library, which no package registry serves.
// It has only what MoldDesignRegInfo uses: the registration record is written under the
// current user's CLSID key, and the add-in's own Register/Unregister are called.
using System;
using Microsoft.Win32;

namespace InventorRegistration
{
    public interface IAddInRegistrationInfo
    {
        string GuidString { get; }
        string DescriptiveName { get; }
        string ExecutablePath { get; }
        VersionSupportRule[] SupportedVersions { get; }
        void Register();
        void Unregister();
    }

    public enum VersionSupportType
    {
        atLeast
    }

    public class VersionSupportRule
    {
        public VersionSupportRule(VersionSupportType type, string version)
        {
            Type = type;
            Version = version;
        }

        public VersionSupportType Type { get; }
        public string Version { get; }

        public override string ToString()
        {
            return Type + " " + Version;
        }
    }

    public static class Utils
    {
        public static int DoAddInRegistration(string[] args, IAddInRegistrationInfo info)
        {
            string keyName = @"Software\Classes\CLSID\" + info.GuidString;
            string action = args.Length == 1 ? args[0].TrimStart('-', '/').ToUpperInvariant() : "";
            if (action == "REGSERVER")
            {
                info.Register();
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keyName))
                {
                    key.SetValue("", info.DescriptiveName);
                    key.SetValue("ExecutablePath", info.ExecutablePath);
                    key.SetValue("SupportedVersions", string.Join<VersionSupportRule>("; ", info.SupportedVersions));
                }
                return 0;
            }
            if (action == "UNREGSERVER")
            {
                info.Unregister();
                Registry.CurrentUser.DeleteSubKeyTree(keyName, false);
                return 0;
            }
            Console.WriteLine("Usage: " + AppDomain.CurrentDomain.FriendlyName + " -REGSERVER | -UNREGSERVER");
            return 1;
        }
    }
}
