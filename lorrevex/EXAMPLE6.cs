/*
 * Runs one action block that fills a ten-row local group with generated text, passes the rows to
 * the EXAMPLE7 block and reads back the rows it returns. Execute stores the runtime handles, then
 * _Execute allocates the local view WLa, runs f_393237_init and f_393237, and turns any escaping
 * exception into a failure status unless an error was already recorded. Before each statement
 * f_393237 sets a statement number and calls f_0_trace, which fills trace_ret_code: a code of 8
 * skips that statement and 20 aborts through ABException. After each called routine, success means
 * three error-data fields are all blank.
 */
using System;
using bravavia.gen.vwrt;
using bravavia.gen.abrt;
using bravavia.gen.vwrt.types;
using bravavia.gen.abrt.dispatch;
using bravavia.gen.abrt.context;
using bravavia.gen.abrt.trace;
using bravavia.gen.abrt.serialization;
using bravavia.gen.abrt.functions;
using bravavia.gen.abrt.attributemanager;

namespace lorrevex
{
      public class EXAMPLE6 : ABBase
   {
      /// <summary>
      /// Passed to SetExitState at statement 8 when the block finishes normally.
      /// </summary>
      public const int ex_ProcessingOk001 = 65763; //Exit State Code for Exit State "PROCESSING_OK"

      public const int Grp_MM_001 = 10; // Number of instances

      public const int Impgrp_MM_002 = 10; // Number of instances

      public const int Expgrp_MM_003 = 10; // Number of instances

      
      /// <summary>
      /// Builds the listing lines handed to TIRTRCE on every trace call. The first argument lines
      /// up with the statement numbers set in f_393237, for example 3 for the FOR lines, 4 for the
      /// SET line, 6 for the USE lines and 8 for the exit state line.
      /// </summary>
      private static PadText[] initPadText()
      {
         // PADTEXT_SIZE is 22, one slot for each index 0 through 21 filled below, so adding a line
         // means raising it.
         PadText[] padText =
         	new PadText[PADTEXT_SIZE];
         padText[0] =
         	PadText.GetInstance(0,
          "+->   EXAMPLE_5                         10/23/2007  14:27");
      	padText[1] =
         	PadText.GetInstance(0,"!       LOCALS:");
      	padText[2] =
         	PadText.GetInstance(0,"!         Group View (10) grp");
      	padText[3] =
         	PadText.GetInstance(0,
          "!           Work View wrk datatypes");
      	padText[4] =
         	PadText.GetInstance(0,"!             fixedtext");
      	padText[5] =
         	PadText.GetInstance(0,"!");
      	padText[6] =
         	PadText.GetInstance(0,"!     PROCEDURE STATEMENTS"
          );
      	padText[7] =
         	PadText.GetInstance(0,"!");
      	padText[8] =
         	PadText.GetInstance(1,"!  NOTE: ");
      	padText[9] =
         	PadText.GetInstance(1,
          "!  View RGV example.   Shows view data in comples " +
          "(RGV)  forms.");
      	padText[10] =
         	PadText.GetInstance(2,
          "!  COMMAND IS \"INITIAL\"");
      	padText[11] =
         	PadText.GetInstance(3,
          "!  +=>FOR SUBSCRIPT OF grp FROM 1 TO MAX OF grp BY 1");
      	padText[12] =
         	PadText.GetInstance(4,
          "!  !  SET wrk datatypes fixedtext TO concat(\"INTIA" +
          "L - \", textnum(SUBSCRIPT OF grp)) ");
      	padText[13] =
         	PadText.GetInstance(3, "!  +--");
      	padText[14] =
         	PadText.GetInstance(5, "!   ");
      	padText[15] =
         	PadText.GetInstance(6,
          "!  USE example_5_subordinate_1");
      	padText[16] =
         	PadText.GetInstance(6,
          "!     WHICH IMPORTS: Group View  grp");
      	padText[17] =
         	PadText.GetInstance(6,
          "!     WHICH EXPORTS: Group View  grp");
      	padText[18] =
         	PadText.GetInstance(7, "!   ");
      	padText[19] =
         	PadText.GetInstance(8,
          "!  EXIT STATE IS processing_ok");
      	padText[20] =
         	PadText.GetInstance(0, "+---");
      	padText[21] =
         	PadText.GetInstance(-1,
          "************************* BOTTOM OF DATA **********" +
          "***************");
         return padText;
      }

      /// <summary>
      /// Local view holding the group rows; allocated by f_393237_localAlloc and reset in
      /// f_393237_init before the body uses it.
      /// </summary>
      private EXAMPLE6_LA WLa;
      /// <summary>
      /// Import and export views for EXAMPLE7, obtained just before the call and freed and set to
      /// null right after it.
      /// </summary>
      private EXAMPLE7_IA Example7Ia;
      private EXAMPLE7_OA Example7Oa;
      private bool Grp_FL_001;
      /// <summary>
      /// Current 1-based group subscript; rows are stored at index Grp_PS_001 - 1, and f_165_rgvc
      /// rejects values outside 1 to 10.
      /// </summary>
      private int Grp_PS_001;
      private bool Grp_RF_001;
      private bool Impgrp_FL_002;
      private int Impgrp_PS_002;
      private bool Impgrp_RF_002;
      private bool Expgrp_FL_003;
      private int Expgrp_PS_003;
      private bool Expgrp_RF_003;
      /// <summary>
      /// Step and upper bound of the FOR loop at statement 3, set to 1 and 10 just before it
      /// starts.
      /// </summary>
      private int by___0000327747;
      private int limit___0000327747;
      private bool func_0000393237_esc_flag;
      private bool while_0000327747_esc_flag;
      /// <summary>
      /// Last result of TIRTRCE, tested against 8 after each trace call to decide whether the next
      /// statement runs.
      /// </summary>
      private int trace_ret_code;
      
      	
      /// <summary>
      /// Scratch attributes for the built-in text calls: TIRFCHR writes the number text into
      /// TextnumOa_ExportTextnumString_FP_007 and TIRFCCAT writes the joined text into this one,
      /// each reset before its call.
      /// </summary>
      private StringAttr Workarea001Oa_output_string_FP_001 =
      	StringAttr.GetInstance();
      private StringAttr
      	TextnumOa_ExportTextnumString_FP_007 =
      	StringAttr.GetInstance();
      private DoubleAttr TextnumIa_ImportTextnumNumber_FP_008 =
      	DoubleAttr.GetInstance();
      private StringAttr ConcatIa_ImportConcatString1_FP_009 =
      	StringAttr.GetInstance();
      private StringAttr ConcatIa_ImportConcatString2_FP_009 =
      	StringAttr.GetInstance();
      /// <summary>
      /// Six entries, one for each descriptor filled in padview_init.
      /// </summary>
      private PadView[] padview = new PadView[6];
      private PadText[] padtext = initPadText();
      	

       

      /// <summary>
      /// Sets the generation metadata fields, starts at nesting level 0 and turns both validation
      /// flags off.
      /// </summary>
      public EXAMPLE6()
      {
         IefCGenRlse = "AllFusion(R) Gen r7.6";
         IsCopyright = "Copyright (c) 2007 CA.  All rights reserved.";
         IefCGenDate = "2007/10/23";
         IefCGenTime = "14:27:43";
         IefCGenEncy = "9.1.A5";
         IefCGenUserId = "user01";
         IefCGenModel = "DTU LAB EXAMPLES";
         IefCGenSubset = "ALL";
         IefCGenName = "EXAMPLE_5";

         NestingLevel = 0;
         ValChkDeadlockTimeout=false;
         ValChkDBError=false;
      }


      /// <summary>
      /// The runtime handles are kept in base fields because every later call to the runtime, the
      /// built-in functions and EXAMPLE7 passes them on.
      /// </summary>
      public void Execute(object in_runtime_parm1,
       bravavia.gen.abrt.IRuntimePStepContext in_runtime_parm2,
       bravavia.gen.abrt.GlobData in_globdata)
      {
         IefRuntimeParm1 = in_runtime_parm1;
         IefRuntimeParm2 = in_runtime_parm2;
         Globdata = in_globdata; 

         _Execute();
      }

       private void _Execute()
      {
         // A failed allocation leaves LastStatus "AE", so the block returns at once without
         // touching WLa, which is null in that case.
         f_393237_localAlloc("EXAMPLE_5");
         if (Globdata.GetErrorData().GetLastStatus() == "AE")
            return;

         // Raised before init so that the outermost call sees level 1 and f_393237_init resets
         // WLa; it is lowered again after the catch whether or not the body failed.
         NestingLevel++; 

      try
         { 
         f_393237_init();
         f_393237();
         }
          catch (Exception e)
          { 
            // Only the first failure is recorded: if a called routine or f_165_rgvc already set a
            // status, error flag or overflow flag, those stay and the exception is dropped.
            if (Globdata.GetErrorData().GetStatus() == "  "
                  && Globdata.GetErrorData().GetErrorEncountered()
                  == ' ' 
                  && Globdata.GetErrorData().GetViewOverflow() == ' ')
                {
               Globdata.GetErrorData().SetStatus("FE");
               Globdata.GetErrorData().SetLastStatus("UE");
               Globdata.GetErrorData().SetErrorEncountered('Y');
               Globdata.GetErrorData().SetErrorMessage(e);
            }
         }

         NestingLevel--;
         // The closing trace runs under the marker number "9999999999"; the previous statement
         // number is saved in w and put back afterwards, so it still shows where the block
         // stopped.
         String w =
          Globdata.GetStateData().GetLastStatementNumber();
         Globdata.GetStateData().SetLastStatementNumber(
            "9999999999");
         try
         {
            f_0_trace();
         }
         catch (ABException)
         { //把错误屏蔽掉
         }
         Globdata.GetStateData().SetLastStatementNumber(w);
      }

   /// <summary>
   /// Runs statements 2, 3, 4, 6 and 8 in order, each preceded by its statement number and a trace
   /// call.
   /// </summary>
   public void f_393237()
   {
      func_0000393237_esc_flag = false;
      Globdata.GetStateData().SetCurrentABId("0000393237");
      Globdata.GetStateData().SetCurrentABName("EXAMPLE_5");
      padview_init();
      Globdata.GetStateData().SetLastStatementNumber("0000000000");
      f_0_trace();
      Globdata.GetStateData().SetLastStatementNumber("0000000002");
      f_0_trace();
      if (trace_ret_code != 8)
      {
         Globdata.GetStateData().SetCommand("INITIAL");
      }
      Globdata.GetStateData().SetLastStatementNumber("0000000003");
      f_0_trace();
      if (trace_ret_code != 8)
      {
         while_0000327747_esc_flag = false;
         // Loop from 1 to 10 by 1; the range check below breaks before a subscript outside the
         // group could be used.
         Grp_PS_001 = 1;
         limit___0000327747 = 10;
         by___0000327747 = 1;
         while (Grp_PS_001 <= limit___0000327747
             && ! while_0000327747_esc_flag)
         {
            if (!(Grp_PS_001 <= 10 && Grp_PS_001 >= 1))
            {
               break;
            }
            // Grp_MA grows to the highest subscript reached, so after a full run it is 10; if a
            // trace code of 8 ends the loop early, it stays at the last subscript reached.
            if (Grp_PS_001 > WLa.Grp_MA
                && Grp_PS_001 <= 10)
            {
               WLa.Grp_MA =
                IntAttr.ValueOf(Grp_PS_001);
            }
            Globdata.GetStateData().SetLastStatementNumber("0000000004");
            f_0_trace();
            if (trace_ret_code != 8)
            {
               // For subscript 3, TIRFCHR turns 3.0 into its text form, TIRFCCAT joins "INTIAL - "
               // with that text, and the result goes to WrkDatatypesFixedtext[2] with length 250.
               BaseAttr.Reset((BaseAttr)
                TextnumOa_ExportTextnumString_FP_007);
               // The flag is cleared before each call so that the check after it reflects only
               // that call.
               Globdata.GetErrorData().SetErrorEncountered(' ');
               TIRFCHR.Execute(IefRuntimeParm1, IefRuntimeParm2,
                Globdata, (double)Grp_PS_001,
                TextnumOa_ExportTextnumString_FP_007);
               if (Globdata.GetErrorData().GetStatus() != "  "
                   || Globdata.GetErrorData().GetErrorEncountered()
                   != ' '
                   || Globdata.GetErrorData().GetViewOverflow()
                   != ' ')
               {
                  throw new ABException();
               }
               BaseAttr.Reset((BaseAttr)
                Workarea001Oa_output_string_FP_001);
               Globdata.GetErrorData().SetErrorEncountered(' ');
               TIRFCCAT.Execute(IefRuntimeParm1, IefRuntimeParm2,
                Globdata, "INTIAL - ",
                TextnumOa_ExportTextnumString_FP_007.Get(),
                Workarea001Oa_output_string_FP_001);
               if (Globdata.GetErrorData().GetStatus() != "  "
                   || Globdata.GetErrorData().GetErrorEncountered()
                   != ' '
                   || Globdata.GetErrorData().GetViewOverflow()
                   != ' ')
               {
                  throw new ABException();
               }
               WLa.WrkDatatypesFixedtext[Grp_PS_001 - 1] =
                FixedStringAttr.ValueOf(
                Workarea001Oa_output_string_FP_001.Get(), 250);
               // Confirms that the subscript used for this row lies in 1 to 10, otherwise it marks
               // view overflow and throws.
               f_165_rgvc();
            }
            Globdata.GetStateData().SetLastStatementNumber(
              "0000000003");
            // After the increment, statement 3 is traced again, and a code of 8 there ends the
            // loop.
            Grp_PS_001 = Grp_PS_001 + by___0000327747;
            Globdata.GetStateData().SetLastStatementNumber(
              "0000000003");
            f_0_trace();
            if (trace_ret_code == 8)
            {
               break;
            }
         }
         // A full loop leaves the subscript at 11, so it is pulled back to 10, the last valid row.
         if (Grp_PS_001 > 10)
         {
            Grp_PS_001 = 10;
         }
      }
      Globdata.GetStateData().SetLastStatementNumber("0000000006");
      f_0_trace();
      if (trace_ret_code != 8)
      {
         // Fresh import and export views for EXAMPLE7 are created from its assembly by type name.
         Example7Ia = (EXAMPLE7_IA)IefRuntimeParm2.GetInstance(
           typeof(EXAMPLE7).Assembly,
          "lorrevex.EXAMPLE7_IA");
         Example7Oa = (EXAMPLE7_OA)IefRuntimeParm2.GetInstance(
           typeof(EXAMPLE7).Assembly,
          "lorrevex.EXAMPLE7_OA");
         // Rows 1 to Grp_MA are copied into the import view and the rest of its ten rows are set
         // to a single blank; with Grp_MA at 10 the blanking loop does nothing.
         Example7Ia.Impgrp_MA = IntAttr.ValueOf(WLa.Grp_MA);
         for (Adim1 = 1; Adim1 <= WLa.Grp_MA; Adim1++)
         {
            Example7Ia.ImpwrkDatatypesFixedtext[Adim1 - 1] =
             FixedStringAttr.ValueOf(
             WLa.WrkDatatypesFixedtext[Adim1 - 1], 250);
         }
         for (Adim1 = WLa.Grp_MA + 1; Adim1 <= 10; Adim1++)
         {
            Example7Ia.ImpwrkDatatypesFixedtext[Adim1 - 1] =
             " ";
         }
         Globdata.GetErrorData().SetErrorEncountered(' ');
         // Calls the Execute method of EXAMPLE7 by name; success is judged by the same three blank
         // error fields as for the built-in calls.
         IefRuntimeParm2.UseActionBlock(
           typeof(EXAMPLE7).Assembly,
          "lorrevex.EXAMPLE7", "Execute",
          Example7Ia, Example7Oa);
         if (Globdata.GetErrorData().GetStatus() != "  " ||
          Globdata.GetErrorData().GetErrorEncountered() != ' '
          || Globdata.GetErrorData().GetViewOverflow() != ' ')
         {
            throw new ABException();
         }
         // The current block id, name and statement number are set again after the call, before
         // the export view is read.
         Globdata.GetStateData().SetCurrentABId("0000262147");
         Globdata.GetStateData().SetCurrentABName("EXAMPLE_5");
         Globdata.GetStateData().SetLastStatementNumber(
           "0000000006");
         // The row count and rows come back from the export view, and only rows 1 to Expgrp_MA are
         // copied.
         WLa.Grp_MA = IntAttr.ValueOf(
          Example7Oa.Expgrp_MA);
         for (Adim1 = 1; Adim1 <= WLa.Grp_MA; Adim1++)
         {
            WLa.WrkDatatypesFixedtext[Adim1 - 1] =
             FixedStringAttr.ValueOf(
             Example7Oa.ExpwrkDatatypesFixedtext[Adim1 - 1],
             250);
         }
         // Both views are returned to the runtime and the references cleared.
         Example7Ia.FreeInstance(); Example7Ia = null;
         Example7Oa.FreeInstance(); Example7Oa = null;
      }
      Globdata.GetStateData().SetLastStatementNumber("0000000008");
      f_0_trace();
      if (trace_ret_code != 8)
      {
         // Exit state, info message, a blank rollback request and message type 'I' are recorded
         // together for statement 8.
         Globdata.GetStateData().SetExitState(ex_ProcessingOk001);
         Globdata.GetStateData().SetExitInfoMsg("PROCESSING OK");
         Globdata.GetErrorData().SetRollbackRequested(' ');
         Globdata.GetStateData().SetExitMsgType('I');
      }
      return;
   }

      /// <summary>
      /// Obtains WLa from the runtime by type name; on null it records the block id and name, sets
      /// the error flag to 'Y' and sets LastStatus to "AE", which _Execute checks right after.
      /// </summary>
      public void f_393237_localAlloc(String abname)
      {
         WLa = (EXAMPLE6_LA)IefRuntimeParm2.GetInstance(GetType().
            Assembly, "lorrevex.EXAMPLE6_LA");
         if (WLa == null)
         {
            Globdata.GetStateData().SetCurrentABId("0000393237");
            Globdata.GetStateData().SetCurrentABName(abname);
            Globdata.GetErrorData().SetErrorEncountered('Y');
            Globdata.GetErrorData().SetLastStatus("AE");
         }
      }

      public void f_393237_init()
      {
         // WLa is cleared only at the outermost level (NestingLevel 1 after the increment in
         // _Execute), but the row count is zeroed and the subscript set to 1 in every case.
         if (NestingLevel < (2))
         {
            WLa.Reset();
         }
         WLa.Grp_MA = 0;
         Grp_PS_001 = 1;
         for (; Grp_PS_001 <= 10; Grp_PS_001++)
         {
         }
         Grp_PS_001 = 1;
      }

      /// <summary>
      /// Hands the listing and view descriptors to TIRTRCE; code 20 aborts through ABException,
      /// which _Execute catches, and any other code stays in trace_ret_code for the caller to test
      /// against 8.
      /// </summary>
      public void f_0_trace()
      {
         trace_ret_code = TIRTRCE.Execute(
          IefRuntimeParm1, IefRuntimeParm2,
          Globdata, padtext, padview);
         if (trace_ret_code == 20)
         { 
            throw new ABException();
         }
      }
   /// <summary>
   /// Describes the local data for tracing: entries follow LOCAL, GRP, WRK, DATATYPES and FIXEDTEXT
   /// at levels 1 to 4, GRP carries 10 and FIXEDTEXT 250 to match the group size and text length,
   /// and the last argument, where given, names WLa or one of its members.
   /// </summary>
   public void padview_init()
   {
      padview[0] = PadView.GetInstance("LOCAL                           ",
       0, 0, 0, (short) 1, 'B',
      ' ', WLa, "WLa");
      padview[1] = PadView.GetInstance("GRP                             ",
       0, 0, 10, (short) 2, 'G',
      ' ', WLa, "Grp_MA");
      padview[2] = PadView.GetInstance("WRK                             ",
       0, 0, 0, (short) 3, 'V',
      ' ', WLa, null);
      padview[3] = PadView.GetInstance("DATATYPES                       ",
       0, 0, 0, (short) 4, 'E',
      ' ', WLa, null);
      padview[4] = PadView.GetInstance("FIXEDTEXT                       ",
       250, 0, 0, (short) 4, 'P',
      'T', WLa, "WrkDatatypesFixedtext");
      padview[5] = PadView.GetInstance(
       "******** BOTTOM OF DATA ********",
       0, 0, 0, (short) 0, 'Z',
      ' ', WLa, null);
   }
   /// <summary>
   /// A Grp_PS_001 of 0 or 11 sets ViewOverflow to 'Y' before throwing, so the catch in _Execute
   /// keeps that flag instead of writing its own failure status.
   /// </summary>
   public void f_165_rgvc()
   {
      if (Grp_PS_001 <= 10 && Grp_PS_001 >= 1)
         return;
      else
      {
         Globdata.GetErrorData().SetViewOverflow('Y');
         throw new ABException();
      }
   }

     
      const int PADTEXT_SIZE = 22;
   }
}
