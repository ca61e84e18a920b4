/*
 * Reads a load module's procedure-step list from XML and resolves its entries to ProcedureStep
 * objects. The constructor fills three lookups from each "ProcedureStepInfo" child: short step
 * names in order, short name to full dotted name, and clear-screen transaction code to full name.
 * Each indexer turns its key into a resource name ending in ".xml". It then asks the shared
 * Factory, with the XmlBuilder, fixed type-name strings and a two-item list, to build the
 * ProcedureStep. An unknown key or an out-of-range index gives null rather than an exception.
 */
namespace bravavia.gen.fmrt {
	using System;
	using System.Collections;
	using System.Xml;
	using System.Text;
	using bravavia.gen.csu;
	using bravavia.gen.odc;

	[Serializable]
	public class PstepList {
		private string _LoadModuleName;
		private ArrayList _PstepNames = new ArrayList();
		private Hashtable _PstepNamesToNameSpaceNames = new Hashtable();
		private Hashtable _TranCodeToNameSpaceNames = new Hashtable();

		public PstepList(XmlNode node) {

			for (int i = 0; i < node.Attributes.Count; i++) {
				XmlAttribute a = node.Attributes[i];
				if (a.Name == "LoadModuleName") {
					LoadModuleName = a.Value;
				}
			}
			for (int i = 0; i < node.ChildNodes.Count; i++) {
				XmlNode child = node.ChildNodes[i];
				if (child.Name == "ProcedureStepInfo") {
					// Both the Data and the ClearScreenTranCode attributes must be present. A
					// repeated last name part or a repeated transaction code makes Hashtable.Add
					// throw. Example: Data "A.B.STEP1" stores "STEP1" and maps it to "A.B.STEP1".
					string val = child.Attributes["Data"].Value;
					string[] arr = val.Split('.');
					PstepNames.Add(arr[arr.Length - 1]);
					PstepNamesToNameSpaceNames.Add(arr[arr.Length - 1], val);
					string tranCode = child.Attributes["ClearScreenTranCode"].Value;
					TranCodeToNameSpaceNames.Add(tranCode, val);
				}
			}
		}

		private string LoadModuleName {
			get {
				return _LoadModuleName;
			}
			set {
				_LoadModuleName = value;
			}
		}

		public ArrayList PstepNames {
			get {
				return _PstepNames;
			}
		}

		private Hashtable PstepNamesToNameSpaceNames {
			get {
				return _PstepNamesToNameSpaceNames;
			}
		}

		private Hashtable TranCodeToNameSpaceNames {
			get {
				return this._TranCodeToNameSpaceNames;
			}
		}

		public ProcedureStep this[string key, bool b, string nameSpace] {
			get {
				// The key is a transaction code; a code mapped to "A.B.STEP1" loads resource
				// "A.B.STEP1.xml".
				if (key == null || TranCodeToNameSpaceNames[key] == null) {
					return null;
				}
				// The factory list holds this module's load module name followed by the caller's
				// namespace.
				ArrayList arrComs = new ArrayList();
				arrComs.Add(_LoadModuleName);
				arrComs.Add(nameSpace);
				bravavia.gen.csu.Factory f = bravavia.gen.csu.Factory.GetFactory();
				bravavia.gen.csu.IBuilder b2 = XmlBuilder.GetXmlBuilder();
				string resource = TranCodeToNameSpaceNames[key] + ".xml";
				Object[] Parms = { "ALROREN.AllFusionGen.fmrt", "bravavia.gen.fmrt", "ProcedureStep", arrComs };
				return (ProcedureStep) f.GetInstance(b2, resource, Parms, this.LoadModuleName);
			}
		}

		public ProcedureStep this[string key, string nameSpace] {
			get {
				if (key == null) {
					return null;
				}
				String[] pstepNameArray = key.Split('.');
				// key should be the entry point name. If it has a fully qualified name then
				// we need to strip out the stuff that is not the entry point.
				key = pstepNameArray[pstepNameArray.Length - 1];
				// Because only the last part is used, "X.STEP1" and "A.B.STEP1" both resolve to
				// the same step.
				string psName = (string) PstepNamesToNameSpaceNames[key];
				if (psName == null) {
					return null;
				}

				ArrayList arrComs = new ArrayList();
				arrComs.Add(_LoadModuleName);
				arrComs.Add(nameSpace);
				bravavia.gen.csu.Factory f = bravavia.gen.csu.Factory.GetFactory();
				bravavia.gen.csu.IBuilder b = XmlBuilder.GetXmlBuilder();
				string resource = psName + ".xml";
				Object[] Parms = { "ALROREN.AllFusionGen.fmrt", "bravavia.gen.fmrt", "ProcedureStep", arrComs };
				return (ProcedureStep) f.GetInstance(b, resource, Parms, this.LoadModuleName);
			}
		}

		public ProcedureStep this[int index, string nameSpace] {
			get {
				// The index follows the order of the ProcedureStepInfo children, so index 0 is the
				// first step read.
				if (index >= 0 && index < PstepNamesToNameSpaceNames.Count) {
					string psName = (string) PstepNamesToNameSpaceNames[PstepNames[index]];

					ArrayList arrComs = new ArrayList();
					arrComs.Add(_LoadModuleName);
					arrComs.Add(nameSpace);
					bravavia.gen.csu.Factory f = bravavia.gen.csu.Factory.GetFactory();
					bravavia.gen.csu.IBuilder b = XmlBuilder.GetXmlBuilder();
					string resource = psName + ".xml";
					Object[] Parms = { "ALROREN.AllFusionGen.fmrt", "bravavia.gen.fmrt", "ProcedureStep", arrComs };
					return (ProcedureStep) f.GetInstance(b, resource, Parms, this._LoadModuleName);
				}
				return null;
			}
		}

		public ProcedureStep this[TranData td, string nameSpace] {
			get {
				if (td.ProcedureName == null) {
					return null;
				}
				// The resource path comes from the TranData rather than the maps; load module "LM"
				// and procedure "P1" give "LM.ProcedureSteps.P1.xml".
				StringBuilder fileName = new StringBuilder(_LoadModuleName);
				fileName.Append(".");
				fileName.Append("ProcedureSteps");
				fileName.Append(".");
				fileName.Append(td.ProcedureName);

				// Unlike the other indexers, the factory list holds the TranData's program id and
				// namespace.
				ArrayList arrComs = new ArrayList();
				arrComs.Add(td.ProgramIDAlt);
				arrComs.Add(td.NETNamespace);
				bravavia.gen.csu.Factory f = bravavia.gen.csu.Factory.GetFactory();
				bravavia.gen.csu.IBuilder b = XmlBuilder.GetXmlBuilder();
				string resource = fileName.ToString() + ".xml";
				Object[] Parms = { "ALROREN.AllFusionGen.fmrt", "bravavia.gen.fmrt", "ProcedureStep", arrComs };
				return (ProcedureStep) f.GetInstance(b, resource, Parms, this._LoadModuleName);
			}
		}
	}
}
