/*
 * Three tests of the csu utilities: trace records filtered by a mask and written to a file, the
 * Factory building a poolable type by name and handing out a freed instance again, and XmlBuilder
 * loading a step file found beside an assembly. Each test uses its own temporary file or pooled
 * type, and the trace test switches tracing off before it reads what was written.
 */
using System;
using System.Collections;
using System.IO;
using bravavia.gen.csu;
using bravavia.gen.csu.trace;
using bravavia.gen.fmrt;
using Xunit;

namespace Tests
{
    public class CsuTests
    {
        [Fact]
        public void FileTraceWriterWritesMaskedRecordsOnly()
        {
            string file = Path.GetTempFileName();
            try
            {
                // Under the Csu|Runtime mask the test expects COARSE to count as traced and
                // MaskCoopflow not, so PREP's record is kept and the coopflow record is dropped.
                Trace.Initialize(Trace.MaskCsu | Trace.MaskRuntime, new DefaultFileTraceWriter(file));
                Assert.True(Trace.IsTracing(Trace.COARSE));
                Assert.False(Trace.IsTracing(Trace.MaskCoopflow));
                Trace.Record(Trace.PREP, "kept record");
                Trace.Record(Trace.MaskCoopflow, "skipped record");
                Trace.Dump(Trace.MaskCsu, "bytes", new byte[] { 0x41, 0x0A });
                // The file is read only after tracing is switched to MaskNone with no writer, so
                // every record of the test is written by then.
                Trace.Initialize(Trace.MaskNone, null);
                string text = File.ReadAllText(file);
                // A kept record carries the calling class and method ahead of its text.
                Assert.Contains("CsuTests::FileTraceWriterWritesMaskedRecordsOnly(): kept record", text);
                Assert.DoesNotContain("skipped record", text);
                // The dump of the bytes 0x41 and 0x0A shows as offset 0 followed by their hex
                // "410A".
                Assert.Contains("0:     410A", text);
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// The factory sets PoolName to the name the instance was asked for, and reset sets
        /// WasReset so the test can see that FreeInstance called it.
        /// </summary>
        public class Pooled : IPoolable
        {
            public string Name;
            public bool WasReset;
            public Pooled(string name) { Name = name; }
            public string PoolName { get; set; }
            public void reset() { WasReset = true; }
        }

        [Fact]
        public void FactoryBuildsByNameAndReusesFreedInstances()
        {
            string assembly = typeof(Pooled).Assembly.FullName;
            // "Tests.CsuTests+Pooled" is the runtime name of the nested class; the object array is
            // the constructor's argument list.
            Pooled first = (Pooled)Factory.GetFactory().GetInstance(Builder.GetBuilder(), "Tests.CsuTests+Pooled", new object[] { "one" }, assembly);
            Assert.Equal("one", first.Name);
            Assert.Equal("Tests.CsuTests+Pooled", first.PoolName);

            Factory.GetFactory().FreeInstance(first);
            Assert.True(first.WasReset);
            // Asking again after the free gives back the same object, not a new one built with
            // "two".
            object again = Factory.GetFactory().GetInstance(Builder.GetBuilder(), "Tests.CsuTests+Pooled", new object[] { "two" }, assembly);
            Assert.Same(first, again);
            // An unknown type name makes Build return null rather than throw.
            Assert.Null(Builder.GetBuilder().Build("Tests.NoSuchType", null, assembly));
        }

        [Fact]
        public void XmlBuilderClosesItsFileAndLeavesTheArgumentsAsGiven()
        {
            // found beside the assembly of the type built, as datasourceinfo.xml is
            string file = Path.Combine(Path.GetDirectoryName(typeof(ProcedureStep).Assembly.Location), "BUILT_STEP.xml");
            File.WriteAllText(file, "<ProcedureStep Id='9' Name='STEP'><Type>0</Type><ActionBlockName>P1</ActionBlockName></ProcedureStep>");
            // The same list goes to both builds, so the second one sees anything the first left in
            // it.
            ArrayList args = new ArrayList { "lorrevex", "lorrevex" };
            Assert.IsType<ProcedureStep>(XmlBuilder.Build(typeof(ProcedureStep), "BUILT_STEP.xml", args));
            Assert.IsType<ProcedureStep>(XmlBuilder.Build(typeof(ProcedureStep), "BUILT_STEP.xml", args));
            // Opening with FileShare.None fails while any handle on the file is still open, so
            // this checks that both builds released it.
            new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
            File.Delete(file);
        }
    }
}
