/*
 * Holds one group of DisablingState entries, one per direct Control child of the element, in
 * document order; DisablingStateList keeps these groups.
 */
using System;
using System.Xml;
using System.Collections;

namespace bravavia.gen.fmrt
{
  /// <summary>
  /// Summary description for DisablingStates which is a set of DisablingState.
  /// </summary>
  [Serializable()]
  public class DisablingStates
  {
    private ArrayList _DisablingStates = new ArrayList();

    public DisablingStates(XmlNode node)
    {
      XmlNodeList disablingState = node.SelectNodes("Control");
      for (int i=0; i < disablingState.Count; i++) 
      {
        _DisablingStates.Add(new DisablingState(disablingState[i]));
      }
    }
    public DisablingState this[int index]
    {
      // Indexes outside 0 to Count-1 throw from ArrayList.
      get {return (DisablingState)_DisablingStates[index];}
    }
    public int Count
    {
      get {return _DisablingStates.Count;}
    }
  }
}
