/*
 * Exercises Domain editing and the XML descriptors of fmrt. MakeDomain builds a domain from a
 * type, length, decimals and edit pattern. Input edits text for input, insists that the edit
 * succeeds, and returns the text as changed through ref. The last test builds a load module, a
 * procedure step and a window from XML with XmlBuilder, passing the step in when it builds the
 * window. It then checks the names, flows and events they expose.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using bravavia.gen.csu;
using bravavia.gen.exits.amrt;
using bravavia.gen.fmrt;
using Xunit;

namespace Tests
{
    public class FmrtTests
    {
        static Domain MakeDomain(string type, int length, int decimals, string pattern)
        {
            Domain domain = new Domain();
            // Every domain here gets the same display length of 30, so only the type, length,
            // decimals and pattern differ between cases.
            domain.DisplayFieldLength = 30;
            domain.DomainType = type;
            domain.FldLength = length;
            domain.FldDecimal = decimals;
            domain.EditPattern = pattern;
            return domain;
        }

        static string Input(Domain domain, string text)
        {
            // EditForInput works on the text through ref, so the stored form is what is left in
            // text once the edit passes.
            Assert.Equal(Domain.EDITINGOK, domain.EditForInput(ref text, new UserExit()));
            return text;
        }

        [Fact]
        public void DomainEditsDateTimeTimestampAndNumberForOutputAndInput()
        {
            UserExit exit = new UserExit();
            Assert.Equal("2024-12-31", MakeDomain("D", 8, 0, "YYYY-MM-DD").EditForOutput("20241231", exit));
            Assert.Equal("20241231", Input(MakeDomain("D", 8, 0, "YYYY-MM-DD"), "2024-12-31"));
            // A zero date comes out as an empty string.
            Assert.Equal("", MakeDomain("D", 8, 0, "YYYY-MM-DD").EditForOutput("0", exit));

            Assert.Equal("09:30:05", MakeDomain("T", 6, 0, "HH:MM:SS").EditForOutput("093005", exit));
            Assert.Equal("093005", Input(MakeDomain("T", 6, 0, "HH:MM:SS"), "09:30:05"));

            const string stamp = "YYYY-MM-DD-HH.MI.SS.NNNNNN";
            Assert.Equal("2024-12-31-09.30.05.123456", MakeDomain("Q", 20, 0, stamp).EditForOutput("20241231093005123456", exit));
            // The twenty stored digits map onto the pattern as date, time and six fractional
            // digits.
            Assert.Equal("20241231093005123456", Input(MakeDomain("Q", 20, 0, stamp), "2024-12-31-09.30.05.123456"));

            Assert.Equal("-12,345.67", MakeDomain("N", 9, 2, "-ZZZ,ZZ9.99").EditForOutput("-12345.67", exit));
            // The pattern's run of minus signs lets the sign sit beside the digits, and the result
            // is trimmed before the compare.
            Assert.Equal("-45.50", MakeDomain("N", 9, 2, "---,--9.99").EditForOutput("-45.5", exit).Trim());
            // A leading plus in the pattern shows the sign of a positive value as well.
            Assert.Equal("+45.50", MakeDomain("N", 9, 2, "+ZZZ,ZZ9.99").EditForOutput("45.5", exit));
            Assert.Equal("-12345.67", Input(MakeDomain("N", 9, 2, "-ZZZ,ZZ9.99"), "-12,345.67"));
            // A trailing minus on input makes the value negative, and the stored result is -1234
            // with no decimals written.
            Assert.Equal("-1234", Input(MakeDomain("N", 9, 2, "---,--9.99"), "1,234-"));
        }

        [Fact]
        public void DomainRejectsInvalidInput()
        {
            Domain required = MakeDomain("A", 8, 0, "");
            required.InputRequired = true;
            // An empty entry in a required field gives code 2 rather than EDITINGOK.
            Assert.Equal(2, required.ValidateInput(""));
            Assert.Equal(Domain.EDITINGOK, required.ValidateInput("X"));

            string number = "12a4";
            // Letters in a number and a month of 13 must both fail their edit.
            Assert.NotEqual(Domain.EDITINGOK, MakeDomain("N", 9, 2, "-ZZZ,ZZ9.99").EditForInput(ref number, new UserExit()));
            string date = "2024-13-45";
            Assert.NotEqual(Domain.EDITINGOK, MakeDomain("D", 8, 0, "YYYY-MM-DD").EditForInput(ref date, new UserExit()));
        }

        static object Build(Type type, string xml, ArrayList args)
        {
            return XmlBuilder.Build(type, new MemoryStream(Encoding.UTF8.GetBytes(xml)), args);
        }

        [Fact]
        public void LoadModuleDescriptorGivesStepsWindowsAndFlows()
        {
            // A LoadModule is built with no arguments. The step below needs the load module and
            // namespace, and the window needs the step and a null.
            LoadModule lm = (LoadModule)Build(typeof(LoadModule),
                "<LoadModule Id='1' Name='lm'><ExtensionTable><NameSpace>ns</NameSpace><DecimalSeperator>.</DecimalSeperator></ExtensionTable>"
                + "<PstepList LoadModuleName='lm'><ProcedureStepInfo Data='ns.MENU' ClearScreenTranCode='MENU'/>"
                + "<ProcedureStepInfo Data='ns.SUB' ClearScreenTranCode='SUBT'/></PstepList><PstepLmXref/>"
                + "<ExitStateList><ExitState Id='65763' Name='PROCESSING_OK'/></ExitStateList></LoadModule>", null);
            Assert.Equal("lm", lm.Name);
            Assert.Equal("ns", lm.ExtensionTable.NameSpace);
            Assert.Equal('.', lm.ExtensionTable.DecimalSeperator);
            // The step names come from the Data attributes, with the namespace prefix dropped.
            Assert.Equal(new object[] { "MENU", "SUB" }, lm.PstepList.PstepNames.ToArray());
            Assert.Equal("PROCESSING_OK", lm.ExitStateList[65763]);
            // An exit state id that is not in the list looks up as null.
            Assert.Null(lm.ExitStateList[1]);

            ProcedureStep step = (ProcedureStep)Build(typeof(ProcedureStep),
                "<ProcedureStep Id='1' Name='MENU'><ClearScreenTranCode>MENU</ClearScreenTranCode><Type>0</Type><ActionBlockName>P1</ActionBlockName>"
                + "<WindowList LoadModuleName='lm'><WindowInfo>ns.MENUWIN</WindowInfo></WindowList><DialogFlowList><DialogFlowDefinition>"
                + "<Destination>ns.SUB</Destination><FlowType>1</FlowType><FlowsOn><ExitState Value='3'/></FlowsOn>"
                + "<FlowsOnAutoFlow><Command Value='SUB'/></FlowsOnAutoFlow><CommandSent>$#CURR#$</CommandSent>"
                + "<ReturnsOn/><CommandReturned>$#PREV#$</CommandReturned></DialogFlowDefinition></DialogFlowList></ProcedureStep>",
                new ArrayList { "lm", "ns" });
            // The bare action block name P1 gets the namespace from the arguments put in front of
            // it.
            Assert.Equal("ns.P1", step.ActionBlockName);
            Assert.False(step.IsExternal);
            Assert.Equal("MENUWIN", step.WindowList.WindowNames[0]);
            DialogFlowDefinition flow = (DialogFlowDefinition)step.DialogFlowList.DialogFlows[0];
            Assert.Equal("ns.SUB", flow.Destination);
            // Flow type 1 does not count as a transfer.
            Assert.False(flow.IsTransfer());
            Assert.True(flow.IsFlowsOnAutoFlow("SUB"));
            Assert.False(flow.IsFlowsOnAutoFlow("MENU"));
            Assert.True(flow.IsFlowsOn(3));
            Assert.False(flow.IsReturnsOn(3));
            // The $#CURR#$ and $#PREV#$ markers are read as sending the current command and
            // returning the previous one.
            Assert.True(flow.CommandSentIsCurr());
            Assert.True(flow.CommandReturnedIsPrev());

            WindowData window = (WindowData)Build(typeof(WindowData),
                "<WindowData Id='1' Name='MENUWIN'><Title>Main menu</Title><WindowProperties Type='S' Modality='O'><Presentation X='0' Y='0' Width='300' Height='200'/></WindowProperties>"
                + "<ControlList><ControlData Type='Button' Id='2' Name='BTN'><ButtonAttributes Caption='Sub'/>"
                + "<EventList><Event ControlId='2' EventType='Click' EventHandler='' Command='SUB' MapFlag='Y' OleFlag='0'/></EventList></ControlData></ControlList></WindowData>",
                new ArrayList { step, null });
            // Window type S makes the window primary, and its procedure step name comes from the
            // step passed in.
            Assert.True(window.IsPrimary());
            Assert.Equal("MENU", window.ProcedureStepName);
            ControlData button = window.ControlList[2];
            Assert.Equal("Button", button.Type);
            Assert.Equal("Sub", button.Attributes.Caption);
            Assert.True(button.HasEvent("Click"));
            // The button's Click event is the same object in the control's event list and in the
            // window's.
            Assert.Same(button.EventList[0], window.EventList[0]);
        }
    }
}
