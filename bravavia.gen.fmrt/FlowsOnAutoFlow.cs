/*
 * Collects the Command children of an automatic flows-on XML node in document order and ignores
 * other children.
 */
namespace bravavia.gen.fmrt {
using System;
using System.Xml;
using System.Collections;

// Class for automatic flows on.

[Serializable()] /* Export AspectCS="Serializable" */
public class FlowsOnAutoFlow {
  ArrayList _Commands = new ArrayList();
  
  public FlowsOnAutoFlow(XmlNode node) {
    for (int i = 0; i < node.ChildNodes.Count; i ++) {
      XmlNode child = node.ChildNodes[i];

      if (child.Name == "Command") _Commands.Add(new Command(child));
    }
  }
  
  public ArrayList Commands {
    get {
      // Returns the live list, so changes made by callers are seen by every other holder.
      return _Commands;
    }
  }

}
}
