/*
 * Builds the in-memory tree for one control from its XML element: attributes give its type, id,
 * name and tab index, and child elements give its presentation, prompt, domain, command, bitmap,
 * disabling rules, nested child controls and HTML text. Events and permitted values go both on
 * this control and on the owning WindowData, so the window ends up with a flat list of all of them
 * across its control tree. Nested controls are parsed recursively with the same window. The event,
 * value and child lists are created in each constructor and are never null, while single-valued
 * parts stay null when their element is absent.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Collections;

namespace bravavia.gen.fmrt
{
  [Serializable()]
  public class ControlData
  {
    private ArrayList _Children;
    private ArrayList _AttributeList;
    String _Type;
    String _Id;
    string _Name;
    string _TabIndex;
    Presentation _Presentation;
    Attributes _Attributes;
    Prompt _Prompt;
    Domain _Domain;
    Command _Command;
    ArrayList _EventList;
    ArrayList _ValueList;
    String _FieldName;
    UInt32 _DotChange = 0;
    object _DataSource = null;
    DisablingStateList _DisablingStateList;
    DisabledControls _DisabledControls;
    Bitmap _Bitmap;
		
    private ArrayList _ThirdPartyViewList = new ArrayList();
    private object _ThirdPartyControl = null;
    private BrowserWinProperty _BrowserWinProperty;
    private String _HtmlTextString;

    public ControlData()
    {
      _EventList = new ArrayList();
      _ValueList = new ArrayList();
      _Children = new ArrayList();
    }

    /// <summary>
    /// parent must be non-null whenever this element or any nested control has an EventList or
    /// ValueList child, because its lists are appended to.
    /// </summary>
    public ControlData (XmlNode node, WindowData parent)
    {
      _EventList = new ArrayList();
      _ValueList = new ArrayList();
      _Children = new ArrayList();

      // Attributes are read before child elements because the name of the Attributes element
      // depends on Type.
      for (int i=0; i < node.Attributes.Count; i++) 
      {
        XmlAttribute att = node.Attributes[i];
        if (att.Name == "Type")
          Type = att.Value;
        else if (att.Name == "Id")
          Id = att.Value;
        else if (att.Name == "Name")
          Name = att.Value;
        else if (att.Name == "TabIndex")
          TabIndex = att.Value;
      }

      // A repeated single-valued element replaces the earlier one, while ControlData children,
      // events and values accumulate in document order.
      for (int i=0; i < node.ChildNodes.Count; i++) 
      {
        XmlNode child = node.ChildNodes[i];
        if (child.Name == "Presentation")
          this.Presentation = new Presentation(child);

        else if (child.Name == "ControlData")
          Children.Add(new ControlData(child, parent));	//Parameters
        else if (child.Name == "DisabledControls")
          this.DisabledControls = new DisabledControls(child);
        else if (child.Name == "DisablingStateList")
          this.DisablingStateList = new DisablingStateList(child);
        else if (child.Name == "Prompt")
          this.Prompt = new Prompt(child);
        else if (child.Name == "Domain")
          this.Domain = new Domain(child);
        else if (child.Name == "Command")
          this.Command = new Command(child);
        else if (child.Name == "Bitmap")
          this.Bitmap = new Bitmap(child);
        else if (child.Name == "BrowserWinProperty")
          this.BrowserWinProperty = new BrowserWinProperty(child);
        else if (child.Name == "EventList") 
        {
          // Only direct Event children are taken, and the same Event object goes into both lists,
          // so a change to it shows in both.
          XmlNodeList events = child.SelectNodes("Event");
          int nbrEvents = events.Count;
          for (int ii = 0; ii < nbrEvents; ii++)
          {
            Event ev = new Event(events[ii]);
            _EventList.Add(ev);	// For GenFocusing, etc.
            parent.EventList.Add(ev);	// For VW coding
          }
        }
        else if (child.Name == "ValueList") 
        {
          XmlNodeList pvs = child.SelectNodes("PermValue");
          int nbrPvs = pvs.Count;
          for (int ii = 0; ii < nbrPvs; ii++)
          {
            PermValue v = new PermValue(pvs[ii]);
            _ValueList.Add(v);	// For GenFocusing, etc.
            parent.ValueList.Add(v);	// For VW coding
          }
        }
        else if (child.Name == "HtmlTextString")
        {
          HtmlTextString = child.InnerText;
        }

        else if (child.Name == Type + "Attributes")
          this.Attributes = new Attributes(child);
      }
    }
		
    public ArrayList Children
    {
      get {return _Children;}
    }
    public String Type
    {
      get {return _Type;}
      set {_Type = value;}
    }
    public String Id
    {
      get {return _Id;}
      set {_Id = value;}
    }
    public string Name
    {
      get {return _Name;}
      set {_Name = value;}
    }
    public string TabIndex
    {
      get {return _TabIndex;}
      set {_TabIndex = value;}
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
    public Prompt Prompt
    {
      get {return _Prompt;}
      set {_Prompt = value;}
    }
    public Domain Domain
    {
      get  {return _Domain;}
      set {_Domain = value;}
    }
    public Command Command
    {
      get  {return _Command;}
      set {_Command = value;}
    }
    public ArrayList EventList
    {
      get {return _EventList;}
    }
		
    /// <summary>
    /// Searches only this control's own events, so events of nested Children are not found here
    /// even though they are in the window's list.
    /// </summary>
    public bool HasEvent (string type)
    {
      foreach (Event o in EventList) 
      {
        if (o.Type == type)
          return true;
      }
      return false;
    }
		
    public ArrayList ValueList
    {
      get {return _ValueList;}
    }
		
    public String FieldName
    {
      get {return _FieldName;}
      set {_FieldName = value;}
    }
    public Domain getDomain()
    {
      return _Domain;
    }
    /// <summary>
    /// Returns the runtime class name, such as bravavia.gen.fmrt.ControlData, not the Type property
    /// read from XML.
    /// </summary>
    public String getTypeName()
    {
      return GetType().FullName;
    }
    public ArrayList getAttributeList()
    {
      return _AttributeList;
    }
		
    public DisablingStateList DisablingStateList
    {
      get {return _DisablingStateList;}
      set {_DisablingStateList = value;}
    }
    public DisabledControls DisabledControls
    {
      get {return _DisabledControls;}
      set {_DisabledControls = value;}
    }

    public Bitmap Bitmap
    {
      get {return _Bitmap;}
      set {_Bitmap = value;}
    }		
    public BrowserWinProperty BrowserWinProperty{
      get {return _BrowserWinProperty;}
      set{_BrowserWinProperty = value;}
    }

    // The text arrives enclosed in delimiters; strip the first and last character.
    public string HtmlTextString{
      get{return _HtmlTextString;}
      set{
        // Example: "  [ abc ] " trims to "[ abc ]", loses its end characters and trims again to
        // "abc"; text shorter than two characters is kept as trimmed, and a null value throws.
        string text = value.Trim();
        _HtmlTextString = text.Length >= 2 ? text.Substring(1,text.Length-2).Trim() : text;
      }
    }
    public object DataSource
    {
      get {return _DataSource;}
      set {_DataSource = value;}
    }
		
    public ArrayList ThirdPartyViewList
    {
      get {return _ThirdPartyViewList;}
    }

    public object ThirdPartyControl
    {
      get {return _ThirdPartyControl;}
      set {_ThirdPartyControl = value;}
    }
  }
}
