/*
 * Runs an action block that sets the shared command to "TEST", calls the EXAMPLE4 action block
 * through the runtime context, and then sets the command to spaces or "ERROR" depending on whether
 * the exit state left by that call equals ex_ProcessingOk001. Execute stores the runtime
 * parameters and global data, and _Execute runs the body and turns an uncaught exception into an
 * error status. Before each statement the body stores a statement number and calls f_0_trace,
 * which passes the pad text listing and pad view to the trace runtime. A trace result of 8 skips
 * that statement, and 20 throws ABException. The two blocks exchange state through Globdata's
 * state and error data.
 */
using System;
using bravavia.gen.vwrt;
using bravavia.gen.abrt;

namespace lorrevex {

	/// <summary>
	/// Example 2: Low usage. 
	/// Simple action block that tests an exit state.
	/// </summary>
	
	public class EXAMPLE2 : ABBase
	{
		/// <summary>
		/// Compared with the exit state after the subordinate call; it matches EXAMPLE4's
		/// ex_ProcessingOk001, and that match is what lets the success branch run.
		/// </summary>
		public const int ex_ProcessingOk001 = 65763;
		/// <summary>
		/// Must equal the number of entries initPadText fills, or an index there throws.
		/// </summary>
		private const int PADTEXT_SIZE = 16;
		
		///
		/// Action Block
		///
		
		public EXAMPLE2() :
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
			IefCGenName = "EXAMPLE_2";
			NestingLevel = 0;
			ValChkDeadlockTimeout = false;
			ValChkDBError = false;
		}

		
		/// <summary>
		/// IefRuntimeParm1, IefRuntimeParm2 and Globdata must be set before _Execute, because the
		/// body and every f_0_trace call read them.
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
		  // The level is raised around init and body and lowered afterward, so f_65557_init sees 1
		  // on a first-level run.
		  NestingLevel++;
try {
f_65557_init();
f_65557();
}
catch (Exception ex_general_exception) {
	// Only the first failure is recorded. If status is two spaces and neither flag is set, the
	// exception becomes status "FE" and last status "UE". An ABException thrown after the
	// subordinate call finds error data already set, so the subordinate's status is kept.
	if (Globdata.GetErrorData().GetStatus() == "  " && Globdata.GetErrorData().GetErrorEncountered() == ' ' && Globdata.GetErrorData().GetViewOverflow() == ' ') {
		Globdata.GetErrorData().SetStatus("FE");
		Globdata.GetErrorData().SetLastStatus("UE");
		Globdata.GetErrorData().SetErrorEncountered('Y');
		Globdata.GetErrorData().SetErrorMessage(ex_general_exception);
	}
}
// Reached on success and on failure, since the catch takes every exception.
NestingLevel--;
	/*
	 * Record ab exit.
	 */
{
// The exit trace runs under "9999999999". The previous number is saved and put back afterward, so
// state data keeps the number the body reached.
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

		private bool func_0000065557_esc_flag;

/// <summary>
/// Initiate Example Two
/// </summary>
public void f_65557() {
func_0000065557_esc_flag = false;
// Identifies this block in the shared state data before the first trace call.
Globdata.GetStateData().SetCurrentABId("0000065557");
Globdata.GetStateData().SetCurrentABName("EXAMPLE_2");
padview_init();
// Statement "0000000000" marks block entry. Later numbers match the integers paired with the pad
// text lines.
Globdata.GetStateData().SetLastStatementNumber("0000000000");
f_0_trace();
Globdata.GetStateData().SetLastStatementNumber("0000000002");
f_0_trace();
	if (trace_ret_code != 8) {
		Globdata.GetStateData().SetCommand("TEST");
	}
Globdata.GetStateData().SetLastStatementNumber("0000000003");
f_0_trace();
	if (trace_ret_code != 8) {
Globdata.GetErrorData().SetErrorEncountered(' ');

		// Error encountered is cleared just before the call, so the check below reflects only the
		// subordinate. EXAMPLE4.Execute is located by assembly and type name.
		IefRuntimeParm2.UseActionBlock(typeof(EXAMPLE4).Assembly,"lorrevex.EXAMPLE4","Execute",null,null);
		// Any status, error flag or view overflow left by the subordinate throws ABException.
		// _Execute then catches it without overwriting that status.
		if (Globdata.GetErrorData().GetStatus() != "  "||Globdata.GetErrorData().GetErrorEncountered() != ' '||Globdata.GetErrorData().GetViewOverflow() != ' ') throw new ABException();
// The subordinate wrote its own id and name into the shared state data, so id, name and statement
// number are set again here.
Globdata.GetStateData().SetCurrentABId("0000000003");
Globdata.GetStateData().SetCurrentABName("EXAMPLE_2");
Globdata.GetStateData().SetLastStatementNumber("0000000003");
}
Globdata.GetStateData().SetLastStatementNumber("0000000004");
f_0_trace();
	if (trace_ret_code != 8) {
		// Example: statement 2 set "TEST", so EXAMPLE4 sets 65763 and this branch blanks the
		// command. If the trace skipped statement 2, the command keeps its earlier value, and the
		// else branch may run.
		if (Globdata.GetStateData().GetExitState() == ex_ProcessingOk001) {
Globdata.GetStateData().SetLastStatementNumber("0000000005");
f_0_trace();
	if (trace_ret_code != 8) {
				Globdata.GetStateData().SetCommand("");
	}
		}
		else {
// The ELSE path records sub-statement "1", matching listing entry (4, 1).
Globdata.GetStateData().SetLastSubStatementNumber("1");
f_0_trace();
Globdata.GetStateData().SetLastStatementNumber("0000000006");
f_0_trace();
	if (trace_ret_code != 8) {
				Globdata.GetStateData().SetCommand("ERROR");
	}
		}
	}
}
		
		public void f_65557_init() {
			if(NestingLevel<2){
    				
    		}
		}

		
		/// <summary>
		/// Builds the listing handed to the trace. Each integer matches a statement number set in
		/// f_65557 (2 COMMAND IS TEST, 3 USE, 4 IF, 5 and 6 the branches). The ELSE entry also
		/// carries sub-statement 1, and the last entry uses -1.
		/// </summary>
		private static bravavia.gen.abrt.trace.PadText[] initPadText() {
			bravavia.gen.abrt.trace.PadText[] ptext = new bravavia.gen.abrt.trace.PadText[PADTEXT_SIZE];
			ptext[0] = bravavia.gen.abrt.trace.PadText.GetInstance(0, 
                             "+->   EXAMPLE_2                         10/23/2007  14:27");
			ptext[1] = bravavia.gen.abrt.trace.PadText.GetInstance(0, 
                             "!");
			ptext[2] = bravavia.gen.abrt.trace.PadText.GetInstance(0, 
                             "!     PROCEDURE STATEMENTS");
			ptext[3] = bravavia.gen.abrt.trace.PadText.GetInstance(0, 
                             "!");
			ptext[4] = bravavia.gen.abrt.trace.PadText.GetInstance(1, 
                             "!  NOTE: ");
			ptext[5] = bravavia.gen.abrt.trace.PadText.GetInstance(1, 
                             "!  Sets COMMAND to TEST and calls subordinate action block.");
			ptext[6] = bravavia.gen.abrt.trace.PadText.GetInstance(1, 
                             "!  Result is checked to see if it was successful.");
			ptext[7] = bravavia.gen.abrt.trace.PadText.GetInstance(2, 
                             "!  COMMAND IS \"TEST\"");
			ptext[8] = bravavia.gen.abrt.trace.PadText.GetInstance(3, 
                             "!  USE example_2_subordinate");
			ptext[9] = bravavia.gen.abrt.trace.PadText.GetInstance(4, 
                             "!  +->IF EXITSTATE = processing_ok");
			ptext[10] = bravavia.gen.abrt.trace.PadText.GetInstance(5, 
                             "!  !  COMMAND IS SPACES");
			ptext[11] = bravavia.gen.abrt.trace.PadText.GetInstance(4, 1, 
                             "!  +> ELSE");
			ptext[12] = bravavia.gen.abrt.trace.PadText.GetInstance(6, 
                             "!  !  COMMAND IS \"ERROR\"");
			ptext[13] = bravavia.gen.abrt.trace.PadText.GetInstance(4, 
                             "!  +--");
			ptext[14] = bravavia.gen.abrt.trace.PadText.GetInstance(0, 
                             "+---");
			ptext[15] = bravavia.gen.abrt.trace.PadText.GetInstance(-1, 
                             "************************* BOTTOM OF DATA *************************");
			return ptext;
		}
		
		/// <summary>
		/// Built once per instance when fields are initialised and shared by every trace call.
		/// </summary>
		private  bravavia.gen.abrt.trace.PadText[] padtext = initPadText();
		
		/// <summary>
		/// Holds the most recent trace result; each statement tests it right after f_0_trace.
		/// </summary>
		private int trace_ret_code;




public void f_0_trace() {
		trace_ret_code = bravavia.gen.abrt.trace.TIRTRCE.Execute(IefRuntimeParm1,
													IefRuntimeParm2,
													Globdata,padtext,padview);
		// In the body, this exception ends the run through the catch in _Execute.
		if (trace_ret_code == 20)
		       throw new ABException();
}

		

		private bravavia.gen.abrt.trace.PadView[] padview = new bravavia.gen.abrt.trace.PadView[1];

		
		/// <summary>
		/// Replaces the single pad view entry at the start of every body run.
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
