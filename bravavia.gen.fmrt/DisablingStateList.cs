/*
 * Top of a two-level structure: each direct DisablingStates child of the element becomes one
 * DisablingStates entry, which in turn holds DisablingState items.
 */
using System;
using System.Xml;
using System.Collections;

namespace bravavia.gen.fmrt
{
  /// <summary>
  /// Summary description for DisablingStateList.
  /// </summary>
  [Serializable()]
  public class DisablingStateList
  {
    private ArrayList _DisablingStates = new ArrayList();

    public DisablingStateList(XmlNode node)
    {
      XmlNodeList disablingStates = node.SelectNodes("DisablingStates");
      for (int i=0; i < disablingStates.Count; i++) 
      {
        DisablingStates = new DisablingStates(disablingStates[i]);
      }
    }

    /// <summary>
    /// Write-only and appending: each assignment adds an entry instead of replacing one, so setting
    /// it twice raises Count by two.
    /// </summary>
    public DisablingStates DisablingStates
    {
      set {_DisablingStates.Add(value);}
    }

    public DisablingStates this[int index]
    {
      get {return (DisablingStates)_DisablingStates[index];}
    }
    public int Count
    {
      get {return _DisablingStates.Count;}
    }
  }
}
