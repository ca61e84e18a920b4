/*
 * Runs one action block that reads seven import values (fixed text, varying text, whole number,
 * decimal number, date, time, timestamp) and writes a modified copy of each into the export view.
 * Execute stores the runtime parameters and both views in fields, then _Execute resets the
 * exports, runs the statements, and turns an unexpected exception into error data in Globdata.
 * Before each statement, f_0_trace passes the padtext listing and the padview map of both views to
 * TIRTRCE; a return of 8 skips that statement and 20 aborts the run. Each call to TIRFCCAT,
 * TIRFDDUR, TIRFTDUR or TIRFSDUR clears the encountered flag first and throws ABException if any
 * error indicator is set afterward.
 */
using System;
using bravavia.gen.abrt;
/* Import specific functions*/
using bravavia.gen.abrt.functions;
using bravavia.gen.vwrt;
using bravavia.gen.vwrt.types;
/* Import specific application-level classes*/
using bravavia.gen.abrt.trace;

namespace lorrevex
{
	/**
	 * Generated Code<br>
	 * Generator:      AllFusion Gen<br>
	 * Release:        7.6 Release<br>
	 * Model:          SOLTENIA LAB EXAMPLES (ALL)<br>
	 * Date & Time:    2007-10-23-14.27.43.000000
	 */
	public class EXAMPLE5 : ABBase
	{
		/// <summary>
		/// Fixes the identification values held by the base class; NestingLevel starts at 0 and is
		/// raised and lowered around each run by _Execute.
		/// </summary>
		public EXAMPLE5 () : base()
		{
			this.IefCGenRlse		= "AllFusion(R) Gen r7.6";
			this.IsCopyright		= "Copyright (c) 2007 CA.  All rights reserved.";
			this.IefCGenDate		= "2007/10/23";
			this.IefCGenTime		= "14:27:43";
			this.IefCGenEncy		= "9.1.A5";
			this.IefCGenUserId     = "genuser01";
			this.IefCGenModel		= "SOLTENIA LAB EXAMPLES";
			this.IefCGenSubset		= "ALL";
			this.IefCGenName		= "EXAMPLE_3_SUBORDINATE";
			this.NestingLevel	=	0;
			this.ValChkDeadlockTimeout	= false;
			this.ValChkDBError				= false;
		}

		public void Execute( System.Object in_runtime_parm1, bravavia.gen.abrt.IRuntimePStepContext in_runtime_parm2, bravavia.gen.abrt.GlobData in_globdata, EXAMPLE5_IA import_view, EXAMPLE5_OA export_view)
		{
			// All five arguments must be stored before _Execute, because the init, statement and
			// trace methods read them only from these fields.
			IefRuntimeParm1 = in_runtime_parm1;
			IefRuntimeParm2 = in_runtime_parm2;
			Globdata = in_globdata;
			WIa = import_view;
			WOa = export_view;
			_Execute();
		}
		private void _Execute() {
			// The level is raised before the body and lowered after the catch, so it returns to
			// its earlier value whether the body finishes or throws.
			NestingLevel++;
			try {
				f_327701_init();
				f_327701();
			} catch (System.Exception e) {
				// Error data is written only while all three indicators are still blank. An
				// ABException thrown after a failed helper call therefore keeps that helper's own
				// status. A trace abort with code 20 on clean error data is recorded as status
				// "FE", last status "UE".
				if (this.Globdata.GetErrorData().GetStatus() == "  " && this.Globdata.GetErrorData().GetErrorEncountered() == ' ' && this.Globdata.GetErrorData().GetViewOverflow() == ' ') {
					this.Globdata.GetErrorData().SetStatus("FE");
					this.Globdata.GetErrorData().SetLastStatus("UE");
					this.Globdata.GetErrorData().SetErrorEncountered('Y');
					this.Globdata.GetErrorData().SetErrorMessage(e);
				}
			}
			NestingLevel--;
			// The closing trace runs under the statement number "9999999999". The previous number
			// is saved and restored afterward so that error handling still sees the last real
			// statement.
			String lastStmtNum = this.Globdata.GetStateData().GetLastStatementNumber();
			this.Globdata.GetStateData().SetLastStatementNumber("9999999999");
			try {
				this.f_0_trace();
			} catch (ABException) {
			}
			this.Globdata.GetStateData().SetLastStatementNumber(lastStmtNum);
		}

		public void f_327701()
		{
			func_0000327701_esc_flag = false;
			// Current id and name are published in the shared state data before any trace call, so
			// TIRTRCE can report which block is running.
			this.Globdata.GetStateData().SetCurrentABId("0000327701");
			this.Globdata.GetStateData().SetCurrentABName("EXAMPLE_3_SUBORDINATE");
			// padview must be rebuilt on each run because its entries capture the WIa and WOa
			// references that Execute has just replaced.
			padview_init();
			this.Globdata.GetStateData().SetLastStatementNumber("0000000000");
			f_0_trace();
			this.Globdata.GetStateData().SetLastStatementNumber("0000000002");
			f_0_trace();
			// A trace return of 8 skips this statement, leaving the export default set by
			// f_327701_init. The same test guards every statement below.
			bool boolTemp_2 = trace_ret_code == 8;
			if(!(boolTemp_2))
			{
				// The work string is shared by both concatenation steps, so it is reset before
				// each use to drop text left from the earlier call.
				BaseAttr.Reset(Workarea001Oa_output_string_FP_001);
				this.Globdata.GetErrorData().SetErrorEncountered(' ');
				TIRFCCAT.Execute(IefRuntimeParm1, (IRuntimePStepContext)IefRuntimeParm2, Globdata, "mod-", WIa.ImpwrkDatatypesFixedtext, Workarea001Oa_output_string_FP_001);
				// Any non-blank status, encountered flag or overflow flag counts as failure. The
				// throw then ends the remaining statements, and _Execute's catch leaves that error
				// data as it is.
				boolTemp_2 = this.Globdata.GetErrorData().GetStatus() != "  " || this.Globdata.GetErrorData().GetErrorEncountered() != ' ' || this.Globdata.GetErrorData().GetViewOverflow() != ' ';
				if(boolTemp_2)
				{
					throw new ABException();
				}
				// The work string's value is placed into a fixed-text attribute of length 250,
				// matching the FIXEDTEXT length of 250 listed in padview_init.
				WOa.ExpwrkDatatypesFixedtext =FixedStringAttr.ValueOf(Workarea001Oa_output_string_FP_001.Get(), (int)(250));
			}
			this.Globdata.GetStateData().SetLastStatementNumber("0000000003");
			f_0_trace();
			boolTemp_2 = trace_ret_code == 8;
			if(!(boolTemp_2))
			{
				BaseAttr.Reset(Workarea001Oa_output_string_FP_001);
				this.Globdata.GetErrorData().SetErrorEncountered(' ');
				TIRFCCAT.Execute(IefRuntimeParm1, (IRuntimePStepContext)IefRuntimeParm2, Globdata, "mod-", WIa.ImpwrkDatatypesVaryingtext, Workarea001Oa_output_string_FP_001);
				boolTemp_2 = this.Globdata.GetErrorData().GetStatus() != "  " || this.Globdata.GetErrorData().GetErrorEncountered() != ' ' || this.Globdata.GetErrorData().GetViewOverflow() != ' ';
				if(boolTemp_2)
				{
					throw new ABException();
				}
				// Same steps as the fixed-text statement, with the result built as a varying
				// string capped at 250.
				WOa.ExpwrkDatatypesVaryingtext =StringAttr.ValueOf(Workarea001Oa_output_string_FP_001.Get(), (short)250);
			}
			this.Globdata.GetStateData().SetLastStatementNumber("0000000004");
			f_0_trace();
			boolTemp_2 = trace_ret_code == 8;
			// The 0 and 7 passed to TIRD2DEC match the 0-decimal, 7-digit shape that padview_init
			// gives WHOLENUMBER. For example, an import of 41 passes 42.0, which is cast to the
			// int 42.
			if(!(boolTemp_2))
				WOa.ExpwrkDatatypesWholenumber =IntAttr.ValueOf((int)TIRD2DEC.Execute1(1.0D + WIa.ImpwrkDatatypesWholenumber, 0, TIRD2DEC.ROUND_NONE, 7));
			this.Globdata.GetStateData().SetLastStatementNumber("0000000005");
			f_0_trace();
			boolTemp_2 = trace_ret_code == 8;
			// Same pattern as the whole number, using 3 decimals and 5 digits as listed for
			// DECIMALNUMBER. For example, 1.250 passes 2.250.
			if(!(boolTemp_2))
				WOa.ExpwrkDatatypesDecimalnumber = DoubleAttr.ValueOf(TIRD2DEC.Execute1(1.0D + WIa.ImpwrkDatatypesDecimalnumber, 3, TIRD2DEC.ROUND_NONE, 5));
			this.Globdata.GetStateData().SetLastStatementNumber("0000000006");
			f_0_trace();
			boolTemp_2 = trace_ret_code == 8;
			if(!(boolTemp_2))
			{
				// The date holder is created on first use and kept for later runs, but reset every
				// time so no earlier value leaks in.
				if(duration_DR_001 == null)
					duration_DR_001 = DateAttr.GetInstance();
				((BaseAttr)duration_DR_001).Reset();
				this.Globdata.GetErrorData().SetErrorEncountered(' ');
				// Of the three flag/amount pairs passed here, only the third is 'Y' with 1. The
				// trace text for statement 6 describes this step as adding 1 DAYS.
				TIRFDDUR.Execute(IefRuntimeParm1, (IRuntimePStepContext)IefRuntimeParm2, Globdata, WIa.ImpwrkDatatypesDate, 'N', 0, 'N', 0, 'Y', 1, false, duration_DR_001);
				boolTemp_2 = this.Globdata.GetErrorData().GetStatus() != "  " || this.Globdata.GetErrorData().GetErrorEncountered() != ' ' || this.Globdata.GetErrorData().GetViewOverflow() != ' ';
				if(boolTemp_2)
				{
					throw new ABException();
				}
				WOa.ExpwrkDatatypesDate =DateAttr.ValueOf(duration_DR_001.Get());
			}
			this.Globdata.GetStateData().SetLastStatementNumber("0000000007");
			f_0_trace();
			boolTemp_2 = trace_ret_code == 8;
			if(!(boolTemp_2))
			{
				if(duration_DR_002 == null)
					duration_DR_002 = TimeAttr.GetInstance();
				((BaseAttr)duration_DR_002).Reset();
				this.Globdata.GetErrorData().SetErrorEncountered(' ');
				// Here the first pair is 'Y' with 1. The trace text for statement 7 describes this
				// step as adding 1 HOURS.
				TIRFTDUR.Execute(IefRuntimeParm1, (IRuntimePStepContext)IefRuntimeParm2, Globdata, WIa.ImpwrkDatatypesTime, 'Y', 1, 'N', 0, 'N', 0, false, duration_DR_002);
				boolTemp_2 = this.Globdata.GetErrorData().GetStatus() != "  " || this.Globdata.GetErrorData().GetErrorEncountered() != ' ' || this.Globdata.GetErrorData().GetViewOverflow() != ' ';
				if(boolTemp_2)
				{
					throw new ABException();
				}
				WOa.ExpwrkDatatypesTime =TimeAttr.ValueOf(duration_DR_002.Get());
			}
			this.Globdata.GetStateData().SetLastStatementNumber("0000000008");
			f_0_trace();
			boolTemp_2 = trace_ret_code == 8;
			if(!(boolTemp_2))
			{
				if(duration_DR_003 == null)
					duration_DR_003 =TimestampAttr.GetInstance();
				((BaseAttr)duration_DR_003).Reset();
				this.Globdata.GetErrorData().SetErrorEncountered(' ');
				// Seven flag/amount pairs are passed, and only the last is 'Y' with 1. The trace
				// text for statement 8 describes this step as adding 1 MICROSECONDS.
				TIRFSDUR.Execute(IefRuntimeParm1, (IRuntimePStepContext)IefRuntimeParm2, Globdata, WIa.ImpwrkDatatypesTimestamp, 'N', 0, 'N', 0, 'N', 0, 'N', 0, 'N', 0, 'N', 0, 'Y', 1, false, duration_DR_003);
				boolTemp_2 = this.Globdata.GetErrorData().GetStatus() != "  " || this.Globdata.GetErrorData().GetErrorEncountered() != ' ' || this.Globdata.GetErrorData().GetViewOverflow() != ' ';
				if(boolTemp_2)
				{
					throw new ABException();
				}
				WOa.ExpwrkDatatypesTimestamp =TimestampAttr.ValueOf(duration_DR_003.Get());
			}
		}

		public void f_327701_init()
		{
			if(NestingLevel < 2)
			{
			}
			// Every export gets a default before any statement runs, so outputs skipped by trace
			// code 8 or cut short by an exception hold these values. The timestamp default is
			// twenty zeros, matching the TIMESTAMP length of 20.
			WOa.ExpwrkDatatypesFixedtext = " ";
			WOa.ExpwrkDatatypesVaryingtext = "";
			WOa.ExpwrkDatatypesWholenumber = 0;
			WOa.ExpwrkDatatypesDecimalnumber = 0.0D;
			WOa.ExpwrkDatatypesDate =0;
			WOa.ExpwrkDatatypesTime =0;
			WOa.ExpwrkDatatypesTimestamp = "00000000000000000000";
		}

		public void f_0_trace()
		{
			// The return code is kept in a field because each statement in f_327701 tests it right
			// after this call.
			trace_ret_code = TIRTRCE.Execute(IefRuntimeParm1, IefRuntimeParm2, Globdata, padtext, padview);
			if(trace_ret_code == 20)
			{
				// Code 20 aborts the run by throwing ABException, which the catch in _Execute
				// handles.
				throw new ABException();
			}
		}
		/// <summary>
		/// Builds the 33-line listing that TIRTRCE receives. The first argument of each line is the
		/// statement number it belongs to: entries 24 to 30 carry 2 to 8, matching the
		/// SetLastStatementNumber calls. Entry 32 uses -1 and closes the list.
		/// </summary>
		static private PadText[] initPadText()
		{
			PadText[] padTexts = new PadText[ PADTEXT_SIZE ];
			padTexts[0] = PadText.GetInstance(0, "+->   EXAMPLE_3_SUBORDINATE             10/23/2007  14:27");
			padTexts[1] = PadText.GetInstance(0, "!       IMPORTS:");
			padTexts[2] = PadText.GetInstance(0, "!         Work View impwrk datatypes (Transient, Optional, Import only)");
			padTexts[3] = PadText.GetInstance(0, "!           fixedtext");
			padTexts[4] = PadText.GetInstance(0, "!           varyingtext");
			padTexts[5] = PadText.GetInstance(0, "!           wholenumber");
			padTexts[6] = PadText.GetInstance(0, "!           decimalnumber");
			padTexts[7] = PadText.GetInstance(0, "!           date");
			padTexts[8] = PadText.GetInstance(0, "!           time");
			padTexts[9] = PadText.GetInstance(0, "!           timestamp");
			padTexts[10] = PadText.GetInstance(0, "!       EXPORTS:");
			padTexts[11] = PadText.GetInstance(0, "!         Work View expwrk datatypes (Transient, Export only)");
			padTexts[12] = PadText.GetInstance(0, "!           fixedtext");
			padTexts[13] = PadText.GetInstance(0, "!           varyingtext");
			padTexts[14] = PadText.GetInstance(0, "!           wholenumber");
			padTexts[15] = PadText.GetInstance(0, "!           decimalnumber");
			padTexts[16] = PadText.GetInstance(0, "!           date");
			padTexts[17] = PadText.GetInstance(0, "!           time");
			padTexts[18] = PadText.GetInstance(0, "!           timestamp");
			padTexts[19] = PadText.GetInstance(0, "!");
			padTexts[20] = PadText.GetInstance(0, "!     PROCEDURE STATEMENTS");
			padTexts[21] = PadText.GetInstance(0, "!");
			padTexts[22] = PadText.GetInstance(1, "!  NOTE: ");
			padTexts[23] = PadText.GetInstance(1, "!  Modifies each attribute in the import view and returns.");
			padTexts[24] = PadText.GetInstance(2, "!  SET expwrk datatypes fixedtext TO concat(\"mod-\", impwrk datatypes fixedtext) ");
			padTexts[25] = PadText.GetInstance(3, "!  SET expwrk datatypes varyingtext TO concat(\"mod-\", impwrk datatypes varyingtext) ");
			padTexts[26] = PadText.GetInstance(4, "!  SET expwrk datatypes wholenumber TO 1 + impwrk datatypes wholenumber ");
			padTexts[27] = PadText.GetInstance(5, "!  SET expwrk datatypes decimalnumber TO 1 + impwrk datatypes decimalnumber ");
			padTexts[28] = PadText.GetInstance(6, "!  SET expwrk datatypes date TO impwrk datatypes date + 1 DAYS  ");
			padTexts[29] = PadText.GetInstance(7, "!  SET expwrk datatypes time TO impwrk datatypes time + 1 HOURS  ");
			padTexts[30] = PadText.GetInstance(8, "!  SET expwrk datatypes timestamp TO impwrk datatypes timestamp + 1 MICROSECONDS  ");
			padTexts[31] = PadText.GetInstance(0, "+---");
			padTexts[32] = PadText.GetInstance(-1, "************************* BOTTOM OF DATA *************************");
			return padTexts;
		}
		public void padview_init()
		{
			// Each entry gives a padded name, a length, a decimal count, a level from 0 to 3, two
			// type characters, the view it reads, and the property name in that view. Entries 0 to
			// 9 describe WIa and entries 10 to 19 describe WOa.
			padview[0] = PadView.GetInstance("IMPORT                          ", 0, 0, 0, (short)1,'B', ' ', (IView) WIa, "WIa");
			padview[1] = PadView.GetInstance("IMPWRK                          ", 0, 0, 0, (short)2,'V', ' ', (IView) WIa, null);
			padview[2] = PadView.GetInstance("DATATYPES                       ", 0, 0, 0, (short)3,'E', ' ', (IView) WIa, null);
			padview[3] = PadView.GetInstance("FIXEDTEXT                       ", 250, 0, 0, (short)3,'P', 'T', (IView) WIa, "ImpwrkDatatypesFixedtext");
			padview[4] = PadView.GetInstance("VARYINGTEXT                     ", 250, 0, 0, (short)3,'P', 'V', (IView) WIa, "ImpwrkDatatypesVaryingtext");
			padview[5] = PadView.GetInstance("WHOLENUMBER                     ", 7, 0, 0, (short)3,'P', 'N', (IView) WIa, "ImpwrkDatatypesWholenumber");
			padview[6] = PadView.GetInstance("DECIMALNUMBER                   ", 5, 3, 0, (short)3,'P', 'N', (IView) WIa, "ImpwrkDatatypesDecimalnumber");
			padview[7] = PadView.GetInstance("DATE                            ", 8, 0, 0, (short)3,'P', 'D', (IView) WIa, "ImpwrkDatatypesDate");
			padview[8] = PadView.GetInstance("TIME                            ", 6, 0, 0, (short)3,'P', 'M', (IView) WIa, "ImpwrkDatatypesTime");
			padview[9] = PadView.GetInstance("TIMESTAMP                       ", 20, 0, 0, (short)3,'P', 'Q', (IView) WIa, "ImpwrkDatatypesTimestamp");
			padview[10] = PadView.GetInstance("EXPORT                          ", 0, 0, 0, (short)1,'B', ' ', (IView) WOa, "WOa");
			padview[11] = PadView.GetInstance("EXPWRK                          ", 0, 0, 0, (short)2,'V', ' ', (IView) WOa, null);
			padview[12] = PadView.GetInstance("DATATYPES                       ", 0, 0, 0, (short)3,'E', ' ', (IView) WOa, null);
			padview[13] = PadView.GetInstance("FIXEDTEXT                       ", 250, 0, 0, (short)3,'P', 'T', (IView) WOa, "ExpwrkDatatypesFixedtext");
			padview[14] = PadView.GetInstance("VARYINGTEXT                     ", 250, 0, 0, (short)3,'P', 'V', (IView) WOa, "ExpwrkDatatypesVaryingtext");
			padview[15] = PadView.GetInstance("WHOLENUMBER                     ", 7, 0, 0, (short)3,'P', 'N', (IView) WOa, "ExpwrkDatatypesWholenumber");
			padview[16] = PadView.GetInstance("DECIMALNUMBER                   ", 5, 3, 0, (short)3,'P', 'N', (IView) WOa, "ExpwrkDatatypesDecimalnumber");
			padview[17] = PadView.GetInstance("DATE                            ", 8, 0, 0, (short)3,'P', 'D', (IView) WOa, "ExpwrkDatatypesDate");
			padview[18] = PadView.GetInstance("TIME                            ", 6, 0, 0, (short)3,'P', 'M', (IView) WOa, "ExpwrkDatatypesTime");
			padview[19] = PadView.GetInstance("TIMESTAMP                       ", 20, 0, 0, (short)3,'P', 'Q', (IView) WOa, "ExpwrkDatatypesTimestamp");
			// The closing entry has level 0 and type 'Z'; the array holds exactly 21 slots for
			// indices 0 to 20.
			padview[20] = PadView.GetInstance("******** BOTTOM OF DATA ********", 0, 0, 0, (short)0,'Z', ' ', (IView) WOa, null);
		}

	    /// <summary>
	    /// Must equal the number of entries initPadText fills, indices 0 to 32.
	    /// </summary>
	    private const int PADTEXT_SIZE = 33;
		EXAMPLE5_IA WIa;
		EXAMPLE5_OA WOa;
		/// <summary>
		/// Receives the text that TIRFCCAT produces before it is copied into the export view.
		/// </summary>
		private StringAttr Workarea001Oa_output_string_FP_001 = StringAttr.GetInstance();
		private StringAttr ConcatIa_ImportConcatString1_FP_015 = StringAttr.GetInstance();
		private StringAttr ConcatIa_ImportConcatString2_FP_015 = StringAttr.GetInstance();
		private PadView[] padview = new PadView[21];
		/// <summary>
		/// Built once per instance by the static initPadText, since the listing never depends on
		/// the views.
		/// </summary>
		private PadText[] padtext = initPadText();
		/// <summary>
		/// These three holders are created on first use in f_327701 and reused, after a reset, on
		/// later runs.
		/// </summary>
		DateAttr duration_DR_001;
		TimeAttr duration_DR_002;
		TimestampAttr duration_DR_003;
		private bool func_0000327701_esc_flag;
		/// <summary>
		/// Set by f_0_trace and read after every trace call; 8 skips the next statement and 20
		/// aborts.
		/// </summary>
		private int    trace_ret_code;
	}
}
