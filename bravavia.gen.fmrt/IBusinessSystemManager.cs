/*
 * Contract for the object that runs a load module. It holds global data, the event list and
 * current event, dialog-flow definitions, the source and destination views, and user and error
 * exits. It also carries out flows (link, transfer, return), window handling, event queueing and
 * synchronous step use. ProcedureStepManager relies on it for its load module, its exits and
 * window operations, and it sends alerts, message boxes and synchronous step use to it.
 */
using System;
using System.Collections;
using bravavia.gen.abrt;
using bravavia.gen.abrt.manager;
using bravavia.gen.exits.amrt;
using bravavia.gen.vwrt;

namespace bravavia.gen.fmrt
{
	public interface IBusinessSystemManager
	{
		LoadModule LoadModule {get; set;}
		GlobData GlobData { get;}
		IList Events {get;}
		Event CurrentEvent {get; set;}
		ArrayList FlowsOn {get;}
		DialogFlowDefinition ReturnsOn {get;}
		IRuntimeManager RuntimeManager {get;}
		IImportView SourceImportView {get;}
		IImportView DestImportView {get;}
		IExportView SourceExportView {get;}
		IExportView DestExportView {get;}
		OutinViewmap SourceOutinViewmap {get;}
		IApplicationObject ApplicationObject {get;}
		void Link(Flow flow);
		void Transfer(Flow flow);
		void Return(Flow flow);
		bool IsWindowed();
		bool IsWindowing();
		void ProcessEvent();
		void QueueEvent(Event evt);
		void UsePStepSync(String pstepName, String eventName, IImportView importView, IExportView exportView);
		bravavia.gen.exits.amrt.SrvrErrorExit SrvrErrorExit {get;}
		bravavia.gen.exits.amrt.DefaultYearExit DefaultYearExit {get;}
		bravavia.gen.exits.amrt.LocaleExit LocaleExit {get;}
		bravavia.gen.exits.amrt.UserExit UserExit {get;}
		void RefreshWindow();
		void OpenWindow(String window);
		void CloseWindow(String window);
		void CloseWindow(WindowData wd);
		void RemoveWindow(WindowData wd);
		void StoreAlerts(WindowData wd);
		void Execute();
		void InoutViewmap();
		IMessageBox MessageBox {get;}
		Object Request {get;}
		Object Response {get;}
		void WillReturn();
		void WillTransfer();
		int Current {get;}
		/// <summary>
		/// Selects as current the step whose internal id is the given one.
		/// </summary>
		void LoadCurrent(int id);
	}
}
