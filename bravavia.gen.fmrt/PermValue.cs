/*
 * Holds one permitted value with its prompt, sequence and default flag, read from XML attributes
 * or set to empty defaults.
 */
namespace bravavia.gen.fmrt {
using System;
using System.Xml;

// Class for PermValue.

[Serializable()] /* Export AspectCS="Serializable" */
public class PermValue {
  // instance variable
  private string _Value;
  private string _Prompt;
  private string _SequenceValue;
  private string _IsDefault;
  
  /// <summary>
  /// All four attributes must be present, since a missing one leaves GetNamedItem with nothing to
  /// read Value from.
  /// </summary>
  public PermValue(XmlNode node) {
    _Value = node.Attributes.GetNamedItem("Value").Value;
    _Prompt = node.Attributes.GetNamedItem("Prompt").Value;
    _SequenceValue = node.Attributes.GetNamedItem("SequenceValue").Value;
    _IsDefault = node.Attributes.GetNamedItem("IsDefault").Value;
  }
  
  public PermValue() {
    _Value = "";
    _Prompt = "";
    _SequenceValue = "";
    _IsDefault = "0";
  }
  
  public string Value {
    get {
      return _Value;
    }
  }
  
  public string Prompt {
    get {
      return _Prompt;
    }
  }
  
  /// <summary>
  /// Parsed on every read rather than at construction, so a value that is not numeric shows up only
  /// here.
  /// </summary>
  public int SequenceValue {
    get {
      return Convert.ToInt32(_SequenceValue);
    }
  }
  
  public bool IsDefault {
    get {
      // True only for exactly "1"; any other text, including the default "0", is false.
      return "1".Equals(_IsDefault);
    }
  }
}
}
