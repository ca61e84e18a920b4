/*
 * Runs an action block that, for each used row of the import group, sets the export row with the
 * same subscript to text that TIRFCCAT builds from the prefix "SUB 2  - " and TIRFCHR's text for
 * the row number. It then passes the export rows to the A0001461 action block, copies that block's
 * result back and sets a processing-ok exit state. Execute stores the runtime parameters, global
 * data and views, and _Execute runs f_589845_init and then f_589845. Before each statement the
 * body records a statement number and calls f_0_trace: code 8 skips the statement and code 20
 * aborts with ABException. After each runtime call, a non-blank status, error flag or
 * view-overflow flag also aborts with ABException.
 */
using System;
using bravavia.gen.abrt;
using bravavia.gen.abrt.functions;
using bravavia.gen.idms;

using bravavia.gen.vwrt;
using bravavia.gen.vwrt.types;
using bravavia.gen.abrt.db;
using bravavia.gen.abrt.serialize;
using bravavia.gen.abrt.dialog;
using bravavia.gen.abrt.trace;

namespace lorrevex
{
public class EXAMPLE9: ABBase
{
	// CONST Statements
	public const int ex_ProcessingOk001 = 65763;
	/// <summary>
	/// Row capacities of the group views. f_327845_rgvc checks the export subscript against
	/// Expgrp_MM_002.
	/// </summary>
	public const int Impgrp_MM_001 = 10;
	public const int Expgrp_MM_002 = 10;
	public const int Impgrp_MM_003 = 10;
	public const int Expgrp_MM_004 = 10;

	// Local Imports
	EXAMPLE9_IA WIa;

	// Local Exports
	EXAMPLE9_OA WOa;

	// Local Exports - CopyOut
	A0001461_IA A0001461Ia;
	A0001461_OA A0001461Oa;

	// Function Predefined Imports/Exports
	bool Impgrp_FL_001;
	/// <summary>
	/// PS fields are 1-based subscripts into the groups.
	/// </summary>
	int Impgrp_PS_001;
	bool Impgrp_RF_001;
	bool Expgrp_FL_002;
	int Expgrp_PS_002;
	bool Expgrp_RF_002;
	bool Impgrp_FL_003;
	int Impgrp_PS_003;
	bool Impgrp_RF_003;
	bool Expgrp_FL_004;
	int Expgrp_PS_004;
	bool Expgrp_RF_004;

	/// <summary>
	/// Hold the results of TIRFCHR and TIRFCCAT. Each is reset before its call so the previous
	/// row's text does not carry over.
	/// </summary>
	private StringAttr Workarea001Oa_output_string_FP_001 = StringAttr.GetInstance();
	private StringAttr TextnumOa_ExportTextnumString_FP_010 = StringAttr.GetInstance();
	private DoubleAttr TextnumIa_ImportTextnumNumber_FP_011 = DoubleAttr.GetInstance();
	private StringAttr ConcatIa_ImportConcatString1_FP_012 = StringAttr.GetInstance();
	private StringAttr ConcatIa_ImportConcatString2_FP_012 = StringAttr.GetInstance();

	// IEF Section Logic
	int by___0000262211;
	/// <summary>
	/// Set once from WIa.Impgrp_MA before the loop starts, so changes to the count inside the loop
	/// do not change how many rows are visited.
	/// </summary>
	int limit___0000262211;
	bool func_0000589845_esc_flag;
	bool while_0000262211_esc_flag;

	/// <summary>
	/// Code from the latest TIRTRCE call: 8 skips the current statement, and 20 has already raised
	/// ABException.
	/// </summary>
	int trace_ret_code;

	// PadView Methods
	PadView[] padview = new PadView[11];


	/// <summary>
	/// Must match the number of lines initPadText fills, indexes 0 to 26.
	/// </summary>
	private const int PADTEXT_SIZE = 27;

	// Object Padtext
	private static PadText[] initPadText() {
		// Statement listing handed to TIRTRCE on every trace call, together with padview.
		PadText[] retPadText = new PadText[PADTEXT_SIZE];
		retPadText[0] = PadText.GetInstance(0, "+->   EXAMPLE_5_SUBORDINATE_2           10/23/2007  14:27");
		retPadText[1] = PadText.GetInstance(0, "!       IMPORTS:");
		retPadText[2] = PadText.GetInstance(0, "!         Group View (10) impgrp");
		retPadText[3] = PadText.GetInstance(0, "!           Work View impwrk datatypes (Transient, Optional, Import only)");
		retPadText[4] = PadText.GetInstance(0, "!             fixedtext");
		retPadText[5] = PadText.GetInstance(0, "!       EXPORTS:");
		retPadText[6] = PadText.GetInstance(0, "!         Group View (10) expgrp");
		retPadText[7] = PadText.GetInstance(0, "!           Work View expwrk datatypes (Transient, Export only)");
		retPadText[8] = PadText.GetInstance(0, "!             fixedtext");
		retPadText[9] = PadText.GetInstance(0, "!");
		retPadText[10] = PadText.GetInstance(0, "!     PROCEDURE STATEMENTS");
		retPadText[11] = PadText.GetInstance(0, "!");
		retPadText[12] = PadText.GetInstance(1, "!  NOTE: ");
		retPadText[13] = PadText.GetInstance(1, "!  RGV example - subordinate 1");
		retPadText[14] = PadText.GetInstance(2, "!  COMMAND IS \"SUB 2\"");
		retPadText[15] = PadText.GetInstance(3, "!  +=>FOR SUBSCRIPT OF impgrp FROM 1 TO LAST OF impgrp BY 1");
		retPadText[16] = PadText.GetInstance(4, "!  !  SET SUBSCRIPT OF expgrp TO SUBSCRIPT OF impgrp ");
		retPadText[17] = PadText.GetInstance(5, "!  !  SET expwrk datatypes fixedtext TO concat(\"SUB 2  - \", textnum(SUBSCRIPT OF impgrp)) ");
		retPadText[18] = PadText.GetInstance(3, "!  +--");
		retPadText[19] = PadText.GetInstance(6, "!   ");
		retPadText[20] = PadText.GetInstance(7, "!  USE example_5_subordinate_3");
		retPadText[21] = PadText.GetInstance(7, "!     WHICH IMPORTS: Group View  expgrp");
		retPadText[22] = PadText.GetInstance(7, "!     WHICH EXPORTS: Group View  expgrp");
		retPadText[23] = PadText.GetInstance(8, "!   ");
		retPadText[24] = PadText.GetInstance(9, "!  EXIT STATE IS processing_ok");
		retPadText[25] = PadText.GetInstance(0, "+---");
		retPadText[26] = PadText.GetInstance(-1, "************************* BOTTOM OF DATA *************************");
		return retPadText;
	}

	PadText[] padtext = initPadText();


	public EXAMPLE9(): base() {
		IefCGenRlse = "AllFusion(R) Gen r7.6";
		IsCopyright = "Copyright (c) 2007 CA.  All rights reserved.";
		IefCGenDate = "2007/10/23";
		IefCGenTime = "14:27:43";
		IefCGenEncy = "9.1.A5";
		IefCGenUserId = "genusr01";
		IefCGenModel = "DTU LAB EXAMPLES";
		IefCGenSubset = "ALL";
		IefCGenName = "EXAMPLE_5_SUBORDINATE_2";
		NestingLevel = 0;
		ValChkDeadlockTimeout = false;
		ValChkDBError = false;
	}

	/// <summary>
	/// The views belong to the caller, and results are written straight into export_view.
	/// </summary>
	public void Execute(object in_runtime_parm1,
	IRuntimePStepContext in_runtime_parm2, GlobData in_globdata, EXAMPLE9_IA import_view, EXAMPLE9_OA export_view) {
		IefRuntimeParm1 = in_runtime_parm1;
		IefRuntimeParm2 = in_runtime_parm2;
		Globdata  = in_globdata;
		WIa = import_view;
		WOa = export_view;
		_Execute();
	}

	private void _Execute() {
		NestingLevel++;
		try {
			f_589845_init();
			f_589845();
		}                                                                                                //@VEIF583196
		catch (Exception e) {                                                                            //@VEIF583196
			// Only the first error is recorded. If a status or flag is already set, for example by
			// f_327845_rgvc before it throws, the error data is left as is. The exception is not
			// rethrown, so the caller sees the failure only through Globdata.
			if (Globdata.GetErrorData().GetStatus() == "  " &&                                           //@VEIF583196
				Globdata.GetErrorData().GetErrorEncountered() == ' ' &&                                  //@VEIF583196
				Globdata.GetErrorData().GetViewOverflow() == ' ') {                                      //@VEIF583196
				Globdata.GetErrorData().SetStatus("FE");                                                 //@VEIF583196
				Globdata.GetErrorData().SetLastStatus("UE");                                             //@VEIF583196
				Globdata.GetErrorData().SetErrorEncountered('Y');                                        //@VEIF583196
				Globdata.GetErrorData().SetErrorMessage(e);                                              //@VEIF583196
			}                                                                                            //@VEIF583196
		}                                                                                                //@VEIF583196
		NestingLevel--;
		// A final trace runs under statement number "9999999999", and the previous number is
		// restored afterwards. An ABException from this trace is ignored.
		string tmpCurrSTMT = Globdata.GetStateData().GetLastStatementNumber();
		Globdata.GetStateData().SetLastStatementNumber("9999999999");
		try {
			f_0_trace();
		}
		catch (ABException) {}
		Globdata.GetStateData().SetLastStatementNumber(tmpCurrSTMT);
	}

	public void f_589845() {
		func_0000589845_esc_flag = false;
		Globdata.GetStateData().SetCurrentABId("0000589845");
		Globdata.GetStateData().SetCurrentABName("EXAMPLE_5_SUBORDINATE_2");
		// Rebuilt on every run so the trace descriptions point at the current WIa and WOa.
		padview_init();
		// STMT=0000000000
		Globdata.GetStateData().SetLastStatementNumber("0000000000");
		f_0_trace();

		// COMMAND IS "SUB 2"
		// STMT=0000000002
		Globdata.GetStateData().SetLastStatementNumber("0000000002");
		f_0_trace();
		if (trace_ret_code != 8) {
			Globdata.GetStateData().SetCommand("SUB 2");
		}
		// FOR SUBSCRIPT OF impgrp FROM 1 TO LAST OF impgrp BY 1
		// STMT=0000000003
		Globdata.GetStateData().SetLastStatementNumber("0000000003");
		f_0_trace();
		if (trace_ret_code != 8) {
			while_0000262211_esc_flag = false;
			// Visits rows 1 to the imported count. With Impgrp_MA 3 it runs for rows 1, 2 and 3,
			// and with 0 it runs for none.
			Impgrp_PS_001 = 1;
			limit___0000262211 = WIa.Impgrp_MA;
			by___0000262211 = 1;
			while (Impgrp_PS_001 <= limit___0000262211 && !while_0000262211_esc_flag) {
				// Stops at the group capacity: with an imported count of 12, the loop ends after
				// row 10.
				if (!(Impgrp_PS_001 <= 10 && Impgrp_PS_001 >= 1)) break;
				if (Impgrp_PS_001 > WIa.Impgrp_MA && Impgrp_PS_001 <= 10)
					WIa.Impgrp_MA = bravavia.gen.vwrt.types.IntAttr.ValueOf(Impgrp_PS_001);

				// SET SUBSCRIPT OF expgrp TO SUBSCRIPT OF impgrp
				// STMT=0000000004
				Globdata.GetStateData().SetLastStatementNumber("0000000004");
				f_0_trace();
				if (trace_ret_code != 8) {
					// The export subscript copies the import subscript through TIRD2DEC with 0
					// decimals and no rounding. Writing row 3 raises Expgrp_MA to at least 3.
					Expgrp_PS_002 = (int)TIRD2DEC.Execute1((double)Impgrp_PS_001, 0,
						TIRD2DEC.ROUND_NONE, 0);
					if (Expgrp_PS_002 > WOa.Expgrp_MA && Expgrp_PS_002 <= 10)
						WOa.Expgrp_MA = bravavia.gen.vwrt.types.IntAttr.ValueOf(Expgrp_PS_002);
				}
				// SET expwrk datatypes fixedtext TO concat("SUB 2  - ", textnum(SUBSCRIPT OF impgrp))
				// STMT=0000000005
				Globdata.GetStateData().SetLastStatementNumber("0000000005");
				f_0_trace();
				if (trace_ret_code != 8) {
					// The error flag is cleared before each runtime call so the check that follows
					// reflects only that call.
					BaseAttr.Reset(TextnumOa_ExportTextnumString_FP_010);
					Globdata.GetErrorData().SetErrorEncountered(' ');
					TIRFCHR.Execute(IefRuntimeParm1, IefRuntimeParm2,
						Globdata, (double)Impgrp_PS_001,
						TextnumOa_ExportTextnumString_FP_010);

					if (!(Globdata.GetErrorData().GetStatus() == "  " &&
					Globdata.GetErrorData().GetErrorEncountered() == ' ' && Globdata.GetErrorData().GetViewOverflow() == ' '))
					{
						throw new ABException();
					}

					BaseAttr.Reset(Workarea001Oa_output_string_FP_001);
					Globdata.GetErrorData().SetErrorEncountered(' ');
					TIRFCCAT.Execute(IefRuntimeParm1, IefRuntimeParm2,
						Globdata, "SUB 2  - " ,
						TextnumOa_ExportTextnumString_FP_010.Get() ,
						Workarea001Oa_output_string_FP_001);

					if (!(Globdata.GetErrorData().GetStatus() == "  " &&
					Globdata.GetErrorData().GetErrorEncountered() == ' ' && Globdata.GetErrorData().GetViewOverflow() == ' '))
					{
						throw new ABException();
					}

					// Subscripts are 1-based, hence the index minus one. The text is fixed to
					// length 250, and f_327845_rgvc then checks the export subscript.
					WOa.ExpwrkDatatypesFixedtext[Expgrp_PS_002-1] = bravavia.gen.vwrt.types.FixedStringAttr.ValueOf(Workarea001Oa_output_string_FP_001.Get(), 250);
					f_327845_rgvc();
				}
				// ENDFOR
				Globdata.GetStateData().SetLastStatementNumber("0000000003");
				// The subscript advances before the closing trace. A trace code of 8 at that point
				// ends the loop.
				Impgrp_PS_001 = Impgrp_PS_001 + by___0000262211;
				Globdata.GetStateData().SetLastStatementNumber("0000000003");
				f_0_trace();
				if (trace_ret_code == 8) break;
			}
			// A loop that ends past row 10 would leave the subscript at 11, so it is clamped to
			// 10.
			if (Impgrp_PS_001 > 10)
				Impgrp_PS_001 = 10;
		}
		// USE example_5_subordinate_3
		// STMT=0000000007
		Globdata.GetStateData().SetLastStatementNumber("0000000007");
		f_0_trace();
		if (trace_ret_code != 8) {
			// Both views come from the runtime by type name and go back to their pools through
			// FreeInstance after the call.
			A0001461Ia = (A0001461_IA)IefRuntimeParm2.GetInstance(
				typeof(A0001461).Assembly, "lorrevex.A0001461_IA");
			A0001461Oa = (A0001461_OA)IefRuntimeParm2.GetInstance(
				typeof(A0001461).Assembly, "lorrevex.A0001461_OA");
			// Passes the used rows across and blanks the rest: with Expgrp_MA 4, rows 1 to 4 are
			// copied and rows 5 to 10 become a single space.
			A0001461Ia.Impgrp_MA = bravavia.gen.vwrt.types.IntAttr.ValueOf(WOa.Expgrp_MA);
			for (Adim1 = 1; Adim1 <= WOa.Expgrp_MA ; Adim1 = Adim1 + 1) {
				{
					A0001461Ia.ImpwrkDatatypesFixedtext[Adim1-1] = bravavia.gen.vwrt.types.FixedStringAttr.ValueOf(WOa.ExpwrkDatatypesFixedtext[Adim1-1], 250);
				}
			}
			for (Adim1 = (WOa.Expgrp_MA + 1); Adim1 <= 10 ; Adim1 = Adim1 + 1) {
				{
					A0001461Ia.ImpwrkDatatypesFixedtext[Adim1-1] = " ";
				}
			}

			Globdata.GetErrorData().SetErrorEncountered(' ');
			// Runs the "Execute" method of lorrevex.A0001461 with the two views.
			IefRuntimeParm2.UseActionBlock(typeof(A0001461).Assembly, "lorrevex.A0001461", 
				"Execute", A0001461Ia, A0001461Oa);

			if (!(Globdata.GetErrorData().GetStatus() == "  " &&
			Globdata.GetErrorData().GetErrorEncountered() == ' ' && 
			Globdata.GetErrorData().GetViewOverflow() == ' ')) {
				throw new ABException();
			}

			// Sets the block identity and statement number again, so later trace and error data
			// refer to this block.
			Globdata.GetStateData().SetCurrentABId("0000917507");
			Globdata.GetStateData().SetCurrentABName("EXAMPLE_5_SUBORDINATE_2");
			Globdata.GetStateData().SetLastStatementNumber("0000000007");

			// Takes the returned count and copies that many rows back. Rows beyond it keep their
			// earlier values in WOa.
			WOa.Expgrp_MA = bravavia.gen.vwrt.types.IntAttr.ValueOf(A0001461Oa.Expgrp_MA);
			for (Adim1 = 1; Adim1 <= WOa.Expgrp_MA ; Adim1 = Adim1 + 1) {
				{
					WOa.ExpwrkDatatypesFixedtext[Adim1-1] = bravavia.gen.vwrt.types.FixedStringAttr.ValueOf(A0001461Oa.ExpwrkDatatypesFixedtext[Adim1-1], 250);
				}
			}
			// Both references are cleared because the pooled instances may be handed out again.
			A0001461Ia.FreeInstance();
			A0001461Ia = null;
			A0001461Oa.FreeInstance();
			A0001461Oa = null;
		}
		// EXIT STATE IS processing_ok
		// STMT=0000000009
		Globdata.GetStateData().SetLastStatementNumber("0000000009");
		f_0_trace();
		if (trace_ret_code != 8) {
			// Sets the exit state constant, the info message and message type 'I', and clears the
			// rollback request.
			Globdata.GetStateData().SetExitState(ex_ProcessingOk001);
			Globdata.GetStateData().SetExitInfoMsg("PROCESSING OK");
			Globdata.GetErrorData().SetRollbackRequested(' ');
			Globdata.GetStateData().SetExitMsgType('I');
		}
	}

	// IEF PROC init procedure
	public void f_589845_init() {
		// The export group starts empty on every run, whatever the caller passed in: count 0, all
		// ten rows a single space, and every subscript 1.
		WOa.Expgrp_MA = 0;
		for (Expgrp_PS_002 = 1; Expgrp_PS_002 <= 10 ; Expgrp_PS_002 = Expgrp_PS_002 + 1) {
			{
				WOa.ExpwrkDatatypesFixedtext[Expgrp_PS_002-1] = " ";
			}
		}
		Impgrp_PS_001 = 1;
		Expgrp_PS_002 = 1;
		Impgrp_PS_003 = 1;
		Expgrp_PS_004 = 1;
	}

	// F_0_TRACE MACRO
	public void f_0_trace() {
			// Passes the listing and the view descriptions to TIRTRCE. Code 20 raises ABException,
			// which _Execute turns into error status, and any other code is kept in trace_ret_code
			// for the statement guards.
			trace_ret_code = TIRTRCE.Execute (
							IefRuntimeParm1, IefRuntimeParm2, Globdata, 
							padtext, padview);
		if (trace_ret_code == 20) {
			throw new ABException();
		}
	}

	// PadView init code
	public void padview_init() {
		// Describes the import and export views to the trace runtime. Entries point at WIa or WOa
		// and name the members holding the group count and the text array.
		padview[0] = PadView.GetInstance ("IMPORT                          ", 
			0, 0, 0, (short)1, 'B', ' ', WIa, "WIa");
		padview[1] = PadView.GetInstance ("IMPGRP                          ", 
			0, 0, 10, (short)2, 'G', ' ', WIa, "Impgrp_MA");
		padview[2] = PadView.GetInstance ("IMPWRK                          ", 
			0, 0, 0, (short)3, 'V', ' ', WIa, null);
		padview[3] = PadView.GetInstance ("DATATYPES                       ", 
			0, 0, 0, (short)4, 'E', ' ', WIa, null);
		padview[4] = PadView.GetInstance ("FIXEDTEXT                       ", 
			250, 0, 0, (short)4, 'P', 'T', WIa, "ImpwrkDatatypesFixedtext");
		padview[5] = PadView.GetInstance ("EXPORT                          ", 
			0, 0, 0, (short)1, 'B', ' ', WOa, "WOa");
		padview[6] = PadView.GetInstance ("EXPGRP                          ", 
			0, 0, 10, (short)2, 'G', ' ', WOa, "Expgrp_MA");
		padview[7] = PadView.GetInstance ("EXPWRK                          ", 
			0, 0, 0, (short)3, 'V', ' ', WOa, null);
		padview[8] = PadView.GetInstance ("DATATYPES                       ", 
			0, 0, 0, (short)4, 'E', ' ', WOa, null);
		padview[9] = PadView.GetInstance ("FIXEDTEXT                       ", 
			250, 0, 0, (short)4, 'P', 'T', WOa, "ExpwrkDatatypesFixedtext");
		padview[10] = PadView.GetInstance ("******** BOTTOM OF DATA ********", 
			0, 0, 0, (short)0, 'Z', ' ', WOa, null);
	}

	public void f_327845_rgvc() {
		// A subscript outside 1 to 10 sets the view-overflow flag before throwing, so _Execute
		// keeps that flag instead of recording a general failure.
		if (!(Expgrp_PS_002 <= Expgrp_MM_002 && Expgrp_PS_002 >= 1)) {
			Globdata.GetErrorData().SetViewOverflow ('Y');
			throw new ABException();
		}
	}

}
}
