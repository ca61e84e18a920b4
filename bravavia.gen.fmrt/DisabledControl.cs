/*
 * Reads one disabled-control entry from the Name and DomDivId attributes of an XML element; any
 * other attribute is skipped and a missing one leaves its property null.
 */
using System;
using System.Xml;

namespace bravavia.gen.fmrt
{
  /// <summary>
  /// Summary description for DisabledControl.
  /// </summary>
  [Serializable()]
  public class DisabledControl
  {
    private string _Name;
    private string _DomDivId;

    public DisabledControl(XmlNode node)
    {
      for (int i=0; i < node.Attributes.Count; i++) 
      {
        XmlAttribute att = node.Attributes[i];
        if (att.Name == "Name")
          Name = att.Value;
        else if (att.Name == "DomDivId")
          DomDivId = att.Value;
      }
    }
    public string Name
    {
      get {return _Name;}
      set {_Name = value;}
    }
    public string DomDivId
    {
      get {return _DomDivId;}
      set {_DomDivId = value;}
    }
  }
}
