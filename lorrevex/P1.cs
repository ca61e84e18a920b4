/*
 * Runs one action block: Execute stores the runtime parameters and global data, then _Execute runs
 * the body inside a try block. The body records the block's id and name in state data, fills the
 * single pad view and calls the trace routine with statement number zero. An exception from the
 * body is written into the error data only when no status or error is already recorded. Afterwards
 * a final trace runs with the statement number temporarily set to all nines, and the earlier
 * number is restored.
 */
using System;

using bravavia.gen.vwrt;
using bravavia.gen.abrt;
using bravavia.gen.abrt.trace;


namespace lorrevex
{
    public class P1: ABBase
    {
        private bool func_0000786453_esc_flag;
        /// <summary>
        /// Holds the last result of TIRTRCE.Execute; a value of 20 becomes an ABException in
        /// f_0_trace.
        /// </summary>
        private int trace_ret_code;
    
        private const int PADTEXT_SIZE = 6;
    
        /// <summary>
        /// Builds the six fixed text lines handed to every trace call together with padview.
        /// </summary>
        private static PadText[] initPadText() { 
            PadText[] aPadText = new PadText[PADTEXT_SIZE];
            aPadText[0] = PadText.GetInstance(0, "+->   MAIN_MENU                         10/23/2007  14:27");
            aPadText[1] = PadText.GetInstance(0, "!");
            aPadText[2] = PadText.GetInstance(0, "!     PROCEDURE STATEMENTS");
            aPadText[3] = PadText.GetInstance(0, "!");
            aPadText[4] = PadText.GetInstance(0, "+---");
            aPadText[5] = PadText.GetInstance(-1, "************************* BOTTOM OF DATA *************************");
            return aPadText;
        }
        
        /// <summary>
        /// Has one slot, which padview_init fills; if the body fails before that call, the final
        /// trace gets a null slot.
        /// </summary>
        private PadView[] padview = new PadView[1];
        private PadText[] padtext = initPadText();

        public P1()
        {
			IefCGenRlse = "AllFusion(R) Gen r7.6";
			IsCopyright = "Copyright (c) 2007 CA.  All rights reserved.";
			IefCGenDate = "2007/10/23";
			IefCGenTime = "14:27:43";
			IefCGenEncy = "9.1.A5";
			IefCGenUserId = "user01";
			IefCGenModel = "SOLTENIA LAB EXAMPLES";
			IefCGenSubset = "ALL";
			IefCGenName = "MAIN_MENU";
			NestingLevel = 0;
			ValChkDeadlockTimeout = false;
			ValChkDBError = false;
        }

        /// <summary>
        /// Globdata must be set before _Execute runs, because both the error handling and the
        /// tracing read from it.
        /// </summary>
        public void Execute(object in_runtime_parm1, IRuntimePStepContext in_runtime_parm2, GlobData in_globdata)
        {
			IefRuntimeParm1=in_runtime_parm1;
			IefRuntimeParm2=in_runtime_parm2;
			Globdata=in_globdata;
			_Execute();
        }

        private void _Execute()
        {
            NestingLevel++;
            
            try {
                f_786453_init();
                f_786453();
            }
            catch (Exception oEx) {
                // Records only the first failure: if the status is not two spaces or either flag
                // is not blank, the existing error data is kept and this exception is dropped.
                if ((Globdata.GetErrorData().GetStatus() == "  " && Globdata.GetErrorData().GetErrorEncountered() == Convert.ToChar(" ")) 
                     && Globdata.GetErrorData().GetViewOverflow() == Convert.ToChar(" ")) {
                    Globdata.GetErrorData().SetStatus("FE");
                    Globdata.GetErrorData().SetLastStatus("UE");
                    Globdata.GetErrorData().SetErrorEncountered('Y');
                    Globdata.GetErrorData().SetErrorMessage(oEx);    
                    }
            }
            
            NestingLevel--;
            // Saves the current number so the final trace can report all nines without leaving
            // that value in state data.
            string _oldLastStatementNumber = Globdata.GetStateData().GetLastStatementNumber();
            Globdata.GetStateData().SetLastStatementNumber("9999999999");
            
            try {
                f_0_trace();
            } 
            catch (ABException) { 
                // NOTE, do not send trace data back from the AB to the runtime using an exception.
            }
            
            Globdata.GetStateData().SetLastStatementNumber(_oldLastStatementNumber);
        }

        public void f_786453() {
            func_0000786453_esc_flag = false;
            Globdata.GetStateData().SetCurrentABId ("0000786453");
            Globdata.GetStateData().SetCurrentABName ("MAIN_MENU");
            padview_init();
            Globdata.GetStateData().SetLastStatementNumber("0000000000");
            // If this trace throws ABException, the body ends and the catch in _Execute handles
            // the exception.
            f_0_trace();

        } 
    
        public void f_786453_init() {
        if (NestingLevel < 2) {
        }

        }
        
        public void f_0_trace() {
        trace_ret_code = TIRTRCE.Execute(IefRuntimeParm1, IefRuntimeParm2, Globdata, padtext, padview);
        // A return code of 20 is turned into an exception so that callers stop running.
        if (trace_ret_code == 20) {
            throw new ABException();
        }

        }

        public void padview_init() {
        padview[0] = PadView.GetInstance("******** BOTTOM OF DATA ********", 0, 0, 0, 0, 'Z', ' ', null, null);
        }

    }
}
