/*
 * Holds the low and high bounds of one permitted value as text, read from the LowValue and
 * HighValue attributes.
 */
namespace bravavia.gen.fmrt {
using System;
using System.Xml;

// Class for PermittedValue.

[Serializable()] /* Export AspectCS="Serializable" */
public class PermittedValue {
  string _LowValue;
  string _HighValue;
      
  public PermittedValue(XmlNode node) {
    // Attributes with other names are ignored, and a missing bound stays null.
    for (int i = 0; i < node.Attributes.Count; i ++) {
      XmlAttribute attribute = node.Attributes[i];

      if (attribute.Name == "LowValue") LowValue = attribute.Value;
      else if (attribute.Name == "HighValue") HighValue = attribute.Value;
    }
  }
  
  public string LowValue {
  	get { return _LowValue; }
  	set { _LowValue = value; }
  } 
  
  public string HighValue {
  	get { return _HighValue; }
  	set { _HighValue = value; }
  } 
  
}
}
