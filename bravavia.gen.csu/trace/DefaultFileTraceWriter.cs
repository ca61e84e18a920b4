using System.IO;
using System.Diagnostics;

namespace bravavia.gen.csu.trace {
    /// <summary>
    /// This is not a Singleton class.
    /// </summary>
    public class DefaultFileTraceWriter : BaseTraceWriter {
        
        private string _Filename = null;

        /// <summary>The constructor creates a unique filename.</summary>
        public DefaultFileTraceWriter()	{
            Init(null);
        }


        /// <summary>The constructor with string argument used by CMIDEBUG environment variable</summary>
        public DefaultFileTraceWriter(string filename) {
            Init(filename);
        }

        private void Init(string filename) {
            if(filename == null) {
                // The default file name contains the process id, such as trace1234.out, so
                // separate processes write to separate files.
                filename = "trace" + Process.GetCurrentProcess().Id + ".out";
            }
            _Filename = filename;

        }

        /// <summary>This implementation has the output file opend lazularly.</summary>
        /// <param name="message">content of the message.</param>
        public override void WriteLine(string message) {
            // The file is opened in append mode on the first message. When opening fails, this
            // message is dropped and opening is retried on the next message. Only IOException is
            // caught.
            if (Writer == null) {
                try {
                    Writer = TextWriter.Synchronized(new StreamWriter(_Filename, true));
                } catch (IOException) {
                    Writer = null;
                    // discard the trace messages
                    return;
                }
            }
            base.WriteLine(message);
        }


    }
}
