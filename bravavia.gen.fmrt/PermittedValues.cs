/*
 * Reads one named table of permitted values: its Identifier attribute and its PermittedValue
 * children, which the write-only property appends in document order.
 */
namespace bravavia.gen.fmrt {
using System;
using System.Xml;
using System.Collections;

// Class for PermittedValues.

[Serializable()] /* Export AspectCS="Serializable" */
public class PermittedValues {
  string _Identifier;
  ArrayList _PermittedValues = new ArrayList();
  
  public PermittedValues(XmlNode node) {
    for (int i = 0; i < node.Attributes.Count; i ++) {
      XmlAttribute attribute = node.Attributes[i];

      // Other attributes are ignored, and Identifier stays null when this one is absent.
      if (attribute.Name == "Identifier") Identifier = attribute.Value;
    }
    
    for (int i = 0; i < node.ChildNodes.Count; i ++) {
      XmlNode child = node.ChildNodes[i];

      // Each assignment to the property appends to the list rather than replacing an entry, so
      // every matching child is kept.
      if (child.Name == "PermittedValue") PermittedValue = new PermittedValue(child);
    }
  }
	
	public string Identifier {
  	get { return _Identifier; }
  	set { _Identifier = value; }
  }

  public PermittedValue PermittedValue {
  	set { _PermittedValues.Add(value); }
  }
  
}
}
