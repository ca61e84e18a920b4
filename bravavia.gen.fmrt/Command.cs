/*
 * Holds one command's settings read from an XML element: a value, a type code, resource ids and a
 * dialog name, plus marked and disabled flags that the XML never sets. The type code is a numeric
 * string, and the IsCM_ properties turn it into yes-or-no tests for the standard codes. Clone
 * builds a separate Command through the private copy constructor, which copies each field.
 */
using System;
using bravavia.gen.vwrt;
using bravavia.gen.exits;
using System.Windows.Forms;
using System.Xml;

namespace bravavia.gen.fmrt
{
  /// <summary>
  /// Summary description for Command.
  /// </summary>
  [Serializable()]
  public class Command : ICloneable
  {
    /// <summary>
    /// Type codes kept as strings to compare with Type; the list starts at 2, and code 1 is tested
    /// only by IsCM_OK below.
    /// </summary>
    public static string CM_CANCEL = "2";
    public static string CM_HELP = "3";
    public static string CM_HELP_FOR_HELP = "4";
    public static string CM_EXTENDED_HELP = "5";
    public static string CM_KEYS_HELP = "6";
    public static string CM_HELP_INDEX = "7";
    public static string CM_TILE = "8";
    public static string CM_CASCADE = "9";
    String _Value;
    String _Type;
    String _InitRcid;	// Resource container ID for component to set when command invoked
    String _DialogWindow;  // method to call to std define dialog
    String _Rcid;		// Resource container ID for string (command value)...
    
    bool _IsMarked;
    bool _IsDisabled;
		
    public Command()
    {
    }

    public Command (XmlNode node)
    {
      // Attributes are matched by exact, case-sensitive name and any others are skipped;
      // CommandResourceId fills Rcid and CommandType fills Type, and an absent attribute leaves
      // its property null.
      for (int i=0; i < node.Attributes.Count; i++) 
      {
        XmlAttribute att = node.Attributes[i];
        if (att.Name == "Value")
          Value = att.Value;
        else if (att.Name == "CommandResourceId")
          Rcid = att.Value;
        else if (att.Name == "CommandType")
          Type = att.Value;
        else if (att.Name == "InitRcid")
          InitRcid = att.Value;
        else if (att.Name == "DialogWindow")
          DialogWindow = att.Value;
      }
    }
		
    // Copy constructor used by Clone
    private Command (Command c)
    {
      // Null fields stay null in the copy; strings are immutable, so a later change to one
      // Command's properties never shows in the other.
      if (c.Value != null)
        _Value = (string) c.Value.Clone();
      if (c.Type != null)
        _Type = (string) c.Type.Clone();
      if (c.InitRcid != null)
        _InitRcid = (string) c.InitRcid.Clone();
      if (c.DialogWindow != null)
        _DialogWindow = (string) c.DialogWindow.Clone();
      if (c.Rcid != null)
        _Rcid = (string) c.Rcid.Clone();
      _IsMarked = c.IsMarked;
      _IsDisabled = c.IsDisabled;
    }
    
    public String Value
    {
      get {return _Value;}
      set {_Value = value;}
    }
    public String Type
    {
      get {return _Type;}
      set {_Type = value;}
    }
    // Resource container ID for component to set when command invoked
    public String InitRcid
    {
      get {return _InitRcid;}
      set {_InitRcid = value;}
    }
    // method to call to std define dialog
    public String DialogWindow
    {
      get {return _DialogWindow;}
      set {_DialogWindow = value;}
    }
    // Resource container ID for string (command value)...
    public String Rcid
    {
      get {return _Rcid;}
      set {_Rcid = value;}
    }
    public bool IsMarked
    {
      get {return _IsMarked;}
      set {_IsMarked = value;}
    }
    public bool IsDisabled
    {
      get {return _IsDisabled;}
      set {_IsDisabled = value;}
    }
  
    /// <summary>
    /// Each test compares a literal code with Type rather than reading the CM_ fields, so a null
    /// Type makes every test false; Type "3" makes only IsCM_HELP true.
    /// </summary>
    public bool IsCM_OK {get {return "1".Equals(_Type);}}
    public bool IsCM_CANCEL {get {return "2".Equals(_Type);}}
    public bool IsCM_HELP {get {return "3".Equals(_Type);}}
    public bool IsCM_HELP_FOR_HELP {get {return "4".Equals(_Type);}}
    public bool IsCM_EXTENDED_HELP {get {return "5".Equals(_Type);}}
    public bool IsCM_KEYS_HELP {get {return "6".Equals(_Type);}}
    public bool IsCM_HELP_INDEX {get {return "7".Equals(_Type);}}
    public bool IsCM_TILE {get {return "8".Equals(_Type);}}
    public bool IsCM_CASCADE {get {return "9".Equals(_Type);}}

    /// <summary>
    /// Unlike the tests above, this one checks Rcid, not Type.
    /// </summary>
    public bool IsCM_HelpAbout {get {return "55".Equals(_Rcid);}}

    public object Clone()
    {
      return new Command(this);
    }
  }
}
