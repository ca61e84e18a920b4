/*
 * Builds a lookup from each PstepAndLm child node, keyed by its step name. The indexer turns a
 * qualified name into its last part before the lookup.
 */
using System;
using System.Xml;
using System.Collections;

namespace bravavia.gen.fmrt
{
	[Serializable]
	public class PstepLmXref
	{
		private Hashtable _PstepLmXrefs;

		public PstepLmXref(XmlNode node)
		{
			_PstepLmXrefs = new Hashtable();
			for(int i = 0; i < node.ChildNodes.Count; i++)
			{
				XmlNode n = node.ChildNodes[i];
				if(n.Name == "PstepAndLm")
					this.PstepAndLm = new PstepAndLm(n);
			}
		}
		
		private Hashtable PstepLmXrefs
		{
			get{return _PstepLmXrefs;}
		}
		
		/// <summary>
		/// Write-only: each value is added under its PstepName, so a repeated or null name makes
		/// Hashtable.Add throw.
		/// </summary>
		public PstepAndLm PstepAndLm
		{
			set
			{
				PstepLmXrefs.Add(value.PstepName, value);
			}
		}

		public PstepAndLm this[String key]
		{
			get
			{
				// Example: "a.b.Step" is looked up as "Step"; an unknown name returns null.
				String[] names = key.Split(new Char[] {'.'});
				key = names[names.Length - 1];
				return (PstepAndLm)PstepLmXrefs[key];
			}
		}
}
}
