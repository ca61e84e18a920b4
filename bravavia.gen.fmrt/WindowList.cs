/*
 * Reads a list of window names from XML and builds WindowData objects through the Factory on
 * request, either by short name or by position. Each WindowInfo child adds its full dotted name
 * and its last segment to two lists kept at matching indexes. Every WindowData produced gets a new
 * id from one counter shared by all lists.
 */
using System;
using System.Xml;
using System.Collections;

using bravavia.gen.abrt;
using bravavia.gen.csu;
using bravavia.gen.csu.trace;

using bravavia.gen.vwrt;

namespace bravavia.gen.fmrt
{
	[Serializable]
	public class WindowList {
		private string _LoadModuleName;

		private ArrayList _WindowNames = new ArrayList();
		private ArrayList _WindowNamespaceNames = new ArrayList(); 

		/// <summary>
		/// Counter shared by all instances; Sentinel guards its increment so that concurrent
		/// indexer calls never hand out the same id.
		/// </summary>
		private static int Id = 0;
		private static Object Sentinel = new Object();

		public WindowList(XmlNode node) {
			XmlAttribute windowNode;	
			XmlNode childNode;

			for( int i = 0; i < node.Attributes.Count; i++) {
				windowNode = (XmlAttribute)node.Attributes[i];
				if(windowNode.Name == "LoadModuleName")
					LoadModuleName = windowNode.Value;
			}

			for( int i = 0; i < node.ChildNodes.Count; i++) {
				childNode = (XmlNode)node.ChildNodes[i];
				if(childNode.Name == "WindowInfo") {
					WindowNamespaceNames.Add(childNode.InnerText);
					// The short name is the text after the last dot: "a.b.Win1" gives "Win1", and
					// text with no dot is kept whole.
					string[] temp = childNode.InnerText.Split(new Char[] {'.'});
					WindowNames.Add(temp[temp.Length - 1]);
				}
			}
		}//WindowList()

		public string LoadModuleName {
			set {
				_LoadModuleName = value;
			}
		}

		public ArrayList WindowNames {
			get {
				return _WindowNames;
			}
		}

		public ArrayList WindowNamespaceNames {
			get {
				return _WindowNamespaceNames;
			}
		}

		/// <summary>
		/// Finds the full name by short name, taking the first match when names repeat; the
		/// comparison is case-sensitive. A key not in the list is used as the name itself, so an
		/// unmatched "Win1" loads "Win1.xml".
		/// </summary>
		public WindowData this[string key, ProcedureStep procedureStep, IDictionary pv] {
			get {
				string windowName = null;
				for( int i = 0; i < WindowNames.Count ; i++) {
					if(key.Equals( (string)WindowNames[i])) {
						windowName = (string)WindowNamespaceNames[i];
						break;
					}
				}

				if(windowName == null)
					windowName = key;

				ArrayList alArgs = new ArrayList();
				alArgs.Add(procedureStep);
				alArgs.Add(pv);

				// The XmlBuilder receives the file name, the constructor arguments (procedure
				// step, then pv) and the load module name; the result is cast to WindowData.
				WindowData windowData = (WindowData) Factory.GetFactory().GetInstance(XmlBuilder.GetXmlBuilder(),windowName+".xml",new Object[] {"ALROREN.AllFusionGen.fmrt","bravavia.gen.fmrt","WindowData",alArgs},_LoadModuleName);
				lock(Sentinel) {
					windowData.Id = Convert.ToString(Id++);
				}
				return windowData;
			}
		}

		/// <summary>
		/// Indexes the full-name list directly; an index outside 0..Count-1 throws from ArrayList.
		/// </summary>
		public WindowData this[int index, ProcedureStep procedureStep, IDictionary pv] {
			get {

				ArrayList alArgs = new ArrayList();
				alArgs.Add(procedureStep);
				alArgs.Add(pv);

				WindowData windowData = (WindowData) Factory.GetFactory().GetInstance(XmlBuilder.GetXmlBuilder(),WindowNamespaceNames[index]+".xml",new Object[] {"ALROREN.AllFusionGen.fmrt","bravavia.gen.fmrt","WindowData",alArgs},_LoadModuleName);

				lock(Sentinel) {
					windowData.Id = Convert.ToString(Id++);
				}
				return windowData;
			}
		}

		/// <summary>
		/// Both lists grow together, so this count also equals the number of full names.
		/// </summary>
		public int Count {
			get {
				return _WindowNames.Count;
			}
		}
	}//public class WindowList {
}
