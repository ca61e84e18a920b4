/*
 * Tests the web.config installer on a real temporary directory. The constructor seeds a web.config
 * with a site's own appSettings, pages element and an *.axd handler. Each test builds a fresh
 * installer whose context points at that directory and the sample settings fragment, runs Install
 * or Uninstall, and reloads the file to check it with XPath. xUnit makes a new instance for each
 * test, so each test gets its own directory, and Dispose removes it.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using System.Xml;
using bravavia.gen.installer.webconfig;
using Xunit;

namespace Tests
{
    /// <summary>
    /// WebconfigInstaller with its context set as its host sets it, on the sample application's
    /// settings fragment and an application directory's existing web.config.
    /// </summary>
    public class InstallerTests : IDisposable
    {
        /// <summary>
        /// A new GUID for each instance, so tests never share or inherit a web.config.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "webconfig-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Comes from the repository root that WebProgram works out from the test assembly's
        /// location. The tests only read this fragment.
        /// </summary>
        readonly string fragment = Path.Combine(WebProgram.Root, "lorrevex.web/lorrevex.config");

        public InstallerTests()
        {
            Directory.CreateDirectory(dir);
            // The seed holds entries the merge must leave alone: Tracing with value kept, Other,
            // the pages element and the *.axd handler.
            File.WriteAllText(Path.Combine(dir, "web.config"), "<configuration><appSettings><add key='Tracing' value='kept' /><add key='Other' value='1' /></appSettings>"
                + "<system.web><pages enableEventValidation='false' /><httpHandlers><add verb='*' path='*.axd' type='Other.Handler' /></httpHandlers></system.web></configuration>");
        }

        public void Dispose()
        {
            // Recursive delete, so anything the installer wrote beside web.config goes too.
            Directory.Delete(dir, true);
        }

        WebconfigInstaller Installer()
        {
            WebconfigInstaller installer = new WebconfigInstaller();
            // A fresh InstallContext has no parameters, so both names are set here, as the host
            // would set them.
            installer.Context = new InstallContext();
            installer.Context.Parameters["applicationDir"] = dir;
            installer.Context.Parameters["webconfigFile"] = fragment;
            return installer;
        }

        XmlDocument WebConfig()
        {
            XmlDocument doc = new XmlDocument();
            // Reads from disk each time, so assertions see what the installer wrote.
            doc.Load(Path.Combine(dir, "web.config"));
            return doc;
        }

        [Fact]
        public void InstallMergesTheFragmentAndKeepsWhatWasThere()
        {
            Installer().Install(new Hashtable());
            XmlDocument doc = WebConfig();
            // Checks both halves of the merge: the fragment's entries are added, and the seeded
            // Tracing, *.axd handler and pages element still stand.
            Assert.Equal("lorrevex", doc.SelectSingleNode("/configuration/Trancodes/add[@key='MAIN_MENU']/@value").Value);
            Assert.NotNull(doc.SelectSingleNode("/configuration/configSections/section[@name='Trancodes']"));
            Assert.Equal("true", doc.SelectSingleNode("/configuration/appSettings/add[@key='Threaded']/@value").Value);
            Assert.Equal("kept", doc.SelectSingleNode("/configuration/appSettings/add[@key='Tracing']/@value").Value);
            Assert.Equal("bravavia.gen.aspx.ASPAdapter, ALROREN.AllFusionGen.aspx", doc.SelectSingleNode("/configuration/system.web/httpHandlers/add[@path='*.ashx']/@type").Value);
            Assert.NotNull(doc.SelectSingleNode("/configuration/system.web/httpHandlers/add[@path='*.axd']"));
            Assert.NotNull(doc.SelectSingleNode("/configuration/system.web/pages"));
        }

        [Fact]
        public void UninstallTakesTheApplicationsEntriesOut()
        {
            // Starts from a config that already holds a foreign OTHER Trancode, so uninstall must
            // remove only the fragment's own entries.
            File.WriteAllText(Path.Combine(dir, "web.config"), "<configuration><Trancodes><add key='OTHER' value='other' /></Trancodes></configuration>");
            Installer().Install(new Hashtable());
            // Worked count: 8 entries after install, minus OTHER, means the fragment contributed
            // 7, and all 7 are gone after uninstall.
            Assert.Equal(8, WebConfig().SelectNodes("/configuration/Trancodes/add").Count);
            // Uninstall runs on a new installer with null saved state, so it cannot rely on
            // anything Install kept in memory.
            Installer().Uninstall(null);
            XmlDocument doc = WebConfig();
            Assert.Equal(1, doc.SelectNodes("/configuration/Trancodes/add").Count);
            Assert.NotNull(doc.SelectSingleNode("/configuration/Trancodes/add[@key='OTHER']"));
            Assert.NotNull(doc.SelectSingleNode("/configuration/configSections/section[@name='Trancodes']"));

            // the site's own settings stay when none of its Trancodes are left
            File.WriteAllText(Path.Combine(dir, "web.config"), "<configuration><appSettings><add key='Tracing' value='kept' /></appSettings></configuration>");
            // Install followed by uninstall on a config with no Trancodes at all.
            Installer().Install(new Hashtable());
            Installer().Uninstall(null);
            Assert.Equal("kept", WebConfig().SelectSingleNode("/configuration/appSettings/add[@key='Tracing']/@value").Value);
        }
    }
}
