/*
 * Merges selected settings from one XML configuration file into another, and on uninstall removes
 * the parts of them that can be traced back. Merge loads both files and copies chosen entries into
 * the destination, mostly skipping any whose key is already there, then rewrites it. If the
 * destination does not exist yet, the source is simply copied. Unmerge removes the remoting
 * services, the http channel, Trancodes entries and unused section declarations, prunes containers
 * left empty, and deletes the file once its root is empty. The private getters find or create each
 * parent element, so imported nodes always have somewhere to go.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;

namespace bravavia.gen.installer
{
	public class ConfigMerge
	{
		/// <summary>
		/// Every other getter starts with this check. A root that is not configuration makes
		/// ApplicationException propagate out of any step that needs a parent element, and because
		/// saving comes last, the file on disk stays unchanged.
		/// </summary>
		private static XmlNode GetConfigurationNode(XmlDocument doc)
		{
			XmlNode configNode = doc.DocumentElement;
			if (configNode.LocalName != "configuration")
			{
				throw new ApplicationException("Root element was expected to be \"configuation\".");
			}
			return configNode;
		}

		/// <summary>
		/// Find-or-create: returns the existing child or appends a new empty one, so the document
		/// changes even if the caller then adds nothing. The other getters follow the same pattern
		/// and nest through their parent getters.
		/// </summary>
		private static XmlNode GetSystemWebNode(XmlDocument doc)
		{
			XmlNode configNode = GetConfigurationNode(doc);
			XmlNode systemWebNode = configNode.SelectSingleNode("system.web");

			if (systemWebNode == null)
			{
				systemWebNode = doc.CreateNode(XmlNodeType.Element, "system.web", "");
				configNode.AppendChild(systemWebNode);
			}

			return systemWebNode;
		}

		private static XmlNode GetHttpHandlersNode(XmlDocument doc)
		{
			XmlNode systemWebNode = GetSystemWebNode(doc);
			XmlNode httpHandlersNode = systemWebNode.SelectSingleNode("httpHandlers");

			if (httpHandlersNode == null)
			{
				httpHandlersNode = doc.CreateNode(XmlNodeType.Element, "httpHandlers", "");
				systemWebNode.AppendChild(httpHandlersNode);
			}

			return httpHandlersNode;
		}

		private static XmlNode GetTrancodesNode(XmlDocument doc)
		{
			XmlNode configNode = GetConfigurationNode(doc);
			XmlNode trancodesNode = configNode.SelectSingleNode("Trancodes");

			if (trancodesNode == null)
			{
				trancodesNode = doc.CreateNode(XmlNodeType.Element, "Trancodes", "");
				configNode.AppendChild(trancodesNode);
			}

			return trancodesNode;
		}

		private static XmlNode GetDialectsNode(XmlDocument doc)
		{
			XmlNode configNode = GetConfigurationNode(doc);
			XmlNode dialectsNode = configNode.SelectSingleNode("Dialects");

			if (dialectsNode == null)
			{
				dialectsNode = doc.CreateNode(XmlNodeType.Element, "Dialects", "");
				configNode.AppendChild(dialectsNode);
			}

			return dialectsNode;
		}

		private static XmlNode GetAppSettingsNode(XmlDocument doc)
		{
			XmlNode configNode = GetConfigurationNode(doc);
			XmlNode appSettingsNode = configNode.SelectSingleNode("appSettings");

			if (appSettingsNode == null)
			{
				appSettingsNode = doc.CreateNode(XmlNodeType.Element, "appSettings", "");
				configNode.AppendChild(appSettingsNode);
			}

			return appSettingsNode;
		}

		/// <summary>
		/// Unlike the other containers, a new configSections element is prepended, because .NET
		/// configuration requires configSections to be the first child of configuration.
		/// </summary>
		private static XmlNode GetConfigSectionsNode(XmlDocument doc)
		{
			XmlNode configNode = GetConfigurationNode(doc);
			XmlNode configSectionsNode = configNode.SelectSingleNode("configSections");

			if (configSectionsNode == null)
			{
				configSectionsNode = doc.CreateNode(XmlNodeType.Element, "configSections", "");
				configNode.PrependChild(configSectionsNode);
			}

			return configSectionsNode;
		}

		private static XmlNode GetSystemRuntimeRemotingNode(XmlDocument doc)
		{
			XmlNode configNode = GetConfigurationNode(doc);
			XmlNode systemRuntimeRemotingNode = configNode.SelectSingleNode("system.runtime.remoting");

			if (systemRuntimeRemotingNode == null)
			{
				systemRuntimeRemotingNode = doc.CreateNode(XmlNodeType.Element, "system.runtime.remoting", "");
				configNode.AppendChild(systemRuntimeRemotingNode);
			}

			return systemRuntimeRemotingNode;
		}

		private static XmlNode GetApplicationNode(XmlDocument doc)
		{
			XmlNode systemRuntimeRemotingNode = GetSystemRuntimeRemotingNode(doc);
			XmlNode applicationNode = systemRuntimeRemotingNode.SelectSingleNode("application");

			if (applicationNode == null)
			{
				applicationNode = doc.CreateNode(XmlNodeType.Element, "application", "");
				systemRuntimeRemotingNode.AppendChild(applicationNode);
			}

			return applicationNode;
		}

		/// <summary>
		/// Builds system.runtime.remoting, then application, then channels as needed. Channels is
		/// prepended, so it comes before any service elements.
		/// </summary>
		private static XmlNode GetChannelsNode(XmlDocument doc)
		{
			XmlNode applicationNode = GetApplicationNode(doc);
			XmlNode channelsNode = applicationNode.SelectSingleNode("channels");

			if (channelsNode == null)
			{
				channelsNode = doc.CreateNode(XmlNodeType.Element, "channels", "");
				applicationNode.PrependChild(channelsNode);
			}

			return channelsNode;
		}

		/// <summary>
		/// Throws if the source is missing. The destination is parsed in full and written only at
		/// the end, so an exception part-way leaves the file as it was.
		/// </summary>
		public static void Merge(string destConfigFile, string srcConfigFile)
		{
			if (File.Exists(srcConfigFile) == false)
			{
				throw new ApplicationException("source config file does not exist: " + srcConfigFile);
			}

			// With no destination yet, the source is copied verbatim, including content that the
			// steps below would never import.
			if (File.Exists(destConfigFile) == false)
			{
				File.Copy(srcConfigFile, destConfigFile, true);
			}
			else
			{
				StreamReader destStmReader = null;
				XmlDocument destDoc = null;
				StreamReader srcStmReader = null;
				XmlDocument srcDoc = null;
				XmlNode srcNode = null;
				XmlNodeList srcNodes = null;
				XmlNode destNode = null;
				
				destStmReader = new StreamReader(destConfigFile, Encoding.UTF8);
				destDoc = new XmlDocument();
				destDoc.Load(destStmReader);
				destStmReader.Close();
				destStmReader = null;

				srcStmReader = new StreamReader(srcConfigFile, Encoding.UTF8);
				srcDoc = new XmlDocument();
				srcDoc.Load(srcStmReader);
				srcStmReader.Close();
				srcStmReader = null;

				// The ref="http" channel is imported only when the destination has none, so
				// repeated installs do not add it twice.
				srcNode = srcDoc.SelectSingleNode("/configuration/system.runtime.remoting/application/channels/channel[@ref=\"http\"]");
				if (srcNode != null)
				{
					if (destDoc.SelectSingleNode("/configuration/system.runtime.remoting/application/channels/channel[@ref=\"http\"]") == null)
					{
						destNode = destDoc.ImportNode(srcNode, true);
						GetChannelsNode(destDoc).AppendChild(destNode);
					}
				}

				// Wellknown entries are keyed by objectUri. Each missing one gets its own new
				// service element under application, which Unmerge relies on when it removes whole
				// services.
				srcNodes = srcDoc.SelectNodes("/configuration/system.runtime.remoting/application/service/wellknown[@objectUri]");
				foreach (XmlNode wellKnownNode in srcNodes)
				{
					if (destDoc.SelectSingleNode("/configuration/system.runtime.remoting/application/service/wellknown[@objectUri=\"" + wellKnownNode.Attributes["objectUri"].InnerText + "\"]") == null)
					{
						destNode = destDoc.ImportNode(wellKnownNode, true);
						XmlNode serviceNode = destDoc.CreateNode(XmlNodeType.Element, "service", "");
						serviceNode.AppendChild(destNode);
						GetApplicationNode(destDoc).AppendChild(serviceNode);
					}
				}
	
				srcNodes = srcDoc.SelectNodes("/configuration/configSections/section");
				foreach (XmlNode sectionNode in srcNodes)
				{
					if (destDoc.SelectSingleNode("/configuration/configSections/section[@name=\"" + sectionNode.Attributes["name"].InnerText + "\"]") == null)
					{
						destNode = destDoc.ImportNode(sectionNode, true);
						GetConfigSectionsNode(destDoc).AppendChild(destNode);
					}
				}
	
				// Unlike the other lists, Trancodes entries are appended with no existence check.
				// Running Merge twice with a source holding 3 entries leaves 6 in the destination.
				srcNodes = srcDoc.SelectNodes("/configuration/Trancodes/add");
				foreach (XmlNode addNode in srcNodes)
				{
					destNode = destDoc.ImportNode(addNode, true);
					GetTrancodesNode(destDoc).AppendChild(destNode);
				}
	
				// Dialects and appSettings entries are matched on key, and httpHandlers entries on
				// path. An existing destination entry is kept even if its other attributes differ.
				srcNodes = srcDoc.SelectNodes("/configuration/Dialects/add");
				foreach (XmlNode addNode in srcNodes)
				{
					if (destDoc.SelectSingleNode("/configuration/Dialects/add[@key=\"" + addNode.Attributes["key"].InnerText + "\"]") == null)
					{
						destNode = destDoc.ImportNode(addNode, true);
						GetDialectsNode(destDoc).AppendChild(destNode);
					}
				}
	
				srcNodes = srcDoc.SelectNodes("/configuration/appSettings/add");
				foreach (XmlNode addNode in srcNodes)
				{
					if (destDoc.SelectSingleNode("/configuration/appSettings/add[@key=\"" + addNode.Attributes["key"].InnerText + "\"]") == null)
					{
						destNode = destDoc.ImportNode(addNode, true);
						GetAppSettingsNode(destDoc).AppendChild(destNode);
					}
				}
	
				srcNodes = srcDoc.SelectNodes("/configuration/system.web/httpHandlers/add");
				foreach (XmlNode addNode in srcNodes)
				{
					if (destDoc.SelectSingleNode("/configuration/system.web/httpHandlers/add[@path=\"" + addNode.Attributes["path"].InnerText + "\"]") == null)
					{
						destNode = destDoc.ImportNode(addNode, true);
						GetHttpHandlersNode(destDoc).AppendChild(destNode);
					}
				}
	
				// httpRuntime is considered only when the source sets executionTimeout. A missing
				// element is imported whole. An existing one only gains a maxRequestLength it
				// lacks, and its existing attributes, executionTimeout included, are not
				// overwritten.
				srcNode = srcDoc.SelectSingleNode("/configuration/system.web/httpRuntime");
				if (srcNode != null && srcNode.Attributes["executionTimeout"] != null)
				{
					destNode = destDoc.SelectSingleNode("/configuration/system.web/httpRuntime");
					if (destNode == null)
					{
						destNode = destDoc.ImportNode(srcNode, true);
						GetSystemWebNode(destDoc).AppendChild(destNode);
					}
					else if (srcNode.Attributes["maxRequestLength"] != null && destNode.Attributes["maxRequestLength"] == null)                            
					{
                        // The attribute must be imported first, because a node owned by srcDoc
                        // cannot be appended into destDoc.
                        XmlAttribute attr = (XmlAttribute) destDoc.ImportNode(srcNode.Attributes["maxRequestLength"], true);
                        destNode.Attributes.Append(attr);
					}
				}
	
				// customErrors, sessionState, browserCaps and compilation are copied whole, each
				// only if the destination lacks it. Nothing inside an existing element is merged.
				srcNode = srcDoc.SelectSingleNode("/configuration/system.web/customErrors");
				if (srcNode != null)
				{
					if (destDoc.SelectSingleNode("/configuration/system.web/customErrors") == null)
					{
						destNode = destDoc.ImportNode(srcNode, true);
						GetSystemWebNode(destDoc).AppendChild(destNode);
					}
				}
	
				srcNode = srcDoc.SelectSingleNode("/configuration/system.web/sessionState");
				if (srcNode != null)
				{
					if (destDoc.SelectSingleNode("/configuration/system.web/sessionState") == null)
					{
						destNode = destDoc.ImportNode(srcNode, true);
						GetSystemWebNode(destDoc).AppendChild(destNode);
					}
				}
	
				srcNode = srcDoc.SelectSingleNode("/configuration/system.web/browserCaps");
				if (srcNode != null)
				{
					if (destDoc.SelectSingleNode("/configuration/system.web/browserCaps") == null)
					{
						destNode = destDoc.ImportNode(srcNode, true);
						GetSystemWebNode(destDoc).AppendChild(destNode);
					}
				}
	
				srcNode = srcDoc.SelectSingleNode("/configuration/system.web/compilation");
				if (srcNode != null)
				{
					if (destDoc.SelectSingleNode("/configuration/system.web/compilation") == null)
					{
						destNode = destDoc.ImportNode(srcNode, true);
						GetSystemWebNode(destDoc).AppendChild(destNode);
					}
				}
	
				StreamWriter destStmWriter = new StreamWriter(destConfigFile, false, Encoding.UTF8);
				destDoc.Save(destStmWriter);
				destStmWriter.Close();
				destStmWriter = null;
			}
		}

		/// <summary>
		/// Unlike Merge, this returns quietly when either file is missing. Additions to
		/// appSettings, Dialects, httpHandlers and system.web are left in place.
		/// </summary>
		public static void Unmerge(string destConfigFile, string srcConfigFile)
		{
			if (File.Exists(srcConfigFile) == false)
			{
				return;
			}

			if (File.Exists(destConfigFile) == false)
			{
				return;
			}

			StreamReader destStmReader = null;
			XmlDocument destDoc = null;
			StreamReader srcStmReader = null;
			XmlDocument srcDoc = null;
			XmlNode srcNode = null;
			XmlNodeList srcNodes = null;
			XmlNode destNode = null;
			
			destStmReader = new StreamReader(destConfigFile, Encoding.UTF8);
			destDoc = new XmlDocument();
			destDoc.Load(destStmReader);
			destStmReader.Close();
			destStmReader = null;

			srcStmReader = new StreamReader(srcConfigFile, Encoding.UTF8);
			srcDoc = new XmlDocument();
			srcDoc.Load(srcStmReader);
			srcStmReader.Close();
			srcStmReader = null;

			// Removes the whole service element whose wellknown has a matching objectUri,
			// mirroring how Merge wraps each entry in its own service.
			srcNodes = srcDoc.SelectNodes("/configuration/system.runtime.remoting/application/service/wellknown[@objectUri]");
			foreach (XmlNode wellKnownNode in srcNodes)
			{
				destNode = destDoc.SelectSingleNode("/configuration/system.runtime.remoting/application/service[wellknown[@objectUri=\"" + wellKnownNode.Attributes["objectUri"].InnerText + "\"]]");
				if (destNode != null)
				{
					GetApplicationNode(destDoc).RemoveChild(destNode);
				}
			}

			// The http channel goes only if the source declares one and no service at all remains
			// in the destination. Example: the source added 2 services and the destination holds
			// 3, so after removal 1 is left and the channel stays.
			if (srcDoc.SelectSingleNode("/configuration/system.runtime.remoting/application/channels/channel[@ref=\"http\"]") != null)
			{
				srcNodes = destDoc.SelectNodes("/configuration/system.runtime.remoting/application/service");
				if (srcNodes.Count == 0)
				{
					srcNode = destDoc.SelectSingleNode("/configuration/system.runtime.remoting/application/channels/channel[@ref=\"http\"]");
					if (srcNode != null)
					{
						GetChannelsNode(destDoc).RemoveChild(srcNode);
					}
				}
			}

			// Trancodes entries are matched by key. When the last child goes, the Trancodes
			// element itself is removed, and later lookups then simply find nothing.
			srcNodes = srcDoc.SelectNodes("/configuration/Trancodes/add");
			foreach (XmlNode addNode in srcNodes)
			{
				destNode = destDoc.SelectSingleNode("/configuration/Trancodes/add[@key=\"" + addNode.Attributes["key"].InnerText + "\"]");
				if (destNode != null)
				{
					GetTrancodesNode(destDoc).RemoveChild(destNode);
					if (GetTrancodesNode(destDoc).HasChildNodes == false)
					{
						GetConfigurationNode(destDoc).RemoveChild(GetTrancodesNode(destDoc));
					}
				}
			}

			// A declaration is dropped only when no top-level element with the section's name
			// remains. Example: a section named Dialects stays declared while
			// /configuration/Dialects exists, since this method never removes Dialects entries.
			srcNodes = srcDoc.SelectNodes("/configuration/configSections/section");
			foreach (XmlNode sectionNode in srcNodes)
			{
				srcNodes = destDoc.SelectNodes("/configuration/" + sectionNode.Attributes["name"].InnerText);
				if (srcNodes.Count == 0)
				{
					srcNode = destDoc.SelectSingleNode("/configuration/configSections/section[@name=\"" + sectionNode.Attributes["name"].InnerText + "\"]");
					if (srcNode != null)
					{
						GetConfigSectionsNode(destDoc).RemoveChild(srcNode);
					}
				}
			}

			// Each getter below recreates its element if it is absent, and the test then removes
			// it again, so the net change is nil. The order matters: channels is pruned before
			// application, and application before system.runtime.remoting, so an emptied inner
			// element lets its parent count as empty.
			srcNode = GetConfigSectionsNode(destDoc);
			if (srcNode.HasChildNodes == false)
			{
				GetConfigurationNode(destDoc).RemoveChild(srcNode);
			}

			srcNode = GetChannelsNode(destDoc);
			if (srcNode.HasChildNodes == false)
			{
				GetApplicationNode(destDoc).RemoveChild(srcNode);
			}

			srcNode = GetApplicationNode(destDoc);
			if (srcNode.HasChildNodes == false)
			{
				GetSystemRuntimeRemotingNode(destDoc).RemoveChild(srcNode);
			}

			srcNode = GetSystemRuntimeRemotingNode(destDoc);
			if (srcNode.HasChildNodes == false)
			{
				GetConfigurationNode(destDoc).RemoveChild(srcNode);
			}

			srcNode = GetConfigurationNode(destDoc);

			// The file is deleted only when the root is empty. Any other remaining content is
			// saved back.
			if (srcNode.HasChildNodes == false)
			{
				File.Delete(destConfigFile);
			}
			else
			{
				StreamWriter destStmWriter = new StreamWriter(destConfigFile, false, Encoding.UTF8);
				destDoc.Save(destStmWriter);
				destStmWriter.Close();
				destStmWriter = null;
			}
		}
	}
}
