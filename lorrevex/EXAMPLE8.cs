/*
 * Fills a ten-row local group view: for each subscript from 1 to 10 it stores the subscript as a
 * whole number and the text "TEXT" in the work view row, then sets a processing-ok exit state.
 * Execute stores the runtime parameters and global data, and _Execute allocates the local view,
 * initializes it, runs the body f_524309 and makes a closing trace call. Before each statement the
 * body records a statement number and calls f_0_trace. A trace return code of 8 skips that
 * statement, and 20 throws ABException. The padtext and padview arrays are passed to every trace
 * call.
 */
using bravavia.gen.abrt;
using bravavia.gen.abrt.functions;
using bravavia.gen.abrt.session;
using bravavia.gen.abrt.trace;
using System;
using bravavia.gen.vwrt;
using bravavia.gen.vwrt.types;

namespace lorrevex{


public class EXAMPLE8 : ABBase{

	public const int ex_ProcessingOk001 = 65763;

	/// <summary>
	/// Upper bound of the group subscript; rows are stored at index Grp_PS_001 - 1 in the
	/// ten-element arrays of EXAMPLE8_LA, so valid subscripts run from 1 to 10.
	/// </summary>
	public const int Grp_MM_001 = 10;

	/// <summary>
	/// Must match the entries filled in initPadText, indexes 0 through 18.
	/// </summary>
	private const int PADTEXT_SIZE = 19;

	private static PadText[] initPadText()
	{
		PadText	[]a = new PadText[PADTEXT_SIZE];
		a[0]	 = PadText.GetInstance(0, "+->   EXAMPLE_4                         10/23/2007  14:27");
		a[1]	 = PadText.GetInstance(0, "!       LOCALS:");
		a[2]	 = PadText.GetInstance(0, "!         Group View (10) grp");
		a[3]	 = PadText.GetInstance(0, "!           Work View wrk datatypes");
		a[4]	 = PadText.GetInstance(0, "!             fixedtext");
		a[5]	 = PadText.GetInstance(0, "!             wholenumber");
		a[6]	 = PadText.GetInstance(0, "!");
		a[7]	 = PadText.GetInstance(0, "!     PROCEDURE STATEMENTS");
		a[8]	 = PadText.GetInstance(0, "!");
		a[9]	 = PadText.GetInstance(1, "!  NOTE: ");
		a[10]	 = PadText.GetInstance(1, "!  View RGV example.   Shows view data in comples (RGV)  forms.");
		a[11]	 = PadText.GetInstance(2, "!  +=>FOR SUBSCRIPT OF grp FROM 1 TO MAX OF grp BY 1");
		a[12]	 = PadText.GetInstance(3, "!  !  SET wrk datatypes wholenumber TO SUBSCRIPT OF grp ");
		a[13]	 = PadText.GetInstance(4, "!  !  SET wrk datatypes fixedtext TO \"TEXT\" ");
		a[14]	 = PadText.GetInstance(2, "!  +--");
		a[15]	 = PadText.GetInstance(5, "!   ");
		a[16]	 = PadText.GetInstance(6, "!  EXIT STATE IS processing_ok");
		a[17]	 = PadText.GetInstance(0, "+---");
		a[18]	 = PadText.GetInstance(-1, "************************* BOTTOM OF DATA *************************");
		return(a);
	}

	private PadView[] padview = new PadView[7];

	private PadText[] padtext = initPadText();

	private EXAMPLE8_LA WLa;

	private bool Grp_FL_001;

	/// <summary>
	/// Current 1-based group subscript, shared by the loop in f_524309, by f_524309_init and by the
	/// range check in f_196773_rgvc.
	/// </summary>
	private int Grp_PS_001;

	private bool Grp_RF_001;

	private int by___0000131139;

	private int limit___0000131139;

	private bool func_0000524309_esc_flag;

	private bool while_0000131139_esc_flag;

	private int trace_ret_code;

	// EXAMPLE_4
	public EXAMPLE8()
	{

		IefCGenRlse = "AllFusion(R) Gen r7.6";
		IsCopyright = "Copyright (c) 2007 CA.  All rights reserved.";
		IefCGenDate = "2007/10/23";
		IefCGenTime = "14:27:43";
		IefCGenEncy = "9.1.A5";
		IefCGenUserId = "user01";
		IefCGenModel = "DTU LAB EXAMPLES";
		IefCGenSubset = "ALL";
		IefCGenName = "EXAMPLE_4";
		NestingLevel = 0;
		ValChkDeadlockTimeout = false;
		ValChkDBError = false;

	}

	public void Execute(Object in_runtime_parm1, IRuntimePStepContext in_runtime_parm2, GlobData in_globdata)
	{
		IefRuntimeParm1 = in_runtime_parm1;
		IefRuntimeParm2 = in_runtime_parm2;
		Globdata = in_globdata;
		_Execute();
	}

	private void _Execute()
	{
		string	last;

		f_524309_localAlloc(IefCGenName);
		// Status "AE" is set by f_524309_localAlloc when no local view could be obtained, and the
		// whole block is then skipped.
		if (Globdata.GetErrorData().GetLastStatus() != "AE")
		{
		NestingLevel++;
		try
		{

			f_524309_init();
			f_524309();

		}catch(Exception _exception_object)
		{
			// Only a first failure is recorded. If a status, error flag or view overflow is
			// already set, the exception is swallowed and the existing error data is kept.
			if ((Globdata.GetErrorData().GetStatus() == "  " && Globdata.GetErrorData().GetErrorEncountered() == ' ') && Globdata.GetErrorData().GetViewOverflow() == ' ')
			{
				Globdata.GetErrorData().SetStatus("FE");
				Globdata.GetErrorData().SetLastStatus("UE");
				Globdata.GetErrorData().SetErrorEncountered('Y');
				Globdata.GetErrorData().SetErrorMessage(_exception_object);

			}


		}


		NestingLevel--;
		last = Globdata.GetStateData().GetLastStatementNumber();
		// The closing trace call is tagged with statement number "9999999999", and the previous
		// number is restored afterwards; an ABException from trace code 20 is ignored here.
		Globdata.GetStateData().SetLastStatementNumber("9999999999");
		try
		{

			f_0_trace();

		}catch(ABException)
		{
		}
		Globdata.GetStateData().SetLastStatementNumber(last);
		}
	}

	public void f_524309()
	{
		func_0000524309_esc_flag = false;
		Globdata.GetStateData().SetCurrentABId("0000524309");
		Globdata.GetStateData().SetCurrentABName(IefCGenName);
		padview_init();
		do
		{
			Globdata.GetStateData().SetLastStatementNumber("0000000000");
			f_0_trace();
		}
		while(false);
		Globdata.GetStateData().SetLastStatementNumber("0000000002");
		f_0_trace();
		// A trace code of 8 skips the whole FOR loop, leaving the group empty.
		if (trace_ret_code != 8)
		{
			while_0000131139_esc_flag = false;
			Grp_PS_001 = 1;
			limit___0000131139 = Grp_MM_001;
			by___0000131139 = 1;
			// With a limit of 10 and a step of 1, Grp_PS_001 takes the values 1 to 10, reaches 11
			// and ends the loop; the check after the loop clamps it back to 10.
			while (Grp_PS_001 <= limit___0000131139 && !while_0000131139_esc_flag)
			{
				if (!(Grp_PS_001 <= Grp_MM_001 && Grp_PS_001 >= 1))
				{
					break;
				}
				// Grp_MA tracks the highest row filled so far, so reaching subscript 3 raises it
				// from 2 to 3.
				if (Grp_PS_001 > WLa.Grp_MA && Grp_PS_001 <= Grp_MM_001)
				{
					WLa.Grp_MA = IntAttr.ValueOf(Grp_PS_001);
				}
				Globdata.GetStateData().SetLastStatementNumber("0000000003");
				f_0_trace();
				if (trace_ret_code != 8)
				{
					// The subscript passes through TIRD2DEC before it is stored; subscript 4 lands
					// in element 3. The range check runs after the write.
					WLa.WrkDatatypesWholenumber[Grp_PS_001 - 1] = IntAttr.ValueOf((int) TIRD2DEC.Execute1((double) Grp_PS_001, 0, TIRD2DEC.ROUND_NONE, 7));
					f_196773_rgvc();
				}
				Globdata.GetStateData().SetLastStatementNumber("0000000004");
				f_0_trace();
				if (trace_ret_code != 8)
				{
					WLa.WrkDatatypesFixedtext[Grp_PS_001 - 1] = FixedStringAttr.ValueOf("TEXT",250);
					f_196773_rgvc();
				}
				Globdata.GetStateData().SetLastStatementNumber("0000000002");
				Grp_PS_001 += by___0000131139;
				Globdata.GetStateData().SetLastStatementNumber("0000000002");
				// This trace follows the increment, and code 8 ends the loop early.
				f_0_trace();
				if (trace_ret_code == 8)
				{
					break;
				}
			}
			if (Grp_PS_001 > Grp_MM_001)
			{
				Grp_PS_001 = Grp_MM_001;
			}
		}
		Globdata.GetStateData().SetLastStatementNumber("0000000006");
		f_0_trace();
		if (trace_ret_code != 8)
		{
			Globdata.GetStateData().SetExitState(ex_ProcessingOk001);
			Globdata.GetStateData().SetExitInfoMsg("PROCESSING OK");
			Globdata.GetErrorData().SetRollbackRequested(' ');
			Globdata.GetStateData().SetExitMsgType('I');
		}
	}

	public void f_524309_localAlloc(string abname)
	{
		// The local view comes from the runtime context rather than from a constructor.
		Object	o = IefRuntimeParm2.GetInstance(GetType().Assembly, "lorrevex.EXAMPLE8_LA");

		WLa = (EXAMPLE8_LA) o;
		if (WLa == null)
		{
			Globdata.GetStateData().SetCurrentABId("0000524309");
			Globdata.GetStateData().SetCurrentABName(abname);
			Globdata.GetErrorData().SetErrorEncountered('Y');
			Globdata.GetErrorData().SetLastStatus("AE");
		}
	}

	public void f_524309_init()
	{
		// NestingLevel is already incremented when this runs, so a top-level call at level 1
		// resets the whole view. Deeper calls keep the row values and clear only Grp_MA.
		if (NestingLevel < 2)
		{
			WLa.Reset();
		}
		WLa.Grp_MA = 0;
		Grp_PS_001 = 1;
		while (Grp_PS_001 <= Grp_MM_001)
		{
			Grp_PS_001++;
		}
		Grp_PS_001 = 1;
	}

	public void f_0_trace()
	{
		// Code 20 aborts the block through ABException, which _Execute catches. Code 8 is checked
		// by callers to skip a statement.
		trace_ret_code = TIRTRCE.Execute(IefRuntimeParm1, IefRuntimeParm2, Globdata, padtext, padview);
		if (trace_ret_code == 20)
		{
			throw new ABException();
		}
	}

	public void padview_init()
	{
		// Each entry pairs a 32-character label with the WLa member named in the last argument;
		// GRP uses Grp_MM_001 as its occurrence count.
		padview[0] = PadView.GetInstance("LOCAL                           ", 0, 0, 0, (short) 1, 'B', ' ', WLa, "WLa");
		padview[1] = PadView.GetInstance("GRP                             ", 0, 0, Grp_MM_001, (short) 2, 'G', ' ', WLa, "Grp_MA");
		padview[2] = PadView.GetInstance("WRK                             ", 0, 0, 0, (short) 3, 'V', ' ', WLa, null);
		padview[3] = PadView.GetInstance("DATATYPES                       ", 0, 0, 0, (short) 4, 'E', ' ', WLa, null);
		padview[4] = PadView.GetInstance("FIXEDTEXT                       ", 250, 0, 0, (short) 4, 'P', 'T', WLa, "WrkDatatypesFixedtext");
		padview[5] = PadView.GetInstance("WHOLENUMBER                     ", 7, 0, 0, (short) 4, 'P', 'N', WLa, "WrkDatatypesWholenumber");
		padview[6] = PadView.GetInstance("******** BOTTOM OF DATA ********", 0, 0, 0, (short) 0, 'Z', ' ', WLa, null);
	}

	public void f_196773_rgvc()
	{
		// Flags a view overflow before throwing, so the catch in _Execute leaves the error status
		// unchanged.
		if (Grp_PS_001 > Grp_MM_001 || Grp_PS_001 < 1)
		{
			Globdata.GetErrorData().SetViewOverflow('Y');
			throw new ABException();
		}
	}

}
}
