/*
 * Describes a load module read from XML: its id, name, extension table, step lists, exit states
 * and permitted value tables. GetInstance asks the factory to build one from the module's XML
 * file, and ExternalServerFlow finds the transaction data for an external destination.
 */
namespace bravavia.gen.fmrt {
using System;
using System.Xml;
using bravavia.gen.csu;
using System.Collections;

// Definition of load module.

[Serializable()] /* Export AspectCS="Serializable" */
public class LoadModule : IPoolable {
  int _Id;
  string _Name;
  ExtensionTable _ExtensionTable;
  PstepList _PstepList;
  PstepLmXref _PstepLmXref;
  IDictionary _PermittedValues;
  ExitStateList _ExitStateList;
  string _PoolName;
  
  public static LoadModule GetInstance(String lmName) {
    // The file name is the module name plus ".xml", so "M" reads "M.xml".
    return (LoadModule) Factory.GetFactory().GetInstance(XmlBuilder.GetXmlBuilder(), lmName + ".xml", new Object[]{"ALROREN.AllFusionGen.fmrt", "bravavia.gen.fmrt", "LoadModule"}, lmName);
  }

  /// <summary>
  /// Leaves every field unset, including the permitted value dictionary.
  /// </summary>
  public LoadModule() {
  }
  
  public LoadModule(XmlNode node) {
    _PermittedValues = new Hashtable();
    
    // Attributes are read before the children, so Name is already set when the extension table is
    // built with it.
    for (int i = 0; i < node.Attributes.Count; i ++) {
      XmlAttribute attribute = node.Attributes[i];
      
      if (attribute.Name == "Id") _Id = Convert.ToInt32(attribute.Value);
      else if (attribute.Name == "Name") _Name = attribute.Value;
    }
    
    for (int i = 0; i < node.ChildNodes.Count; i ++) {
    	XmlNode child = node.ChildNodes[i];

      	if (child.Name == "ExtensionTable") _ExtensionTable = new ExtensionTable(Name, child);
      	else if (child.Name == "PstepList") _PstepList = new PstepList(child);
      	else if (child.Name == "PstepLmXref") _PstepLmXref = new PstepLmXref(child);
      	else if (child.Name == "ExitStateList") _ExitStateList = new ExitStateList(child);
      	else if (child.Name == "PermittedValueTables") {
      		foreach (XmlNode pVTslNode in child.SelectNodes("PermittedValues")) {
      			ArrayList permValues = new ArrayList();
      			// Each table is keyed by the value of its first attribute, and a repeated key
      			// makes Hashtable.Add throw.
      			_PermittedValues.Add(pVTslNode.Attributes.Item(0).Value, permValues);
      			// Every child node of the table becomes a PermittedValue, whatever its name.
      			foreach (XmlNode permValNode in pVTslNode) {
					permValues.Add(new PermittedValue(permValNode));
      			}
      		}
      	}
    }
  }
  
  public int Id {
    get {
      return _Id;
    }
  }
  
  public string Name {
    get {
      return _Name;
    }
  }

  public ExtensionTable ExtensionTable {
    get {
      return _ExtensionTable;
    }
  }
  
  public PstepList PstepList {
    get {
      return _PstepList;
    }
  }
  
  public PstepLmXref PstepLmXref {
    get {
      return _PstepLmXref;
    }
  }
  
  public IDictionary PermittedValueTables {
    get {
      return _PermittedValues;
    }  
  }
  
  public ExitStateList ExitStateList {
    get {
      return _ExitStateList;
    }
  }

  /// <summary>
  /// Uses only the text after the last dot. For example, "a.b.C" looks up "C", and a name with no
  /// dot is used whole. Returns null when there is no transaction data list.
  /// </summary>
  public bravavia.gen.odc.TranData ExternalServerFlow(string destination) {
      if (this.ExtensionTable.TranDataList == null) {
          return null;
      } else {
          string[] split = destination.Split('.');
          return this.ExtensionTable.TranDataList[split[split.Length - 1]];
      }
  }

	public void reset() {}

	public string PoolName {
		get { return _PoolName;  }
		set { _PoolName = value; }
	}
}
}
