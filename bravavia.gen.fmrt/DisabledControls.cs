/*
 * Collects one DisabledControl per direct Control child of the given element, in document order,
 * and exposes them by index and Count.
 */
using System;
using System.Xml;
using System.Collections;

namespace bravavia.gen.fmrt
{
  /// <summary>
  /// Summary description for DisabledControls which is a set of DisabledControl.
  /// </summary>
  [Serializable()]
  public class DisabledControls
  {
    private ArrayList _DisabledControls = new ArrayList();

    public DisabledControls(XmlNode node)
    {
      XmlNodeList disablingState = node.SelectNodes("Control");
      for (int i=0; i < disablingState.Count; i++) 
      {
        _DisabledControls.Add(new DisabledControl(disablingState[i]));
      }
    }
    public DisabledControl this[int index]
    {
      // An index outside 0 to Count-1 throws ArgumentOutOfRangeException from ArrayList.
      get {return (DisabledControl)_DisabledControls[index];}
    }
    public int Count
    {
      get {return _DisabledControls.Count;}
    }
  }
}
