using bravavia.gen.vwrt;

namespace bravavia.gen.odc.coopflow
{
    /// <summary>
    /// Provides an interface to communicate with an ODC element for a synchronous
    /// or asynchronous flow. Applications use this interface to start a procedure,
    /// or asynchronously start a procedure as well as query the status of a previously
    /// started asynchronous procedure and retrieve results.
    /// This is implemented by the runtime system coopflows. They basically
    /// just know how to crank the request token.
    /// </summary>
    public interface IDynamicCoopFlow
    {

		/// <summary>
		/// Starts a synchronous call for the specified transaction instance. This method
		/// returns once the procedure has completed.
		/// </summary>
		/// <param name="tran">Associated transaction instance</param>
		/// <param name="rt">Token that represents unique request/reply exchange</param>
		void FlowSync(ITranEntry tran, RequestToken rt,
					   IImportWrapper impWrapper,
					   IExportWrapper expWrapper);

		/// <summary>
		/// Starts a procedure call for the specified transaction instance.
		/// This method returns as soon as the client request message has
		/// been sent, when this procedure has been invoked.
		/// </summary>
		/// <param name="tran">Associated transaction instance</param>
		/// <param name="rt">Token that represents unique request/reply exchange</param>
		void FlowAsync(ITranEntry tran,
						RequestToken rt,
						IImportWrapper impWrapper);

		/// <summary>
		/// Starts a fire and forget call for the specified transaction instance.
		/// this method returns as soon as the client request message has been
		/// sent, when this procedure has been invoked.
		/// </summary>
		/// <param name="tran">Associated transaction instance</param>
		/// <param name="rt">Token that represents unique request/reply exchange</param>
		void FlowFF(ITranEntry tran,
					 RequestToken rt,
					 IImportWrapper impWrapper);

		/// <summary>
		/// Retrieves the results of the request/reply procedure.
		/// </summary>
		/// <param name="rt">Token that represents unique request/reply exchange</param>
		void RetrieveResults(RequestToken rt, IExportWrapper expWrapper);
    }
}
