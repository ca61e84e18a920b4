/*
 * Connects the config merge to installer runs. Install merges the file named by the webconfigFile
 * parameter into web.config under applicationDir, and Uninstall calls Unmerge with the same two
 * paths.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.Collections;
using bravavia.gen.installer;

namespace bravavia.gen.installer.webconfig
{
	/// <summary>
	/// RunInstaller(true) lets installer tools discover and run this class from the assembly.
	/// </summary>
	[RunInstaller(true)]
	public class WebconfigInstaller : Installer
	{
		public WebconfigInstaller() : base()
		{
		}

		public override void Install(IDictionary stateSaver)
		{
			// The base install runs first, so if it throws, web.config is never touched.
			base.Install(stateSaver);
			// This comes from the session-specific install object
			string applicationName = Context.Parameters["applicationName"];
			string applicationDir = Context.Parameters["applicationDir"];
			string webconfigFile = Context.Parameters["webconfigFile"];

			string destConfigFile = applicationDir + @"\web.config";

			ConfigMerge.Merge(destConfigFile, webconfigFile);
		}

		public override void Commit(IDictionary stateSaver)
		{
			base.Commit(stateSaver);
		}

		public override void Rollback(IDictionary stateSaver)
		{
			base.Rollback(stateSaver);
		}

		public override void Uninstall(IDictionary stateSaver)
		{
			base.Uninstall(stateSaver);
			// This comes from the session-specific install object
			string applicationName = Context.Parameters["applicationName"];
			string applicationDir = Context.Parameters["applicationDir"];
			string webconfigFile = Context.Parameters["webconfigFile"];

			string destConfigFile = applicationDir + @"\web.config";

			ConfigMerge.Unmerge(destConfigFile, webconfigFile);
		}
	}
}
