/*
 * Fills one export group row for each used import row with a label built from the row number. It
 * then passes the export group to the EXAMPLE9 action block, copies that block's export group
 * back, and sets a success exit state. Execute stores the runtime parameters, global data and both
 * views in fields, then _Execute clears the export view and runs f_458773. Any exception is turned
 * into error status in Globdata. Before each statement f_458773 records a statement number and
 * calls f_0_trace; a trace return code of 8 skips that statement and 20 aborts with ABException.
 */
namespace lorrevex
{
    using System;
    using bravavia.gen;
    using bravavia.gen.abrt.serveraction;
    using bravavia.gen.abrt;
    using bravavia.gen.abrt.functions;
    using bravavia.gen.abrt.trace;
    using bravavia.gen.csu.action;
    using bravavia.gen.vwrt;
    using bravavia.gen.vwrt.types;

    /// <summary>
    /// This interface class is generated for AllFusion Gen.
    ///
    /// IEF BUILD PROPERTIES:
    /// IefAbTitle: EXAMPLE_5_SUBORDINATE_1
    /// IefCGenDate: 2007/10/23
    /// IefCGenEncy: 9.1.A5
    /// IefCGenModel: SOLTENIA LAB EXAMPLES
    /// IefCGenName: EXAMPLE_5_SUBORDINATE_1
    /// IefCGenRlse: AllFusion(R) Gen r7.6
    /// IefCGenSubset: ALL
    /// IefCGenTime: 14:27:43
    /// IefCGenUserId: quarora
    /// </summary>
    ///
    public class EXAMPLE7 : ABBase
    {
        /// <summary>
        /// Exit state value that f_458773 stores in state data as its last statement.
        /// </summary>
        public const int ex_ProcessingOk001 = 65763;
        /// <summary>
        /// Maximum row count of the import group; EXAMPLE7_IA sizes its arrays from it and the FOR
        /// loop stops at it.
        /// </summary>
        public const int Impgrp_MM_001 = 10;
        /// <summary>
        /// Maximum row count of the export group; f_458773_init blanks this many rows and
        /// f_131237_rgvc treats a subscript above it as view overflow.
        /// </summary>
        public const int Expgrp_MM_002 = 10;
        public const int Impgrp_MM_003 = 10;
        public const int Expgrp_MM_004 = 10;
        /// <summary>
        /// Number of entries built by initPadText, indices 0 to 26, so it must change whenever an
        /// entry is added or removed there.
        /// </summary>
        private const int PADTEXT_SIZE = 27;

        /// <summary>
        /// Caller-owned views stored by Execute; the export view is written in place, so the caller
        /// sees the results without a copy back.
        /// </summary>
        private EXAMPLE7_IA WIa;
        private EXAMPLE7_OA WOa;
        /// <summary>
        /// Views for the EXAMPLE9 call, obtained from the runtime context for each call and freed
        /// and set to null right after it.
        /// </summary>
        private EXAMPLE9_IA Example9Ia;
        private EXAMPLE9_OA Example9Oa;

        private bool Impgrp_FL_001;
        /// <summary>
        /// Current 1-based import row, used as the FOR loop variable; f_458773_init resets it to 1.
        /// </summary>
        private int Impgrp_PS_001;
        private bool Impgrp_RF_001;
        private bool Expgrp_FL_002;
        /// <summary>
        /// Current 1-based export row, taken from the import row in each loop pass and used to
        /// index ExpwrkDatatypesFixedtext.
        /// </summary>
        private int Expgrp_PS_002;
        private bool Expgrp_RF_002;
        private bool Impgrp_FL_003;
        private int Impgrp_PS_003;
        private bool Impgrp_RF_003;
        private bool Expgrp_FL_004;
        private int Expgrp_PS_004;
        private bool Expgrp_RF_004;

        /// <summary>
        /// Step and upper bound of the FOR loop, both captured before the first pass, so the bound
        /// stays fixed at the Impgrp_MA value seen at loop entry.
        /// </summary>
        private int by___0000196675;
        private int limit___0000196675;

        private bool func_0000458773_esc_flag;
        private bool while_0000196675_esc_flag;
        /// <summary>
        /// Result of the latest TIRTRCE call, read after every f_0_trace call to decide whether the
        /// next statement runs.
        /// </summary>
        private int trace_ret_code;

        /// <summary>
        /// Builds the text lines handed to TIRTRCE with every trace call; the lines mirror the
        /// statements f_458773 carries out.
        /// </summary>
        private static PadText[] initPadText()
        {
            var padtextArray = new PadText[PADTEXT_SIZE];
            padtextArray[0] = PadText.GetInstance(0, "+->   EXAMPLE_5_SUBORDINATE_1           10/23/2007  14:27");
            padtextArray[1] = PadText.GetInstance(0, "!       IMPORTS:");
            padtextArray[2] = PadText.GetInstance(0, "!         Group View (10) impgrp");
            padtextArray[3] = PadText.GetInstance(0, "!           Work View impwrk datatypes (Transient, Optional, Import only)");
            padtextArray[4] = PadText.GetInstance(0, "!             fixedtext");
            padtextArray[5] = PadText.GetInstance(0, "!       EXPORTS:");
            padtextArray[6] = PadText.GetInstance(0, "!         Group View (10) expgrp");
            padtextArray[7] = PadText.GetInstance(0, "!           Work View expwrk datatypes (Transient, Export only)");
            padtextArray[8] = PadText.GetInstance(0, "!             fixedtext");
            padtextArray[9] = PadText.GetInstance(0, "!");
            padtextArray[10] = PadText.GetInstance(0, "!     PROCEDURE STATEMENTS");
            padtextArray[11] = PadText.GetInstance(0, "!");
            padtextArray[12] = PadText.GetInstance(1, "!  NOTE: ");
            padtextArray[13] = PadText.GetInstance(1, "!  RGV example - subordinate 1");
            padtextArray[14] = PadText.GetInstance(2, "!  COMMAND IS \"SUB 1\"");
            padtextArray[15] = PadText.GetInstance(3, "!  +=>FOR SUBSCRIPT OF impgrp FROM 1 TO LAST OF impgrp BY 1");
            padtextArray[16] = PadText.GetInstance(4, "!  !  SET SUBSCRIPT OF expgrp TO SUBSCRIPT OF impgrp ");
            padtextArray[17] = PadText.GetInstance(5, "!  !  SET expwrk datatypes fixedtext TO concat(\"SUB 1  - \", textnum(SUBSCRIPT OF impgrp)) ");
            padtextArray[18] = PadText.GetInstance(3, "!  +--");
            padtextArray[19] = PadText.GetInstance(6, "!   ");
            padtextArray[20] = PadText.GetInstance(7, "!  USE example_5_subordinate_2");
            padtextArray[21] = PadText.GetInstance(7, "!     WHICH IMPORTS: Group View  expgrp");
            padtextArray[22] = PadText.GetInstance(7, "!     WHICH EXPORTS: Group View  expgrp");
            padtextArray[23] = PadText.GetInstance(8, "!   ");
            padtextArray[24] = PadText.GetInstance(9, "!  EXIT STATE IS processing_ok");
            padtextArray[25] = PadText.GetInstance(0, "+---");
            padtextArray[26] = PadText.GetInstance(-1, "************************* BOTTOM OF DATA *************************");

            return padtextArray;
        }

        /// <summary>
        /// Work attributes shared by the textnum and concat steps; each is reset before the routine
        /// that fills it, so no value carries over from the previous loop pass.
        /// </summary>
        private bravavia.gen.vwrt.types.StringAttr Workarea001Oa_output_string_FP_001 = bravavia.gen.vwrt.types.StringAttr.GetInstance();
        private bravavia.gen.vwrt.types.StringAttr TextnumOa_ExportTextnumString_FP_010 = bravavia.gen.vwrt.types.StringAttr.GetInstance();
        private bravavia.gen.vwrt.types.DoubleAttr TextnumIa_ImportTextnumNumber_FP_011 = bravavia.gen.vwrt.types.DoubleAttr.GetInstance();
        private bravavia.gen.vwrt.types.StringAttr ConcatIa_ImportConcatString1_FP_012 = bravavia.gen.vwrt.types.StringAttr.GetInstance();
        private bravavia.gen.vwrt.types.StringAttr ConcatIa_ImportConcatString2_FP_012 = bravavia.gen.vwrt.types.StringAttr.GetInstance();

        /// <summary>
        /// Eleven entries, one per view element, filled by padview_init at the start of every
        /// f_458773 run.
        /// </summary>
        private PadView[] padview = new PadView[11];
        private PadText[] padtext = initPadText();


        #region Constructors / Finalizers / Clone

        /// <summary>
        /// Sets the generation identifiers read through the base class and starts at nesting level
        /// 0 with both validity checks off.
        /// </summary>
        public EXAMPLE7()
        {
            // Init AB Names
            this.IefCGenRlse = "AllFusion(R) Gen r7.6";
            this.IsCopyright = "Copyright (c) 2007 CA.  All rights reserved.";
            this.IefCGenDate = "2007/10/23";
            this.IefCGenTime = "14:27:43";
            this.IefCGenEncy = "9.1.A5";
            this.IefCGenUserId = "quarora";
            this.IefCGenModel = "SOLTENIA LAB EXAMPLES";
            this.IefCGenSubset = "ALL";
            this.IefCGenName = "EXAMPLE_5_SUBORDINATE_1";

            //  Init Data members
            this.NestingLevel = 0;
            this.ValChkDeadlockTimeout = false;
            this.ValChkDBError = false;
        }
        #endregion

        #region Execute
        /// <summary>
        /// Must run before anything else, since every other method reads Globdata, the runtime
        /// parameters and the two views from the fields set here.
        /// </summary>
        public void Execute(Object in_runtime_parm1, IRuntimePStepContext in_runtime_parm2, GlobData in_globdata, EXAMPLE7_IA import_view, EXAMPLE7_OA export_view)
        {
            this.IefRuntimeParm1 = in_runtime_parm1;
            this.IefRuntimeParm2 = in_runtime_parm2;
            this.Globdata = in_globdata;

            //  setup View classes
            this.WIa = import_view;
            this.WOa = export_view;
            this._Execute();
        }

        private void _Execute()
        {
            // Nesting level is raised for the duration of the body and lowered again whether it
            // ended normally or by exception.
            this.NestingLevel = this.NestingLevel + 1;

            try
            {
                this.f_458773_init();
                this.f_458773();

            }
            catch (Exception exception)
            {
                // Records the exception only when error data is still clear. For example, if
                // TIRFCHR set a status and the code then threw ABException, that earlier status is
                // kept.
                if (this.Globdata.GetErrorData().GetStatus() == "  " && this.Globdata.GetErrorData().GetErrorEncountered() == ' ' && this.Globdata.GetErrorData().GetViewOverflow() == ' ')
                {
                    this.Globdata.GetErrorData().SetStatus("FE");
                    this.Globdata.GetErrorData().SetLastStatus("UE");
                    this.Globdata.GetErrorData().SetErrorEncountered('Y');
                    this.Globdata.GetErrorData().SetErrorMessage(exception);
                }
            }

            this.NestingLevel = this.NestingLevel - 1;

            // A closing trace runs under statement number 9999999999. The previous number is saved
            // and restored so the caller sees the value left by the body.
            string temp_lsn = this.Globdata.GetStateData().GetLastStatementNumber();
            this.Globdata.GetStateData().SetLastStatementNumber("9999999999");

            try
            {
                // A return code of 20 throws ABException here; it is swallowed so the closing
                // trace cannot change the outcome.
                this.f_0_trace();
            }
            catch (ABException)
            {
            }
            this.Globdata.GetStateData().SetLastStatementNumber(temp_lsn);
        }

        #endregion

        #region EXAMPLE_5_SUBORDINATE_1
        /// <summary>AB 0000458773 </summary>
        /// <remarks>RGV example - subordinate 1</remarks>
        public void f_458773()
        {
            this.func_0000458773_esc_flag = false;
            this.Globdata.GetStateData().SetCurrentABId("0000458773");
            this.Globdata.GetStateData().SetCurrentABName("EXAMPLE_5_SUBORDINATE_1");
            // Must precede the first trace call, because the pad view entries point at the WIa and
            // WOa of this run.
            this.padview_init();

            this.Globdata.GetStateData().SetLastStatementNumber("0000000000");
            this.f_0_trace();

            this.Globdata.GetStateData().SetLastStatementNumber("0000000002");
            this.f_0_trace();
            if ( this.trace_ret_code != 8 )
            {
                this.Globdata.GetStateData().SetCommand("SUB 1");

            }
            this.Globdata.GetStateData().SetLastStatementNumber("0000000003");
            this.f_0_trace();
            if ( this.trace_ret_code != 8 )
            {

                // The limit comes from Impgrp_MA at loop entry. With Impgrp_MA equal to 0 the
                // condition fails at once and no export row is filled.
                this.while_0000196675_esc_flag = false;
                this.Impgrp_PS_001 = 1;
                this.limit___0000196675 = this.WIa.Impgrp_MA;
                this.by___0000196675 = 1;
                while ( this.Impgrp_PS_001 <= this.limit___0000196675 && !this.while_0000196675_esc_flag )
                {
                    // Stops the loop at the group maximum. If Impgrp_MA were 12, rows 1 to 10 are
                    // processed and the pass for row 11 breaks here.
                    if ( !(this.Impgrp_PS_001 <= Impgrp_MM_001 && this.Impgrp_PS_001 >= 1) )
                        break;
                    if ( this.Impgrp_PS_001 > this.WIa.Impgrp_MA && this.Impgrp_PS_001 <= Impgrp_MM_001 )
                        this.WIa.Impgrp_MA = IntAttr.ValueOf(this.Impgrp_PS_001);
                    this.Globdata.GetStateData().SetLastStatementNumber("0000000004");
                    this.f_0_trace();
                    if ( this.trace_ret_code != 8 )
                    {
                        // The export subscript takes the import subscript, so import row n writes
                        // export row n.
                        this.Expgrp_PS_002 = (int)(TIRD2DEC.Execute1(this.Impgrp_PS_001, 0, TIRD2DEC.ROUND_NONE, 0));
                        // Raises the export count to cover the row just selected. After the pass
                        // for row 3, Expgrp_MA is 3 when it started lower.
                        if ( this.Expgrp_PS_002 > this.WOa.Expgrp_MA && this.Expgrp_PS_002 <= Expgrp_MM_002 )
                            this.WOa.Expgrp_MA = IntAttr.ValueOf(this.Expgrp_PS_002);

                    }
                    this.Globdata.GetStateData().SetLastStatementNumber("0000000005");
                    this.f_0_trace();
                    if ( this.trace_ret_code != 8 )
                    {
                        // Converts the row number to text through TIRFCHR. Clearing
                        // ErrorEncountered first means the check after the call reflects only this
                        // call.
                        BaseAttr.Reset(this.TextnumOa_ExportTextnumString_FP_010);
                        this.Globdata.GetErrorData().SetErrorEncountered(' ');
                        TIRFCHR.Execute(this.IefRuntimeParm1, this.IefRuntimeParm2, this.Globdata,  this.Impgrp_PS_001, this.TextnumOa_ExportTextnumString_FP_010);
                        if (this.Globdata.GetErrorData().GetStatus() != "  " || this.Globdata.GetErrorData().GetErrorEncountered() != ' ' || this.Globdata.GetErrorData().GetViewOverflow() != ' ')
                        {
                            throw new ABException();
                        }

                        BaseAttr.Reset(this.Workarea001Oa_output_string_FP_001);
                        this.Globdata.GetErrorData().SetErrorEncountered(' ');
                        // Joins the prefix "SUB 1  - " with the text from TIRFCHR into the output
                        // work string, with the same error check afterwards.
                        TIRFCCAT.Execute(this.IefRuntimeParm1, this.IefRuntimeParm2, this.Globdata,  "SUB 1  - ",  this.TextnumOa_ExportTextnumString_FP_010.Get(),  this.Workarea001Oa_output_string_FP_001);
                        if (this.Globdata.GetErrorData().GetStatus() != "  " || this.Globdata.GetErrorData().GetErrorEncountered() != ' ' || this.Globdata.GetErrorData().GetViewOverflow() != ' ')
                        {
                            throw new ABException();
                        }

                        // Stores the label in the export row selected by the export subscript,
                        // padded or cut to 250 characters. For row 3 this would hold "SUB 1  -"
                        // followed by the text form of 3.
                        this.WOa.ExpwrkDatatypesFixedtext[this.Expgrp_PS_002-1] = FixedStringAttr.ValueOf(this.Workarea001Oa_output_string_FP_001.Get(), 250);
                        // Raises view overflow and aborts when the export subscript is outside 1
                        // to 10.
                        this.f_131237_rgvc();
                    }
                    this.Globdata.GetStateData().SetLastStatementNumber("0000000003");
                    // Advances by the fixed step of 1; the trace for the loop statement then runs
                    // again, and a return code of 8 ends the loop early.
                    this.Impgrp_PS_001 = this.Impgrp_PS_001 + this.by___0000196675;
                    this.Globdata.GetStateData().SetLastStatementNumber("0000000003");
                    this.f_0_trace();
                    if ( this.trace_ret_code == 8 )
                        break;
                }
                // A loop that ran to the end leaves the subscript one past the maximum. For
                // example, it holds 11 after 10 rows and is clamped back to 10.
                if ( this.Impgrp_PS_001 > Impgrp_MM_003 )  
                    this.Impgrp_PS_001 = Impgrp_MM_003; 

            }
            this.Globdata.GetStateData().SetLastStatementNumber("0000000007");
            this.f_0_trace();
            if ( this.trace_ret_code != 8 )
            {
                this.Example9Ia = (EXAMPLE9_IA)this.IefRuntimeParm2.GetInstance(typeof(EXAMPLE9).Assembly, "lorrevex.EXAMPLE9_IA");
                this.Example9Oa = (EXAMPLE9_OA)this.IefRuntimeParm2.GetInstance(typeof(EXAMPLE9).Assembly, "lorrevex.EXAMPLE9_OA");
                // Passes the used export rows to EXAMPLE9 and sets the remaining rows up to 10 to
                // " ", so rows past the count hold blanks rather than older values.
                this.Example9Ia.Impgrp_MA = IntAttr.ValueOf(this.WOa.Expgrp_MA);
                for ( Adim1=1 ; Adim1 <= this.WOa.Expgrp_MA ; Adim1++ )
                {
                    this.Example9Ia.ImpwrkDatatypesFixedtext[Adim1-1] = FixedStringAttr.ValueOf(this.WOa.ExpwrkDatatypesFixedtext[Adim1-1], 250);

                }
                for ( Adim1 = this.WOa.Expgrp_MA+1 ; Adim1 <= Expgrp_MM_004 ; Adim1++ )
                {
                    this.Example9Ia.ImpwrkDatatypesFixedtext[Adim1-1] = " ";

                }
                this.Globdata.GetErrorData().SetErrorEncountered(' ');
                // Runs EXAMPLE9.Execute by name through the runtime context; any error status it
                // leaves makes this block abort with ABException.
                this.IefRuntimeParm2.UseActionBlock(typeof(EXAMPLE9).Assembly, "lorrevex.EXAMPLE9", "Execute", this.Example9Ia, this.Example9Oa);
                if (this.Globdata.GetErrorData().GetStatus() != "  " || this.Globdata.GetErrorData().GetErrorEncountered() != ' ' || this.Globdata.GetErrorData().GetViewOverflow() != ' ')
                {
                    throw new ABException();
                }

                // Resets the current action block identifiers and statement number in state data
                // before the results are copied back.
                this.Globdata.GetStateData().SetCurrentABId("0000851971");
                this.Globdata.GetStateData().SetCurrentABName("EXAMPLE_5_SUBORDINATE_1");
                this.Globdata.GetStateData().SetLastStatementNumber("0000000007");
                // The export count and used rows are replaced by what EXAMPLE9 returned; rows
                // beyond the returned count are not touched.
                this.WOa.Expgrp_MA = IntAttr.ValueOf(this.Example9Oa.Expgrp_MA);
                for ( Adim1=1 ; Adim1 <= this.WOa.Expgrp_MA ; Adim1++ )
                {
                    this.WOa.ExpwrkDatatypesFixedtext[Adim1-1] = FixedStringAttr.ValueOf(this.Example9Oa.ExpwrkDatatypesFixedtext[Adim1-1], 250);

                }
                this.Example9Ia.FreeInstance();
                this.Example9Ia = null;
                this.Example9Oa.FreeInstance();
                this.Example9Oa = null;
            }
            this.Globdata.GetStateData().SetLastStatementNumber("0000000009");
            this.f_0_trace();
            if ( this.trace_ret_code != 8 )
            {
                // Success path: sets the processing-ok exit state and its message, clears the
                // rollback request and marks the message type as 'I'.
                this.Globdata.GetStateData().SetExitState(ex_ProcessingOk001);
                this.Globdata.GetStateData().SetExitInfoMsg("PROCESSING OK");
                this.Globdata.GetErrorData().SetRollbackRequested(' ');

                // set the active exit state message type
                this.Globdata.GetStateData().SetExitMsgType('I');
            }

        }
        /// <summary>AB function EXAMPLE_5_SUBORDINATE_1 init</summary>
        public void f_458773_init()
        {
            // Clears the export view before each run: count 0 and all 10 rows " ". Then every
            // subscript is reset to 1.
            this.WOa.Expgrp_MA = 0;
            for ( this.Expgrp_PS_002 = 1 ; this.Expgrp_PS_002 <= Expgrp_MM_002 ; this.Expgrp_PS_002++ )
            {
                this.WOa.ExpwrkDatatypesFixedtext[this.Expgrp_PS_002-1] = " ";

            }
            this.Impgrp_PS_001 = 1;
            this.Expgrp_PS_002 = 1;
            this.Impgrp_PS_003 = 1;
            this.Expgrp_PS_004 = 1;
        }
        #endregion

        #region Trace and PadView classes
        /// <summary>
        /// Calls the TIRTRCE external action routine.
        /// </summary>
        public void f_0_trace()
        {
            // Passes the pad text and pad views to TIRTRCE. Return code 20 aborts the block; any
            // other code is left for the caller to test.
            this.trace_ret_code = TIRTRCE.Execute(this.IefRuntimeParm1, this.IefRuntimeParm2, this.Globdata, this.padtext, this.padview );

            if (this.trace_ret_code == 20)
            {
                throw new ABException();
            }
        }            

        /// <summary>
        /// Pad View Metadata array initializer
        /// </summary>
        public void padview_init()
        {
            // Describes each view element to the trace routine: names padded to 32 characters, a
            // group entry carrying its maximum of 10, and FIXEDTEXT with length 250. The final
            // entry marks the end of the list.
            this.padview[0] = PadView.GetInstance("IMPORT                          ", 0, 0, 0, (short)1, 'B', ' ', this.WIa, "WIa");  
            this.padview[1] = PadView.GetInstance("IMPGRP                          ", 0, 0, Impgrp_MM_001, (short)2, 'G', ' ', this.WIa, "Impgrp_MA");  
            this.padview[2] = PadView.GetInstance("IMPWRK                          ", 0, 0, 0, (short)3, 'V', ' ', this.WIa, null);  
            this.padview[3] = PadView.GetInstance("DATATYPES                       ", 0, 0, 0, (short)4, 'E', ' ', this.WIa, null);  
            this.padview[4] = PadView.GetInstance("FIXEDTEXT                       ", 250, 0, 0, (short)4, 'P', 'T', this.WIa, "ImpwrkDatatypesFixedtext");  
            this.padview[5] = PadView.GetInstance("EXPORT                          ", 0, 0, 0, (short)1, 'B', ' ', this.WOa, "WOa");  
            this.padview[6] = PadView.GetInstance("EXPGRP                          ", 0, 0, Expgrp_MM_002, (short)2, 'G', ' ', this.WOa, "Expgrp_MA");  
            this.padview[7] = PadView.GetInstance("EXPWRK                          ", 0, 0, 0, (short)3, 'V', ' ', this.WOa, null);  
            this.padview[8] = PadView.GetInstance("DATATYPES                       ", 0, 0, 0, (short)4, 'E', ' ', this.WOa, null);  
            this.padview[9] = PadView.GetInstance("FIXEDTEXT                       ", 250, 0, 0, (short)4, 'P', 'T', this.WOa, "ExpwrkDatatypesFixedtext");  
            this.padview[10] = PadView.GetInstance("******** BOTTOM OF DATA ********", 0, 0, 0, (short)0, 'Z', ' ', this.WOa, null);  
        }
        #endregion

        #region Flow Blocks
        public void f_131237_rgvc()
        {

            // Valid export subscripts run from 1 to Expgrp_MM_002. Outside that range the view
            // overflow flag is set before aborting, so _Execute does not overwrite the error data.
            if (this.Expgrp_PS_002 > Expgrp_MM_002 || this.Expgrp_PS_002 < 1)
            {
                this.Globdata.GetErrorData().SetViewOverflow('Y');
                throw new ABException();
            }
        }
 
        #endregion

    }
}
