/*
 * Runs a procedure on an external server for a destination and maps the result back into the
 * caller's global data. Execute looks up the destination's transaction data and builds the export
 * and import wrappers through the factory. Setup then fills the import wrapper from the import
 * view and state data, and the cooperative flow is performed. Complete copies the export view,
 * command and exit state from the export wrapper back into the export view and global data. On a
 * GenException, ServerErrorExit classifies the failure, records it in the error data and returns
 * the status from the server error exit.
 */
namespace bravavia.gen.fmrt {
using System;
using bravavia.gen.abrt;
using bravavia.gen.exits.amrt;
using bravavia.gen.vwrt;
using bravavia.gen.odc;
using bravavia.gen.odc.coopflow ;
using bravavia.gen.csu;
using bravavia.gen.csu.exception ;
using bravavia.gen.csu.trace ;
using System.Reflection;

// Contains the class ExternalLoader, which handles gen program calls.

[Serializable()] /* Export AspectCS="Serializable" */
public class ExternalLoader : ActionBlockLoader {

 /// <summary>
 /// Returns the one instance created when the type is initialized, so every caller shares it.
 /// </summary>
 public static ExternalLoader GetInstance() {
  return _ExternalLoader;
 }
 public override int Execute(IBusinessSystemManager bsm, IRuntimePStepContext irpsc, String destination, String eventHandler, GlobData globdata, IImportView ia, IExportView oa, Assembly assembly) {
  int returnStatus; // The return status.
  TranData tdata;
    IExportWrapper oawrap;
    IImportWrapper iawrap ;
    ITranEntry te ;

  if (Trace.IsTracing(Trace.PREP)) Trace.Record(Trace.PREP, "Enter");

     returnStatus = ActionBlockLoader.SUCCESS; // Success status.
     // The destination is the key into the load module's transaction data list. The wrapper names,
     // host and port all come from the entry found here.
     tdata = bsm.LoadModule.ExtensionTable.TranDataList[destination] ;

     // Wrapper type names are built from the entry. For example, namespace "N" and alternate
     // procedure name "P" give "N.PExportWrapper", loaded under the alternate program id plus
     // ProcedureStep.INTERFACES.
     oawrap = (IExportWrapper) Factory.GetFactory().GetInstance(Builder.GetBuilder(),
        tdata.NETNamespace + "." + tdata.ProcedureNameAlt + "ExportWrapper", null, 
        tdata.ProgramIDAlt + ProcedureStep.INTERFACES ) ;

     iawrap = (IImportWrapper) Factory.GetFactory().GetInstance(Builder.GetBuilder(),
        tdata.NETNamespace + "." + tdata.ProcedureNameAlt + "ImportWrapper", null, 
        tdata.ProgramIDAlt + ProcedureStep.INTERFACES ) ;

     // Must run before PerformFlow, because the flow sends what the import wrapper holds.
     Setup(oawrap, iawrap, globdata, ia, oa);

     if (Trace.IsTracing(Trace.PREP))
     {
       Trace.Record(Trace.PREP, "CoopFlow BEGIN to " + tdata.ProcedureName ) ;
       // Data[0] and Data[1] are traced as the server host and port.
       Trace.Record(Trace.PREP, "Host: " + tdata.Data[0] + " Port: " + tdata.Data[1]);
     }

     try
     {
       te = tdata.GetTranEntry( null, null );
       CoopFlow.PerformFlow( te, iawrap, oawrap);
       // Reached only when the flow threw nothing, so SUCCESS is returned unchanged.
       Complete(oa, oawrap, globdata);
     } catch (GenException e) {
       // When the server replied, results are copied back before the error is handled, so any
       // command, exit state or export data the wrapper holds still reaches global data.
       if (e is OdcServerException)
         Complete(oa, oawrap, globdata);
       // For every caught exception, the status returned to the caller comes from ServerErrorExit.
       returnStatus = ServerErrorExit(e, oawrap, globdata);
     }
     if (Trace.IsTracing(Trace.PREP))
     {
       Trace.Record(Trace.PREP, "CoopFlow COMPLETE from " + tdata.ProcedureName);
       Trace.Record(Trace.PREP, "Exit");
     }

     return returnStatus;

 }

 /// <summary>
 /// Fills the import wrapper, the second argument. The import view goes in as is, and dialect, next
 /// location, command, client id, client password and exit state are copied from the current state
 /// data.
 /// </summary>
 void Setup(IExportWrapper inMsg, IImportWrapper outMsg, GlobData globdata, IImportView ia, IExportView oa) 
 {
     outMsg.IA = ia;
     outMsg.Dialect = globdata.GetStateData().Dialect;
     outMsg.NextLocation = globdata.GetStateData().NextLocation;
     outMsg.Command = globdata.GetStateData().Command;
     outMsg.ClientId = globdata.GetStateData().ClientUserId;
     outMsg.ClientPassword = globdata.GetStateData().ClientPassword;
     outMsg.ExitState = globdata.GetStateData().ExitState;
}

 /// <summary>
 /// The export view is overwritten from the wrapper's export data only when both exist. Command and
 /// exit state are always copied back. The exit message and its type change only when the wrapper
 /// carries a non-empty message; otherwise the earlier ones stay.
 /// </summary>
 void Complete(IExportView oa, IExportWrapper inMsg, GlobData globdata)
{	if (oa != null  &&  inMsg.OA != null)
		oa.SetFromVDF(inMsg.OA.GetVDF()) ;

    globdata.GetStateData().Command = inMsg.Command;
    
    if ( inMsg.ExitStateMessage != null  &&  inMsg.ExitStateMessage.Length > 0 ) {
      globdata.GetStateData().ExitInfoMsg = inMsg.ExitStateMessage;
      // Maps the wrapper's exit state type to a one-character code: Error gives 'E', Warning 'W',
      // Informational 'I', and any other value a blank.
      switch (inMsg.ExitStateType) {
        case ExitStateType.Error :
          globdata.GetStateData().ExitMsgType = 'E';
          break;
        case ExitStateType.Warning :
          globdata.GetStateData().ExitMsgType = 'W';
          break;
        case ExitStateType.Informational :
          globdata.GetStateData().ExitMsgType = 'I';
          break;
        default :
          globdata.GetStateData().ExitMsgType = ' ';
          break;
      }
    }
    globdata.GetStateData().ExitState = inMsg.ExitState;
 }

 /// <summary>
 /// Classifies the exception twice. First it sets failId for the server error exit: XERR for a
 /// communication error, XFAL for another server error, CFBUILD for anything else. Then it sets a
 /// two-character last status and message text. It updates state and error data and returns the
 /// exit's status.
 /// </summary>
 int ServerErrorExit(GenException e, IExportWrapper inMsg, GlobData globdata)
 {
    int status;
    int failId;
    ErrorMessage errmsg;
    String errStatus;

    if (Trace.IsTracing(Trace.PREP)) {
      Trace.Record(Trace.PREP, "Enter - CoopFlow FAILED!");
    }

    status = ActionBlockLoader.SUCCESS;
    
    if (e is OdcCommException) {
	  failId = XERR;
    } else if (e is OdcServerException) {
	  failId = XFAL;
    } else {
      failId = CFBUILD;
    }

    errmsg = new ErrorMessage();

    // The abort and error types are tested before the general server branch, so each gets its own
    // status and global data updates. Any other server exception falls into the third branch.
    if (e is OdcServerAbortException) {
	if (Trace.IsTracing(Trace.PREP))
	{
	  Trace.Record(Trace.PREP, "Server Error: got failType XFAIL");
	  Trace.Dump(Trace.PREP, "Returned error message ", e.Message);
	}

	    errStatus = "  ";

	    OdcServerAbortException ae = (OdcServerAbortException) e;

	    // Update Global Data
	    globdata.GetStateData().SetCurrentABId(ae.CurrentABId);
	    globdata.GetStateData().SetCurrentABName(ae.CurrentABName);
	    globdata.GetDBMSData().SetActionId(ae.LastDBStatementNumber);
	    globdata.GetStateData().SetLastStatementNumber(ae.LastStatementNumber); 
	    // Only the abort case sets the error data status, to "AM"; its last status stays two
	    // blanks.
	    globdata.GetErrorData().SetStatus("AM");
	    // Add messages.
	    errmsg.Append(ae.Message);

    } else if (e is OdcServerErrorException) {
	if (Trace.IsTracing(Trace.PREP))
	{
	  Trace.Record(Trace.PREP, "Server Error: got failType XFAIL");
	  Trace.Dump(Trace.PREP, "Returned error message ", e.Message);
	}

	    errStatus = "SE";

	    OdcServerErrorException see = (OdcServerErrorException) e;

	    // Update Global Data
	    globdata.GetStateData().SetCurrentABId(see.CurrentABId);
	    globdata.GetStateData().SetCurrentABName(see.CurrentABName);
	    globdata.GetDBMSData().SetActionId(see.LastDBStatementNumber); 
	    globdata.GetStateData().SetLastStatementNumber(see.LastStatementNumber); 
	    // Add messages.
      String s2  = (see.ErrorMessageNumber == 0) 
            ? string.Empty : " ErrorMessageNumber:" + see.ErrorMessageNumber;
	    errmsg.Append(s2 + see.Message);

    } else if (e is OdcServerException ) {

	if (Trace.IsTracing(Trace.PREP)) {
	  Trace.Record(Trace.PREP, "Server Error: got failType XFAIL");
	  Trace.Dump(Trace.PREP, "Returned error message ", e.Message);
	}

	    errStatus = "SE";
	    errmsg.Append(e.Message);

    } else if (e is OdcCommException) {

    if (Trace.IsTracing(Trace.PREP))
	{
	  Trace.Record(Trace.PREP, "Server Error: CommErr(XERR)");
	  Trace.Dump(Trace.PREP, "Returned error message ", e.Message);
	}

	    errStatus = "SC";
	    errmsg.Append(e.Message);

    } else {
	if (Trace.IsTracing(Trace.PREP))
	{
	  Trace.Record(Trace.PREP, "Server Error: General Error");
	  Trace.Dump(Trace.PREP, "Returned error message ", e.Message);
	}

	    errStatus = "UE";
	    errmsg.Append(e.Message);
    }

    // Keeps the exit message only when it is of error type. Warning, informational or blank
    // messages are cleared so they do not appear next to the failure.
    if (globdata.GetStateData().GetExitMsgType() != 'E') {
      globdata.GetStateData().SetExitInfoMsg("");
    }

    // Call the explicit exit to terminate
    status = SrvrErrorExit.ServerError(failId, errmsg.Message);
    // Error data is written after the exit returns: the error flag, the chosen last status and the
    // collected message text.
    globdata.GetErrorData().SetErrorEncountered('Y');
    globdata.GetErrorData().SetLastStatus(errStatus);
    globdata.GetErrorData().SetErrorMessage(errmsg.Message.ToString());

    if (Trace.IsTracing(Trace.PREP)) {
      Trace.Record(Trace.PREP, "returned from SrvrErrorExit::ServerError");
      Trace.Record(Trace.PREP, "Exit");
    } 

    return status;

 }
 
   /// <summary>
   /// Maps an exit message type character to a numeric id. Any character other than 'N', 'I', 'W'
   /// and 'E' takes the default.
   /// </summary>
   private static int ExitStateType2ID (char type) {
      switch (type) {
         case 'N':
            return 4100;
         case 'I':
            return 4108;
         case 'W':
            return 4101;
         case 'E':
            return 4102;
         default:
            return 4107;
      }
   }

 // instance variables
 static ExternalLoader _ExternalLoader = new ExternalLoader();

 public static int
					APPLICATION_FAIL = 30,
					IN_VIEW_FAIL    = 601, // Server mapping failed
					MSG_IN_FAIL     = 610, // Message read failed
					MSG_OUT_FAIL    = 611, // Message write failed
					SECURITY_TOKEN_EXIT_FAIL = 634, // The Security Exit failed
					SECURITY_TOKEN_SIZE_FAIL = 635, // Invalid security token length
					ENCRYPTION_EXIT_FAIL = 636, // The Encryption Exit failed
					ENCRYPTION_BUFFER_SIZE_FAIL = 637, // The output buffer is not large enough
					DECRYPTION_EXIT_FAIL = 638, // Decryption Exit failed
					DECRYPTION_BUFFER_SIZE_FAIL = 639, // No take data or buffer too small
					DECRYPTION_NO_DECRYPT_FAIL = 640, // No decryption, missing DCS/Aentity
					COMMUNICATION_FAIL = 1005, // Communication error
					TRANDATA_FAIL = 4017; // Missing TRANDATA
 /// <summary>
 /// CFBUILD, XFAL and XERR are the failId values that ServerErrorExit passes to the server error
 /// exit.
 /// </summary>
 public static int
					ENCRYPTION_NOT_USED = -1,
					ENCRYPTION_USED = 0,
					SECURITY_NOT_USED = -1,
					SECURITY_USED = 0,
					CFB_MAX_LEN_MSG = 31900,
					SIZEOF_ERRMSG = 81,
					CMD_NAME_LEN = 9,
					SERVER_SUCCESS = 0,
					SERVER_FAILED_RESTART = 1,
					SERVER_FAILED_TERMINATE = 2,
					SERVER_FAILED_DISPLAY = 3,
					SERVER_FAILED_DISPLAY_CUSTOM = 4,
					CFBUILD  = 0,
					XFAL  = 1,
					XERR = 2;

 
}	// end of ExternalLoader
}	// end of namespace
