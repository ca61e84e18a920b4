/*
 * Hosts third-party ASP.NET web controls inside a Panel. When Ctrl is assigned, an XML description
 * is read from the module's resources assembly. That description names the control's assembly and
 * type and holds either a tree of property values or ASPX markup; the control is built from it by
 * reflection and its events are bound to an EventHandler object from the module's eventhandlers
 * assembly. A per-window session list of ASPXThirdPartyControl records, keyed by
 * "THIRDPARTYCONTROLS" plus the window id, tracks which controls are registered and initialized,
 * and Render fires the initialization events while the record is not yet marked. Event data
 * reaches the window's export view as reflected property sets that Update later clears. Two
 * IPropertyWriter implementations gather text, and ASPXOCXControl and ASPXOLEArea delegate parent,
 * Ctrl and children to BrowserControl while returning null or default values from most other
 * members.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using System.Web.Security;
using System.Drawing;                    
using System.Xml;
using System.IO;
using System.ComponentModel.Design;
using System.ComponentModel;
using bravavia.gen.wmrt;
using Control = System.Web.UI.Control;
using bravavia.gen.aspx.tpsupport;

namespace bravavia.gen.aspx.browser
{
    using bravavia.gen.aspx.tpsupport;
    using System.Text;

    public class ASPXNetControl : Panel, IASPXFormControl
    {
        private int _CurrentProperty;
        private System.Reflection.Assembly _ThirdPartyAssembly;
        private System.Reflection.Assembly _EventHandlerAssembly;
        private Object _EventHandler;
        /// <summary>
        /// Designer host shared by SetRegisterDirectives, ControlParser.ParseControl and
        /// ControlPersister.PersistControl, so a Register directive stored on its reference manager
        /// is in place for the next parse.
        /// </summary>
        private DesignerHost host = new DesignerHost();
        /// <summary>
        /// Parent, Ctrl, child list, default colors, initialization and AnyEvent dispatch are all
        /// delegated to this BrowserControl.
        /// </summary>
        private BrowserControl bc = new BrowserControl();
        private String _AssemPath;

        Hashtable objectHierarchy = null;

        public ASPXNetControl()
        {
            objectHierarchy = new Hashtable();
        }

        public new String GetValueFromClient()
        {
            return null;
        }

        /// <summary>
        /// Builds one JavaScript statement that shifts the parent element of this control
        /// vertically. For Ctrl.Name "grid1" and offset "20" it yields
        /// "genGetElementById('grid1').parentNode.style.pixelTop += 20;" plus a newline. The offset
        /// text is inserted verbatim.
        /// </summary>
        public string GetControlMovingScript(String offset)
        {
            return "genGetElementById('" + Ctrl.Name + "').parentNode.style.pixelTop += " + offset + ";\n" ; 
        }

        public IFormControl ParentControl {
            get {
				return bc.ParentControl;
            }
            set {
				bc.ParentControl = value;
            }
        }

        public new IControl Ctrl {
            get {
                return bc.Ctrl;
            }
            // The value is stored in bc before anything else, because every later step reads Ctrl
            // back through bc.
            set {
                bc.Ctrl = value;

                // Loading happens only for control data that has no third-party record yet, so
                // later assignments of the same data reuse the existing record and WebControl.
                if (Ctrl.CtrlData.ThirdPartyControl == null) {
                    Ctrl.CtrlData.ThirdPartyControl = new ASPXThirdPartyControl();

                    String file  = Ctrl.CtrlData.Attributes.OleFileName;
                    String module = Ctrl.ParentWindow.WindowData.LoadModuleName;
                    // The resource is looked up by the control's OleFileName inside
                    // <module>.resources.dll under the application's bin folder.
                    Stream stream =  LoadControlStream(file, module);

                    ((ASPXThirdPartyControl) Ctrl.CtrlData.ThirdPartyControl ).Name = Ctrl.CtrlData.Name;
                    ((ASPXThirdPartyControl) Ctrl.CtrlData.ThirdPartyControl ).WebControlStream = new Byte[stream.Length];
                    stream.Read(((ASPXThirdPartyControl) Ctrl.CtrlData.ThirdPartyControl ).WebControlStream, 0, (int) stream.Length);

                    // The description is parsed from a MemoryStream over the bytes kept on the
                    // record. The raw description therefore stays with the control data, and
                    // setting WebControl through LoadProperties also wires its events.
                    MemoryStream memstream =new MemoryStream(((ASPXThirdPartyControl) Ctrl.CtrlData.ThirdPartyControl ).WebControlStream);
                    WebControl = LoadProperties((ASPXThirdPartyControl) Ctrl.CtrlData.ThirdPartyControl, memstream);
                }
            }
        }

        public new Object GetClientValue(String value)
        {
            return null;
        }

        public new void AddChild(IFormControl childFormControl)
        {

        }

        public new Object GetValueForClient()
        {
            return null;
        }


        /// <summary>
        /// Delegates default colors and initialization to bc first. When a request context exists,
        /// it also registers this control's record in the session list for its parent window. It
        /// writes the list back, so a list created here is stored.
        /// </summary>
        public  void Initialize()
        {

			bc.GetDefaultColors();
			bc.Initialize();

            // Outside a request there is no session, so only the bc part runs.
            if (Context == null)
                return;

            ArrayList ctrlList = null;

            if (Context != null)
                ctrlList = (ArrayList) Context.Session["THIRDPARTYCONTROLS" + ((fmrt.ControlData)Ctrl.ParentWindow.WindowData).Id];

            if (ctrlList == null) {
                ctrlList = new ArrayList();
            }
                
            // Records are matched by name, so a second control with the same name in the same
            // window is not added again.
            if (!FindThirdPartyControl()) {
                ctrlList.Add(Ctrl.CtrlData.ThirdPartyControl);
            }

            if (Context != null)
                Context.Session["THIRDPARTYCONTROLS" + ((fmrt.ControlData)Ctrl.ParentWindow.WindowData).Id] = ctrlList;
        }

        /// <summary>
        /// Looks up the session list for the parent window and reports whether any record's Name
        /// equals this control's data name. The comparison is ordinal and case-sensitive. The
        /// result is false when there is no context, no list or no match.
        /// </summary>
        public Boolean FindThirdPartyControl()
        {
            Boolean found = false;
            ArrayList ctrlList = null;

            if (Context != null) {
                ctrlList = (ArrayList) Context.Session["THIRDPARTYCONTROLS" + ((fmrt.ControlData)Ctrl.ParentWindow.WindowData).Id];

                if (ctrlList != null) {
                    foreach(ASPXThirdPartyControl csp in ctrlList) { 
                        if (csp.Name.Equals(Ctrl.CtrlData.Name)) {
                            found = true;
                            break;
                        }
                    }
                }
            }

            return found;
        }

        /// <summary>
        /// Uses the same lookup as FindThirdPartyControl and returns the Initialized flag of the
        /// first record with a matching name. It returns false when the record is absent, so an
        /// unregistered control always counts as not initialized.
        /// </summary>
        public Boolean IsInitialized()
        {
            Boolean found = false;
            ArrayList ctrlList = null;

            if (Context != null) {
                ctrlList = (ArrayList) Context.Session["THIRDPARTYCONTROLS" + ((fmrt.ControlData)Ctrl.ParentWindow.WindowData).Id];

                if (ctrlList != null) {
                    foreach(ASPXThirdPartyControl csp in ctrlList) { 
                        if (csp.Name.Equals(Ctrl.CtrlData.Name)) {
                            found = csp.Initialized;
                            break;
                        }
                    }
                }
            }

            return found;
        }

        /// <summary>
        /// Marks the first matching record as initialized. If Initialize never registered the
        /// record, nothing changes.
        /// </summary>
        public void SetInitialized()
        {
            ArrayList ctrlList = null;

            if (Context != null) {
                ctrlList = (ArrayList) Context.Session["THIRDPARTYCONTROLS" + ((fmrt.ControlData)Ctrl.ParentWindow.WindowData).Id];
                if (ctrlList != null) {
                    foreach(ASPXThirdPartyControl csp in ctrlList) { 
                        if (csp.Name.Equals(Ctrl.CtrlData.Name)) {
                            csp.Initialized = true;
                            break;
                        }
                    }
                }

            }
        }

        public IList ChildControls
		{
			get {
	            return bc.ChildControls;
			}
        }

        /// <summary>
        /// Copies the tab index, resets every export view property this control set earlier, and
        /// persists the control's markup and data source onto its record.
        /// </summary>
        public void Update(IOutputAdapter oa)
        {

            // Convert.ToInt16 throws an OverflowException for tab indexes outside the Int16 range.
            TabIndex = System.Convert.ToInt16(Ctrl.CtrlData.TabIndex);

            // SetViewProperty adds names to this list only for non-null values, so passing null
            // here never changes the list while it is enumerated.
            foreach(String viewName in Ctrl.CtrlData.ThirdPartyViewList) {
                SetViewProperty(viewName, null);
            }

            if (WebControl != null)  
                SaveControlToSession((ASPXThirdPartyControl) Ctrl.CtrlData.ThirdPartyControl );
        
        }

        /// <summary>
        /// Opens &lt;AssemPath&gt;.resources.dll and returns the manifest resource whose name
        /// exactly equals filename. If no resource has that name, the method returns null.
        /// </summary>
        public Stream  LoadControlStream(String filename, String loadmodule)
        {
            String resAssemPath = AssemPath + ".resources.dll";                      
            
            Assembly resourceAssem = Assembly.LoadFrom(resAssemPath);
            Stream stream = null;


            if (resourceAssem != null) {
                String[] nameArray = resourceAssem.GetManifestResourceNames();

                foreach( String name in nameArray)  {
                    if (name.Equals(filename)) {
                        stream = resourceAssem.GetManifestResourceStream(name);
                        break;
                    }
                }
            }
            
            return stream;
        }

        /// <summary>
        /// Loads &lt;AssemPath&gt;.eventhandlers.dll and creates the handler type
        /// "&lt;module&gt;.&lt;first dot segment of OleFileName&gt;.EventHandler", ignoring case.
        /// For module "Orders" and file "Grid.xml" the type is "Orders.Grid.EventHandler". The
        /// handler's Control property is then set to this wrapper. Each event in the control data's
        /// EventList is bound to the handler's method named "On" plus the event name, for example
        /// Click to OnClick.
        /// </summary>
        private void AddEventHandlers()
        {
            if (WebControl != null) {

                WebControl ctrl = WebControl as WebControl;
                EventHandlerAssembly = 
                    Assembly.LoadFrom(AssemPath + ".eventhandlers.dll");

                String partialClassFile = Ctrl.CtrlData.Attributes.OleFileName;
				String[] s = partialClassFile.Split(new char[] {'.'});

				EventHandler = EventHandlerAssembly.CreateInstance(
                    Ctrl.ParentWindow.WindowData.LoadModuleName + "." + s[0] + ".EventHandler", true);


				Type tc = EventHandler.GetType();

				tc.InvokeMember("Control",
					BindingFlags.SetProperty,
					null, EventHandler, new Object[] {this});

                // Events are bound only when the contained object derives from WebControl. The
                // handler object is created and given its Control property in either case.
                if (ctrl != null) {
                    foreach (fmrt.Event evt in Ctrl.CtrlData.EventList) {

                        Type t = ctrl.GetType();
                        EventInfo[] etmp = t.GetEvents();

                        foreach (EventInfo e in etmp) {

                            EventInfo ei = ctrl.GetType().GetEvent(e.Name);
           
                            // An event is matched when its name equals the stored event Type
                            // exactly. Only the first match is bound.
                            if (e.Name.Equals(evt.Type))
                            {                        
                                // The handler needs an instance method named On<Event> whose
                                // signature fits the event's delegate type; otherwise
                                // CreateDelegate throws.
                                Delegate MyDelegate = Delegate.CreateDelegate(ei.EventHandlerType, 
											EventHandler, "On" + e.Name); 
                                ei.AddEventHandler(ctrl, MyDelegate);
                                break;
                            }
                        }
                    }    
                }
            }
        }

        /// <summary>
        /// Writes s to the PREP trace channel, but only while that channel is enabled.
        /// </summary>
        void trace(String s)
        {
            if (csu.trace.Trace.IsTracing(csu.trace.Trace.PREP)) 
                csu.trace.Trace.Record(csu.trace.Trace.PREP,s) ; 
        }

        /// <summary>
        /// For assemblies whose name does not start with "System.Web", stores a Register directive
        /// with tag prefix tpwc on the host's reference manager, so that parsed markup can resolve
        /// the control's tag. Namespace holds the full type name, so its last dotted segment is
        /// dropped: "Lib.Ui.Grid" registers namespace "Lib.Ui". A single-segment name is kept
        /// whole.
        /// </summary>
        private void SetRegisterDirectives(ASPXThirdPartyControl ctrl)
        {
            if (! ctrl.AssemblyName.StartsWith("System.Web")) { 
                ReferenceManager refMan = 
                    (ReferenceManager) host.GetService(typeof(IWebFormReferenceManager));
            
                if (refMan != null) {
                    String ns = ctrl.Namespace.ToString();
                    String[] s = ns.Split(new Char[] {'.'});
                    String nsStr = s[0];
                
                    for(int k=1; k<s.Length-1; k++) {
                        nsStr += "." + s[k];
                    }
                
                    refMan.RegisterDirectives = "<%@ Register Assembly=\"" + 
                        ctrl.AssemblyName.ToString() +  "\" Namespace=\"" + nsStr +
                        "\" TagPrefix=\"tpwc\" %>";
                }
            }
        }

        /// <summary>
        /// Loads the control's assembly and then reads the rest of the description. That rest is
        /// either an ItemCount followed by that many Property elements, which build the control by
        /// reflection, or an ASPX element whose markup is parsed. The reader is always closed. The
        /// result is null when the object is not a WebControl.
        /// </summary>
        public System.Web.UI.WebControls.WebControl LoadControl(ASPXThirdPartyControl ctrl, XmlTextReader xmlReader)
        {
            try {
                // Loading by assembly name is tried first. Any failure falls back to the file path
                // from the description.
                ThirdPartyAssembly = Assembly.Load(ctrl.AssemblyName);
            } catch (System.Exception)  {
                ThirdPartyAssembly = Assembly.LoadFrom(ctrl.AssemblyPath);
            }
 
            if (ThirdPartyAssembly == null)
                return null;
   
            // Without a reader, the method only loads the assembly and returns the current
            // WebControl.
            if (xmlReader != null) {                 
                try {
                    try 
                    {
                        String itemCount = xmlReader.ReadElementString("ItemCount");
                        // The control is created from the stored full type name before its
                        // properties are read. Setting WebControl here binds events to the new
                        // instance at once.
                        WebControl = ThirdPartyAssembly.CreateInstance(ctrl.Namespace);
            
                        for (int i=0; i< Convert.ToInt32(itemCount); i++) {
                            LoadPropertyInfo(ThirdPartyAssembly, xmlReader, WebControl);
                        }
                        
                        xmlReader.ReadEndElement();          
                    } 
                    catch (XmlException)
                    {
                        SetRegisterDirectives(ctrl);

                        String aspx = null;

                        try  {
                            // Parse failures are ignored, and WebControl then keeps whatever value
                            // it had.
                            aspx = xmlReader.ReadElementString("ASPX");
                            WebControl =  ControlParser.ParseControl(host, aspx);
                        } catch (System.Exception) {}

                    }	
                    catch (System.Exception) {}
                }
                finally {
                    xmlReader.Close();
                }
            }

            return WebControl as WebControl;
        }

        /// <summary>
        /// Expects a WebControl root whose first three children are Assembly, Path and Namespace,
        /// in that order. It stores them on the record and hands the positioned reader to
        /// LoadControl, which closes it. Turning off the XmlResolver stops the reader from fetching
        /// external resources.
        /// </summary>
        public System.Web.UI.WebControls.WebControl LoadProperties(ASPXThirdPartyControl ctrl, Stream stream)
        {
            XmlTextReader xmlReader = new XmlTextReader(stream);
            xmlReader.XmlResolver = null;

            xmlReader.ReadStartElement("WebControl");
            ctrl.AssemblyName = xmlReader.ReadElementString("Assembly");
            ctrl.AssemblyPath = xmlReader.ReadElementString("Path");
            ctrl.Namespace = xmlReader.ReadElementString("Namespace");

            WebControl = LoadControl(ctrl, xmlReader);
            return WebControl as WebControl;
        }

        /// <summary>
        /// Reads one Property element recursively and applies it to toObj. The order inside is
        /// Name, Type, Value, IsClass, then ItemCount and nested Properties for sub-objects, then
        /// IsCollection and CollectionCount, then the collection items. Even when toObj is null
        /// every element is still read, so the reader stays aligned for the siblings that follow.
        /// </summary>
        private void LoadPropertyInfo(Assembly assembly, XmlTextReader xmlReader, Object toObj)
        {
            Type t = null;
            if (toObj != null) {
                t = toObj.GetType();
            }

            xmlReader.ReadStartElement("Property");

            String propName = xmlReader.ReadElementString("Name");
            String typeName = xmlReader.ReadElementString("Type");
            String val = xmlReader.ReadElementString("Value");
            String isClass = xmlReader.ReadElementString("IsClass");

            // A class-valued property marked "can't write" is filled in place. Its nested
            // properties go to the object returned by the property getter, for example a style or
            // font object.
            if (isClass.Equals("True") && val.Equals("can't write")) {

                String itemCountS = xmlReader.ReadElementString("ItemCount");
                int itemCount = Convert.ToInt32(itemCountS);

                if (itemCount != 0) {
                    Object fieldObj = null;

                    if (toObj != null) {
                        try {
                            // The getter is tried with CreateInstance|GetProperty and then with
                            // GetProperty alone. If both fail, fieldObj stays null and the nested
                            // properties are read but not applied.
                            fieldObj = t.InvokeMember(propName,
                                BindingFlags.CreateInstance | BindingFlags.GetProperty,
                                null, toObj, null);
                        } catch (System.Exception) {
                            try {
                                fieldObj = t.InvokeMember(propName,
                                    BindingFlags.GetProperty,
                                    null, toObj, null);
                            } catch (System.Exception) {                            
                            }
                        }
                    }

                    for (int i=0; i<itemCount; i++) {
                        LoadPropertyInfo(assembly,xmlReader, fieldObj);
                    }
                }
            }


            String isCollection = xmlReader.ReadElementString("IsCollection");
            String collCount = xmlReader.ReadElementString("CollectionCount");
            int cCount = Convert.ToInt32(collCount);

            // Only the exact text "False" counts as a scalar property. Any other value goes to the
            // collection branch.
            if (isCollection.Equals("False")) {

                try {
                    if (toObj != null) {
                        // The values "can't write", "null", "", and "NotSet" mean nothing should
                        // be set, so the property keeps its current value.
                        if (!val.Equals("can't write") && !val.Equals("null") && !val.Equals("") && !val.Equals("NotSet")) {
                            Object o=null;

                            if (System.Type.GetType(typeName) != null) {
                                // Types that Type.GetType resolves are converted with
                                // Convert.ChangeType, so Type "System.Int32" with Value "5" sets
                                // 5. Other types use the TypeConverter of the property's current
                                // value.
                                o = Convert.ChangeType(val, System.Type.GetType(typeName));
                            }
                            else { 
                                Object fieldObj = null;

                                try {
                                    fieldObj = t.InvokeMember(propName,
                                        BindingFlags.CreateInstance | BindingFlags.GetProperty,
                                        null, toObj, null);
                                } catch (System.Exception) {                            
                                    try {
                                        fieldObj = t.InvokeMember(propName,
                                            BindingFlags.GetProperty,
                                            null, toObj, null);
                                    } catch (System.Exception) {                            
                                    }
                                }

                                // A null current value makes GetConverter throw. The outer catch
                                // then skips the property.
                                TypeConverter tc = TypeDescriptor.GetConverter(fieldObj);
                                o = tc.ConvertFromString(val);
                            }

                            try {
                                // Set failures are ignored, so a value that does not fit leaves
                                // the property unchanged.
                                t.InvokeMember(propName,
                                    BindingFlags.SetProperty,
                                    null, toObj, new Object[] {o});
                            }  catch (System.Exception) {                            
                            }
                        }
                    }
                } catch (System.Exception) {                            
                }

            }

            else {
                // A CollectionCount of zero leaves the existing collection untouched, including
                // any items it already holds.
                if (cCount > 0) {
                    Object cObj = null;
                    Type ct = null;

                    if (toObj != null) {
                        try {
                            cObj = t.InvokeMember(propName,
                                BindingFlags.CreateInstance | BindingFlags.GetProperty,
                                null, toObj, null);
                        } catch (System.Exception) {
                            try {
                                cObj = t.InvokeMember(propName,
                                    BindingFlags.GetProperty,
                                    null, toObj, null);
                            } catch (System.Exception) {                            
                            }
                        }

                        ct = cObj.GetType();

                        try {
                            // The collection is emptied by a reflected Clear call, so the stored
                            // items replace the old ones instead of being appended to them.
                            ct.InvokeMember("Clear", BindingFlags.InvokeMethod,        
                                null, cObj, new Object[0]);
                        } catch (System.Exception) { }
                    }

                    String itemType = null;
                    Type itc = null;
                    int argCount = 0;
                    String[] argTypes = null;

                    for (int i=1; i<=cCount; i++) {

                        Object itemObj;

                        // ItemType, ArgumentCount and ArgumentType1..n are read only once, before
                        // Item1, and they apply to every item. An ArgumentCount of "2" reads
                        // ArgumentType1 and ArgumentType2.
                        if (i==1) {
                            itemType = xmlReader.ReadElementString("ItemType");
                            itc = System.Type.GetType(itemType);

                            String argS = xmlReader.ReadElementString("ArgumentCount");
                            argCount = Convert.ToInt32(argS);
                            if (argCount>0) {
                                argTypes = new String[argCount];

                                for (int j=1;j<=argCount; j++) {
                                    argTypes[j-1] = xmlReader.ReadElementString("ArgumentType" + Convert.ToString(j));
                                }
                            }
                        }

                        // Each item is wrapped in its own numbered element, Item1, Item2 and so
                        // on, up to CollectionCount.
                        xmlReader.ReadStartElement("Item" + i.ToString());   
				
                        String itCountS = xmlReader.ReadElementString("ItemCount");
                        int itCount = Convert.ToInt32(itCountS);



                        if (argCount>0) {
                            Object[] argObjs = new Object[argCount];

                            // Each constructor argument is built with its default constructor. The
                            // third-party assembly is tried first, then Type.GetType. Failures
                            // leave null in that slot.
                            for (int t1 = 0; t1<argCount; t1++) {
                                
                                try {
                                    argObjs[t1] = assembly.CreateInstance(argTypes[t1]);
                                } catch (System.Exception) {}
                                    
                                if (argObjs[t1]==null) {

                                    try {
                                        argObjs[t1] = Activator.CreateInstance(System.Type.GetType(argTypes[t1]));
                                    } catch (System.Exception) {}
                                }

                            }


                            // The item is created case-insensitively from the third-party assembly
                            // with those arguments. If that gives nothing, Activator is tried with
                            // the type resolved by Type.GetType.
                            try {
                                itemObj = assembly.CreateInstance(
                                    itemType,
                                    true,
                                    BindingFlags.Instance | BindingFlags.Public,
                                    null,
                                    argObjs,
                                    null,
                                    null
                                    );                            
                            } catch (System.Exception) {
                                itemObj = null;
                            }


                            if (itemObj == null) {
                                try
                                {
                                    itemObj = Activator.CreateInstance(
                                        System.Type.GetType(itemType),
                                        BindingFlags.Instance | BindingFlags.Public,
                                        null,
                                        argObjs, null, null);
                                }
                                catch (System.Exception) { }
                            } 
                        }
                        else {
                            try {
                                itemObj = assembly.CreateInstance(itemType);
                            } catch (System.Exception) {
                                itemObj = null;
                            }

                            if (itemObj == null) {

                                try  {
                                    itemObj = Activator.CreateInstance(System.Type.GetType(itemType));
                                } catch (System.Exception) { }
                            }
                        }

                        // The item's nested properties are always read, even when no item could be
                        // created, so the reader position stays correct.
                        for (int j=0; j<itCount; j++) {
                            LoadPropertyInfo(assembly, xmlReader, itemObj);
                        }

                        // An item is added only when both the collection and the item exist.
                        // Otherwise it is dropped.
                        if ((cObj != null ) && (itemObj!=null)) {

                            try {
                                ct.InvokeMember("Add", BindingFlags.InvokeMethod,        
                                    null, cObj, new Object[] {itemObj}); 
                            } catch (System.Exception) {}

                        }

                        xmlReader.ReadEndElement();
                    }
                }
            }

            // Consumes the closing tag of this Property.
            xmlReader.ReadEndElement();
        }
 
        /// <summary>
        /// Persists the control only when a contained control exists.
        /// </summary>
        public void SaveViewState(ASPXThirdPartyControl ctrl)
        {
            if (WebControl != null) {
                SaveControlToSession(ctrl);
           }            
        }



        /// <summary>
        /// Stores the control's persisted markup in the record's ControlState. When Update calls
        /// this, the record is the control data's own ThirdPartyControl, the same object Initialize
        /// places in the session list. A non-null DataSource is also saved on the control data so
        /// that LoadControlFromSession can rebind it.
        /// </summary>
        public  void SaveControlToSession(ASPXThirdPartyControl ctrl)
        {
            if (WebControl != null) {
                Control ctrl1 = WebControl as Control;
                // A Page, and a DesignerSite over the shared host, are supplied when missing, so
                // the persister works against the same designer host used for parsing.
                if (ctrl1.Page == null) 
                    ctrl1.Page = new Page();

                if (ctrl1.Page.Site == null)
                    ctrl1.Page.Site = new DesignerSite(host);

                ctrl.ControlState = ControlPersister.PersistControl(ctrl1, host);

                Object dataBindState = null;

                try {
                    // Controls without a readable DataSource fail both attempts, and nothing is
                    // saved.
                    dataBindState = WebControl.GetType().InvokeMember(
                        "DataSource",
                        BindingFlags.CreateInstance | BindingFlags.GetProperty,
                        null, WebControl, null);
                } catch (System.Exception) {
                    try {
                        dataBindState = WebControl.GetType().InvokeMember(
                            "DataSource",
                            BindingFlags.GetProperty,
                            null, WebControl, null);
                    } catch (System.Exception) {
                    }
                }

                if (dataBindState != null) {
                    Ctrl.CtrlData.DataSource = dataBindState;
                }
            }
        }


        /// <summary>
        /// Rebuilds the control by parsing the persisted markup after registering its tag prefix;
        /// assigning WebControl binds events to the new instance. Rebinding happens only when a
        /// data source was saved and the parsed control's own DataSource reads non-null. Unlike the
        /// reads, the DataSource set and the DataBind call are not guarded, so their exceptions
        /// reach the caller. With a null record or no saved state, the current WebControl is
        /// returned.
        /// </summary>
        public System.Web.UI.WebControls.WebControl LoadControlFromSession(ASPXThirdPartyControl ctrl)
        {
            if (ctrl != null && ctrl.ControlState != null ) {

                SetRegisterDirectives(ctrl);

                WebControl = ControlParser.ParseControl(host, ctrl.ControlState);

                Object dataBindState = null;

                if (Ctrl.CtrlData.DataSource!=null) {

                    try {
                        dataBindState = WebControl.GetType().InvokeMember(
                            "DataSource",
                            BindingFlags.CreateInstance | BindingFlags.GetProperty,
                            null, WebControl, null);
                    } catch (System.Exception) {
                        try {
                            dataBindState = WebControl.GetType().InvokeMember(
                                "DataSource",
                                BindingFlags.GetProperty,
                                null, WebControl, null);
                        } catch (System.Exception) {
                        }
                    }

                    if (dataBindState != null) {
                        WebControl.GetType().InvokeMember("DataSource",
                            BindingFlags.SetProperty,
                            null, WebControl, new Object[] {Ctrl.CtrlData.DataSource});
                        WebControl.GetType().InvokeMember("DataBind",
                            BindingFlags.InvokeMethod,
                            null, WebControl, null);
                    }
                }
            }

            return WebControl as WebControl;
        }

        /// <summary>
        /// Pushes an event's sender and arguments into the window's export view and then lets bc
        /// dispatch the event. An Init event is ignored once the control's record is marked
        /// initialized.
        /// </summary>
        public new void AddAnyEvent(String eventname, Object sender, Object args)
        {
            if (eventname=="Init" && IsInitialized()) {
                return ;
            }

            // Capitalizes the first letter and lowercases the rest, so "click" and "CLICK" both
            // become "Click".
            String capsEvent = eventname[0].ToString().ToUpper() + eventname.Substring(1,eventname.Length-1).ToLower();

            // For "click" this sets the view property "ExportClickClickSystemObject" to the
            // sender.
            String sysObj = "Export" + capsEvent + capsEvent + "SystemObject";
            SetViewProperty(sysObj, sender);

            String eventVariable = "Export" + capsEvent + capsEvent ;
            String argType = args.GetType().ToString();


            // Each dotted segment of the argument type's name is added, capitalized the same way.
            // System.EventArgs gives "ExportClickClickSystemEventargs".
            String[] strs= argType.Split(new Char[] {'.'});
            foreach(String a in strs) {
                String capped_a = a[0].ToString().ToUpper() + a.Substring(1, a.Length-1).ToLower();
                eventVariable += capped_a;
            } 

            // Names longer than 69 characters are cut to their first 69, so the matching view
            // property must carry the truncated name.
            if (eventVariable.Length>69) 
                eventVariable = eventVariable.Substring(0,69);

            SetViewProperty(eventVariable, args);

            bc.AnyEvent(Context, eventname);
        }

        /// <summary>
        /// Sets the named public instance property on the parent window's export view. A non-null
        /// value also records the name in ThirdPartyViewList so that Update can later reset it to
        /// null. Any failure is swallowed, and because the name is recorded after the set, a failed
        /// set is not recorded.
        /// </summary>
        private void SetViewProperty(String name, Object value)
        {
            try {
                vwrt.IExportView view = Ctrl.ParentWindow.WindowData.ExportView;

                view.GetType().InvokeMember(
                    name, 
                    BindingFlags.SetProperty |
                    BindingFlags.Instance |
                    BindingFlags.Public, 
                    null, view, new Object[] { value});

                if (value!=null) {
                    if (!Ctrl.CtrlData.ThirdPartyViewList.Contains(name)) 
                        Ctrl.CtrlData.ThirdPartyViewList.Add(name);
                }




            } catch (System.Exception) {
            }
        }

        /// <summary>
        /// Renders first, then fires the third-party initialization events. While no record is
        /// registered, IsInitialized stays false and SetInitialized marks nothing, so the events
        /// run on every render.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            base.Render (writer);

            if (!IsInitialized()) {
                ProcessThirdPartyInitializationEvents();
            }

        }

        /// <summary>
        /// Runs the session's Application initialization events, then marks the record so that
        /// Render and AddAnyEvent treat this control as initialized.
        /// </summary>
        public void ProcessThirdPartyInitializationEvents() {

            Application app = (Application) Context.Session["ASPXSession"];

            app.ProcessThirdPartyInitializeEvents(Context);
            SetInitialized();
        }


        #region public Members

        public int CurrentProperty
        {
            get { return _CurrentProperty; }
            set { _CurrentProperty = value; }
        }

        public Assembly ThirdPartyAssembly
        {
            get { return _ThirdPartyAssembly; }
            set { _ThirdPartyAssembly = value; }
        }

        /// <summary>
        /// Backed by Ctrl.ContainedControl rather than a field. Assigning a different object,
        /// compared by reference, loads the eventhandlers assembly again and binds a fresh handler
        /// to it.
        /// </summary>
        public System.Object WebControl
        {
            get {
                return Ctrl.ContainedControl;
            }
            set {
                if (Ctrl.ContainedControl != value) {
                    Ctrl.ContainedControl = value;
                    AddEventHandlers();
                }
            }
        }

        public Assembly EventHandlerAssembly
        {
            get { return _EventHandlerAssembly; }
            set { _EventHandlerAssembly = value; }
        }

        public Object EventHandler
        {
            get { return _EventHandler; }
            set { _EventHandler = value; }
        }

        /// <summary>
        /// Recomputed on every read as the application base directory + "bin\" + the parent
        /// window's load module name; for module "Orders" it ends in "bin\Orders". Callers append
        /// ".resources.dll" or ".eventhandlers.dll".
        /// </summary>
        public string AssemPath
        {
            get { 
                _AssemPath = System.AppDomain.CurrentDomain.BaseDirectory + "bin\\";
                _AssemPath += Ctrl.ParentWindow.WindowData.LoadModuleName;
                return _AssemPath; 

            }
        }

        #endregion
        #region IFormControl Members

        /// <summary>
        /// The explicit interface member returns the Panel's own style collection.
        /// </summary>
        CssStyleCollection IFormControl.Style
        {
            get { return this.Style; }
        }

        #endregion
    }

    /// <summary>
    /// Gathers appended strings in memory. GetString returns everything appended so far and does
    /// not clear it.
    /// </summary>
    public class StringBuilderPropertyWriter: IPropertyWriter
    {
        private StringBuilder builder = null;

        public StringBuilderPropertyWriter()
        {
            builder = new StringBuilder();
        }

        public void Append (String s)
        {
            builder.Append(s);
        }

        public String GetString()
        {
            return builder.ToString();
        }
    }

    /// <summary>
    /// Writes appended text through a StreamWriter into a memory stream and counts the characters.
    /// GetString flushes the writer, rewinds the stream and reads that many characters back.
    /// </summary>
    public class MemoryStreamPropertyWriter: IPropertyWriter
    {
        private MemoryStream stream = null;
        private StreamWriter sw = null;
        /// <summary>
        /// Running total of characters appended. It sets the size of the array GetString reads
        /// into.
        /// </summary>
        private int count = 0;

        public MemoryStreamPropertyWriter() 
        {
            count = 0;
            stream = new MemoryStream();
            sw = new StreamWriter(stream);
        }

        public void Append(String s)
        {

            sw.Write(s);
            count += s.Length;
        }

        public String GetString()
        {
            sw.Flush();

            Char[] arr = new Char[count];
            stream.Seek(0, SeekOrigin.Begin);
            StreamReader sr = new StreamReader(stream);
            sr.Read(arr, 0, count);

            return new String(arr);            
        }
    }

	/// <summary>
	/// Form control for OCX items that delegates parent, Ctrl and child list to bc. The value
	/// methods and Font and Style return null, the colors read as the empty Color and ignore
	/// writes, and Initialize, Update and AddChild do nothing.
	/// </summary>
	public class ASPXOCXControl : Control, IASPXFormControl
    {
		private BrowserControl bc = new BrowserControl();
		private Boolean _Enabled = true;

        public ASPXOCXControl()
        {
        }

        public new String GetValueFromClient()
        {
            return null;
        }

        /// <summary>
        /// Returns an empty script, so moving a parent adds nothing for this control.
        /// </summary>
        public string GetControlMovingScript(String offset)
        {
            return "" ; 
        }

        public IFormControl ParentControl {
            get {
				return bc.ParentControl;
            }
            set {
				bc.ParentControl = value;
            }
        }

        public new IControl Ctrl {
            get {
                return bc.Ctrl;
            }
            set {
                bc.Ctrl = value;
            }
        }

        public new Object GetClientValue(String value)
        {
            return null;
        }

        public new FontInfo Font {
            get { 
                return null;
            }
        }

        public new System.Drawing.Color BackColor {
            get { 
                return new Color();
            }

            set {

            }
        }

        public new System.Drawing.Color ForeColor {
            get { 
                return new Color();
            }

            set {

            }
        }

        public new void AddChild(IFormControl childFormControl)
        {

        }

        public new Object GetValueForClient()
        {
            return null;
        }


        public new void Initialize()
        {
        }

        public IList ChildControls
        {
			get {
	            return bc.ChildControls;
			}
        }

        public void Update(IOutputAdapter oa)
        {
        }

        public new CssStyleCollection Style {
            get {
                return null;
            }
        }

        /// <summary>
        /// Kept locally in _Enabled, which starts as true and is used by no other member.
        /// </summary>
        public new Boolean Enabled {
            get {
               return _Enabled;
            }
            set {
                _Enabled = value;
            }
        }

    }

	/// <summary>
	/// Form control for OLE areas, with the same delegation to bc and the same null and default
	/// returns as ASPXOCXControl.
	/// </summary>
	public class ASPXOLEArea : Control, IASPXFormControl
    {
		private BrowserControl bc = new BrowserControl();
		private Boolean _Enabled = true;

        public ASPXOLEArea()
        {
        }

        public new String GetValueFromClient()
        {
            return null;
        }

        public string GetControlMovingScript(String offset)
        {
            return "" ; 
        }

        public IFormControl ParentControl {
            get {
				return bc.ParentControl;
            }
            set {
				bc.ParentControl = value;
            }
        }

        public new IControl Ctrl {
            get {
                return bc.Ctrl;
            }
            set {
                bc.Ctrl = value;
            }
        }

        public new Object GetClientValue(String value)
        {
            return null;
        }

        public new FontInfo Font {
            get { 
                return null;
            }
        }

        /// <summary>
        /// Reads as the empty Color, and values written to it are discarded.
        /// </summary>
        public new System.Drawing.Color BackColor {
            get { 
                return new Color();
            }

            set {

            }
        }

        public new System.Drawing.Color ForeColor {
            get { 
                return new Color();
            }

            set {

            }
        }

        public new void AddChild(IFormControl childFormControl)
        {

        }

        public new Object GetValueForClient()
        {
            return null;
        }


        public new void Initialize()
        {
        }

        public IList ChildControls
        {
			get {
	            return bc.ChildControls;
			}
        }

        public void Update(IOutputAdapter oa)
        {
        }

        public new CssStyleCollection Style {
            get {
                return null;
            }
        }

        /// <summary>
        /// Kept locally in _Enabled, which starts as true.
        /// </summary>
        public new Boolean Enabled {
            get {
               return _Enabled;
            }
            set {
                _Enabled = value;
            }
        }

    }
}
