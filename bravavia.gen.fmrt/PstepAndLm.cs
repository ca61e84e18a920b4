/*
 * Holds one cross-reference entry, read from an XML node's attributes. It links a procedure step
 * name to its load module name and two transaction codes.
 */
using System;
using System.Xml;

namespace bravavia.gen.fmrt
{
	[Serializable]
	public class PstepAndLm
	{
		private String _PstepName;
		private String _LmName;
		private String _ClrScreenTranCode;
		private String _DlgFlowTranCode;
		private String _IntExt;

		public PstepAndLm(XmlNode node)
		{
			// Attributes with other names are ignored. IntExt is never read from the node and
			// stays null until it is set.
			for(int i = 0; i < node.Attributes.Count; i++)
			{
				XmlAttribute a = node.Attributes[i];
				if(a.Name == "PstepName")
					PstepName = a.Value;
				else if(a.Name == "LmName")
					LmName = a.Value;
				else if(a.Name == "ClrScreenTranCode")
					ClrScreenTranCode = a.Value;
				else if(a.Name == "DlgFlowTranCode")
					DlgFlowTranCode = a.Value;
			}
		}
		
		public String PstepName
		{
			get{return _PstepName;}
			set{_PstepName = value;}
		}
		
		public String LmName
		{
			get{return _LmName;}
			set{_LmName = value;}
		}
		
		public String ClrScreenTranCode
		{
			get{return _ClrScreenTranCode;}
			set{_ClrScreenTranCode = value;}
		}
		
		public String DlgFlowTranCode
		{
			get{return _DlgFlowTranCode;}
			set{_DlgFlowTranCode = value;}
		}
		
		public String IntExt
		{
			get{return _IntExt;}
			set{_IntExt = value;}
		}
	}
}
