/*
 * Checks what the plug-in's IExtensionApplication does when created and initialized as the host
 * does: it registers itself under the product key's Applications subkey, prints a banner and adds
 * its own folder to TRUSTEDPATHS unless that is already listed. TRUSTEDPATHS is kept in the
 * current user's registry and lasts between runs, so each test saves it first and Dispose writes
 * it back.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using AcShowCoordinates.ToolMain;
using Xunit;

// The tests share standard input and output and the registry, so they run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AcShowCoordinates.Tests
{
    /// <summary>
    /// The host loads the plug-in and calls Initialize.
    /// </summary>
    public class LoadTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so this is read again before each one.
        /// </summary>
        private readonly object _TrustedPaths = Application.GetSystemVariable("TRUSTEDPATHS");
        /// <summary>
        /// The folder with a trailing backslash, the form Initialize is expected to add.
        /// </summary>
        private static readonly string _Folder = Path.GetDirectoryName(typeof(mInitialize).Assembly.Location) + "\\";

        /// <summary>
        /// Creates the plug-in's IExtensionApplication as the host does and returns what it printed.
        /// </summary>
        private static string Load(string _trustedPaths)
        {
            // Set before Initialize runs, as Initialize is expected to read it.
            Application.SetSystemVariable("TRUSTEDPATHS", _trustedPaths);
            StringWriter _out = new StringWriter();
            Console.SetOut(_out);
            ((IExtensionApplication)Activator.CreateInstance(typeof(mInitialize))).Initialize();
            return _out.ToString();
        }

        /// <summary>
        /// Gives the stand-in host its TRUSTEDPATHS back.
        /// </summary>
        public void Dispose()
        {
            Application.SetSystemVariable("TRUSTEDPATHS", _TrustedPaths);
        }

        [Fact]
        public void InitializeRegistersPrintsBannerAndTrustsFolder()
        {
            string _productKey = HostApplicationServices.Current.RegistryProductRootKey;
            using (RegistryKey _apps = Registry.CurrentUser.CreateSubKey(_productKey + "\\Applications"))
            {
                // With false, a missing subkey throws nothing; removing a registration left by an
                // earlier run means the asserts see only what this Initialize wrote.
                _apps.DeleteSubKeyTree("AcShowCoordinates", false);
            }

            string _printed = Load("");

            using (RegistryKey _app = Registry.CurrentUser.OpenSubKey(_productKey + "\\Applications\\AcShowCoordinates"))
            {
                Assert.Equal("AcShowCoordinates", _app.GetValue("DESCRIPTION"));
                // Registry DWORD values come back as int, so the expected value is int.
                Assert.Equal(2, _app.GetValue("LOADCTRLS"));
                Assert.EndsWith("AcShowCoordinates.dll", (string)_app.GetValue("LOADER"));
                Assert.Equal(1, _app.GetValue("MANAGED"));
                Assert.Empty(_app.GetSubKeyNames());
            }
            Assert.Contains("\nPrireVio GmbH\nAcShowCoordinates - Lisp-Erweiterung zur Koordinatenabfrage\n-+-+", _printed);
            // An empty list plus the folder gives only the folder, with no separator.
            Assert.Equal(_Folder, Application.GetSystemVariable("TRUSTEDPATHS"));
        }

        [Fact]
        public void FolderListedInOtherCaseWithoutBackslashIsNotAddedAgain()
        {
            // The plug-in's folder in lower case and without its trailing backslash, after another
            // entry; it is expected to count as already listed.
            string _listed = "C:\\OTHER\\;" + _Folder.TrimEnd('\\').ToLower();

            Load(_listed);

            Assert.Equal(_listed, Application.GetSystemVariable("TRUSTEDPATHS"));
        }
    }
}
