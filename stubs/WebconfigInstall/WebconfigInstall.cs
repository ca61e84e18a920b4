// Does the part of installutil, the installers' host, for WebconfigInstaller (004): Mono's
// installutil rejects the installer's parameters and never sets its context. This sets the
// context parameters applicationDir and webconfigFile and calls Install or Uninstall.
//   WebconfigInstall.exe install|uninstall <applicationDir> <webconfigFile>
using System;
using System.Collections;
using System.Configuration.Install;
using bravavia.gen.installer.webconfig;

namespace WebconfigInstall
{
    public class WebconfigInstall
    {
        public static void Main(string[] args)
        {
            WebconfigInstaller installer = new WebconfigInstaller();
            installer.Context = new InstallContext();
            installer.Context.Parameters["applicationDir"] = args[1];
            installer.Context.Parameters["webconfigFile"] = args[2];
            if (args[0] == "uninstall")
                installer.Uninstall(null);
            else
                installer.Install(new Hashtable());
        }
    }
}
