using System;
using System.Reflection;
using System.Text;
using System.Diagnostics;

namespace bravavia.gen.csu.trace {
    public class Trace {

        public const int MaskNone = 0;
        public const int MaskCsu = 1;
        public const int MaskDetail = 8;
        public const int MaskCoopflow = 16;
        public const int MaskMsgobj = 32;
        public const int MaskDynalib = 64;
        public const int MaskPstepflow = 128;
        public const int MaskRuntime = 256;
        public const int MaskEjbrt = 512;
        public const int MaskApplication = 4096;
        public const int MaskCfbserver = 8192;
        public const int MaskCfbview = 16384;
        public const int MaskAll = -1;
        public const int COARSE = MaskCsu;
        public const int PREP = MaskRuntime;


        /// <summary>
        /// Mask containing all the types of trace strings to receive.
        /// </summary>
        public static int Mask { set { _Mask = value; } get { return _Mask; } }

        /// <summary>
        /// Writer implementation providing output from this object.
        /// </summary>
        public static ITraceWriter Writer { set { _Writer = value; } get { return _Writer; } }




        /// <summary>
        /// Retrieves the default writer instance for this object.
        /// </summary>
        private static DefaultFileTraceWriter DefaultWriter {
            get {
                if (_DefaultWriter == null) {
                    _DefaultWriter = new DefaultFileTraceWriter();
                }
                return _DefaultWriter;
            }
        }



        /// <summary>
        /// Alerts clients of whether trace output is going to output at the
        /// level given as an argument.  This comparison is done based on the
        /// Trace.Mask property, so any trace output before setting the value
        /// of the Mask property will not be supported.
        /// </summary>
        /// <param name="level">The trace level to check</param>
        /// <returns>True if trace output is enabled at the given level.</returns>
        public static bool IsTracing(int level) {
            // True only when every bit of level is set in the mask. Level 0 always passes, and
            // MaskAll (-1) needs every bit enabled. With Mask = 9, level 1 passes but level 3 does
            // not.
            if ((level & _Mask) == level) {
                return true;
            }
            
            return false;
        }



        /// <summary>
        /// Returns the name of the function that called this function.  The function
        /// must be a method.  If the calling method has no declaring type, only its
        /// name is returned.  Otherwise, the
        /// return value will be of the format className::methodName()
        /// </summary>
        private static string GetFunction() {
            // Skipping two frames drops GetFunction and the Trace method that called it. The loop
            // then also skips any further frames of a type named Trace, such as Dump calling
            // Record.
            StackTrace st = new StackTrace(2);

            for (int i = 0; i < st.FrameCount; i++) {
                MethodBase method = st.GetFrame(i).GetMethod();
                if (method.DeclaringType == null) {
                    return method.Name;
                } else if (method.DeclaringType.Name != "Trace") {
                    return (method.DeclaringType.Name + "::" + method.Name);
                }
            }

            // Returned when every remaining frame belongs to Trace, so the line then starts with
            // just "()".
            return "";
        }


        

        /// <summary>
        /// Dumps out a "blob" of data, in byte sized chunks
        /// </summary>
        /// <param name="level">The different types of trace messages to record</param>
        /// <param name="message">The messages to send with object</param>
        /// <param name="data">The bytes to dump</param>
        public static void Dump(int level, String message, byte[] data) {
            if (IsTracing(level)) {
                string mthd = GetFunction();
                StringBuilder buf = new StringBuilder();
                StringBuilder line = new StringBuilder();
                StringBuilder lineText = new StringBuilder();

                int b;
                int c;
                int cnt;
                int idx;
                // Each output row covers 16 bytes, shown as four groups of four hex pairs.
                int lmax = 16;

                buf.Length = 0;
                buf.Append(mthd + "(): " + message);

                for (cnt = 0; cnt < data.Length; cnt += lmax) {
                    line.Length = 0;
                    // The offset is printed in hex and padded to seven characters, so offset 32
                    // shows as "20:" followed by three spaces.
                    line.Append(cnt.ToString("X"));
                    line.Append(": ");
                    while (line.Length < 7) {
                        line.Append(" ");
                    }
                    lineText.Length = 0;
                    lineText.Append("|");
                    for (b = 0, idx = cnt; b < 4; b++) {
                        for (c = 0; (c < 4) && (idx < data.Length); c++) {
                            // Pads single-digit values so that every byte takes two hex
                            // characters, giving 0x0A as "0A".
                            if ((data[idx] & 0xFF) < 0x10) { line.Append("0"); }
                            line.Append((data[idx] & 0xFF).ToString("X"));
                            // Only letters and digits appear in the text column; every other byte,
                            // including spaces and punctuation, shows as '.'.
                            if (Char.IsLetterOrDigit((char)data[idx])) {
                                lineText.Append(new String((char)data[idx], 1));
                            } else {
                                lineText.Append(".");
                            }
                            idx++;
                        }
                        line.Append(" ");
                    }
                    // Pads short final rows to a fixed width so the text column lines up with the
                    // full rows above it.
                    for (; line.Length < 43 ; ) {
                        line.Append(" ");
                    }
                    lineText.Append("|");
                    line.Append(lineText);
                    buf.Append(Environment.NewLine + "             " + line.ToString());
                }
                // An explicitly set writer wins. Otherwise output goes to the lazily created
                // default file writer.
                if (_Writer != null) {
                    _Writer.WriteLine(buf.ToString());
                } else {
                    DefaultWriter.WriteLine(buf.ToString());
                }
            }
        }



        /// <summary>
        /// Dumps out an object with some explanation messages.  The object should
        /// override the ToString() method for trace to be useful.
        /// </summary>
        /// <param name="level">The different types of trace messages to record</param>
        /// <param name="message">The messages to send with object</param>
        /// <param name="userObject">The user object</param>
        public static void Dump(int level, String message, object userObject) {
            if (IsTracing(level)) {
                Record(level, message);
                if (_Writer != null) {
                    // A null object is written as the literal text "null" rather than calling
                    // ToString on it.
                    if (userObject == null) _Writer.WriteLine("null"); else _Writer.WriteLine(userObject.ToString());
                } else {
                    if (userObject == null) DefaultWriter.WriteLine("null"); else DefaultWriter.WriteLine(userObject.ToString());
                }
            }
        }



        /// <summary>
        /// Dumps out an exception caught with a brief message of where the exception is
        /// occurring.
        /// </summary>
        /// <param name="level">The different types of trace messages to record</param>
        /// <param name="message">The messages to send with object</param>
        /// <param name="exception">The exception caught</param>
        public static void Dump(int level, String message, Exception exception) {
            if (IsTracing(level)) {
                Record(level, message);
                if (_Writer != null) {
                    // exception must not be null here, because ToString is called on it directly.
                    _Writer.WriteLine(exception.ToString());
                } else {
                    DefaultWriter.WriteLine(exception.ToString());
                }
            }
        }



        /// <summary>
        /// Prepares for writing a trace message, based on the CMIDEBUG environment
        /// variable.  "ON" enables all trace output, "ON SYSTEM" sends it to the
        /// console, "ON" followed by a path sends it to that file, and a decimal or
        /// hexadecimal number sets the mask.
        /// 
        /// If the log file is not able to be opened,
        /// then all writter messages will be purged silently.
        /// 
        /// If CMIDEBUG is not set, calling this method will not
        /// reset the Mask property.
        /// </summary>
        public static void Initialize() {
            Initialize((ITraceWriter) null);
        }



        /// <summary>
        /// Prepares for writing a trace message.  The mask property will be filled
        /// in with the value stated in the mask.
        /// </summary>
        /// <param name="mask">The mask for all trace properties</param>
        public static void Initialize(int mask) {
            Mask = mask;
            Initialize((ITraceWriter) null);
        }



        /// <summary>
        /// Prepares for writing a trace message.  The parameters are used to 
        /// set the mask and writer properties of this object.
        /// </summary>
        /// <param name="mask">The mask value</param>
        /// <param name="writer">The writer desired</param>
        public static void Initialize(int mask, ITraceWriter writer) {
            // Replaces the writer even when it is null. A null writer makes output fall back to
            // the default file writer.
            Writer = writer;
            Mask = mask;
        }



        /// <summary>
        /// Prepares for writing a trace message.  The parameters are used to 
        /// set the mask and writer properties of this object.
        /// </summary>
        /// <param name="writer">The writer desired</param>
        public static void Initialize(ITraceWriter writer) {
            string value = null;
            try {
                // Reading the environment can throw SecurityException under restricted
                // permissions. That case is handled the same as an unset variable.
                value = Environment.GetEnvironmentVariable("CMIDEBUG");

                if (value != null) {
                    value = value.Trim();
                }
            }
            catch (System.Security.SecurityException) {
                value = null;
            }

            if (value != null && value != "") {
                // The order of checks matters. "ON" and "ON SYSTEM" match exactly and ignore case,
                // while the prefix check after them is case-sensitive. So "on c:\x" falls through
                // to number parsing and fails.
                if (String.Compare(value, "ON", true) == 0) {
                    Initialize(MaskAll, writer);
                    if (IsTracing(MaskCsu)) {
                        Record(MaskCsu,
                            "found CMIDEBUG = \"" + value + "\" set as an environment variable");
                    }
                } else if (String.Compare(value, "ON SYSTEM", true) == 0) {
                    // The writer passed by the caller is ignored here in favour of console output.
                    Initialize(MaskAll, new DefaultSystemTraceWriter());
                    if (IsTracing(MaskCsu)) {
                        Record(MaskCsu,
                            "found CMIDEBUG = \"" + value + "\" set as an environment variable");
                    }
                } else if (value.StartsWith("ON")) {
                    // Whatever follows "ON", once trimmed, becomes the log file path. "ON
                    // trace.log" writes to trace.log.
                    Initialize(MaskAll,
                        new DefaultFileTraceWriter(value.Substring("ON".Length).Trim()));
                    if (IsTracing(MaskCsu)) {
                        Record(MaskCsu,
                            "found CMIDEBUG = \"" + value + "\" set as an environment variable");
                    }
                } else {
                    if (value.StartsWith("0x") || value.StartsWith("0X")) {
                        try {
                            // "0x109" gives a mask of 265. Text that fails to parse leaves the
                            // mask and writer untouched, and only a FormatException is caught.
                            Initialize(Int32.Parse(value.Substring(2),
                                System.Globalization.NumberStyles.HexNumber), writer);
                        }
                        catch (FormatException) {
                            //NOOP.
                        }
                    } else {
                        try {
                            // NumberStyles.Any accepts signs, thousands separators and decimals,
                            // so "-1" enables everything. Out-of-range values throw
                            // OverflowException, which is not caught.
                            Initialize(Int32.Parse(value,
                                System.Globalization.NumberStyles.Any), writer);
                        }
                        catch (FormatException) {
                            //NOOP.
                        }
                    }
                    if (IsTracing(MaskCsu)) {
                        Record(MaskCsu,
                            "found CMIDEBUG = \"" + value + "\" set as an environment variable");
                    }
                }
            } else {
                // An unset or blank variable keeps the current mask and only replaces the writer.
                Initialize(Mask, writer);
            }
        }



        /// <summary>
        /// Outputs a string to the trace writer.  The string will be preceeded by
        /// the name of the function or method calling this object with the "()"
        /// added on.
        /// </summary>
        /// <remarks>This method must be called from within a function or _Method_
        /// in order for output to be preprocessed correctly.</remarks>
        public static void Record(int level, String message) {
            if (IsTracing(level)) { 
                String function =  GetFunction();
                if (_Writer != null) {
                    _Writer.WriteLine(function + "(): " + message);
                } else {
                    DefaultWriter.WriteLine(function + "(): " + message);
                }
            }
        }



        /// <summary>
        /// The current flags to inform the debugger of which cases to output.
        /// </summary>
        private static int _Mask = 0;


        /// <summary>
        /// The stream to use for trace messages.
        /// </summary>
        private static ITraceWriter _Writer = null;


        /// <summary>
        /// The default file writer to use for this object.
        /// </summary>
        private static DefaultFileTraceWriter _DefaultWriter = null;
    }
}
