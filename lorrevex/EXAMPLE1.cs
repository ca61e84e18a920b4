/*
 * Runs a short action block that sets the next-transaction value five times in a row and then sets
 * an exit state. Execute stores the runtime parameters and global data in base-class fields, and
 * _Execute then runs f_21_init and f_21 inside a catch-all that records the first error in the
 * shared error data. Before each statement, f_21 records a statement number and calls f_0_trace,
 * which passes the pad text and pad view tables to TIRTRCE. A trace result of 8 skips that
 * statement, and 20 raises ABException. A final trace runs under statement number 9999999999, and
 * then the previous number is restored.
 */
using System;
using bravavia.gen.vwrt;
using bravavia.gen.abrt;
using bravavia.gen.abrt.att;
using bravavia.gen.abrt.trace;
using bravavia.gen  ;
using bravavia.gen.vwrt.eab;

/*
*	!DESCRIPTION
+---+---1---+---2---+---+--------------------------------------------------+
*/
namespace lorrevex
{
	public class EXAMPLE1 : ABBase
	{
		/// <summary>
		/// Exit-state code passed to SetExitState by the last statement of f_21.
		/// </summary>
		public const int ex_ProcessingOk001 = 65763;
		private bool func_0000000021_esc_flag;
		/// <summary>
		/// Length of the table built by initPadText, which fills exactly 15 slots, indices 0 to 14.
		/// </summary>
		private const int PADTEXT_SIZE = 15;
		/// <summary>
		/// The first GetInstance argument matches the statement numbers f_21 records: 2 for the
		/// first SET and 8 for the EXIT STATE line. 0 marks unnumbered text and -1 marks the
		/// closing line.
		/// </summary>
		private static PadText[] initPadText()
		{
			PadText[] l_PadText = new PadText[PADTEXT_SIZE];
			l_PadText[0] = PadText.GetInstance(0, "+->   EXAMPLE_1                         10/23/2007  14:27"); l_PadText[1] = PadText.GetInstance(0, "!");
			l_PadText[2] = PadText.GetInstance(0, "!     PROCEDURE STATEMENTS");
			l_PadText[3] = PadText.GetInstance(0, "!");
			l_PadText[4] = PadText.GetInstance(1, "!  NOTE: "); l_PadText[5] = PadText.GetInstance(1, "!  Simple action block that executes 5 set statements and returns."); l_PadText[6] = PadText.GetInstance(2, "!  SET NEXTTRAN TO \"STMT 1\" ");
			l_PadText[7] = PadText.GetInstance(3, "!  SET NEXTTRAN TO \"STMT 2\" ");
			l_PadText[8] = PadText.GetInstance(4, "!  SET NEXTTRAN TO \"STMT 3\" ");
			l_PadText[9] = PadText.GetInstance(5, "!  SET NEXTTRAN TO \"STMT 4\" "); l_PadText[10] = PadText.GetInstance(6, "!  SET NEXTTRAN TO \"STMT 5\" "); l_PadText[11] = PadText.GetInstance(7, "!   "); l_PadText[12] = PadText.GetInstance(8, "!  EXIT STATE IS processing_ok"); l_PadText[13] = PadText.GetInstance(0, "+---");
			l_PadText[14] = PadText.GetInstance(-1, "************************* BOTTOM OF DATA *************************");
			return l_PadText;
		// End of initPadText.
		}
/// <summary>
/// Result of the latest TIRTRCE call, written by f_0_trace and checked by f_21 before each
/// statement runs.
/// </summary>
private int trace_ret_code ;
		PadText[] padtext = initPadText();
		/// <summary>
		/// Single-slot table refilled by padview_init on every f_21 call and passed to the trace
		/// with padtext.
		/// </summary>
		PadView[] padview = new PadView[1];

		/* define all contructs and abstract blocks for action block EXAMPLE_1 */
		/*
		*********************************************************************!
		*  MODEL        : DTU Lab Examples
		*  SUBSET    : ALL
		*  ENCYCLO     :           9.1.A5
		*  RELEASE     :           r7.6
		*  GEN Date    :         10/23/2007
		*  GEN Time     :           14:27:43
		*  RULESET ID  :           LIVE
		*
		*********************************************************************!

		*/

		/*
		*********************************************************************!
		* NAME                    - EXAMPLE_1
		* DESCRIPTION    -
		*
		*                   +---+---1---+---2---+---+--------------------------------------------------+"
		*                   !"
		*                   !""     PROCEDURE STATEMENTS""
		*                   !"
		*                   !"  NOTE: ""  Simple action block that executes 5 set statements and returns.""
		*
		*                   !"  SET NEXTTRAN TO """"STMT 1"""" ""
		*                   !"  SET NEXTTRAN TO """"STMT 2"""" ""
		*                   !"  SET NEXTTRAN TO """"STMT 3"""" ""
		*                   !"  SET NEXTTRAN TO """"STMT 4""""
		*                   !"  SET NEXTTRAN TO """"STMT 5"""" ""
		*                   !"   ""
		*                   !"  EXIT STATE IS processing_ok"
		*                   +---"
		*                   +---'
		*
		*********************************************************************!
		*/

		/*
		*                           PROCEDURE STEP
		*/
		public void f_21()
		{
			func_0000000021_esc_flag = false;
			// Records this block's id and name in the shared state data before any trace call.
			Globdata.GetStateData().SetCurrentABId("0000000021");
			Globdata.GetStateData().SetCurrentABName("EXAMPLE_1");
			padview_init();
			// Statement numbers 0 and 2 are traced without any action of their own.
			Globdata.GetStateData().SetLastStatementNumber("0000000000");
			f_0_trace();
			Globdata.GetStateData().SetLastStatementNumber("0000000002");
			f_0_trace();
			// A result of 8 skips only this statement. The next statement is traced again and
			// rechecks a fresh result.
			if (trace_ret_code != 8) { Globdata.GetStateData().SetNextTran("STMT 1"); }
			Globdata.GetStateData().SetLastStatementNumber("0000000003");
			f_0_trace();
			if (trace_ret_code != 8) { Globdata.GetStateData().SetNextTran("STMT 2"); }
			Globdata.GetStateData().SetLastStatementNumber("0000000004");
			f_0_trace();
			if (trace_ret_code != 8) { Globdata.GetStateData().SetNextTran("STMT 3"); }
			Globdata.GetStateData().SetLastStatementNumber("0000000005");
			f_0_trace();
			if (trace_ret_code != 8) { Globdata.GetStateData().SetNextTran("STMT 4"); }
			Globdata.GetStateData().SetLastStatementNumber("0000000006");
			f_0_trace();
			if (trace_ret_code != 8) { Globdata.GetStateData().SetNextTran("STMT 5"); }
			Globdata.GetStateData().SetLastStatementNumber("0000000008");
			f_0_trace();
			if (trace_ret_code != 8)
			{
				// Exit state, info message, blank rollback flag and message type 'I' are set
				// together, and only when the final trace does not return 8.
				Globdata.GetStateData().SetExitState(ex_ProcessingOk001);
				Globdata.GetStateData().SetExitInfoMsg("PROCESSING OK");
				Globdata.GetErrorData().SetRollbackRequested(' ');
				Globdata.GetStateData().SetExitMsgType('I');
			}
		}					// f_21.

		/*
		*                           PROCESS INITIAL HOLD VIEWS
		*/
		public void f_21_init()
		{
		}					// f_21_init.

		/*
		****************************************************************
		* Message Handler Routines
		****************************************************************
		*/
		public void Execute(Object in_runtime_parm1, IRuntimePStepContext in_runtime_parm2, GlobData in_globdata)
		{
			// These must be set before _Execute, because f_0_trace reads all three fields.
			IefRuntimeParm1 = in_runtime_parm1;
			IefRuntimeParm2 = in_runtime_parm2;
			Globdata = in_globdata;
			_Execute();
		// Execute
		}

		private void _Execute()
		{
			// The decrement below runs after both normal completion and a caught exception, so the
			// level returns to its previous value.
			NestingLevel = NestingLevel + 1;
			try
			{
				/*
				* F:1 - Flow type 01 - LINK.
				*/ f_21_init();
				f_21();
			} catch (Exception exception)
			{
				// Only the first error is stored. The exception is recorded only when status is
				// two spaces and both flags are blank; otherwise it is dropped. This also catches
				// the ABException raised by a trace result of 20.
				if (Globdata.GetErrorData().GetStatus() ==  "  " && Globdata.GetErrorData().GetErrorEncountered() == ' ' && Globdata.GetErrorData().GetViewOverflow() == ' ')
				{
					Globdata.GetErrorData().SetStatus("FE");
					Globdata.GetErrorData().SetLastStatus("UE");
					Globdata.GetErrorData().SetErrorEncountered('Y');
					Globdata.GetErrorData().SetErrorMessage(exception);
				}
			}
			NestingLevel = NestingLevel - 1;
			// The closing trace is reported under 9999999999, and the saved number is then put
			// back so the last real statement stays visible. An ABException from this trace is
			// ignored.
			string lastStmt= Globdata.GetStateData().GetLastStatementNumber();
			Globdata.GetStateData().SetLastStatementNumber("9999999999");
			try
			{
				f_0_trace();
			}
			catch (ABException)
			{
			}
      Globdata.GetStateData().SetLastStatementNumber(lastStmt);

		}				// void _Execute();
		/// <summary>
		/// Sets descriptive base-class fields and starts NestingLevel at zero.
		/// </summary>
		public EXAMPLE1()
		{
			IefCGenRlse = "AllFusion(R) Gen r7.6";
			IsCopyright = "Copyright (c) 2007 CA.  All rights reserved.";
			IefCGenDate = "2007/10/23";
			IefCGenTime = "14:27:43";
			IefCGenEncy = "9.1.A5";
			IefCGenUserId = "user01";
			IefCGenModel = "DTU LAB EXAMPLES";
			IefCGenSubset = "ALL";
			IefCGenName = "EXAMPLE_1";
			NestingLevel = 0;
		// Constructor EXAMPLE1.
			ValChkDeadlockTimeout = false;
			ValChkDBError = false;
		}

		public void padview_init()
		{
			// Fills the only slot with a terminator entry that has a null view.
			padview[0] = PadView.GetInstance("******** BOTTOM OF DATA ********", 0, 0, 0, (short) 0, 'Z', ' ', (IView) null, (string) null);
		// End of padview_init.
		}

		/*
		* F:1 - STMT
		*    Simple action block that executes 5 set statements and returns.
		*/

		/*
		*********************************************************************
		* F:128 - TRACE
		*********************************************************************
		*/
		public void f_0_trace()
		{
      object in_runtime_parm1 = IefRuntimeParm1;
			// A result of 20 throws ABException to _Execute's handlers. Any other value is kept
			// for f_21's checks.
			trace_ret_code = TIRTRCE.Execute(in_runtime_parm1, IefRuntimeParm2, Globdata, padtext, padview) ;
			if (trace_ret_code == 20)
				throw new ABException();
		}
	}
}
