/*
 * Writes and removes this application's AutoCAD demand-loading entries under the Applications key
 * of the running product's registry root, for the current user or the local machine. The path of
 * that root is read by reflection from the host application services, so the code works whether
 * the runtime type offers RegistryProductRootKey or only MachineRegistryProductRootKey. Initialize
 * calls CreateDemandLoadingEntries with the assembly data AssemblyInfo gathered.
 * UnregisterForDemandLoading deletes the application's key from the current user hive.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using Autodesk.AutoCAD.DatabaseServices;
using System.Reflection;

namespace AcShowCoordinates
{
    class RegistryUpdate : acMain.acMain
    {
        public static void UnregisterForDemandLoading()
        {
            // Always targets the current user hive, matching the currentUser value Initialize
            // passes when registering.
            RemoveDemandLoadingEntries(true);
        }
        public static void CreateDemandLoadingEntries(string name, string path, List<String> globCmds, List<String> locCmds, List<String> groups, int flags, bool currentUser)
        {
            RegistryKey rootKey = (currentUser ? Registry.CurrentUser : Registry.LocalMachine);
            string _RootKey = "";
            // Prefers RegistryProductRootKey when the host type exposes it, otherwise falls back
            // to MachineRegistryProductRootKey.
            if (HostApplicationServices.Current.GetType().GetProperty("RegistryProductRootKey") != null)
            {
                _RootKey = HostApplicationServices.Current.GetType().GetProperty("RegistryProductRootKey").GetValue(HostApplicationServices.Current, null).ToString();
            }
            else
            {
                _RootKey = HostApplicationServices.Current.GetType().GetProperty("MachineRegistryProductRootKey").GetValue(HostApplicationServices.Current, null).ToString();
            }
            // Opened writable because subkeys are created beneath it.
            using (RegistryKey acadKey = rootKey.OpenSubKey(_RootKey, true))
            {
                // CreateSubKey opens a key that already exists, so registering again overwrites
                // the values in place.
                using (RegistryKey appsKey = acadKey.CreateSubKey("Applications"))
                {
                    using (RegistryKey appKey = appsKey.CreateSubKey(name))
                    {
                        appKey.SetValue("DESCRIPTION", name, RegistryValueKind.String);
                        appKey.SetValue("LOADCTRLS", flags, RegistryValueKind.DWord);
                        appKey.SetValue("LOADER", path, RegistryValueKind.String);
                        appKey.SetValue("MANAGED", 1, RegistryValueKind.DWord);

                        // Commands are written only when both lists are non-empty and equal in
                        // length, because they are paired by index: the global name becomes the
                        // value name and the local name its data.
                        if (globCmds.Count == locCmds.Count && globCmds.Count > 0)
                        {
                            using (RegistryKey cmdKey = appKey.CreateSubKey("Commands"))
                            {
                                for (int i = 0; i < globCmds.Count; i++)
                                {
                                    cmdKey.SetValue(globCmds[i], locCmds[i], RegistryValueKind.String);
                                }
                            }
                        }
                        if (groups.Count > 0)
                        {
                            using (RegistryKey cmdKey = appKey.CreateSubKey("Groups"))
                            {
                                foreach (string acmdg in groups)
                                {
                                    // Each group name is stored as both the value name and its
                                    // data.
                                    cmdKey.SetValue(acmdg, acmdg, RegistryValueKind.String);
                                }
                            }
                        }
                    }
                }
            }
        }

        private static void RemoveDemandLoadingEntries(bool currentUser)
        {
            // Every failure, including a missing product, Applications or application key, is
            // swallowed, so unregistering never throws.
            try
            {
                RegistryKey rootKey = (currentUser ? Registry.CurrentUser : Registry.LocalMachine);
//get the current version.
                string _RootKey = "";
                if (HostApplicationServices.Current.GetType().GetProperty("RegistryProductRootKey") != null)
                {
                    _RootKey = HostApplicationServices.Current.GetType().GetProperty("RegistryProductRootKey").GetValue(HostApplicationServices.Current, null).ToString();
                }
                else
                {
                    _RootKey = HostApplicationServices.Current.GetType().GetProperty("MachineRegistryProductRootKey").GetValue(HostApplicationServices.Current, null).ToString();
                }

                using (RegistryKey acadKey = rootKey.OpenSubKey(_RootKey, true))
                {
                    using (RegistryKey appsKey = acadKey.OpenSubKey("Applications", true))
                    {
                        // Removes the key named after the static ApplicationName set by
                        // AssemblyInfo, together with subkeys such as Commands and Groups.
                        appsKey.DeleteSubKeyTree(ApplicationName);
                    }
                }
            }
            catch
            {
            }
        }
    }
}
