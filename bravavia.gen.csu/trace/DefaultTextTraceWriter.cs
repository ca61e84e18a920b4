using System.IO;

namespace bravavia.gen.csu.trace {
    public class DefaultTextTraceWriter : BaseTraceWriter {


        /// <summary>
        /// Assigns the writer to the parameter passed to the method.
        /// </summary>
        /// <param name="writer">The text writer to set</param>
        public DefaultTextTraceWriter(TextWriter writer) {
            // A null writer makes every WriteLine do nothing.
            Writer = writer;
        }
    }
}
