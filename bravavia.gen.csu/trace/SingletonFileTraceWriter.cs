/*
 * Lazily creates one shared file trace writer; only the first call's logFile takes effect.
 */
using System;

namespace bravavia.gen.csu.trace {

    public class SingletonFileTraceWriter {

        private static ITraceWriter _Singleton = null;

        public static ITraceWriter GetInstance(String logFile) {
            if (_Singleton == null) {
                // With a null logFile, the writer names its file trace<pid>.out.
                _Singleton = new DefaultFileTraceWriter(logFile);
            }
            return _Singleton;
        }
    }
}
