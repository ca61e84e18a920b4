using System;

using bravavia.gen.csu.trace;
using bravavia.gen.csu.exception;
using bravavia.gen.vwrt;

namespace bravavia.gen.odc.coopflow
{
    /// <summary>
    /// CoopFlow is the class used by generated code to perform OpenDeployment 
    /// cooperative Server Flows.  It is implemented as an abstract class with only
    /// static members.
    /// </summary>
    public abstract class CoopFlow
    {
        /// <summary>
        /// Trace context for cooperative flow records. It is separate from the ODC context, so each
        /// can be traced on its own.
        /// </summary>
        private const int CoopflowContext = 16;

        /// <summary>
        /// PerformFlow() performs a synchronous flow, which is blocked until
        /// a result is available.
        /// </summary>
        public static void PerformFlow(ITranEntry tran, IImportWrapper impWrapper,
                                       IExportWrapper expWrapper)
        {
            // pass along the call but with some input/output validation 
            //
            if (Trace.IsTracing(CoopflowContext)) 
            {
                Trace.Record(CoopflowContext, "entered");
            }
            //
            // Validate the tran data argument is not null
            //
            if (tran == null)
            {
                // This reports a GenException, while PollResponse throws ArgumentNullException for
                // the same case.
                throw new GenException("Null TranEntry passed in.");
            }
            // Obtain the coopflow object to use
            //
            IDynamicCoopFlow cf = tran.CoopflowInstance;
            if (Trace.IsTracing(CoopflowContext)) 
            {
                Trace.Dump(CoopflowContext,
                               "Successfully obtained coopFlow instance for:",
                               tran.CoopflowClass);
            }
            // Sync mode must be set on tran before FlowSync, because the flow reads the mode from
            // the entry it is given.
            try 
            {
                // obtain a RequestToken
                //
                RequestToken token = RequestToken.GetInstance();
                // set the FlowMode to sync
                //
                tran.FlowMode = FlowMode.Sync;
                //
                if (Trace.IsTracing(CoopflowContext)) 
                {
                    Trace.Record(CoopflowContext, 
                            "Setting up for FlowSync()");
                }
                // set the token's procedure name and coopflow
                //
                token.ProcedureName = tran.ProcedureName;
                token.CoopFlow = cf;
                // perform the synchronous flow
                //
                cf.FlowSync(tran, token, impWrapper, expWrapper);
                // The token is freed only when FlowSync returns normally. On an exception it is
                // not freed here.
                RequestToken.FreeInstance(token);
            }
            catch (GenException gce) 
            {
                //
                // pass this back directly
                throw gce;
            }
            catch (Exception e) 
            {
                if (Trace.IsTracing(CoopflowContext)) 
                {
                    Trace.Dump(CoopflowContext, 
                                   "Caught Exception:", e.ToString());
                }
                //
                throw new GenException("Caught unexpected exception: " +
                                       e.ToString());
            }
            // 
            // Trace the return
            //
            if (Trace.IsTracing(CoopflowContext)) 
            {
                Trace.Record(CoopflowContext, 
                               "Successfully returned from FlowSync call");
            }
            if (Trace.IsTracing(CoopflowContext)) 
            {
                Trace.Record(CoopflowContext, "returned");
            }
            return;
        }
        /// <summary>
        /// CheckStatus() returns the status of the flow identified by id.
        /// Use the CoopFlow method GetResponse() to retrieve the result.
        /// </summary>
        public static FlowStatus CheckStatus(int id)
        {
            // This function returns the status of a flow
            RequestToken token = null;
            // Every path reassigns this, so the initial value is never returned.
            FlowStatus returned = FlowStatus.Ready;
            if (Trace.IsTracing(CoopflowContext)) 
            {
                Trace.Record(CoopflowContext, 
                               "entered request token id:" + id);
            }
            token = RequestToken.FindToken(id);
            if (token == null) 
            {
                returned = FlowStatus.InvalidId;
            } else if (token.Ignored) {
                returned = FlowStatus.InvalidId;
            } else {
                if (token.ReplyAvailable) 
                {
                    returned = FlowStatus.Ready;
                }
                else 
                {
                    returned = FlowStatus.NotReady;
                }
            }
            return returned;
        } 
        /// <summary>
        /// GetResponse() attempts to retrieve the results from the Server Flow
        /// identified by id.
        /// </summary>
        public static FlowStatus GetResponse(String toProcedureName, 
                                             IExportWrapper expWrapper, 
                                             int id, bool block)
        {
            RequestToken token = null;
            FlowStatus returned = FlowStatus.Ready;
            if (Trace.IsTracing(CoopflowContext)) 
            {
                Trace.Record(CoopflowContext, "entered");
            }
            token = RequestToken.FindToken(id);
            if (token == null) 
            {
                returned = FlowStatus.InvalidId;
                return returned;
            }
            // The procedure check runs before the ignored check. A mismatched procedure throws
            // even for an ignored token.
            if (token.ProcedureName != toProcedureName)
            {
                throw new GenException(" RequestToken ID / procedure step mismatch. " +
                    "request token id: " + token.Id + " was issued for " +
                    token.ProcedureName + " and not for " + toProcedureName);
            }
            if (token.Ignored) 
            {
                returned = FlowStatus.InvalidId;
                return returned;
            }
            try 
            {
                // With block false and no reply yet, this returns NotReady and leaves the token in
                // place so a later call can retrieve it.
                if (token.ReplyAvailable || block)
                {
                    //Process the response if there is a response
                    //available or wait for it if block is true
                    if (Trace.IsTracing(CoopflowContext)) 
                    {
                        Trace.Record(CoopflowContext, 
                                     "Setting up for RetrieveResults()");
                    }
                    // The token is removed only after results are copied into expWrapper. A
                    // failure inside still removes it below, so an id cannot be retrieved twice.
                    token.CoopFlow.RetrieveResults(token, expWrapper);
                    RequestToken.RemoveToken(token);
                } 
                else
                {
                    returned = FlowStatus.NotReady;
                }
            }
            catch (GenException gce) 
            {
                RequestToken.RemoveToken(token);
                throw gce;
            }
            catch (Exception e2) 
            {
                //
                // all exceptions besides GenExceptions
                //
                RequestToken.RemoveToken(token);
                if (Trace.IsTracing(CoopflowContext)) 
                {
                    Trace.Dump(CoopflowContext, 
                               "Caught Exception: ", e2);
                }
                throw e2;
            }
            if (Trace.IsTracing(CoopflowContext)) 
            {
                Trace.Record(CoopflowContext,
                               "Successfully returned from DoCoopFlow call, returning");
            }
            return returned;
        }
        /// <summary>
        /// This only marks the token. It stays listed, and CheckStatus and GetResponse then report
        /// InvalidId for it. An unknown id is silently ignored.
        /// </summary>
        public static void IgnoreResponse(int id)
        {
            RequestToken token = null;
            if (Trace.IsTracing(CoopflowContext)) 
            {
                Trace.Record(CoopflowContext, "entered");
            }
            token = RequestToken.FindToken(id);
            if (token != null) 
            {
                token.Ignored = true;
            }
            return;
        }
        /// <summary>
        /// PollResponse() starts an asynchronous Server Flow and returns its
        /// request id, or -1 when no response is expected.
        /// </summary>
        public static int PollResponse(ITranEntry tran, 
                                       IImportWrapper impWrapper, String traceLabel, 
                                       bool noResponse)
        {
            // pass along the call but with some input/output validation 
            //
            if (Trace.IsTracing(CoopflowContext)) 
            {
                if (noResponse) Trace.Record(CoopflowContext, 
                                              "entered (noResponse)");
                else Trace.Record(CoopflowContext, "entered (Response)");
            }
            //
            // Validate the tran data argument is not null
            //
            if (tran == null)
            {
                throw new ArgumentNullException("tran");
            }
            // Obtain the coopflow object to use
            //
            IDynamicCoopFlow cf = tran.CoopflowInstance;
            if (Trace.IsTracing(CoopflowContext)) 
            {
                Trace.Dump(CoopflowContext, 
                               "Successfully obtained coopFlow instance for:", 
                               tran.CoopflowClass);
            }
            // The mode must be set on tran before the flow starts, because FlowFF and FlowAsync
            // run with whatever mode tran carries.
            RequestToken token = RequestToken.GetInstance();
            if (noResponse) 
            {
                // set the FlowMode to noResponse
                tran.FlowMode = FlowMode.AsyncFF;
                if (Trace.IsTracing(CoopflowContext)) 
                {
                    Trace.Record(CoopflowContext, 
                                 "Setting up for FlowFF()");
                }
            } 
            else 
            {
                // set the FlowMode to response
                tran.FlowMode = FlowMode.AsyncPoll;
                if (Trace.IsTracing(CoopflowContext)) 
                {
                    Trace.Record(CoopflowContext, 
                                 "Setting up for FlowAsync()");
                }
            }
            // set the token's procedure name, coopflow and label
            token.ProcedureName = tran.ProcedureName;
            token.CoopFlow = cf;
            token.Label = traceLabel;
            // The token is listed before the flow starts, so its id is already valid if the flow
            // completes or is checked while still running.
            RequestToken.AddToList(token);
            //
            // Determine the correct ID value to return
            //
            int returned = token.Id;

            // Protect against user exits or network problems in the flow ...
            
            try 
            {
                if (noResponse) 
                {
                    cf.FlowFF(tran, token, impWrapper);
                } 
                else 
                {
                    cf.FlowAsync(tran, token, impWrapper);
                }
            }
            catch (GenException gce) 
            {
                RequestToken.RemoveToken(token);
                throw gce;
            }
            catch (Exception e) 
            {
                RequestToken.RemoveToken(token);
                
                // This value never reaches a caller, because the method throws right after.
                returned = -1;
                
                if (Trace.IsTracing(CoopflowContext)) 
                {
                    Trace.Dump(CoopflowContext, 
                                "Caught Exception:", e);
                }
                
                //
                throw new GenException("Caught unexpected exception: " + 
                    e.ToString());
            }
            
            if (Trace.IsTracing(CoopflowContext)) 
            {
                Trace.Record(CoopflowContext,
                    "Successfully returned from DoCoopFlow call");
            }
            //
            // Trace the return
            //
            if (Trace.IsTracing(CoopflowContext)) 
            {
                Trace.Record(CoopflowContext, "returned");
            }
            // Unwrap the request token if no response is specified
            //
            if (noResponse) 
            {
                // A fire-and-forget flow gets no response, so its token is removed at once and -1
                // is returned instead of an id that would later report InvalidId.
                RequestToken.RemoveToken(token);
                returned = -1;
            }
            return returned;
        }
    }
}
