/*
 * Reads a group view from XML: four string attributes, a cardinality and its entity views. A null
 * node gives an empty view with null strings, cardinality 0 and an empty list.
 */
namespace bravavia.gen.fmrt {
using System;
using System.Xml;
using System.Collections;

// Class for a group view.

[Serializable()] /* Export AspectCS="Serializable" */
public class GroupView {
  string _SrcGvMA;
  string _DestGvMA;
  string _SrcGvAC;
  string _DestGvAC;
  int _Cardinality;
  
  ArrayList _EntityViews = new ArrayList();
  
  public GroupView(XmlNode node) {
    if (node == null) return;
    
    // Attributes are matched by exact name, and unknown names are ignored.
    for (int i = 0; i < node.Attributes.Count; i ++) {
      XmlAttribute attrib = node.Attributes[i];

      if (attrib.Name == "SrcGvMA") _SrcGvMA = attrib.Value;
      else if (attrib.Name == "DestGvMA") _DestGvMA = attrib.Value;
      else if (attrib.Name == "SrcGvAC") _SrcGvAC = attrib.Value;
      else if (attrib.Name == "DestGvAC") _DestGvAC = attrib.Value;
      else if (attrib.Name == "Cardinality") _Cardinality = Convert.ToInt32(attrib.Value);
    }
    
    for (int i = 0; i < node.ChildNodes.Count; i ++) {
      XmlNode child = node.ChildNodes[i];

      // Only children named EntityView are kept, in document order.
      if (child.Name == "EntityView") _EntityViews.Add(new EntityView(child));
    }
  }
  
  public string SrcGvMA {
    get {
      return _SrcGvMA;
    }
  }
  
  public string DestGvMA {
    get {
      return _DestGvMA;
    }
  }
  
  public string SrcGvAC {
    get {
      return _SrcGvAC;
    }
  }
  
  public string DestGvAC {
    get {
      return _DestGvAC;
    }
  }
  
  public int Cardinality {
    get {
      return _Cardinality;
    }
  }
  
  public ArrayList EntityViews {
    get {
      return _EntityViews;
    }
  }
}
}
