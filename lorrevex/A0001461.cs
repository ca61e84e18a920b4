/*
 * Runs one procedure step that writes a label into each row of an export group, one for each row
 * of an import group of up to 10 rows, and then sets a processing-OK exit state. Execute binds the
 * caller's import and export views and hands off to _Execute. _Execute clears the export group in
 * f_655381_init, runs the body in f_655381, and turns any failure into error status in the shared
 * Globdata. Before each statement the body records a statement number and calls f_0_trace, whose
 * return code can skip that statement or abort the run. padtext and padview give the trace the
 * statement text and the view layout.
 */
namespace lorrevex {
	using System;
	using bravavia.gen.vwrt;
	using bravavia.gen.csu.exception;
	using bravavia.gen.vwrt.types;
	using bravavia.gen.abrt;
	using bravavia.gen.abrt.functions;
	using bravavia.gen.abrt.view;
	using bravavia.gen.abrt.trace;
	using bravavia.gen.vwrt.vdf;

	/// <summary> A0001461 - EXAMPLE_5_SUBORDINATE_3.</summary>
	
	public class A0001461 : ABBase {
		/// <summary>
		/// Exit state stored in Globdata once the loop is over, unless the trace skips statement 7.
		/// </summary>
		public const int ex_ProcessingOk001 = 65763;
		/// <summary>
		/// Capacity of the import group; the loop condition and the row checks in the body use the
		/// same bound of 10.
		/// </summary>
		public const int Impgrp_MM_001 = 10;
		public const int Expgrp_MM_002 = 10;
		
		/// <summary>
		/// Both views are held by reference from Execute, so rows written through WOa land directly
		/// in the caller's export view.
		/// </summary>
		private A0001461_IA WIa;
		private A0001461_OA WOa;
		private StringAttr Workarea001Oa_output_string_FP_001 = StringAttr.GetInstance();
		private bool Impgrp_FL_001;
		/// <summary>
		/// 1-based current import row, which also serves as the loop counter.
		/// </summary>
		private int Impgrp_PS_001;
		private bool Impgrp_RF_001;
		private StringAttr TextnumOa_ExportTextnumString_FP_006 = StringAttr.GetInstance();
		private DoubleAttr TextnumIa_ImportTextnumNumber_FP_007 = DoubleAttr.GetInstance();
		private StringAttr ConcatIa_ImportConcatString1_FP_008 = StringAttr.GetInstance();
		private StringAttr ConcatIa_ImportConcatString2_FP_008 = StringAttr.GetInstance();
		private bool Expgrp_FL_002;
		/// <summary>
		/// 1-based export row the current label is written to; f_458917_rgvc rejects values outside
		/// 1 to 10.
		/// </summary>
		private int Expgrp_PS_002;
		private bool Expgrp_RF_002;
		/// <summary>
		/// Step and bound of the loop, fixed on entry; the bound is the import row count as it
		/// stood then.
		/// </summary>
		private int by___0000393283;
		private int limit___0000393283;
		private bool func_0000655381_esc_flag;
		private bool while_0000393283_esc_flag;
		private PadView[] padview = new PadView[11];
		/// <summary>
		/// The first argument of each line matches a statement number set in f_655381: lines tagged
		/// 3 belong to the loop header, 4 and 5 to its two SET statements, and 7 to the exit state,
		/// while 0 marks header lines and -1 the end marker.
		/// </summary>
		private static PadText[] initPadText() {
			PadText[] _padtext_init = new PadText[23];
			
			_padtext_init[0] = PadText.GetInstance(0, "+->   EXAMPLE_5_SUBORDINATE_3           10/23/2007  14:27");
			_padtext_init[1] = PadText.GetInstance(0, "!       IMPORTS:");
			_padtext_init[2] = PadText.GetInstance(0, "!         Group View (10) impgrp");
			_padtext_init[3] = PadText.GetInstance(0, "!           Work View impwrk datatypes (Transient, Optional, Import only)");
			_padtext_init[4] = PadText.GetInstance(0, "!             fixedtext");
			_padtext_init[5] = PadText.GetInstance(0, "!       EXPORTS:");
			_padtext_init[6] = PadText.GetInstance(0, "!         Group View (10) expgrp");
			_padtext_init[7] = PadText.GetInstance(0, "!           Work View expwrk datatypes (Transient, Export only)");
			_padtext_init[8] = PadText.GetInstance(0, "!             fixedtext");
			_padtext_init[9] = PadText.GetInstance(0, "!");
			_padtext_init[10] = PadText.GetInstance(0, "!     PROCEDURE STATEMENTS");
			_padtext_init[11] = PadText.GetInstance(0, "!");
			_padtext_init[12] = PadText.GetInstance(1, "!  NOTE: ");
			_padtext_init[13] = PadText.GetInstance(1, "!  RGV example - subordinate 1");
			_padtext_init[14] = PadText.GetInstance(2, "!  COMMAND IS \"SUB 3\"");
			_padtext_init[15] = PadText.GetInstance(3, "!  +=>FOR SUBSCRIPT OF impgrp FROM 1 TO LAST OF impgrp BY 1");
			_padtext_init[16] = PadText.GetInstance(4, "!  !  SET SUBSCRIPT OF expgrp TO SUBSCRIPT OF impgrp ");
			_padtext_init[17] = PadText.GetInstance(5, "!  !  SET expwrk datatypes fixedtext TO concat(\"SUB 3  - \", textnum(SUBSCRIPT OF impgrp)) ");
			_padtext_init[18] = PadText.GetInstance(3, "!  +--");
			_padtext_init[19] = PadText.GetInstance(6, "!   ");
			_padtext_init[20] = PadText.GetInstance(7, "!  EXIT STATE IS processing_ok");
			_padtext_init[21] = PadText.GetInstance(0, "+---");
			_padtext_init[22] = PadText.GetInstance(-1, "************************* BOTTOM OF DATA *************************");
			return _padtext_init;
		} //end class method initPadText
		private PadText[] padtext = initPadText();
		/// <summary>
		/// Equals the number of entries initPadText fills.
		/// </summary>
		private const int PADTEXT_SIZE = 23;
		private int trace_ret_code;

		/// <summary>
		/// Records identifying strings for the runtime, starts at nesting level 0 and sets both
		/// ValChk flags to false.
		/// </summary>
		public A0001461() {
			IefCGenRlse = "AllFusion(R) Gen r7.6";
			IsCopyright = "Copyright (c) 2007 CA.  All rights reserved.";
			IefCGenDate = "2007/10/23";
			IefCGenTime = "14:27:43";
			IefCGenEncy = "9.1.A5";
			IefCGenUserId = "genuser1";
			IefCGenModel = "SOLTENIA LAB EXAMPLES";
			IefCGenSubset = "ALL";
			IefCGenName = "EXAMPLE_5_SUBORDINATE_3";
			NestingLevel = 0;
			ValChkDeadlockTimeout = false;
			ValChkDBError = false;
		}
		
		/// <summary>
		/// The View Matching Function.
		/// </summary>		
		public void Execute(Object in_runtime_parm1,IRuntimePStepContext in_runtime_parm2,GlobData in_globdata,A0001461_IA import_view, A0001461_OA export_view) {
		
			// These must be stored before _Execute, because every trace and function call below
			// reads them from these fields.
			IefRuntimeParm1 = in_runtime_parm1;
			IefRuntimeParm2 = in_runtime_parm2;
			Globdata = in_globdata;
			
			// Initialize Import Local View.
			WIa = import_view;
			
			// Initialize Export Local View.
			WOa = export_view;
			_Execute();

		// Execute method that does not preserve views.	
		} //end method Execute
		
		private void _Execute() {
			// Raised for the body and lowered after it whether the body finished or threw, since
			// the catch below absorbs every exception.
			NestingLevel++;
			
			try {
				f_655381_init();
				f_655381();
			} catch(Exception e) {
				// When an Action Block Exception arises as the result of a CAB function call,
				// - the exit state is already set.
				//
				if (Globdata.GetErrorData().GetStatus() == "  " 
						&& Globdata.GetErrorData().GetErrorEncountered() == ' '
						&& Globdata.GetErrorData().GetViewOverflow() == ' ') {
					// A still-clean error record (status of two spaces, no error flag, no overflow
					// flag) is overwritten with FE/UE and the exception. A status that is already
					// set, such as the overflow flagged by f_458917_rgvc, is kept as is. Nothing
					// is rethrown, so callers learn of failure only through Globdata.
					Globdata.GetErrorData().SetStatus("FE");
					Globdata.GetErrorData().SetLastStatus("UE");
					Globdata.GetErrorData().SetErrorEncountered('Y');
					Globdata.GetErrorData().SetErrorMessage(e);
				}
			}
			
			NestingLevel--;
			
			// Trace the AB Return.
			// -   But turn-off report statement numbers first.
			String backup_last_stmt_no = Globdata.GetStateData().GetLastStatementNumber();
			Globdata.GetStateData().SetLastStatementNumber("9999999999");
			
			// Only ABException is absorbed; any other exception from this trace leaves _Execute
			// after NestingLevel has already been lowered.
			try {
				f_0_trace();
			} catch(ABException) {
				// Trace error is non-blocking.
			}
			
			// Putting the caller's number back leaves the surrounding trace context as it was.
			Globdata.GetStateData().SetLastStatementNumber(backup_last_stmt_no);
		} //end method _Execute

		public void f_655381() { // Start of primitives   Global
		
			func_0000655381_esc_flag = false;
			//Command           : SUB 3
			Globdata.GetStateData().SetCurrentABId("0000655381");
			Globdata.GetStateData().SetCurrentABName("EXAMPLE_5_SUBORDINATE_3");
			
			// Must run after Execute has set WIa and WOa, since the view entries capture those
			// references for the traces that follow.
			padview_init();
			Globdata.GetStateData().SetLastStatementNumber("0000000000");
			f_0_trace();
			
			Globdata.GetStateData().SetLastStatementNumber("0000000002");
			f_0_trace();
			// A trace return code of 8 skips the statement just announced, and the run goes on
			// with the next one.
			if  (trace_ret_code != 8) {
				
				Globdata.GetStateData().SetCommand("SUB 3");
			} //end if
			
			Globdata.GetStateData().SetLastStatementNumber("0000000003");
			f_0_trace();
			if  (trace_ret_code != 8) {
				while_0000393283_esc_flag = false;
				Impgrp_PS_001 = 1;
				// With 3 import rows the loop visits rows 1, 2 and 3. With 0 rows it never runs,
				// and a count above 10 is still capped at 10 by the condition.
				limit___0000393283 = WIa.Impgrp_MA;
				by___0000393283 = 1;
				for(;!while_0000393283_esc_flag 
					&& Impgrp_PS_001 <= 10 && Impgrp_PS_001 >= 1 
					&& Impgrp_PS_001 <= limit___0000393283;) {
					
					if  (Impgrp_PS_001 > WIa.Impgrp_MA  && Impgrp_PS_001 <= 10) {
						WIa.Impgrp_MA = IntAttr.ValueOf(Impgrp_PS_001);
					} //end if
					
					Globdata.GetStateData().SetLastStatementNumber("0000000004");
					f_0_trace();
					if  (trace_ret_code != 8) {
						// The export row follows the import row, and the export count is raised to
						// cover it, so after three rows Expgrp_MA is 3.
						Expgrp_PS_002 = (int)TIRD2DEC.Execute1(Impgrp_PS_001, 0, TIRD2DEC.ROUND_NONE, 0);
						if  (Expgrp_PS_002 > WOa.Expgrp_MA  && Expgrp_PS_002 <= 10) {
							WOa.Expgrp_MA = IntAttr.ValueOf(Expgrp_PS_002);
						} //end if
						
					} //end if
					
					Globdata.GetStateData().SetLastStatementNumber("0000000005");
					f_0_trace();
					if  (trace_ret_code != 8) {
						BaseAttr.Reset(TextnumOa_ExportTextnumString_FP_006);
						// Clearing the error flag before each call lets the status check blame
						// only that call; any error raises ABException, which _Execute turns into
						// error status.
						Globdata.GetErrorData().SetErrorEncountered(' ');
						TIRFCHR.Execute(IefRuntimeParm1, IefRuntimeParm2, Globdata, Impgrp_PS_001, TextnumOa_ExportTextnumString_FP_006);
						if  (!(Globdata.GetErrorData().GetStatus() == "  " 
								&& Globdata.GetErrorData().GetErrorEncountered() == ' '
								&& Globdata.GetErrorData().GetViewOverflow() == ' ')) {
							throw new ABException();
						} //end if
						
						BaseAttr.Reset(Workarea001Oa_output_string_FP_001);
						Globdata.GetErrorData().SetErrorEncountered(' ');
						// The result goes into a freshly reset work string, so text from an
						// earlier row cannot linger there.
						TIRFCCAT.Execute(IefRuntimeParm1, IefRuntimeParm2, Globdata, "SUB 3  - ", TextnumOa_ExportTextnumString_FP_006.Get(),  Workarea001Oa_output_string_FP_001);
						if  (!(Globdata.GetErrorData().GetStatus() == "  " 
								&& Globdata.GetErrorData().GetErrorEncountered() == ' '
								&& Globdata.GetErrorData().GetViewOverflow() == ' ')) {
							throw new ABException();
						} //end if   
						 
						// The text is stored as a 250-character fixed string. Row 3, for example,
						// gets "SUB 3  -" joined to the text form of 3.
						WOa.ExpwrkDatatypesFixedtext[Expgrp_PS_002 - 1]  = FixedStringAttr.ValueOf(Workarea001Oa_output_string_FP_001.Get(), 250);
						// Checks that the export row index lies within 1 to 10, after the row has
						// been stored.
						f_458917_rgvc();
					} //end if
					
					Globdata.GetStateData().SetLastStatementNumber("0000000003");
					// The advance is traced again as statement 3, so the loop header shows up on
					// every pass; a return code of 8 there ends the loop early.
					Impgrp_PS_001 += by___0000393283;
					Globdata.GetStateData().SetLastStatementNumber("0000000003");
					f_0_trace();
					if  (trace_ret_code != 8) {
					} else {
						break;
					} //end if
					
				} //end for
				// Clamps the index to the group capacity after the loop; with 10 rows the index
				// exits at 11 and is left at 10.
				if  (Impgrp_PS_001 > 10)
					Impgrp_PS_001 = 10;
			} //end if
			
			Globdata.GetStateData().SetLastStatementNumber("0000000007");
			f_0_trace();
			if  (trace_ret_code != 8) {
				// Reached even when the loop ended through a trace break; an exception in the loop
				// skips it, because control goes straight to the catch in _Execute.
				Globdata.GetStateData().SetExitState(ex_ProcessingOk001);
				Globdata.GetStateData().SetExitInfoMsg("PROCESSING OK");
				Globdata.GetErrorData().SetRollbackRequested(' ');
				Globdata.GetStateData().SetExitMsgType('I');
			} //end if  
			 
		} //end method f_655381 
			
		public void f_655381_init() {
			// Empties the export group before the body runs: the count becomes 0 and all 10 rows
			// become a single space, so rows the loop does not reach come back blank instead of
			// keeping what the export view carried in.
			WOa.Expgrp_MA = 0;
			for(Expgrp_PS_002 = 1;Expgrp_PS_002 <= 10;Expgrp_PS_002++) {
				WOa.ExpwrkDatatypesFixedtext[Expgrp_PS_002 - 1]  = " ";
			} // end for 
			 
			Impgrp_PS_001 = 1;
			Expgrp_PS_002 = 1;
			
		} //end method f_655381_init            

		/// <summary>
		/// Leaves the return code in trace_ret_code for the caller to test; code 20 aborts the
		/// whole run through ABException, which _Execute catches.
		/// </summary>
		public void f_0_trace() {
			trace_ret_code = TIRTRCE.Execute(IefRuntimeParm1, IefRuntimeParm2, Globdata, padtext, padview);
			if  (trace_ret_code == 20) {
				throw new ABException();
			} //end if
			
		} //end method f_0_trace

		public void padview_init() {
			// Lays out the import and export view trees for the trace: a root per view, its group,
			// the work view, the DATATYPES level and the 250-character text attribute. Each entry
			// is bound to WIa or WOa and to the member name the trace reads, and the last entry
			// ends the list.
			padview[0] = PadView.GetInstance("IMPORT                          ", 0, 0, 0, 1, 'B', ' ', WIa, "WIa");
			padview[1] = PadView.GetInstance("IMPGRP                          ", 0, 0, 10, 2, 'G', ' ', WIa, "Impgrp_MA");
			padview[2] = PadView.GetInstance("IMPWRK                          ", 0, 0, 0, 3, 'V', ' ', WIa, null);
			padview[3] = PadView.GetInstance("DATATYPES                       ", 0, 0, 0, 4, 'E', ' ', WIa, null);
			padview[4] = PadView.GetInstance("FIXEDTEXT                       ", 250, 0, 0, 4, 'P', 'T', WIa, "ImpwrkDatatypesFixedtext");
			padview[5] = PadView.GetInstance("EXPORT                          ", 0, 0, 0, 1, 'B', ' ', WOa, "WOa");
			padview[6] = PadView.GetInstance("EXPGRP                          ", 0, 0, 10, 2, 'G', ' ', WOa, "Expgrp_MA");
			padview[7] = PadView.GetInstance("EXPWRK                          ", 0, 0, 0, 3, 'V', ' ', WOa, null);
			padview[8] = PadView.GetInstance("DATATYPES                       ", 0, 0, 0, 4, 'E', ' ', WOa, null);
			padview[9] = PadView.GetInstance("FIXEDTEXT                       ", 250, 0, 0, 4, 'P', 'T', WOa, "ExpwrkDatatypesFixedtext");
			padview[10] = PadView.GetInstance("******** BOTTOM OF DATA ********", 0, 0, 0, 0, 'Z', ' ', WOa, null);
		} //end method padview_init

		public void f_458917_rgvc() {
			// The overflow flag is set before throwing, so the catch in _Execute finds a non-clean
			// record and keeps the status set here.
			if  (Expgrp_PS_002 > 10 || Expgrp_PS_002 < 1) {
				Globdata.GetErrorData().SetViewOverflow('Y');
				throw new ABException();
			} //end if
			
		} //end method f_458917_rgvc

	} //end class A0001461
} //end package lorrevex
