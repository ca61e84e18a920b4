/*
 * Holds the exit states listed under a flows-on XML node, keyed by each exit state's Value.
 */
namespace bravavia.gen.fmrt {
using System;
using System.Xml;
using System.Collections;

// Class for flows on.

[Serializable()] /* Export AspectCS="Serializable" */
public class FlowsOn {
  Hashtable _ExitStates = new Hashtable();

  public FlowsOn(XmlNode node) {
    for (int i = 0; i < node.ChildNodes.Count; i ++) {
      XmlNode child = node.ChildNodes[i];

      if (child.Name == "ExitState") this.ExitState = new ExitState(child);
    }
  }
  
  public ExitState ExitState {
    set {
      // Hashtable.Add throws on a second exit state with the same Value.
      _ExitStates.Add(value.Value, value);
    }
  }
  
  public ExitState this[int id] {
    get {
      // The lookup uses the id's decimal string, so 5 looks for "5". An absent key gives null.
      return (ExitState) _ExitStates[Convert.ToString(id)];
    }
  }

}
}
