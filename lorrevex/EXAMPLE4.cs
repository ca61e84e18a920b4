/*
 * Checks the shared command in Globdata and sets the exit state, exit message and message type.
 * "TEST" gives ex_ProcessingOk001 with type 'I'; any other command gives ex_InvalidCommand002 with
 * type 'E'. EXAMPLE2 reaches it through UseActionBlock and Execute, which stores the runtime
 * parameters and global data. _Execute then runs the body, records uncaught exceptions as error
 * status, and traces block exit. Each statement stores its number and calls f_0_trace. A trace
 * result of 8 skips the statement, and 20 throws ABException.
 */
using System;
using bravavia.gen.vwrt;
using bravavia.gen.abrt;

namespace lorrevex {

	/// <summary>
	/// Example 2: Low usage.
	/// This subordinate block is called by Example 2.
	/// It tests the command and sets an exit state.
	/// </summary>
	
	public class EXAMPLE4 : ABBase
	{
		/// <summary>
		/// Must equal the value EXAMPLE2 tests after the call. Changing only one side sends every
		/// call to EXAMPLE2's ERROR branch.
		/// </summary>
		public const int ex_ProcessingOk001 = 65763;
		/// <summary>
		/// Exit state for every command except "TEST".
		/// </summary>
		public const int ex_InvalidCommand002 = 721123;
		/// <summary>
		/// Must equal the number of entries initPadText fills.
		/// </summary>
		private const int PADTEXT_SIZE = 14;
		
		///
		/// Action Block
		///
		
		public EXAMPLE4() :
			base()
		{
			IefCGenRlse = "AllFusion(R) Gen r7.6";
			IsCopyright = "Copyright (c) 2007 CA.  All rights reserved.";
			IefCGenDate = "2007/10/23";
			IefCGenTime = "14:27:43";
			IefCGenEncy = "9.1.A5";
			IefCGenUserId = "user01";
			IefCGenModel = "DTU LAB EXAMPLES";
			IefCGenSubset = "ALL";
			IefCGenName = "EXAMPLE_2_SUBORDINATE";
			NestingLevel = 0;
			ValChkDeadlockTimeout = false;
			ValChkDBError = false;
		}

		
		/// <summary>
		/// Invoked by name from EXAMPLE2 through UseActionBlock. The fields must be set before
		/// _Execute, since tracing and the body read them.
		/// </summary>
		public void Execute(Object in_runtime_parm1,bravavia.gen.abrt.IRuntimePStepContext in_runtime_parm2, bravavia.gen.abrt.GlobData in_globdata)
		{
			IefRuntimeParm1 = in_runtime_parm1;
			IefRuntimeParm2 = in_runtime_parm2;
			Globdata = in_globdata;
			_Execute();
		}
		private void _Execute()
		{
		  // Raised around init and body, so f_196629_init sees 1 on a first-level run.
		  NestingLevel++;
try {
f_196629_init();
f_196629();
}
catch (Exception ex_general_exception) {
	// Records the exception only when no status, error flag or view overflow is already set, so an
	// earlier error is kept.
	if (Globdata.GetErrorData().GetStatus() == "  " && Globdata.GetErrorData().GetErrorEncountered() == ' ' && Globdata.GetErrorData().GetViewOverflow() == ' ') {
		Globdata.GetErrorData().SetStatus("FE");
		Globdata.GetErrorData().SetLastStatus("UE");
		Globdata.GetErrorData().SetErrorEncountered('Y');
		Globdata.GetErrorData().SetErrorMessage(ex_general_exception);
	}
}
// Reached on success and failure alike, because the catch takes every exception.
NestingLevel--;
	/*
	 * Record ab exit.
	 */
{
// The exit trace runs under "9999999999". The previous number is restored afterward for the caller
// to find in state data.
string stmtnbr = Globdata.GetStateData().GetLastStatementNumber();
  Globdata.GetStateData().SetLastStatementNumber("9999999999");
try {
f_0_trace();
}
catch (ABException) {
}
Globdata.GetStateData().SetLastStatementNumber(stmtnbr);
}
		}

		private bool func_0000196629_esc_flag;

/// <summary>
/// Initiate Example Two Sub
/// </summary>
public void f_196629() {
func_0000196629_esc_flag = false;
// Overwrites the caller's id and name in shared state data; EXAMPLE2 sets its own again after the
// call returns.
Globdata.GetStateData().SetCurrentABId("0000196629");
Globdata.GetStateData().SetCurrentABName("EXAMPLE_2_SUBORDINATE");
padview_init();
Globdata.GetStateData().SetLastStatementNumber("0000000000");
f_0_trace();
Globdata.GetStateData().SetLastStatementNumber("0000000002");
f_0_trace();
	if (trace_ret_code != 8) {
		// CompareTo returning 0 takes the "TEST" case. Example: EXAMPLE2 set "TEST" before
		// calling, so this branch sets 65763.
		if (bravavia.gen.exits.common.CompareExit.CompareTo(Globdata.GetStateData().GetCommand(), "TEST") == 0) {
// Sub-statement "1" matches listing entry (2, 1); the OTHERWISE path uses "2", matching (2, 2).
Globdata.GetStateData().SetLastSubStatementNumber("1");
f_0_trace();
Globdata.GetStateData().SetLastStatementNumber("0000000003");
f_0_trace();
	if (trace_ret_code != 8) {
				// Exit state, message, rollback flag and message type are set together. EXAMPLE2
				// reads only the exit state.
				Globdata.GetStateData().SetExitState(ex_ProcessingOk001);
				Globdata.GetStateData().SetExitInfoMsg("PROCESSING OK");
				// Set to a space in both branches.
				Globdata.GetErrorData().SetRollbackRequested(' ');
				Globdata.GetStateData().SetExitMsgType('I');
	}
		}
		else {
Globdata.GetStateData().SetLastSubStatementNumber("2");
f_0_trace();
Globdata.GetStateData().SetLastStatementNumber("0000000004");
f_0_trace();
	if (trace_ret_code != 8) {
				// Any other command, including spaces, lands here with message type 'E'.
				Globdata.GetStateData().SetExitState(ex_InvalidCommand002);
				Globdata.GetStateData().SetExitInfoMsg("INVALID COMMAND ENTERED.");
				Globdata.GetErrorData().SetRollbackRequested(' ');
				Globdata.GetStateData().SetExitMsgType('E');
	}
		}
	}
}
		
		public void f_196629_init() {
			if(NestingLevel<2){
    				
    		}
		}

		
		/// <summary>
		/// Builds the listing passed to the trace. Each integer matches a statement number set in
		/// f_196629 (2 CASE, 3 and 4 the branches); the -1 entry closes the list.
		/// </summary>
		private static bravavia.gen.abrt.trace.PadText[] initPadText() {
			bravavia.gen.abrt.trace.PadText[] ptext = new bravavia.gen.abrt.trace.PadText[PADTEXT_SIZE];
			ptext[0] = bravavia.gen.abrt.trace.PadText.GetInstance(0, 
                             "+->   EXAMPLE_2_SUBORDINATE             10/23/2007  14:27");
			ptext[1] = bravavia.gen.abrt.trace.PadText.GetInstance(0, 
                             "!");
			ptext[2] = bravavia.gen.abrt.trace.PadText.GetInstance(0, 
                             "!     PROCEDURE STATEMENTS");
			ptext[3] = bravavia.gen.abrt.trace.PadText.GetInstance(0, 
                             "!");
			ptext[4] = bravavia.gen.abrt.trace.PadText.GetInstance(1, 
                             "!  NOTE: ");
			ptext[5] = bravavia.gen.abrt.trace.PadText.GetInstance(1, 
                             "!  Expects COMMAND to be TEST, sets EXIT STATE accordingly.");
			ptext[6] = bravavia.gen.abrt.trace.PadText.GetInstance(2, 
                             "!  +->CASE OF COMMAND");
			ptext[7] = bravavia.gen.abrt.trace.PadText.GetInstance(2, 1, 
                             "!  +> CASE \"TEST\"");
			ptext[8] = bravavia.gen.abrt.trace.PadText.GetInstance(3, 
                             "!  !  EXIT STATE IS processing_ok");
			ptext[9] = bravavia.gen.abrt.trace.PadText.GetInstance(2, 2, 
                             "!  +> OTHERWISE");
			ptext[10] = bravavia.gen.abrt.trace.PadText.GetInstance(4, 
                             "!  !  EXIT STATE IS invalid_command");
			ptext[11] = bravavia.gen.abrt.trace.PadText.GetInstance(2, 
                             "!  +--");
			ptext[12] = bravavia.gen.abrt.trace.PadText.GetInstance(0, 
                             "+---");
			ptext[13] = bravavia.gen.abrt.trace.PadText.GetInstance(-1, 
                             "************************* BOTTOM OF DATA *************************");
			return ptext;
		}
		
		private  bravavia.gen.abrt.trace.PadText[] padtext = initPadText();
		
		/// <summary>
		/// Holds the latest trace result; every statement checks it right after f_0_trace.
		/// </summary>
		private int trace_ret_code;




public void f_0_trace() {
		trace_ret_code = bravavia.gen.abrt.trace.TIRTRCE.Execute(IefRuntimeParm1,
													IefRuntimeParm2,
													Globdata,padtext,padview);
		// In the body this exception is caught by _Execute, which records error status "FE".
		if (trace_ret_code == 20)
		       throw new ABException();
}

		

		private bravavia.gen.abrt.trace.PadView[] padview = new bravavia.gen.abrt.trace.PadView[1];

		
		/// <summary>
		/// Rebuilds the single pad view entry at the start of every body run.
		/// </summary>
		public void padview_init () {
			padview[0] = bravavia.gen.abrt.trace.PadView.GetInstance("******** BOTTOM OF DATA ********",
                                                 0,
                                                 0,
                                                 0,
                                                 (short)0,
                                                 'Z',
                                               ' ');
        }
	}
}
