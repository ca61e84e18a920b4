/*
 * Holds a control's layout and look as read from XML attributes: position, size, font, colours,
 * direction and visibility. Position, size and colours stay as the raw strings from the XML.
 * Setting FontStyle also sets the four font-effect flags, and the XML constructor goes through
 * that setter, so those flags follow the style letters.
 */
using System;
using System.Xml;

namespace bravavia.gen.fmrt
{
  /// <summary>
  /// Summary description for Presentation.
  /// </summary>
  [Serializable()]
  public class Presentation
  {
    String _X;
    String _Y;
    String _Width;
    String _Height;
    String _FontType;
    String _FontSize;
    String _FontStyle;
    bool _Italic;
    bool _Bold;
    bool _Underline;
    bool _Strikeout;
    String _ForegroundColor;
    String _BackgroundColor;
    bool _RightToLeft;
    /// <summary>
    /// Visible and Enabled default to true; Enabled and Focus are not read from XML, so they keep
    /// their defaults unless set in code.
    /// </summary>
    bool _Visible = true;
    bool _Enabled = true;

    bool _Focus = false;

    public Presentation()
    {
    }

    public Presentation (XmlNode node)
    {
      // Unlisted attributes are skipped and a missing one leaves its default; RightToLeft becomes
      // true only for "1", while Visible turns false only for "0".
      for (int i=0; i < node.Attributes.Count; i++) 
      {
        XmlAttribute att = node.Attributes[i];
        if (att.Name == "X")
          X = att.Value;
        else if (att.Name == "Y")
          Y = att.Value;
        else if (att.Name == "Width")
          Width = att.Value;
        else if (att.Name == "Height")
          Height = att.Value;
        else if (att.Name == "FontType")
          FontType = att.Value;
        else if (att.Name == "FontSize")
          FontSize = att.Value;
        else if (att.Name == "FontStyle")
          FontStyle = att.Value;
        else if (att.Name == "ForegroundColor")
          ForegroundColor = att.Value;
        else if (att.Name == "BackgroundColor")
          BackgroundColor = att.Value;
        else if (att.Name == "RightToLeft")
          RightToLeft = att.Value.Equals("1");
        else if (att.Name == "Visible")
          Visible = !att.Value.Equals("0");
      }
    }
    public String X
    {
      get {return _X;}
      set {_X = value;}
    }
    public String Y
    {
      get {return _Y;}
      set {_Y = value;}
    }
    public String Width
    {
      get {return _Width;}
      set {_Width = value;}
    }
    public String Height
    {
      get {return _Height;}
      set {_Height = value;}
    }
    public String FontType
    {
      get {return _FontType;}
      set {_FontType = value;}
    }
    public String FontSize
    {
      get {return _FontSize;}
      set {_FontSize = value;}
    }
    public String FontStyle
    {
      get {return _FontStyle;}
      set {
        // Letters are case-sensitive and their order is free: "BU" sets Bold and Underline and
        // clears Italic and Strikeout; a null style throws before any field changes.
        _Bold		= (value.IndexOf('B') != -1);
        _Italic		= (value.IndexOf('I') != -1);
        _Underline	= (value.IndexOf('U') != -1);
        _Strikeout	= (value.IndexOf('S') != -1);
        // The flags are only derived here: setting Bold or the others later leaves this string
        // unchanged, and the next FontStyle assignment overwrites them.
        _FontStyle = value;
      }
    }
    // Ideally these are from FontStyle property, but not sure if this is
    //   so important.
    public bool Italic
    {
      get {return _Italic;}
      set {_Italic = value;}
    }
    public bool Bold
    {
      get {return _Bold;}
      set {_Bold = value;}
    }
    public bool Underline
    {
      get {return _Underline;}
      set {_Underline = value;}
    }
    public bool Strikeout
    {
      get {return _Strikeout;}
      set {_Strikeout = value;}
    }
    public String ForegroundColor
    {
      get {return _ForegroundColor;}
      set {_ForegroundColor = value;}
    }
    public String BackgroundColor
    {
      get {return _BackgroundColor;}
      set {_BackgroundColor = value;}
    }
    public bool RightToLeft
    {
      get {return _RightToLeft;}
      set {_RightToLeft = value;}
    }
    public bool Visible
    {
      get {return _Visible;}
      set {_Visible = value;}
    }
    public bool Enabled
    {
      get {return _Enabled;}
      set {_Enabled = value;}
    }

    public bool Focus
    {
      get {return _Focus;}
      set {_Focus = value;}
    }
  }
}
