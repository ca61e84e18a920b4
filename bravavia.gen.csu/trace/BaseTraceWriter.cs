using System.IO;
using System.Threading;

namespace bravavia.gen.csu.trace {

    /// <summary>
    /// This abstract class adds some functionality to the WriteLine method of the
    /// ITraceWriter interface.  The WriteLine method is expanded to include a 
    /// timestamp, thread identifier, and own delimeters before settting the message to 
    /// the writer object.  Any TextWriter object can be used to fill in the Writer
    /// property of this object.
    /// </summary>
    public abstract class BaseTraceWriter : ITraceWriter {

        /// <summary>
        /// Rewrites the WriteLine(string) method of the ITraceWriter interface,
        /// setting a timestamp, the thread identifier and the message as a single
        /// line of text to the writer specified by the Writer property of this object.
        /// </summary>
        /// <param name="message">The message to write.</param>
        public virtual void WriteLine(string message) {
            // With no underlying writer, messages are dropped silently.
            if (Writer != null) {
                if (message == null) message = "null message passed";

                System.DateTime timestamp = System.DateTime.Now;
                // Each line carries a timestamp with microsecond digits and the current thread's
                // hash code. It is written in one call and then flushed, so lines are not held
                // back in a buffer.
                Writer.Write(
                    timestamp.ToString("MM/dd/yy-HH:mm:ss:ffffff") +
                    '[' + Thread.CurrentThread.GetHashCode() + "]: " + message + Writer.NewLine
                    );
                Writer.Flush();
            }
        }



        /// <summary>
        /// The text writer to output data to.
        /// </summary>
        protected TextWriter Writer = null;
    }
}
