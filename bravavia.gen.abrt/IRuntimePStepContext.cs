using System.Collections;
using System.IO;
using System.Reflection;
using bravavia.gen.abrt.manager;
using bravavia.gen.vwrt;

namespace bravavia.gen.abrt
{
	/// <summary>
	/// Services a generated procedure step asks of its hosting runtime: calling action blocks and
	/// other steps, driving windows and dialogs, reporting database trouble, and late-bound
	/// property and method access.
	/// </summary>
	public interface IRuntimePStepContext
	{
		#region IPStepContext

		object GetInstance(Assembly assembly, string typeName);
		object GetInstance(string pstepName, string typeName);
		void UseActionBlock(Assembly assembly, string typeName, string eventName, IImportView importView, IExportView exportView);
		void UseDerivedActionBlock(Assembly assembly, string typeName, string eventName, object backingStore, string viewStatus, IImportView importView, IExportView exportView);
		/// <summary>
		/// The sync form returns with the export view filled; the async forms split the same call
		/// into a send, then a check, get or ignore on the same AsyncRequestInfo.
		/// </summary>
		void UsePStepSync(string pstepName, string eventName, IImportView importView, IExportView exportView);
		void UsePStepAsyncSend(string pstepName, string eventName, AsyncRequestInfo info, IImportView importView);
		void UsePStepAsyncGet(AsyncRequestInfo info, IExportView exportView);
		void UsePStepAsyncCheck(AsyncRequestInfo info);
		void UsePStepAsyncIgnore(AsyncRequestInfo info);

		void MarkCommand(string command);
		void UnmarkCommand(string command);
		void RefreshWindow();
		void OpenWindow(string window);
		void CloseWindow(string window);
		void EnableCommand(string command);
		void DisableCommand(string command);
		void SetNextLocation(string nextLocation);

		string GetExitStateName(int id);
		void Beep(int frequency, int duration);
		string MessageBox(string message, string title, string buttonStyle, int defaultButton, string iconStyle, string modality, int windowHandle, bool beep);
		void PrintWindow(int windowHandle, string printer);
		FileInfo OpenFileDialog(string[,] filters, int defaultFilterIndex);
		object GetApplicationObject();
		string GetLocalCurrencySymbol();
		string GetLocalThousandthsSeparator();
		string GetLocalDecimalSeparator();
		string GetLocalDateSeparator();
		string GetLocalTimeSeparator();
		/// <summary>
		/// The exception occurred during initialization of some data source and the
		/// runtime needs to know whether to try to set DataSourceInfo for that logical
		/// result set or not.
		/// </summary>
		/// <param name="attempts">number of times the logicalName occurs in the exception</param>
		bool RetrieveDBMSDataSourceInfo(string logicalName, DataSourceInfo dsInfo, int attempts);
		/// <summary>
		/// Like RetrieveDBMSDataSourceInfo, attempts counts how often logicalName occurs in the
		/// exception, and the result tells the runtime whether to try again.
		/// </summary>
		bool ConnectionErrorOccurred(string logicalName, System.Exception e, int attempts);
		void TriggerUserEvent(string triggerName);

		object GetRequest();
		/// <summary>
		/// The genpstep needs to do something in an httpContext, so needs
		/// to retrieve the harness-specific httpResponse
		/// </summary>
		object GetResponse();

		/// <summary>
		/// The three late-bound helpers report success through their bool result rather than by
		/// returning the value.
		/// </summary>
		bool SetProperty(object obj, string propertyName,
				GlobData globdata, object value, object[] indices);
		bool GetProperty(object obj, string propertyName,
				GlobData globdata, object[] indices, System.Type retObjectType,
				bool isComplete, System.Collections.Stack stack);
		bool InvokeMethod(object obj, string methodName,
				GlobData globdata, System.Type[] parmClasses, object[] parmObjects,
				System.Type retObjectType, bool isComplete, System.Collections.Stack stack);

		#endregion IPStepContext

	}
}
