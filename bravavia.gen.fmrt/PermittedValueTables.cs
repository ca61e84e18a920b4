/*
 * Indexes the PermittedValues children of an XML node by their Identifier, so a table can be found
 * by its identifier.
 */
namespace bravavia.gen.fmrt {
using System;
using System.Xml;
using System.Collections;

// Class for PermittedValueTables.

[Serializable()] /* Export AspectCS="Serializable" */
public class PermittedValueTables {
  Hashtable _PermittedValues = new Hashtable();
  
  public PermittedValueTables(XmlNode node) {
    for (int i = 0; i < node.ChildNodes.Count; i ++) {
      XmlNode child = node.ChildNodes[i];

      if (child.Name == "PermittedValues") this.PermittedValues = new PermittedValues(child);
    }
  }
  
  public PermittedValues PermittedValues {
    set {
      // Hashtable.Add throws on a repeated identifier, and on a null one when the attribute is
      // missing.
      _PermittedValues.Add(value.Identifier, value);
    }
  }
  
  public PermittedValues this[string key] {
    get {
      // An unknown key gives null rather than an exception.
      return (PermittedValues) _PermittedValues[key];
    }
  }
}
}
