/*
 * Counts a work-view number from 1 to 150000. On each pass it converts the number to text with
 * TIRFCHR, right-justifies that text to 250 characters with TIRRJUS2 and stores it in a local
 * view, then sets the "processing ok" exit state. Execute stores the runtime parameters and the
 * shared Globdata, and then _Execute allocates and resets the local view, runs the steps in
 * f_720917 and records any unexpected exception in the error data. Before each statement the code
 * sets a statement number and calls f_0_trace, which hands the pad text and pad views to TIRTRCE.
 * The local view class holds its values with active-state flags and keeps a static pool of up to
 * 30 reusable instances guarded by a lock.
 */
using System;
using bravavia.gen.abrt;
using bravavia.gen.abrt.trace;
using bravavia.gen.vwrt;
using bravavia.gen.vwrt.types;

namespace lorrevex
{
	/// <summary>
	/// A0001521:AB_(EXAMPLE_6)
	/// Auto generated at 10/23/2007  14:27 
	/// </summary>
	public class A0001521 : bravavia.gen.abrt.ABBase
	{
		// ____ exit state constants
		public const int ex_ProcessingOk001 = 65763;

		// ____ view class of currentview from TIERTX
		A0001521_LA WLa;
		// ____ integer attributes for controlled loops

		private int by___0000589891;
		/// <summary>
		/// The FOR loop reads its upper bound and step from these fields, which are set just before
		/// the loop starts.
		/// </summary>
		private int limit___0000589891;

		// ____ Escape flags for loops
		private bool func_0000720917_esc_flag;
		private bool while_0000589891_esc_flag;
		// ____ PAD Trace variables
		private int trace_ret_code;

		/// <summary>
		/// This must equal the number of entries assigned in initPadText (indices 0 to 16), or an
		/// added entry throws IndexOutOfRangeException.
		/// </summary>
		private const int PADTEXT_SIZE = 17;
		/// <summary>
		/// Each entry pairs a number with a listing line, and the whole array goes to TIRTRCE on
		/// every trace call together with padview.
		/// </summary>
		private static PadText[] initPadText()
		{
			PadText[] padtext = new PadText[PADTEXT_SIZE];

			padtext[0] = PadText.GetInstance(0, "+->   EXAMPLE_6                         10/23/2007  14:27");
			padtext[1] = PadText.GetInstance(0, "!       LOCALS:");
			padtext[2] = PadText.GetInstance(0, "!         Work View wrk datatypes");
			padtext[3] = PadText.GetInstance(0, "!           wholenumber");
			padtext[4] = PadText.GetInstance(0, "!           fixedtext");
			padtext[5] = PadText.GetInstance(0, "!");
			padtext[6] = PadText.GetInstance(0, "!     PROCEDURE STATEMENTS");
			padtext[7] = PadText.GetInstance(0, "!");
			padtext[8] = PadText.GetInstance(1, "!  NOTE: ");
			padtext[9] = PadText.GetInstance(1, "!  Large loop action block, it may take awhile to run.");
			padtext[10] = PadText.GetInstance(2, "!  +=>FOR wrk datatypes wholenumber FROM 1 TO 150000 BY 1");
			padtext[11] = PadText.GetInstance(3, "!  !  SET wrk datatypes fixedtext TO textnum(wrk datatypes wholenumber) ");
			padtext[12] = PadText.GetInstance(2, "!  +--");
			padtext[13] = PadText.GetInstance(4, "!   ");
			padtext[14] = PadText.GetInstance(5, "!  EXIT STATE IS processing_ok");
			padtext[15] = PadText.GetInstance(0, "+---");
			padtext[16] = PadText.GetInstance(-1, "************************* BOTTOM OF DATA *************************");

			return padtext;
		}

		/// <summary>
		/// Receives the text that TIRFCHR produces and is reset before each call, so no earlier
		/// value carries over into a pass.
		/// </summary>
		private StringAttr TextnumOa_ExportTextnumString_FP_003 = StringAttr.GetInstance();
		private DoubleAttr TextnumIa_ImportTextnumNumber_FP_004 = DoubleAttr.GetInstance();
		/// <summary>
		/// Holds six entries that padview_init fills each time f_720917 runs.
		/// </summary>
		private PadView[] padview = new PadView[6];
		private PadText[] padtext = initPadText();

		/// <summary>
		/// Fills header properties inherited from the base class and starts at nesting level 0.
		/// </summary>
		public A0001521()  //constructor
		{
			IefCGenRlse = "AllFusion(R) Gen r7.6";
			IsCopyright = "Copyright (c) 2007 CA.  All rights reserved.";
			IefCGenDate = "2007/10/23";
			IefCGenTime = "14:27:43";
			IefCGenEncy = "9.1.A5";
			IefCGenUserId = "user01";
			IefCGenModel = "DTU LAB EXAMPLES";
			IefCGenSubset = "ALL";
			IefCGenName = "EXAMPLE_6";
			NestingLevel = 0;
			ValChkDeadlockTimeout = false;
			ValChkDBError = false;
		}

		/// <summary>
		/// This must run first, because f_720917_localAlloc reads IefRuntimeParm2 and every step
		/// reads Globdata.
		/// </summary>
		public void Execute(Object in_runtime_parm1,
			IRuntimePStepContext in_runtime_parm2,
			GlobData in_globdata)
		{
			IefRuntimeParm1 = in_runtime_parm1;
			IefRuntimeParm2 = in_runtime_parm2;
			Globdata = in_globdata;

			_Execute();
		}

		//______________________________________________________________
		private void _Execute()
		{
			string save_lastStatement;

			f_720917_localAlloc("EXAMPLE_6");
            // If allocation failed, localAlloc has set last status AE, so the method returns
            // before it changes NestingLevel or touches the null view.
            if (Globdata.GetErrorData().GetLastStatus() == "AE")
            {
                return;
            }
			NestingLevel++;

			try
			{
				// allocation and initialization of local views
				f_720917_init();

				// procedure steps

				f_720917();

			}
			catch (Exception e)
			{
                // An exception is recorded only when no status, error or overflow flag is already
                // set, so data written before an ABException is kept; the exception itself is
                // never rethrown.
                if (Globdata.GetErrorData().GetStatus() == "  " && Globdata.GetErrorData().GetErrorEncountered() == ' ' && Globdata.GetErrorData().GetViewOverflow() == ' ')
                {
					Globdata.GetErrorData().SetStatus("FE");
					Globdata.GetErrorData().SetLastStatus("UE");
					Globdata.GetErrorData().SetErrorEncountered('Y');
					Globdata.GetErrorData().SetErrorMessage(e);
				}

			}

			NestingLevel--;

			// The final trace runs under statement number 9999999999, and the earlier number is
			// then restored so that callers still see it.
			save_lastStatement = Globdata.GetStateData().GetLastStatementNumber();
			Globdata.GetStateData().SetLastStatementNumber("9999999999");

			try
			{
				// Return code 20 throws ABException here, and it is ignored so that tracing cannot
				// fail the finished block.
				f_0_trace();
			}
			catch (ABException)
			{
			}


			Globdata.GetStateData().SetLastStatementNumber(save_lastStatement);
		}
		public void f_720917()
		{
			func_0000720917_esc_flag = false;

			Globdata.GetStateData().SetCurrentABId("0000720917");
			Globdata.GetStateData().SetCurrentABName("EXAMPLE_6");
			padview_init();

			// statement 	procedure_note
			Globdata.GetStateData().SetLastStatementNumber("0000000000");
			f_0_trace();
			// end of statement 	procedure_note

			// statement 	procedure_note
			Globdata.GetStateData().SetLastStatementNumber("0000000002");
			f_0_trace();
			// end of trace  statement 	procedure_note

			if (trace_ret_code != 8) {
				// start of statement for actions

				// statement 	for
				while_0000589891_esc_flag = false;
				// The condition is tested before each pass, so the body runs 150000 times and the
				// loop leaves wholenumber at 150001.
				WLa.WrkDatatypesWholenumber = 1;
				limit___0000589891 = 150000;
				by___0000589891 = 1;
				while ((WLa.WrkDatatypesWholenumber <= limit___0000589891) && !while_0000589891_esc_flag)
				{

					// statement 	geo_action
					Globdata.GetStateData().SetLastStatementNumber("0000000003");
					// When trace returns 8 the conversion is skipped for this pass, but the
					// counter below still advances.
					f_0_trace();
					// end of statement 	geo_action

					if (trace_ret_code != 8) {
						// statement  geo_action
						BaseAttr.Reset(TextnumOa_ExportTextnumString_FP_003);
						// The flag is cleared so that the check after the call sees only errors
						// raised by TIRFCHR.
						Globdata.GetErrorData().SetErrorEncountered(' ');
						bravavia.gen.abrt.functions.TIRFCHR.Execute(IefRuntimeParm1, IefRuntimeParm2, Globdata,
							WLa.WrkDatatypesWholenumber, TextnumOa_ExportTextnumString_FP_003);
						// Any nonblank status, error or overflow flag aborts the loop through
						// ABException, which _Execute catches.
						if (Globdata.GetErrorData().GetStatus() != "  " || Globdata.GetErrorData().GetErrorEncountered() != ' ' || Globdata.GetErrorData().GetViewOverflow() != ' ')
						{
							throw new ABException();
						}
						// The converted text is right-justified and held at 250 characters, the
						// same length that padview[4] declares for FIXEDTEXT.
						WLa.WrkDatatypesFixedtext = FixedStringAttr.ValueOf(
							bravavia.gen.abrt.functions.TIRRJUST.TIRRJUS2(
								TextnumOa_ExportTextnumString_FP_003.Get(), 250), 250);

					}

					Globdata.GetStateData().SetLastStatementNumber("0000000002");
					WLa.WrkDatatypesWholenumber = WLa.WrkDatatypesWholenumber + by___0000589891;

					// statement 	geo_action
					Globdata.GetStateData().SetLastStatementNumber("0000000002");
					// This trace runs after the increment, and a return code of 8 ends the loop
					// early.
					f_0_trace();
					// end  of statement 	geo_action
					if (trace_ret_code == 8) {
						break; //statement block ended by mandatory escape
					}
				}
				//end of control  statement 	for
			}

			// statement 	geo_action
			Globdata.GetStateData().SetLastStatementNumber("0000000005");
			// The exit state below is set only when this trace does not return 8.
			f_0_trace();
			// end of statement 	geo_action

			if (trace_ret_code != 8) {
				// statement	exit_state
				Globdata.GetStateData().SetExitState(ex_ProcessingOk001);
				Globdata.GetStateData().SetExitInfoMsg("PROCESSING OK");
				Globdata.GetErrorData().SetRollbackRequested(' ');
				Globdata.GetStateData().SetExitMsgType('I');

			}
		}
		/// <summary>
		/// Looks up the view by its full type name through IefRuntimeParm2, and on null marks the
		/// error data with last status AE for _Execute to test.
		/// </summary>
		public void f_720917_localAlloc(string abname)
		{
			WLa = (A0001521_LA)IefRuntimeParm2.
					GetInstance(this.GetType().Assembly, "lorrevex.A0001521_LA");
			if (WLa == null)
			{
				Globdata.GetStateData().SetCurrentABId("0000720917");
				Globdata.GetStateData().SetCurrentABName(abname);
				Globdata.GetErrorData().SetErrorEncountered('Y');
				Globdata.GetErrorData().SetLastStatus("AE");
				return;
			}
		}
		public void f_720917_init()
		{
			// _Execute has already incremented NestingLevel, so a call at level 1 resets the view,
			// while deeper nested calls keep its current values.
			if (NestingLevel < 2)
			{
				WLa.Reset();
			}

		}
		public void f_0_trace()
		{
			trace_ret_code = bravavia.gen.abrt.trace.TIRTRCE.Execute(
				IefRuntimeParm1, IefRuntimeParm2, Globdata, padtext, padview);
			// Code 20 stops the block at once, whereas the callers themselves test code 8 after
			// each trace.
			if (trace_ret_code == 20) {
				throw new ABException();
			}
		}


		/// <summary>
		/// Rebuilds the entries each run so that they point at the current WLa; names are padded to
		/// 32 characters, and lengths 7 and 250 go with the two work attributes.
		/// </summary>
		public void padview_init()
		{
			// Start of PAD View Code
			padview[0] = PadView.GetInstance(
					"LOCAL                           ", 0, 0, 0, (short)1, 'B', ' ',WLa, "WLa");
			padview[1] = PadView.GetInstance(
					"WRK                             ", 0, 0, 0, (short)2, 'V', ' ',WLa);
			padview[2] = PadView.GetInstance(
					"DATATYPES                       ", 0, 0, 0, (short)3, 'E', ' ',WLa);
			padview[3] = PadView.GetInstance(
					"WHOLENUMBER                     ", 7, 0, 0, (short)3, 'P', 'N', WLa, "WrkDatatypesWholenumber");
			padview[4] = PadView.GetInstance(
					"FIXEDTEXT                       ",250, 0, 0, (short)3, 'P', 'T', WLa, "WrkDatatypesFixedtext");
			padview[5] = PadView.GetInstance(
					"******** BOTTOM OF DATA ********", 0, 0, 0, (short)0, 'Z', ' ',WLa);
			// End of PAD View Code
		}
	}

	//******************************************************************
	[Serializable]
	public class A0001521_LA : ViewBase, ILocalView
	{
		private char _WrkDatatypesWholenumber_AS;
		private int _WrkDatatypesWholenumber;
		private char _WrkDatatypesFixedtext_AS;
		private string _WrkDatatypesFixedtext;

		// Active State Indicator access method 'wrk datatypes wholenumber'
		public char WrkDatatypesWholenumber_AS
		{
			get { return this._WrkDatatypesWholenumber_AS; }
			set { this._WrkDatatypesWholenumber_AS = value; }
		}
		// striped attribute access method 'WRK DATATYPES WHOLENUMBER'
		public int WrkDatatypesWholenumber
		{
			get { return this._WrkDatatypesWholenumber; }
			set { this._WrkDatatypesWholenumber = value; }
		}
		// Active State Indicator access method 'wrk datatypes fixedtext'
		public char WrkDatatypesFixedtext_AS
		{
			get { return this._WrkDatatypesFixedtext_AS; }
			set { this._WrkDatatypesFixedtext_AS = value; }
		}
		// striped attribute access method 'WRK DATATYPES FIXEDTEXT'
		public string WrkDatatypesFixedtext
		{
			get { return this._WrkDatatypesFixedtext; }
			set { this._WrkDatatypesFixedtext = value; }
		}

		public A0001521_LA()
		{
			Reset();
		}

		public A0001521_LA(A0001521_LA orig) {
			this.WrkDatatypesWholenumber_AS = orig.WrkDatatypesWholenumber_AS;
			this.WrkDatatypesWholenumber = orig.WrkDatatypesWholenumber;
			this.WrkDatatypesFixedtext_AS = orig.WrkDatatypesFixedtext_AS;
			this.WrkDatatypesFixedtext = orig.WrkDatatypesFixedtext;
		}

		/// <summary>
		/// The pool is shared by all instances, and countFree marks the next free slot.
		/// </summary>
		private static A0001521_LA[] freeArray = new A0001521_LA[30];
		private static int countFree = 0;

        public static A0001521_LA GetInstance()
		{
			// This unlocked check is a fast path, and it is repeated inside the lock because
			// another thread may empty the pool in between.
			if (countFree == 0)
			{
				return new A0001521_LA();
			}
            lock (freeArray)
			{
				if (countFree == 0)
				{
					return new A0001521_LA();
				}
				else
				{
					// The slot is cleared and the instance is reset, so a pooled object comes back
					// with its initial values.
					A0001521_LA tmp = freeArray[--countFree];
					freeArray[countFree] = null;
					tmp.Reset();
					return tmp;
				}
			}
		}

		public void FreeInstance()
		{
            lock (freeArray)
			{
				// Once 30 instances are pooled, further frees are dropped and left to the garbage
				// collector.
				if (countFree < freeArray.Length)
				{
					freeArray[countFree++] = this;
				}
			}
		}

		/// <summary>
		/// Copies all four fields through the copy constructor.
		/// </summary>
		public override Object Clone()
		{
			return new A0001521_LA(this);
		}

		/// <summary>
		/// Sets both active-state flags to blank, the number to 0 and the text to a single space.
		/// </summary>
		public void Reset() {
			WrkDatatypesWholenumber_AS = ' ';
			WrkDatatypesWholenumber = 0;
			WrkDatatypesFixedtext_AS = ' ';
			WrkDatatypesFixedtext = " ";
		}

	}
}
