/*
 * Reads a prompt's own presentation and PromptAttributes from the direct children of its XML
 * element; other children are skipped and a missing one leaves its property null.
 */
using System;
using System.Xml;

namespace bravavia.gen.fmrt
{
  /// <summary>
  /// Summary description for Prompt.
  /// </summary>
  [Serializable()]
  public class Prompt
  {
    private Presentation _Presentation;
    private Attributes _Attributes;
    public Prompt()
    {
    }

    public Prompt (XmlNode node)
    {
      for (int i=0; i < node.ChildNodes.Count; i++) 
      {
        XmlNode child = node.ChildNodes[i];
        if (child.Name == "Presentation")
          this.Presentation = new Presentation(child);
        // The two names differ, so a child matches at most one check; a repeated element replaces
        // the earlier one.
        if (child.Name == "PromptAttributes")
          this.Attributes = new Attributes(child);
      }
    }
    public Presentation Presentation
    {
      get {return _Presentation;}
      set {_Presentation = value;}
    }
    public Attributes Attributes
    {
      get {return _Attributes;}
      set {_Attributes = value;}
    }
  }
}
