/*
 * Runs the sample application lorrevex in process. One test loads its LoadModule and checks the
 * steps, exit states and window it holds. The others each execute one example step through a new
 * BusinessSystemManager and assert on the StateData in GlobData or on the step's local views.
 * RunStep fails at once if the error data asks for a rollback, so later assertions only see steps
 * that completed. LocalView picks a view out of the step by a key built from the step name and the
 * view type.
 */
using System;
using bravavia.gen.abrt;
using bravavia.gen.amrt;
using bravavia.gen.fmrt;
using bravavia.gen.wmrt;
using lorrevex;
using Xunit;

namespace Tests
{
    public class SampleTests
    {
        /// <summary>
        /// Starts the load module as the web program does, then runs one of its steps as the flow
        /// manager runs a linked step: its action block through ActionBlockLoader.
        /// </summary>
        static GlobData RunStep(string stepName, out ProcedureStep step)
        {
            // A new manager for each call, so every step starts from fresh GlobData and its own
            // local views.
            BusinessSystemManager bsm = new BusinessSystemManager(new WindowManager(null),
                new StartupInfo("lorrevex", "MAIN_MENU", "", false, null, null, null));
            ProcedureStepManager psm = new ProcedureStepManager(bsm);
            // Steps are looked up by name together with the namespace the extension table
            // declares, here lorrevex.
            step = bsm.LoadModule.PstepList[stepName, bsm.LoadModule.ExtensionTable.NameSpace];
            psm.Add(step);
            step.Execute(bsm, psm, "");
            // The ErrorData text becomes the assertion message, so a failed step shows its error.
            Assert.False(bsm.GlobData.GetErrorData().isRollbackNeeded(), bsm.GlobData.GetErrorData().ToString());
            return bsm.GlobData;
        }

        static T LocalView<T>(ProcedureStep step)
        {
            // The key is the step name, an underscore and the view type's full name, joined in
            // that order.
            return (T)step.LocalViews[step.Name + "_" + typeof(T).FullName];
        }

        [Fact]
        public void LoadModuleLoadsFromItsResourceAssembly()
        {
            LoadModule lm = LoadModule.GetInstance("lorrevex");
            Assert.Equal("lorrevex", lm.ExtensionTable.NameSpace);
            Assert.Equal(9, lm.PstepList.PstepNames.Count);
            // The same number 721123 is the exit state that Example4RejectsAnotherCommand expects.
            Assert.Equal("INVALID_COMMAND", lm.ExitStateList[721123]);
            ProcedureStep menu = lm.PstepList["MAIN_MENU", true, "lorrevex"];
            Assert.Equal("lorrevex.P1", menu.ActionBlockName);
            Assert.Equal(8, menu.DialogFlowList.DialogFlows.Count);
            // Builds the menu's first window from the load module's permitted value tables.
            WindowData window = menu.NewWindow(0, lm.PermittedValueTables);
            Assert.Equal("Main Menu", window.Title);
            Assert.Equal("EXAMPLE_3", window.ControlList["EXAMPLE_3"].Command.Value);
        }

        [Fact]
        public void MainMenuSetsItsActionBlock()
        {
            StateData state = RunStep("MAIN_MENU", out ProcedureStep step).GetStateData();
            // The id is compared as a string, so its leading zeros count.
            Assert.Equal("0000786453", state.GetCurrentABId());
            Assert.Equal("MAIN_MENU", state.GetCurrentABName());
        }

        [Fact]
        public void Example1SetsNextTranAndExitState()
        {
            StateData state = RunStep("EXAMPLE_1", out ProcedureStep step).GetStateData();
            Assert.Equal("STMT 5", state.GetNextTran());
            // Exit state 65763 comes paired with PROCESSING OK; ServerTests expects the same pair
            // from Example3.
            Assert.Equal(65763, state.GetExitState());
            Assert.Equal("PROCESSING OK", state.GetExitInfoMsg());
        }

        [Fact]
        public void Example2UsesExample4AndClearsTheCommand()
        {
            StateData state = RunStep("EXAMPLE_2", out ProcedureStep step).GetStateData();
            Assert.Equal("", state.GetCommand());
            Assert.Equal(65763, state.GetExitState());
        }

        [Fact]
        public void Example4RejectsAnotherCommand()
        {
            BusinessSystemManager bsm = new BusinessSystemManager(new WindowManager(null),
                new StartupInfo("lorrevex", "EXAMPLE_2", "", false, null, null, null));
            // Starts at EXAMPLE_2 but sets command OTHER. EXAMPLE4, run directly by qualified
            // name, then meets a command it rejects and sets exit state 721123, which the load
            // module names INVALID_COMMAND, with message type E.
            bsm.GlobData.GetStateData().SetCommand("OTHER");
            ActionBlockLoader.GetInstance().Execute(bsm, new ProcedureStepManager(bsm), "lorrevex.EXAMPLE4", "", bsm.GlobData, null, null, null);
            StateData state = bsm.GlobData.GetStateData();
            Assert.Equal(721123, state.GetExitState());
            Assert.Equal("INVALID COMMAND ENTERED.", state.GetExitInfoMsg());
            Assert.Equal('E', state.GetExitMsgType());
        }

        [Fact]
        public void Example3UsesExample5OnItsLocalView()
        {
            RunStep("EXAMPLE_3", out ProcedureStep step);
            // a step of another session has local views of its own
            RunStep("EXAMPLE_3", out ProcedureStep other);
            Assert.NotSame(LocalView<EXAMPLE3_LA>(other), LocalView<EXAMPLE3_LA>(step));
            EXAMPLE3_LA local = LocalView<EXAMPLE3_LA>(step);
            Assert.Equal("mod-FIXED", local.WrkDatatypesFixedtext.TrimEnd());
            // Fixed text is padded to its full 250 characters, which is why the content check
            // above trims it first.
            Assert.Equal(250, local.WrkDatatypesFixedtext.Length);
            Assert.Equal("mod-VARYING", local.WrkDatatypesVaryingtext);
            Assert.Equal(12346, local.WrkDatatypesWholenumber);
            // Compared to 3 decimal places.
            Assert.Equal(13.345, local.WrkDatatypesDecimalnumber, 3);
            // The date is held as a yyyyMMdd integer for the day after the test runs, so this
            // expectation moves with the clock.
            Assert.Equal(Convert.ToInt32(DateTime.Today.AddDays(1).ToString("yyyyMMdd")), local.WrkDatatypesDate);
        }

        [Fact]
        public void Example4FillsTenGroupRows()
        {
            RunStep("EXAMPLE_4", out ProcedureStep step);
            EXAMPLE8_LA local = LocalView<EXAMPLE8_LA>(step);
            // Grp_MA is the number of group rows filled; index 9 is the tenth row.
            Assert.Equal(10, local.Grp_MA);
            Assert.Equal(10, local.WrkDatatypesWholenumber[9]);
            Assert.Equal("TEXT", local.WrkDatatypesFixedtext[9].TrimEnd());
        }

        [Fact]
        public void Example5ChainsItsUsesToSub3()
        {
            GlobData globdata = RunStep("EXAMPLE_5", out ProcedureStep step);
            EXAMPLE6_LA local = LocalView<EXAMPLE6_LA>(step);
            Assert.Equal("SUB 3", globdata.GetStateData().GetCommand());
            Assert.Equal(10, local.Grp_MA);
            // Rows 0 and 9 carry their row numbers 1 and 10 as signed, zero-padded text after SUB
            // 3.
            Assert.Equal("SUB 3  -000000000000001", local.WrkDatatypesFixedtext[0].TrimEnd());
            Assert.Equal("SUB 3  -000000000000010", local.WrkDatatypesFixedtext[9].TrimEnd());
        }

        [Fact]
        public void Example6CountsAndRightJustifies()
        {
            RunStep("EXAMPLE_6", out ProcedureStep step);
            A0001521_LA local = LocalView<A0001521_LA>(step);
            // The whole number ends at 150001, while the text below ends in 150000, zero-padded to
            // 15 digits and right-justified in 250 characters.
            Assert.Equal(150001, local.WrkDatatypesWholenumber);
            Assert.Equal(250, local.WrkDatatypesFixedtext.Length);
            Assert.EndsWith(" 000000000150000", local.WrkDatatypesFixedtext);
        }
    }
}
