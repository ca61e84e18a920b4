/*
 * Holds everything needed to invoke one procedure and, through GetTranEntry, turns it into an
 * ITranEntry. The constructors fill the properties, and Clone rebuilds a copy through the first
 * constructor. GetTranEntry picks a configuration string: the comCfg argument if it is non-empty,
 * otherwise the entry that the shared commcfg resource holds for TranCode. It maps the first word
 * of that string to a class and assembly name and the remaining words to an argument array. It
 * then finds that class by reflection and calls its static GetTranEntry(TranData, string[]). The
 * commcfg resource lives in a static field that is loaded once under a lock and shared by every
 * instance.
 */
using System;
using System.Threading;

using bravavia.gen.csu.resource;
using bravavia.gen.csu.exception;
using bravavia.gen.csu.trace;

namespace bravavia.gen.odc {

    /// <summary>  
    /// A data class containing all information required for invoking an Open Deployment 
    /// On Call procedure.  Information is obtained from command configuration and passed
    /// on to implementors of ITranEntry for use in performing the procedure.
    /// </summary>
    [Serializable]
    public class TranData : ICloneable
    {
        #region Instance Variables
        /// <summary>
        /// Trace context number passed to every Trace.IsTracing, Record and Dump call in
        /// GetTranEntry, so this class's trace output is gated by that one context.
        /// </summary>
        private const int ODCContext = 256;

        private string       _ProgramID = null;
        private string       _ProgramIDAlt = null;
        private string       _TranCode = null;
        private string       _ProcedureName = null;
        private string       _ProcedureNameAlt = null;
        private string       _ProcedureSourceName = null;
        private string       _ModelName = null;
        private string       _ModelShortName = null;
        /// <summary>
        /// The first constructor stores this array as given; the second always builds an
        /// eight-element array whose entries may be null.
        /// </summary>
        private string[]     _ReturnOnExitStates = null;
        /// <summary>
        /// Built the same way as _ReturnOnExitStates: stored as given, or eight possibly-null
        /// entries from the second constructor.
        /// </summary>
        private string[]     _ReturnOnExitCommands = null;
        private string       _NETApplicationName = null;
        private string       _NETNamespace = null;
        private string       _NETAssemblyVersion = null;
        private string       _JavaContext = null;
        private string       _JavaPackage = null;
        private string       _TranEntryAssembly = null;
        /// <summary>
        /// Starting class name for GetTranEntry; it is replaced whenever a configuration string
        /// applies.
        /// </summary>
        private string       _TranEntryClass = null;
        /// <summary>
        /// Argument strings handed to the created entry, but only when no configuration string
        /// applies. The second constructor fills this with the host name, port text and protocol
        /// character.
        /// </summary>
        private string[]     _Data = null;
        /// <summary>
        /// Neither constructor sets this, so it stays Unknown until assigned through the property.
        /// Clone does not carry it over either.
        /// </summary>
        private RuntimeTypes _RuntimeType = RuntimeTypes.Unknown;

        /// <summary>
        /// Static, so one instance serves every TranData in the process. It stays null until the
        /// first GetTranEntry call loads the "commcfg" resource and is reused after that.
        /// </summary>
        private static GenResourceManager _CommConfig = null;
        /// <summary>
        /// Guards the one-time creation of _CommConfig; it is static so that all instances lock on
        /// the same object.
        /// </summary>
        private static object _CommCfgLock = new object();
        #endregion

        #region Properties
        public GenResourceManager CommConfig
        {
            get
            {
                // Returns null until some instance's GetTranEntry has run, because only that
                // method loads the shared resource.
                return _CommConfig;
            }
        }

        /// <summary>
        /// ProgramID identifying the program.
        /// </summary>
        public String ProgramID
        {
            get
            {
                return _ProgramID;
            }
            set
            {
                // Stored without any checks; null is accepted.
                _ProgramID = value;
            }
        }

        /// <summary>
        /// Alternate ProgramID, or null if none is associated with the entry.
        /// </summary>
        public String ProgramIDAlt
        {
            get
            {
                return _ProgramIDAlt;
            }
            set
            {
                _ProgramIDAlt = value;
            }
        }

        /// <summary>
        /// TranCode.
        /// </summary>
        public String TranCode
        {
            get
            {
                return _TranCode;
            }
            set
            {
                // GetTranEntry uses TranCode as the lookup key into the commcfg resource when no
                // comCfg argument is given.
                _TranCode = value;
            }
        }

        /// <summary>
        /// ProcedureName of the entry point, used to identify the target entry.
        /// </summary>
        public String ProcedureName
        {
            get
            {
                return _ProcedureName;
            }
            set
            {
                _ProcedureName = value;
            }
        }

        /// <summary>
        /// Alternate ProcedureName, or null if none is associated with the entry.
        /// </summary>
        public String ProcedureNameAlt
        {
            get
            {
                return _ProcedureNameAlt;
            }
            set
            {
                _ProcedureNameAlt = value;
            }
        }

        /// <summary>
        /// ProcedureSourceName is the physical name of the target entry point.
        /// </summary>
        public String ProcedureSourceName
        {
            get
            {
                return _ProcedureSourceName;
            }
            set
            {
                _ProcedureSourceName = value;
            }
        }

        /// <summary>
        /// Name of the model in which the target entry point is defined.
        /// </summary>
        public String ModelName
        {
            get
            {
                return _ModelName;
            }
            set
            {
                _ModelName = value;
            }
        }

        /// <summary>
        /// Short name of the model.
        /// </summary>
        public String ModelShortName
        {
            get
            {
                return _ModelShortName;
            }
            set
            {
                _ModelShortName = value;
            }
        }

        /// <summary>
        /// ReturnOnExit states for the target procedure.
        /// </summary>
        public string[] ReturnOnExitStates
        {
            get
            {
                return _ReturnOnExitStates;
            }
            set
            {
                _ReturnOnExitStates = value;
            }
        }

        /// <summary>
        /// ReturnOnExitCommands for the target procedure.
        /// </summary>
        public String[] ReturnOnExitCommands
        {
            get
            {
                return _ReturnOnExitCommands;
            }
            set
            {
                _ReturnOnExitCommands = value;
            }
        }

        /// <summary>
        /// Application name containing the target procedure, or null/"" if none.
        /// </summary>
        public String NETApplicationName
        {
            get
            {
                return _NETApplicationName;
            }
            set
            {
                _NETApplicationName = value;
            }
        }

        /// <summary>
        /// The .NET name space name for the assembly used to implement the entry point.
        /// </summary>
        public String NETNamespace
        {
            get
            {
                return _NETNamespace;
            }
            set
            {
                _NETNamespace = value;
            }
        }

        /// <summary>
        /// The .NET assembly version for the target procedure, or null if not specified.
        /// </summary>
        public String NETAssemblyVersion
        {
            get
            {
                return _NETAssemblyVersion;
            }
            set
            {
                _NETAssemblyVersion = value;
            }
        }

        /// <summary>
        /// The Java context string for the target procedure.
        /// </summary>
        public String JavaContext
        {
            get
            {
                return _JavaContext;
            }
            set
            {
                _JavaContext = value;
            }
        }

        /// <summary>
        /// The Java package name, if any, which contains the target procedure.
        /// </summary>
        public String JavaPackage
        {
            get
            {
                return _JavaPackage;
            }
            set
            {
                _JavaPackage = value;
            }
        }

        /// <summary>
        /// .NET assembly name used to obtain type information used to dynamically
        /// instantiate a .NET implementation of ITranEntry.
        /// </summary>
        public string TranEntryAssembly
        {
            get
            {
                return _TranEntryAssembly;
            }
            set
            {
                _TranEntryAssembly = value;
            }
        }
        /// <summary>
        /// Fully qualified entry point name to use in dynamically instantiating an
        /// ITranEntry implementation.
        /// </summary>
        public string TranEntryClass
        {
            get
            {
                return _TranEntryClass;
            }
            set
            {
                // GetTranEntry needs this to be non-empty only when no configuration string
                // applies; otherwise the configured commtype supplies the class name.
                _TranEntryClass = value;
            }
        }

        /// <summary> 
        /// The data passed on to the ITranEntry implementation.
        /// </summary>
        public String[] Data
        {
            get
            {
                // Returns the array itself, so a caller that changes its elements changes this
                // object's data.
                return _Data;
            }
            set
            {
                _Data = value;
            }
        }

        /// <summary>
        /// Runtime Type that determines the server type.
        /// </summary>
        public RuntimeTypes RuntimeType
        {
            get
            {
                return _RuntimeType;
            }
            set
            {
                _RuntimeType = value;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Stores each argument through its property. Arrays are kept by reference, not copied, so
        /// later changes the caller makes to them show through here. Clone uses this overload.
        /// </summary>
        public TranData( String    programID,                  String  programIDAlt,               String    tranCode,              
                         String    procedureName,              String  procedureNameAlt,           String    procedureSourceName,        
                         String    modelName,                  String  modelShortName,             String[]  returnOnExitStates,
                         String[]  returnOnExitCommands,       String  netApplicationName,         String    netNamespace,         
                         String    netAssemblyVersion,         String  javaContext,                String    javaPackage,
                         String    tranEntryAssembly,          String  tranEntryClass,             String[]  data )
        {
            ProgramID               =   programID;       
            ProgramIDAlt            =   programIDAlt;       
            TranCode                =   tranCode;         
            ProcedureName           =   procedureName;     
            ProcedureNameAlt        =   procedureNameAlt;   
            ProcedureSourceName     =   procedureSourceName;                
            ModelName               =   modelName;   
            ModelShortName          =   modelShortName;       
            ReturnOnExitStates      =   returnOnExitStates;         
            ReturnOnExitCommands    =   returnOnExitCommands;        
            NETApplicationName      =   netApplicationName;
            NETNamespace            =   netNamespace;
            NETAssemblyVersion      =   netAssemblyVersion;
            JavaContext             =   javaContext;
            JavaPackage             =   javaPackage;
            TranEntryAssembly       =   tranEntryAssembly;
            TranEntryClass          =   tranEntryClass;
            Data                    =   data;
        }

        /// <summary>
        /// Overload that takes the eight return-on-exit states and the eight commands as separate
        /// strings, plus host name, port and protocol. It packs them into arrays before storing.
        /// </summary>
        public TranData( String    programID,                  String  programIDAlt,               String    tranCode,              
                         String    procedureName,              String  procedureNameAlt,           String    procedureSourceName,        
                         String    modelName,                  String  modelShortName,             String returnOnExitStates_1,
                         String returnOnExitStates_2,          String  returnOnExitStates_3,
         String returnOnExitStates_4,          String  returnOnExitStates_5,
         String returnOnExitStates_6,          String  returnOnExitStates_7,
         String returnOnExitStates_8,
         String returnOnExitCommands_1,        String  returnOnExitCommands_2,     String returnOnExitCommands_3, 
         String returnOnExitCommands_4,        String  returnOnExitCommands_5,     String returnOnExitCommands_6, 
         String returnOnExitCommands_7,        String  returnOnExitCommands_8,     String    netApplicationName,         String    netNamespace,         
                         String    netAssemblyVersion,         String  javaContext,                String    javaPackage,
                         String    tranEntryAssembly,          String  tranEntryClass,             String    hostName,
         int       port,                       char    protocol )
        {
            // Always eight slots, filled in parameter order; null arguments stay as null entries.
            String[] returnOnExitStates = new String[8];
           returnOnExitStates[0] = returnOnExitStates_1;
                 returnOnExitStates[1] = returnOnExitStates_2;
                 returnOnExitStates[2] = returnOnExitStates_3;
                 returnOnExitStates[3] = returnOnExitStates_4;
                 returnOnExitStates[4] = returnOnExitStates_5;
                 returnOnExitStates[5] = returnOnExitStates_6;
                 returnOnExitStates[6] = returnOnExitStates_7;
                 returnOnExitStates[7] = returnOnExitStates_8;
                 // Same packing for the commands: slot 0 takes returnOnExitCommands_1, up to slot
                 // 7.
                 String[] returnOnExitCommands = new String[8];
                     returnOnExitCommands[0] = returnOnExitCommands_1;
                     returnOnExitCommands[1] = returnOnExitCommands_2;
                     returnOnExitCommands[2] = returnOnExitCommands_3;
                     returnOnExitCommands[3] = returnOnExitCommands_4;
                     returnOnExitCommands[4] = returnOnExitCommands_5;
                     returnOnExitCommands[5] = returnOnExitCommands_6;
                     returnOnExitCommands[6] = returnOnExitCommands_7;
                     returnOnExitCommands[7] = returnOnExitCommands_8;
                     // Data becomes three strings. For example, hostName "srv", port 2000 and
                     // protocol 'T' give {"srv", "2000", "T"}.
                     String[] data = { hostName, port.ToString(), protocol.ToString() };
           ProgramID               =   programID;       
           ProgramIDAlt            =   programIDAlt;       
           TranCode                =   tranCode;         
           ProcedureName           =   procedureName;     
           ProcedureNameAlt        =   procedureNameAlt;   
           ProcedureSourceName     =   procedureSourceName;                
           ModelName               =   modelName;   
           ModelShortName          =   modelShortName;       
           ReturnOnExitStates      =   returnOnExitStates;         
           ReturnOnExitCommands    =   returnOnExitCommands;        
           NETApplicationName      =   netApplicationName;
            NETNamespace            =   netNamespace;
            NETAssemblyVersion      =   netAssemblyVersion;
            JavaContext             =   javaContext;
            JavaPackage             =   javaPackage;
            TranEntryAssembly       =   tranEntryAssembly;
            TranEntryClass          =   tranEntryClass;
            Data                    =   data;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns a clone of this object.
        /// </summary>
        /// <returns></returns>
        virtual public object Clone()
        {
            // Clone our Data array
            String[] clonedata = new String[ Data.Length ];
            // Copies Data element by element into a new array, so replacing an item in the clone's
            // Data leaves the original's untouched. The strings themselves are immutable, so they
            // can be shared.
            for( int i = 0 ; i < clonedata.Length ; i++ )
            {
                clonedata[ i ] = Data[ i ];
            }

            // The ReturnOnExit arrays are passed through as they are, so the clone and the
            // original share them. RuntimeType is not passed, so the clone's stays Unknown.
            TranData newTranData = new TranData( ProgramID, ProgramIDAlt, TranCode, 
                ProcedureName, ProcedureNameAlt, ProcedureSourceName, 
                ModelName, ModelShortName, 
                ReturnOnExitStates, ReturnOnExitCommands, 
                NETApplicationName,   
                NETNamespace, NETAssemblyVersion,
                JavaContext, JavaPackage,
                TranEntryAssembly, TranEntryClass, clonedata );
            return newTranData;
        }

        /// <summary>
        /// Obtains the ITranEntry implementation for this tran data.  The implementing
        /// type is taken from the command configuration when one is found, otherwise
        /// from TranEntryClass and TranEntryAssembly, and is created through its
        /// static GetTranEntry(TranData, string[]) method.
        /// </summary>
        public ITranEntry GetTranEntry(ITranEntry current, string comCfg) 
        {
            // Each trace call sits behind IsTracing, so no message string is built when this
            // context is off.
            if (Trace.IsTracing(ODCContext)) 
            {
                Trace.Record(ODCContext, "entered");
            }
            
            // Initialize a local variable with TranEntry class name
            //
            String serverName = this._TranEntryClass;
            // Initialize a local variable with TranEntry assembly name
            //
            String serverAssembly = this._TranEntryAssembly;
            // Initialize a local variable with Data
            //
            String[] data = this._Data;
            // load the commcfg resource once
            if (_CommConfig == null)
            {
                // Double-checked locking. The outer null test skips the lock once the resource is
                // loaded. The inner test makes sure that only the first thread to get the lock
                // creates the manager, even if several threads saw null.
                Monitor.Enter(_CommCfgLock);
                try 
                {
                    if (_CommConfig == null) 
                    {
                        // Loads the resource named "commcfg" from the assembly that declares this
                        // object's runtime type. For a subclass, that is the subclass's assembly.
                        _CommConfig = new 
                            GenResourceManager("commcfg", GetType().Assembly);
                    }
                }
                finally 
                {
                    // Runs even if the constructor throws. In that case _CommConfig stays null and
                    // the next call tries again.
                    Monitor.Exit(_CommCfgLock);
                }
            }
            //initialize whichConfig to comCfg if it is not empty, otherwise
            //to the commcfg entry for the TranCode
                                     
            string whichConfig = null;
            // A non-empty comCfg argument takes priority over the commcfg entry; both null and ""
            // fall through to the lookup by TranCode.
            if ((comCfg != null) && (comCfg != ""))
            {
                // use the comCfg value passed in from the client
                whichConfig = comCfg;
                if (Trace.IsTracing(ODCContext)) 
                {
                    Trace.Dump(ODCContext, 
                                    "Using tran data information passed in from client" +
                                    " parameter: ",
                                    whichConfig);
                }
            } 
            else 
            {
                // try the commcfg.txt entry for the trancode next
                whichConfig = _CommConfig.GetStringWildcard(TranCode);

                // A null result means no entry matched TranCode. Processing continues, and the
                // properties are used further down.
                if (whichConfig == null)
                {
                    if (Trace.IsTracing(ODCContext)) 
                    {
                        Trace.Record(ODCContext, 
                                        "No entry in commcfg.txt file for trancode: "
                                              + TranCode);
                    }
                }
                else
                {
                    if (Trace.IsTracing(ODCContext)) 
                    {
                        Trace.Dump(ODCContext, 
                                   "Found entry in commcfg.txt file for trancode: "
                                         + TranCode, whichConfig);
                    }
                }
            }
            
            // Null becomes "" and any other value is trimmed. A configuration string of only
            // whitespace therefore counts as empty and leaves TranEntryClass, TranEntryAssembly
            // and Data in effect.
            if (whichConfig == null)
            {
                whichConfig = "";
            }
            else
            {
                whichConfig = whichConfig.Trim();
            }
            
            // Only a non-empty configuration replaces the class, the assembly and the data;
            // otherwise the three locals keep the property values.
            if (whichConfig.Length > 0)
            {
            
                // derive the TranEntry class and assembly from the configured commtype
                
                //put the commtype into serverType and the commargs into data
                string   serverType  = "" ;
                // Splits on single spaces and tabs, so adjacent separators yield empty entries:
                // "TCP  a" gives {"TCP", "", "a"}, and that "" is passed on in data. After Trim,
                // the first element is never empty.
                string[] strData     = whichConfig.Split(new char[]{' ', '\t'});
                // Split always returns at least one element, so this test always passes and
                // serverType always gets the first word.
                if (strData.Length > 0)
                {
                    serverType  = strData[0];
                }                
                // Each comparison ignores case, so "tcp" and "Tcp" also match. Each recognised
                // commtype selects a fixed pair of class name and assembly name.
                if (String.Compare(serverType,"TCP", true) == 0)
                {
                    // TCP and ITP load the same assembly but create different classes.
                    serverName     =  "bravavia.gen.odc.TCPIPTranEntry";
                    serverAssembly =  "ALROREN.AllFusionGen.odc.tcpip, Version=7.6.0.0";
                }
                else if (String.Compare(serverType,"ITP", true) == 0)
                {
                    serverName     =  "bravavia.gen.odc.ITPIPTranEntry";
                    serverAssembly =  "ALROREN.AllFusionGen.odc.tcpip, Version=7.6.0.0";
                }
                else if (String.Compare(serverType,"ECI", true) == 0)
                {
                    serverName     =  "bravavia.gen.odc.ECITranEntry";
                    serverAssembly =  "ALROREN.AllFusionGen.odc.eci, Version=7.6.0.0";
                }
                else if (String.Compare(serverType,"JVM", true) == 0)
                {
                    serverName     =  "bravavia.gen.odc.JVMTranEntry";
                    serverAssembly =  "ALROREN.AllFusionGen.odc.jvm, Version=7.6.0.0";
                }
                else if (String.Compare(serverType,"EJBRMI", true) == 0)
                {
                    serverName     =  "bravavia.gen.odc.EJBRMITranEntry";
                    serverAssembly =  "ALROREN.AllFusionGen.odc.ejbrmi, Version=7.6.0.0";
                }
                else if (String.Compare(serverType,"TUX", true) == 0 || 
                    String.Compare(serverType,"TUXEDO", true) == 0)
                {
                    // Both TUX and TUXEDO select the same class and assembly.
                    serverName     =  "bravavia.gen.odc.TUXTranEntry";
                    serverAssembly =  "ALROREN.AllFusionGen.odc.tuxedo, Version=7.6.0.0";
                }
                else if (String.Compare(serverType,"NET", true) == 0)
                {
                    serverName     =  "bravavia.gen.odc.NETTranEntry";
                    serverAssembly =  "ALROREN.AllFusionGen.odc.net, Version=7.6.0.0";
                }
                else if (String.Compare(serverType,"COMPLUS", true) == 0)
                {
                    serverName     =  "bravavia.gen.odc.COMPLUSTranEntry";
                    serverAssembly =  "ALROREN.AllFusionGen.odc.complus, Version=7.6.0.0";
                }
                else
                {
                    if (Trace.IsTracing(ODCContext)) 
                    {
                        Trace.Record(ODCContext, 
                                        "Failed to recognize commtype (" + serverType + ")");

                    }
                    // Any other first word ends the call here with a GenException, after tracing;
                    // no type is loaded.
                    throw new GenException("Unrecognized commtype specified: \""+serverType+"\"");
                }
                
                //initialize data with the commargs parsed off above
                data = new String[strData.Length - 1];
                // Copies the words after the commtype into data; "ECI a b" gives {"a", "b"}. A
                // bare commtype gives an empty array, and the length is never negative because the
                // split has at least one element.
                for(int i = 0; i < data.Length; i++)
                {
                    data[i] = strData[i+1];
                }
            }
            
            //attempt to create a tran Entry point for the current TranCode
            if (serverName == null || serverName == "")
            {
                // This can only happen when no configuration applied and TranEntryClass is null or
                // empty, because every recognised commtype sets a non-empty name.
                throw new GenException("Null or empty TranEntryClass passed in.");
            }
            System.Type t = null;
            // If an assembly name is known, that assembly is loaded by partial name and searched.
            // Otherwise Type.GetType resolves serverName on its own, which for a name without an
            // assembly qualifier searches the calling assembly and mscorlib.
            if (serverAssembly != null && serverAssembly != "")
            {
                System.Reflection.Assembly asm = System.Reflection.Assembly.LoadWithPartialName(serverAssembly);
                // LoadWithPartialName returns null when it cannot find the assembly instead of
                // throwing, so the check is explicit.
                if (asm == null)
                {
                    throw new GenException("Assembly not found:  " + serverAssembly);
                }
                // Passing true makes a missing type throw instead of returning null.
                t = asm.GetType(serverName, true);
                if (Trace.IsTracing(ODCContext)) 
                {
                    Trace.Record(ODCContext, 
                                    "Successfully got the Type for: " + serverName + " in assembly: " + serverAssembly);
                }
            }
            else
            {
                // With throwOnError true, a name that cannot be resolved throws rather than
                // leaving t null.
                t = System.Type.GetType( serverName, true );
                if (Trace.IsTracing(ODCContext)) 
                {
                    Trace.Record(ODCContext, 
                                    "Successfully got the Type for: " + serverName );
                }

            }

            // GetMethod with a type array finds a public method whose parameters are exactly
            // TranData and String[].
            System.Reflection.MethodInfo mi = t.GetMethod("GetTranEntry", 
                                                          new System.Type[2] {typeof(TranData), typeof(String[])} );
            if (Trace.IsTracing(ODCContext))
            {
                Trace.Record(ODCContext,
                    "Successfully got the method for: " +
                    "GetTranEntry(TranData, string [])");
            }                                          

            // Invoked with a null target, so the method must be static. It receives this TranData
            // and the chosen data: the configured arguments or the Data property. Exceptions
            // thrown inside the call arrive wrapped in TargetInvocationException. The cast fails
            // with InvalidCastException for a non-ITranEntry result; null passes through.
            ITranEntry returned = (ITranEntry)mi.Invoke(null, new object [] { this, data } );

            if (Trace.IsTracing(ODCContext)) 
            {
                Trace.Record(ODCContext, "Successfully got" + 
                                " a TranEntry class based on TranData, returning");
            }

            return returned;
        }
        #endregion

        public override string ToString()
        {
            // One field per line after a header; null strings appear as nothing, and null
            // ReturnOnExit arrays print as empty instead of throwing. Non-null arrays are joined
            // with ", ".
            return "TranData:" + Environment.NewLine +
                "ProgramID: " + ProgramID + Environment.NewLine +
                "ProgramIDAlt: " + ProgramIDAlt + Environment.NewLine +
                "TranCode: " + TranCode + Environment.NewLine +
                "ProcedureName: " + ProcedureName + Environment.NewLine +
                "ProcedureNameAlt: " + ProcedureNameAlt + Environment.NewLine +
                "ProcedureSourceName: " + ProcedureSourceName + Environment.NewLine +
                "ModelName: " + ModelName + Environment.NewLine +
                "ModelShortName: " + ModelShortName + Environment.NewLine +
                "ReturnOnExitStates: " + (ReturnOnExitStates == null ? "" : string.Join(", ", ReturnOnExitStates)) + Environment.NewLine +
                "ReturnOnExitCommands: " + (ReturnOnExitCommands == null ? "" : string.Join(", ", ReturnOnExitCommands)) + Environment.NewLine +
                "NETApplicationName: " + NETApplicationName + Environment.NewLine +
                "NETNamespace: " + NETNamespace + Environment.NewLine +
                "NETAssemblyVersion: " + NETAssemblyVersion + Environment.NewLine +
                "JavaContext: " + JavaContext + Environment.NewLine +
                "JavaPackage: " + JavaPackage + Environment.NewLine +
                "TranEntryClass: " + TranEntryClass + Environment.NewLine +
                "Data: " + Data;
        }

    }
}
