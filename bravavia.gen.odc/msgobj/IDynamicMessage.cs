using bravavia.gen.vwrt;
using bravavia.gen.vwrt.types;

namespace bravavia.gen.odc.msgobj {
	/// <summary>
	/// Interface represents an object used in the message based transactions. This
	/// object memory is managed within BraraRio Generator supplied objects where transaction
	/// context is stored with specified ID. All supporting structures used to communicate
	/// with such messages are also events with for a similar purpose.
	/// </summary>
	public interface IDynamicMessage {

		/// <summary>
		/// Return the transmitted message within parcel.
		/// </summary>
		/// <param name="tran">Generated transaction on which this parcel is transmitting.</param>
		/// <param name="impWrapper">Import structures on which the messages are transmitted.</param>
		/// <param name="commId">Store Int attribute to retrieve message.</param>
		/// <returns>Actual bytes that has been retrieved from the structure.</returns>
		byte[] GetMessage(ITranEntry tran, IImportWrapper impWrapper, IntAttr commId);

		/// <summary>
		/// Return the transmitted message within parcel.
		/// </summary>
		/// <param name="tran">Generated transaction on which this parcel is transmitting.</param>
		/// <param name="impWrapper">Import structures on which the messages are transmitted.</param>
		/// <param name="commId">Store Int attribute to retrieve message.</param>
		/// <param name="maximumLength">Restrict the length of the message.</param>
		/// <returns>Actual bytes that has been retrieved from the structure.</returns>
		byte[] GetMessage(ITranEntry tran, IImportWrapper impWrapper, IntAttr commId, int maximumLength);

		/// <summary>
		/// Set the message within the specified export wrapper.
		/// </summary>
		/// <param name="tran">Generated transaction on which this parcel is transmitting.</param>
		/// <param name="expWrapper">Export structures on which the messages are transmitted.</param>
		/// <param name="commId">Store Int attribute to retrieve message.</param>
		/// <param name="data">Bytes that needs to be set in the message buffer.</param>
		void SetMessage(ITranEntry tran, IExportWrapper expWrapper, IntAttr commId, byte[] data);

		/// <summary>
		/// Set the message within the specified export wrapper.
		/// </summary>
		/// <param name="tran">Generated transaction on which this parcel is transmitting.</param>
		/// <param name="expWrapper">Export structures on which the messages are transmitted.</param>
		/// <param name="commId">Store Int attribute to retrieve message.</param>
		/// <param name="data">Bytes that needs to be set in the message buffer.</param>
		/// <param name="maximumLength">Restrict the length of the message within the specified attribute.</param>
		void SetMessage(ITranEntry tran, IExportWrapper expWrapper, IntAttr commId, byte[] data, int maximumLength);
	}
}
