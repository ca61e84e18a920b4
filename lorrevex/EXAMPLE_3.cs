/*
 * Runs one action block that fills a local view of seven typed work attributes, passes them
 * through the EXAMPLE5 block, copies that block's exports back and then sets a "processing ok"
 * exit state. Execute stores the runtime parameters and the shared global data. _Execute then
 * allocates the local view, runs the init step and the statement body, and records any unexpected
 * exception in the shared error data. Before each statement the body records a statement number
 * and calls the trace hook, whose return code can skip that statement (8) or abort the block (20).
 * The hook is given the pad text and pad view tables. EXAMPLE3_LA holds the local view values,
 * each paired with a status character, and keeps a static pool of reusable instances.
 */
using System;
using bravavia.gen.abrt;
using bravavia.gen.abrt.dispatch;
using bravavia.gen.vwrt;
using bravavia.gen.vwrt.types;
using bravavia.gen.abrt.functions;
using bravavia.gen.abrt.trace;

namespace lorrevex {
/// <summary>
/// Represents the action block EXAMPLE_3.
/// </summary>
public class EXAMPLE3 : ABBase {

    // Define ae_status values for ACTION BLOCK EXIT STATES
    public const int ex_ProcessingOk001 = 65763;

    // Private Code
    private const int PADTEXT_SIZE = 30;
    /// <summary>
    /// Builds the procedure listing handed to the trace hook. The first argument matches the
    /// statement numbers f_131093 records before each trace call (2 for fixedtext, 10 for the USE),
    /// with 0 for header and declaration lines and -1 for the closing marker.
    /// </summary>
    private static PadText[] initPadText() {
        var a = new PadText[PADTEXT_SIZE];
        a[0] = PadText.GetInstance(0, "+->   EXAMPLE_3                         10/23/2007  14:27");
        a[1] = PadText.GetInstance(0, "!       LOCALS:");
        a[2] = PadText.GetInstance(0, "!         Work View wrk datatypes");
        a[3] = PadText.GetInstance(0, "!           fixedtext");
        a[4] = PadText.GetInstance(0, "!           varyingtext");
        a[5] = PadText.GetInstance(0, "!           wholenumber");
        a[6] = PadText.GetInstance(0, "!           decimalnumber");
        a[7] = PadText.GetInstance(0, "!           date");
        a[8] = PadText.GetInstance(0, "!           time");
        a[9] = PadText.GetInstance(0, "!           timestamp");
        a[10] = PadText.GetInstance(0, "!");
        a[11] = PadText.GetInstance(0, "!     PROCEDURE STATEMENTS");
        a[12] = PadText.GetInstance(0, "!");
        a[13] = PadText.GetInstance(1, "!  NOTE: ");
        a[14] = PadText.GetInstance(1, "!  View example.   Shows view data in simple (non-RGV)  forms.");
        a[15] = PadText.GetInstance(2, "!  SET wrk datatypes fixedtext TO \"FIXED\" ");
        a[16] = PadText.GetInstance(3, "!  SET wrk datatypes varyingtext TO \"VARYING\" ");
        a[17] = PadText.GetInstance(4, "!  SET wrk datatypes wholenumber TO 12345 ");
        a[18] = PadText.GetInstance(5, "!  SET wrk datatypes decimalnumber TO 12.345 ");
        a[19] = PadText.GetInstance(6, "!  SET wrk datatypes date TO CURRENT_DATE ");
        a[20] = PadText.GetInstance(7, "!  SET wrk datatypes time TO CURRENT_TIME ");
        a[21] = PadText.GetInstance(8, "!  SET wrk datatypes timestamp TO CURRENT_TIMESTAMP ");
        a[22] = PadText.GetInstance(9, "!   ");
        a[23] = PadText.GetInstance(10, "!  USE example_3_subordinate");
        a[24] = PadText.GetInstance(10, "!     WHICH IMPORTS: Entity View wrk datatypes");
        a[25] = PadText.GetInstance(10, "!     WHICH EXPORTS: Entity View wrk datatypes");
        a[26] = PadText.GetInstance(11, "!   ");
        a[27] = PadText.GetInstance(12, "!  EXIT STATE IS processing_ok");
        a[28] = PadText.GetInstance(0, "+---");
        a[29] = PadText.GetInstance(-1, "************************* BOTTOM OF DATA *************************");
        return a;
    }
    /// <summary>
    /// Eleven slots, indexes 0 to 10, filled by padview_init before the first trace call.
    /// </summary>
    private PadView[] padview = new PadView[11];
    /// <summary>
    /// Built once per instance at construction and passed unchanged to every trace call.
    /// </summary>
    private PadText[] padtext = initPadText();
    /// <summary>
    /// Local view obtained from the runtime in f_131093_localAlloc; it stays null when allocation
    /// fails, and _Execute then returns early.
    /// </summary>
    private EXAMPLE3_LA WLa;
    /// <summary>
    /// Import and export views for EXAMPLE5, non-null only while statement 10 runs; they are freed
    /// and set back to null after the exports are copied.
    /// </summary>
    private EXAMPLE5_IA Example5Ia;
    private EXAMPLE5_OA Example5Oa;
    private bool func_0000131093_esc_flag;
    /// <summary>
    /// Result of the latest f_0_trace call. Each guarded statement runs only when it is not 8, and
    /// a value of 20 has already raised ABException inside f_0_trace.
    /// </summary>
    private int trace_ret_code;

    /// <summary>
    /// Fills the identification properties inherited from ABBase, starts at nesting level 0 and
    /// turns off the deadlock-timeout and database-error value checks.
    /// </summary>
    public EXAMPLE3() {
        IefCGenRlse = "AllFusion(R) Gen r7.6";
        IsCopyright = "Copyright (c) 2007 CA.  All rights reserved.";
        IefCGenDate = "2007/10/23";
        IefCGenTime = "14:27:43";
        IefCGenEncy = "9.1.A5";
        IefCGenUserId = "genuser01";
        IefCGenModel = "DTU LAB EXAMPLES";
        IefCGenSubset = "ALL";
        IefCGenName = "EXAMPLE_3";
        NestingLevel = 0;
        ValChkDeadlockTimeout = false;
        ValChkDBError = false;
    }

    /// <summary>
    /// The runtime parameters and global data must be stored before _Execute, because allocation,
    /// tracing and the nested USE all read them from these properties.
    /// </summary>
    public void Execute(object in_runtime_parm1, IRuntimePStepContext in_runtime_parm2, GlobData in_globdata) {
        IefRuntimeParm1 = in_runtime_parm1;
        IefRuntimeParm2 = in_runtime_parm2;
        Globdata = in_globdata;
        _Execute();
    }

    private void _Execute() {
        // Allocation comes first; on failure f_131093_localAlloc sets last status "AE", so the
        // next line returns without changing the nesting level or tracing.
        f_131093_localAlloc("EXAMPLE_3");
        if (Globdata.GetErrorData().GetLastStatus() == "AE") return;
        // On a top-level call this raises NestingLevel from 0 to 1, so f_131093_init sees a value
        // below 2 and resets the local view.
        NestingLevel++;
        try {
            f_131093_init();
            f_131093();
        }
        catch (Exception e) {
            // Records the exception only if no error has been recorded yet (status two spaces,
            // both flags blank). An ABException thrown after EXAMPLE5 reported an error therefore
            // keeps that error data instead of replacing it with "FE"/"UE".
            if (Globdata.GetErrorData().GetStatus() == "  " && Globdata.GetErrorData().GetErrorEncountered() == ' ' && Globdata.GetErrorData().GetViewOverflow() == ' ') {
                Globdata.GetErrorData().SetStatus("FE");
                Globdata.GetErrorData().SetLastStatus("UE");
                Globdata.GetErrorData().SetErrorEncountered('Y');
                Globdata.GetErrorData().SetErrorMessage(e);
            }
        }
        // Runs after the catch, which swallows every exception, so the nesting level is restored
        // on both success and failure.
        NestingLevel--;
        // The closing trace runs under the statement number "9999999999"; the previous number is
        // put back afterwards, so the state data still names the last statement executed.
        string old_stmt_no = Globdata.GetStateData().GetLastStatementNumber();
        Globdata.GetStateData().SetLastStatementNumber("9999999999");
        // An ABException from this trace (code 20) is swallowed so that Execute returns normally.
        try {
            f_0_trace();
        }
        catch (ABException) {
        }
        Globdata.GetStateData().SetLastStatementNumber(old_stmt_no);
    }

    /// <summary>
    /// PROCESS
    /// </summary>
    public void f_131093() {
        func_0000131093_esc_flag = false;
        Globdata.GetStateData().SetCurrentABId("0000131093");
        Globdata.GetStateData().SetCurrentABName("EXAMPLE_3");
        // Must run before the first f_0_trace, because the trace hook reads the pad view table
        // that points at WLa.
        padview_init();
        Globdata.GetStateData().SetLastStatementNumber("0000000000");
        // Entry trace under statement 0; its return code gates nothing, and only a code of 20 has
        // an effect, through the exception.
        f_0_trace();
        /********************************************************************
        * USE example_3_subordinate
        *    ENTITY ACTIONS
        *    SET wrk datatypes fixedtext TO "FIXED"
        *    SET wrk datatypes varyingtext TO "VARYING"
        *    SET wrk datatypes wholenumber TO 12345
        *    SET wrk datatypes decimalnumber TO 12.345
        *    SET wrk datatypes date TO CURRENT_DATE
        *    SET wrk datatypes time TO CURRENT_TIME
        *    SET wrk datatypes timestamp TO CURRENT_TIMESTAMP
        *    USE EXAMPLE5
        *        DETAIL
        ********************************************************************/
        Globdata.GetStateData().SetLastStatementNumber("0000000002");
        f_0_trace();
        // Code 8 from the trace just before skips only this statement; later statements still
        // trace and may run.
        if (trace_ret_code != 8) {
            // Length 250 matches the FIXEDTEXT entry in padview_init.
            WLa.WrkDatatypesFixedtext = FixedStringAttr.ValueOf("FIXED", 250);
        }
        Globdata.GetStateData().SetLastStatementNumber("0000000003");
        f_0_trace();
        if (trace_ret_code != 8) {
            WLa.WrkDatatypesVaryingtext = StringAttr.ValueOf("VARYING", (short)250);
        }
        Globdata.GetStateData().SetLastStatementNumber("0000000004");
        f_0_trace();
        if (trace_ret_code != 8) {
            // Arguments 0 and 7 mirror WHOLENUMBER's 0 decimals and 7 digits in the pad view;
            // 12345 has 5 digits, so it fits.
            WLa.WrkDatatypesWholenumber = IntAttr.ValueOf((int)TIRD2DEC.Execute1(12345d, 0, TIRD2DEC.ROUND_NONE, 7));
        }
        Globdata.GetStateData().SetLastStatementNumber("0000000005");
        f_0_trace();
        if (trace_ret_code != 8) {
            // Arguments 3 and 5 mirror DECIMALNUMBER's 3 decimals and 5 total digits; 12.345 has
            // exactly 5 digits, 3 of them after the point.
            WLa.WrkDatatypesDecimalnumber = DoubleAttr.ValueOf(TIRD2DEC.Execute1(12.345, 3, TIRD2DEC.ROUND_NONE, 5));
        }
        Globdata.GetStateData().SetLastStatementNumber("0000000006");
        f_0_trace();
        if (trace_ret_code != 8) {
            // The three system-value holders are created on first use and reused by the time and
            // timestamp statements. Each of these statements refetches all three values and stores
            // only one.
            if (TodaysTimestamp == null) {
                TodaysTimestamp = StringAttr.GetInstance();
            }
            if (TodaysTime == null) {
                TodaysTime = IntAttr.GetInstance();
            }
            if (TodaysDate == null) {
                TodaysDate = IntAttr.GetInstance();
            }
            TIRDAT2.GetSystemTimestamp(TodaysTimestamp);
            TIRDAT2.GetSystemDate(TodaysDate, 48);
            TIRDAT2.GetSystemTime(TodaysTime, 66);
            // Only the date result is copied into the local view here.
            WLa.WrkDatatypesDate = DateAttr.ValueOf(TodaysDate.Get());
        }
        Globdata.GetStateData().SetLastStatementNumber("0000000007");
        f_0_trace();
        if (trace_ret_code != 8) {
            if (TodaysTimestamp == null) {
                TodaysTimestamp = StringAttr.GetInstance();
            }
            if (TodaysTime == null) {
                TodaysTime = IntAttr.GetInstance();
            }
            if (TodaysDate == null) {
                TodaysDate = IntAttr.GetInstance();
            }
            TIRDAT2.GetSystemTimestamp(TodaysTimestamp);
            TIRDAT2.GetSystemDate(TodaysDate, 48);
            TIRDAT2.GetSystemTime(TodaysTime, 66);
            // Only the time result is copied into the local view here.
            WLa.WrkDatatypesTime = TimeAttr.ValueOf(TodaysTime.Get());
        }
        Globdata.GetStateData().SetLastStatementNumber("0000000008");
        f_0_trace();
        if (trace_ret_code != 8) {
            if (TodaysTimestamp == null) {
                TodaysTimestamp = StringAttr.GetInstance();
            }
            if (TodaysTime == null) {
                TodaysTime = IntAttr.GetInstance();
            }
            if (TodaysDate == null) {
                TodaysDate = IntAttr.GetInstance();
            }
            TIRDAT2.GetSystemTimestamp(TodaysTimestamp);
            TIRDAT2.GetSystemDate(TodaysDate, 48);
            TIRDAT2.GetSystemTime(TodaysTime, 66);
            // Only the timestamp result is copied into the local view here.
            WLa.WrkDatatypesTimestamp = TimestampAttr.ValueOf(TodaysTimestamp.Get());
        }
        Globdata.GetStateData().SetLastStatementNumber("0000000010");
        f_0_trace();
        if (trace_ret_code != 8) {
            // Both views are obtained from the runtime by type name, using EXAMPLE5's assembly.
            Example5Ia = (EXAMPLE5_IA)IefRuntimeParm2.GetInstance(typeof(EXAMPLE5).Assembly, "lorrevex.EXAMPLE5_IA");
            Example5Oa = (EXAMPLE5_OA)IefRuntimeParm2.GetInstance(typeof(EXAMPLE5).Assembly, "lorrevex.EXAMPLE5_OA");
            /********************************************************************
            * USE EXAMPLE5
            *   IMPORT
            *   EXPORT
            *     ENTITY ACTIONS
            ********************************************************************/
            Example5Ia.ImpwrkDatatypesFixedtext = FixedStringAttr.ValueOf(WLa.WrkDatatypesFixedtext, 250);
            // All seven local attributes are copied into the import view, with the text values
            // kept to the same 250-character limit.
            Example5Ia.ImpwrkDatatypesVaryingtext = StringAttr.ValueOf(WLa.WrkDatatypesVaryingtext, (short)250);
            Example5Ia.ImpwrkDatatypesWholenumber = IntAttr.ValueOf(WLa.WrkDatatypesWholenumber);
            Example5Ia.ImpwrkDatatypesDecimalnumber = DoubleAttr.ValueOf(WLa.WrkDatatypesDecimalnumber);
            Example5Ia.ImpwrkDatatypesDate = DateAttr.ValueOf(WLa.WrkDatatypesDate);
            Example5Ia.ImpwrkDatatypesTime = TimeAttr.ValueOf(WLa.WrkDatatypesTime);
            Example5Ia.ImpwrkDatatypesTimestamp = TimestampAttr.ValueOf(WLa.WrkDatatypesTimestamp);
            // Clears the flag so the check after the call reacts only to what EXAMPLE5 sets.
            Globdata.GetErrorData().SetErrorEncountered(' ');
            IefRuntimeParm2.UseActionBlock(typeof(EXAMPLE5).Assembly, "lorrevex.EXAMPLE5", "Execute", Example5Ia, Example5Oa);
            // Any non-blank status or flag after EXAMPLE5 raises ABException, which skips the
            // copy-back and the exit state. Because the status is already set, _Execute's catch
            // leaves the error data as EXAMPLE5 left it.
            if (Globdata.GetErrorData().GetStatus() != "  " || Globdata.GetErrorData().GetErrorEncountered() != ' ' || Globdata.GetErrorData().GetViewOverflow() != ' ') {
                throw new ABException();
            }
            // Restores the current block identity and statement number, which the nested block may
            // have changed in the shared state data.
            Globdata.GetStateData().SetCurrentABId("0000196611");
            Globdata.GetStateData().SetCurrentABName("EXAMPLE_3");
            Globdata.GetStateData().SetLastStatementNumber("0000000010");
            // The exported values replace the values set by statements 2 to 8.
            WLa.WrkDatatypesFixedtext = FixedStringAttr.ValueOf(Example5Oa.ExpwrkDatatypesFixedtext, 250);
            WLa.WrkDatatypesVaryingtext = StringAttr.ValueOf(Example5Oa.ExpwrkDatatypesVaryingtext, (short)250);
            WLa.WrkDatatypesWholenumber = IntAttr.ValueOf(Example5Oa.ExpwrkDatatypesWholenumber);
            WLa.WrkDatatypesDecimalnumber = DoubleAttr.ValueOf(Example5Oa.ExpwrkDatatypesDecimalnumber);
            WLa.WrkDatatypesDate = DateAttr.ValueOf(Example5Oa.ExpwrkDatatypesDate);
            WLa.WrkDatatypesTime = TimeAttr.ValueOf(Example5Oa.ExpwrkDatatypesTime);
            WLa.WrkDatatypesTimestamp = TimestampAttr.ValueOf(Example5Oa.ExpwrkDatatypesTimestamp);
            // Returns both views to the runtime and clears the fields so they cannot be reached
            // after release.
            Example5Ia.FreeInstance();
            Example5Ia = null;
            Example5Oa.FreeInstance();
            Example5Oa = null;
        }
        /********************************************************************
        * EXIT STATE IS processing_ok
        ********************************************************************/
        Globdata.GetStateData().SetLastStatementNumber("0000000012");
        f_0_trace();
        if (trace_ret_code != 8) {
            // Besides the exit state, sets an informational message type and clears the
            // rollback-requested flag.
            Globdata.GetStateData().SetExitState(ex_ProcessingOk001);
            Globdata.GetStateData().SetExitInfoMsg("PROCESSING OK");
            Globdata.GetErrorData().SetRollbackRequested(' ');
            Globdata.GetStateData().SetExitMsgType('I');
        }
    }

    /// <summary>
    /// LOCAL PROCEDURE VIEW ALLOCATION
    /// </summary>
    public void f_131093_localAlloc(string abname) {
        // On null, records this block's id and the given name and sets "AE", which _Execute checks
        // right after this call.
        WLa = (EXAMPLE3_LA)IefRuntimeParm2.GetInstance(GetType().Assembly, "lorrevex.EXAMPLE3_LA");
        if (WLa == null) {
            Globdata.GetStateData().SetCurrentABId("0000131093");
            Globdata.GetStateData().SetCurrentABName(abname);
            Globdata.GetErrorData().SetErrorEncountered('Y');
            Globdata.GetErrorData().SetLastStatus( "AE");
        }
    }

    /// <summary>
    /// LOCAL PROCEDURE VIEW INITIALIZATION
    /// </summary>
    public void f_131093_init() {
        // _Execute has already incremented NestingLevel, so a top-level call (level 1) resets the
        // view and deeper calls keep its current values.
        if (NestingLevel < 2) {
            WLa.Reset();
        }
    }


    /// <summary>
    /// Trace method
    /// </summary>
    public void f_0_trace() {
        // Code 20 aborts the current statement by exception; any other code is left in
        // trace_ret_code for the caller to check.
        trace_ret_code = TIRTRCE.Execute(IefRuntimeParm1, IefRuntimeParm2, Globdata, padtext, padview);
        if (trace_ret_code == 20) {
            throw new ABException();
        }
    }

    /// <summary>
    /// PAD VIEW INITIALIZATION
    /// </summary>
    public void padview_init() {
        // Describes the view tree: the local group at level 1, WRK at level 2, DATATYPES at level
        // 3, then the seven attributes with length, decimals and the WLa property name the trace
        // hook binds to. The level-0 'Z' entry ends the table.
        padview[0] = PadView.GetInstance("LOCAL                           ", 0, 0, 0, (short)1, 'B', ' ', WLa, "WLa");
        padview[1] = PadView.GetInstance("WRK                             ", 0, 0, 0, (short)2, 'V', ' ', WLa, null);
        padview[2] = PadView.GetInstance("DATATYPES                       ", 0, 0, 0, (short)3, 'E', ' ', WLa, null);
        padview[3] = PadView.GetInstance("FIXEDTEXT                       ", 250, 0, 0, (short)3, 'P', 'T', WLa, "WrkDatatypesFixedtext");
        padview[4] = PadView.GetInstance("VARYINGTEXT                     ", 250, 0, 0, (short)3, 'P', 'V', WLa, "WrkDatatypesVaryingtext");
        padview[5] = PadView.GetInstance("WHOLENUMBER                     ", 7, 0, 0, (short)3, 'P', 'N', WLa, "WrkDatatypesWholenumber");
        // 5 digits with 3 decimals, the same figures passed to the rounding call for this
        // attribute.
        padview[6] = PadView.GetInstance("DECIMALNUMBER                   ", 5, 3, 0, (short)3, 'P', 'N', WLa, "WrkDatatypesDecimalnumber");
        padview[7] = PadView.GetInstance("DATE                            ", 8, 0, 0, (short)3, 'P', 'D', WLa, "WrkDatatypesDate");
        padview[8] = PadView.GetInstance("TIME                            ", 6, 0, 0, (short)3, 'P', 'M', WLa, "WrkDatatypesTime");
        padview[9] = PadView.GetInstance("TIMESTAMP                       ", 20, 0, 0, (short)3, 'P', 'Q', WLa, "WrkDatatypesTimestamp");
        padview[10] = PadView.GetInstance("******** BOTTOM OF DATA ********", 0, 0, 0, (short)0, 'Z', ' ', WLa, null);
    }
}

/// <summary>
/// Represents the local view space of the action block EXAMPLE_3.
/// </summary>
[Serializable]
public class EXAMPLE3_LA : ViewBase, ILocalView, IView {
    // Attributes
    private char _WrkDatatypesFixedtext_AS;
    /// <summary>
    /// Each value field is paired with a status character, declared just before it, which Reset
    /// sets to a blank.
    /// </summary>
    private string _WrkDatatypesFixedtext;
    private char _WrkDatatypesVaryingtext_AS;
    private string _WrkDatatypesVaryingtext;
    private char _WrkDatatypesWholenumber_AS;
    private int _WrkDatatypesWholenumber;
    private char _WrkDatatypesDecimalnumber_AS;
    private double _WrkDatatypesDecimalnumber;
    private char _WrkDatatypesDate_AS;
    private int _WrkDatatypesDate;
    private char _WrkDatatypesTime_AS;
    private int _WrkDatatypesTime;
    private char _WrkDatatypesTimestamp_AS;
    private string _WrkDatatypesTimestamp;

    // Properties
    public char WrkDatatypesFixedtext_AS { get { return _WrkDatatypesFixedtext_AS; } set { _WrkDatatypesFixedtext_AS = value; } }
    /// <summary>
    /// Plain pass-through properties with no checks; length and range limits are applied only by
    /// callers, for example through ValueOf with 250.
    /// </summary>
    public string WrkDatatypesFixedtext { get { return _WrkDatatypesFixedtext; } set { _WrkDatatypesFixedtext = value; } }
    public char WrkDatatypesVaryingtext_AS { get { return _WrkDatatypesVaryingtext_AS; } set { _WrkDatatypesVaryingtext_AS = value; } }
    public string WrkDatatypesVaryingtext { get { return _WrkDatatypesVaryingtext; } set { _WrkDatatypesVaryingtext = value; } }
    public char WrkDatatypesWholenumber_AS { get { return _WrkDatatypesWholenumber_AS; } set { _WrkDatatypesWholenumber_AS = value; } }
    public int WrkDatatypesWholenumber { get { return _WrkDatatypesWholenumber; } set { _WrkDatatypesWholenumber = value; } }
    public char WrkDatatypesDecimalnumber_AS { get { return _WrkDatatypesDecimalnumber_AS; } set { _WrkDatatypesDecimalnumber_AS = value; } }
    public double WrkDatatypesDecimalnumber { get { return _WrkDatatypesDecimalnumber; } set { _WrkDatatypesDecimalnumber = value; } }
    public char WrkDatatypesDate_AS { get { return _WrkDatatypesDate_AS; } set { _WrkDatatypesDate_AS = value; } }
    public int WrkDatatypesDate { get { return _WrkDatatypesDate; } set { _WrkDatatypesDate = value; } }
    public char WrkDatatypesTime_AS { get { return _WrkDatatypesTime_AS; } set { _WrkDatatypesTime_AS = value; } }
    public int WrkDatatypesTime { get { return _WrkDatatypesTime; } set { _WrkDatatypesTime = value; } }
    public char WrkDatatypesTimestamp_AS { get { return _WrkDatatypesTimestamp_AS; } set { _WrkDatatypesTimestamp_AS = value; } }
    public string WrkDatatypesTimestamp { get { return _WrkDatatypesTimestamp; } set { _WrkDatatypesTimestamp = value; } }

    // Constructors
    public EXAMPLE3_LA() {
        // Resetting here gives new instances the same defaults as pooled ones.
        Reset();
    }

    /// <summary>
    /// Copies all fourteen fields; the strings are immutable, so the copy stays independent of
    /// orig. Clone uses this constructor.
    /// </summary>
    public EXAMPLE3_LA(EXAMPLE3_LA orig) {
        WrkDatatypesFixedtext_AS = orig.WrkDatatypesFixedtext_AS;
        WrkDatatypesFixedtext = orig.WrkDatatypesFixedtext;
        WrkDatatypesVaryingtext_AS = orig.WrkDatatypesVaryingtext_AS;
        WrkDatatypesVaryingtext = orig.WrkDatatypesVaryingtext;
        WrkDatatypesWholenumber_AS = orig.WrkDatatypesWholenumber_AS;
        WrkDatatypesWholenumber = orig.WrkDatatypesWholenumber;
        WrkDatatypesDecimalnumber_AS = orig.WrkDatatypesDecimalnumber_AS;
        WrkDatatypesDecimalnumber = orig.WrkDatatypesDecimalnumber;
        WrkDatatypesDate_AS = orig.WrkDatatypesDate_AS;
        WrkDatatypesDate = orig.WrkDatatypesDate;
        WrkDatatypesTime_AS = orig.WrkDatatypesTime_AS;
        WrkDatatypesTime = orig.WrkDatatypesTime;
        WrkDatatypesTimestamp_AS = orig.WrkDatatypesTimestamp_AS;
        WrkDatatypesTimestamp = orig.WrkDatatypesTimestamp;
    }

    /// <summary>
    /// The first check skips the lock when the pool looks empty. It is repeated inside the lock
    /// because another thread may have taken the last instance in between.
    /// </summary>
    public static EXAMPLE3_LA GetInstance() {
        if (countFree == 0) {
            return new EXAMPLE3_LA();
        }
        lock (freeArray) {
            if (countFree == 0) {
                return new EXAMPLE3_LA();
            }
            // Takes the most recently freed instance, clears its slot and resets it, so a caller
            // never gets values left over from a previous use.
            var retval = freeArray[--countFree];
            freeArray[countFree] = null;
            retval.Reset();
            return retval;
        }
    }

    /// <summary>
    /// Keeps at most freeArray.Length (30) instances; beyond that the instance is simply not
    /// pooled. No reset happens here, because GetInstance resets on reuse.
    /// </summary>
    public void FreeInstance() {
        lock (freeArray) {
            if (countFree < freeArray.Length) {
                freeArray[countFree++] = this;
            }
        }
    }

    public override object Clone() {
        return new EXAMPLE3_LA(this);
    }

    /// <summary>
    /// Defaults: fixed text is one space, varying text is empty, numbers and date and time are
    /// zero, and the timestamp is twenty '0' characters, matching its pad view length of 20.
    /// </summary>
    public void Reset() {
        WrkDatatypesFixedtext_AS = ' ';
        WrkDatatypesFixedtext = " ";
        WrkDatatypesVaryingtext_AS = ' ';
        WrkDatatypesVaryingtext = "";
        WrkDatatypesWholenumber_AS = ' ';
        WrkDatatypesWholenumber = 0;
        WrkDatatypesDecimalnumber_AS = ' ';
        WrkDatatypesDecimalnumber = 0;
        WrkDatatypesDate_AS = ' ';
        WrkDatatypesDate = 0;
        WrkDatatypesTime_AS = ' ';
        WrkDatatypesTime = 0;
        WrkDatatypesTimestamp_AS = ' ';
        WrkDatatypesTimestamp = "00000000000000000000";
    }

    /// <summary>
    /// Pool shared by all instances and also used as the lock object; countFree is the number of
    /// filled slots from index 0.
    /// </summary>
    private static EXAMPLE3_LA[] freeArray = new EXAMPLE3_LA[30];
    private static int countFree = 0;
}
}
