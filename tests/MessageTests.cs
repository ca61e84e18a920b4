/*
 * Checks runtime messages from three sources. The first is a built-in function's error recorded in
 * GlobData's ErrorData. The second is a failing procedure step, raised as a RuntimeException made
 * of TIRM lines. The third is a MessageBundle lookup, with an unknown key and with a known key
 * plus arguments. Each test builds its own objects, so no state is shared between them.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using bravavia.gen.abrt;
using bravavia.gen.abrt.functions;
using bravavia.gen.amrt;
using bravavia.gen.csu;
using bravavia.gen.fmrt;
using bravavia.gen.localizationrt;
using bravavia.gen.vwrt.types;
using bravavia.gen.wmrt;
using Xunit;

namespace Tests
{
    public class MessageTests
    {
        [Fact]
        public void FunctionErrorSetsTheAbrtMessage()
        {
            GlobData globdata = new GlobData();
            DateAttr date = DateAttr.GetInstance();
            // A month of 13 and a day of 45 make the function record error 139 in the error data
            // and leave the date attribute at 0, without throwing.
            TIRFDTEC.Execute(null, null, globdata, "2024-13-45", date);
            ErrorData error = globdata.GetErrorData();
            Assert.Equal(139, error.GetErrorMessageNumber());
            Assert.Equal("TIRM139E: The result is not a valid date.", error.GetErrorMessage());
            Assert.Equal(0, date.Get());
        }

        [Fact]
        public void ProcedureStepFailureReportsFmrtMessages()
        {
            // Starts the sample load module lorrevex at MAIN_MENU with a window manager given
            // null.
            BusinessSystemManager bsm = new BusinessSystemManager(new WindowManager(null),
                new StartupInfo("lorrevex", "MAIN_MENU", "", false, null, null, null));
            // EXAMPLE5 has no handler without views: the step cannot run it
            ProcedureStep step = (ProcedureStep)XmlBuilder.Build(typeof(ProcedureStep),
                new MemoryStream(Encoding.UTF8.GetBytes("<ProcedureStep Id='9' Name='BROKEN'><Type>0</Type><ActionBlockName>EXAMPLE5</ActionBlockName></ProcedureStep>")),
                new ArrayList { "lorrevex", "lorrevex" });
            ProcedureStepManager psm = new ProcedureStepManager(bsm);
            // The step is added to the manager before it runs, as RunStep in SampleTests does.
            psm.Add(step);
            // The message starts with the TIRM030E and TIRM031E header lines, followed by TIRM157E
            // naming the qualified block lorrevex.EXAMPLE5.
            RuntimeException failure = Assert.Throws<RuntimeException>(() => step.Execute(bsm, psm, ""));
            Assert.StartsWith("TIRM030E: The application failed.\nTIRM031E: Diagnostic data follows.\n", failure.Message);
            Assert.Contains("TIRM157E: An unexpected exception occurred:\nThe action block lorrevex.EXAMPLE5 could not be run: ", failure.Message);

            // an abort with the user's message, which ends its last line
            GlobData aborted = new GlobData();
            // Status AM together with a message makes DoErrorMessage throw a RuntimeException that
            // carries the user's text.
            aborted.GetErrorData().SetStatus("AM");
            aborted.GetErrorData().SetErrorMessage("stopped\n");
            Assert.Contains("stopped", Assert.Throws<RuntimeException>(() => new ErrorMessage().DoErrorMessage(aborted)).Message);
        }

        [Fact]
        public void UnknownKeyGivesTheNotFoundText()
        {
            // With a null argument list and a null locale, an unknown key gives a not-found text
            // that names the bundles searched: abrt, then csu.
            Assert.Equal("ERROR: message NoSuchKey not found in: abrt; csu; .", MessageBundle.GetMessage("abrt", "NoSuchKey", null, null));
            // The two arguments "0" and "255" fill the message's two placeholders in en-US.
            Assert.Equal("The input must be between 0 and 255.", MessageBundle.GetMessage("abrt", "InputOutOfRange", new object[] { "0", "255" }, "en-US"));
        }
    }
}
