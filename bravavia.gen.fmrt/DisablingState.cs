/*
 * Reads one control's disabling rule from an XML element: its name, a state kept as text, and
 * whether that state is numeric.
 */
using System;
using System.Xml;

namespace bravavia.gen.fmrt
{
  /// <summary>
  /// Summary description for DisablingState.
  /// </summary>
  [Serializable()]
  public class DisablingState
  {
    private string _State;
    private string _Name;
    /// <summary>
    /// Stays false unless the IsNumeric attribute is exactly "1"; values such as "true" or "01"
    /// also give false.
    /// </summary>
    private bool _IsNumeric=false;

    public DisablingState(XmlNode node)
    {
      for (int i=0; i < node.Attributes.Count; i++) 
      {
        XmlAttribute att = node.Attributes[i];
        if (att.Name == "Name")
          Name = att.Value;
        else if (att.Name == "State")
          State = att.Value;
        else if (att.Name == "IsNumeric")
          IsNumeric = att.Value.Equals("1");
      }
    }
    public string Name
    {
      get {return _Name;}
      set {_Name = value;}
    }
    public string State
    {
      get {return _State;}
      set {_State = value;}
    }
    public bool IsNumeric
    {
      get {return _IsNumeric;}
      set {_IsNumeric = value;}
    }
  }
}
