/*
 * Trace writer that sends timestamped lines to the console through a synchronized Console.Out.
 */
using System;
using System.IO;

namespace bravavia.gen.csu.trace {

    public class DefaultSystemTraceWriter : BaseTraceWriter {


        public DefaultSystemTraceWriter() {
            Writer = TextWriter.Synchronized(Console.Out);
        }
    }
}
