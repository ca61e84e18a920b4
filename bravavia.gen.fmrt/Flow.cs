/*
 * Defines the flow event that the flow manager queues to move from one procedure step to another.
 * DoFlow runs four overridable steps in a fixed order: load the target steps by transfer or link,
 * set the command, keep or clear the exit state, then execute. ReturnFlow and Restoration override
 * these steps. Every step reads and writes the shared state data of the business system manager.
 */
namespace bravavia.gen.fmrt {
using System;
using bravavia.gen.abrt ;
using bravavia.gen.csu; 

// Definition of the flow event used to flow from or to graphical actions and procedures.

[Serializable()] /* Export AspectCS="Serializable" */
public class Flow : Event {
  IBusinessSystemManager _Bsm;
  DialogFlowDefinition _DialogFlow;
  
  /// <summary>
  /// Every flow starts as EVENT_FLOW with id 0.
  /// </summary>
  public Flow( IBusinessSystemManager bsm, DialogFlowDefinition dialogFlow ) {
    _Bsm = bsm;
    _DialogFlow = dialogFlow;
    Type = EVENT_FLOW;
    Id = 0;
  }

  protected IBusinessSystemManager Bsm {
    get {
      return _Bsm;
    }
  }
  
  public DialogFlowDefinition DialogFlow {
    get {
      return _DialogFlow;
    }
  }
  
  public virtual void DoFlow() {
    
    LoadPsteps();
    
    LoadCommand();
    
    LoadExitState();
    
    Execute();
  }
  
  protected virtual void LoadPsteps() {
    if (DialogFlow.IsTransfer()) {
      Bsm.Transfer(this);
    } else {
      Bsm.Link(this);
    }
  }
  
  protected virtual void LoadCommand() {
    // The current command is saved before it may be replaced. A later ReturnFlow restores it when
    // the returned command is the previous one.
    DialogFlow.CommandOriginal = Bsm.GlobData.GetStateData().Command;
    if (!DialogFlow.CommandSentIsCurr()) Bsm.GlobData.GetStateData().Command = DialogFlow.CommandSent;
  }
  
  protected virtual void LoadExitState() {
    // Unless the dialog flow sends the exit state along, the exit state is cleared to 0 with an
    // empty message and a blank type.
    if (!DialogFlow.IsSendExitState()) ResetExitState();
  }
  
  protected void ResetExitState() {
    Bsm.GlobData.GetStateData().ExitState = 0;
    Bsm.GlobData.GetStateData().ExitInfoMsg = "";
    Bsm.GlobData.GetStateData().ExitMsgType = ' ';
  }
  
  public virtual void Map() {
    DialogFlow.FlowsOnViewMap.Map(Bsm.DestImportView, Bsm.SourceExportView);
  }
  
  public virtual void Execute() {
    Bsm.InoutViewmap();
    // View mapping always runs, but the target executes only when the execution type is 0.
    if (0 == DialogFlow.FlowsOnExecutionType) {
      Bsm.Execute();
    }    
  }

  public virtual void StoreAlerts(WindowData wd) {
    // Alerts are stored only when the exit state was not sent.
    if (!DialogFlow.IsSendExitState()) Bsm.StoreAlerts(wd);
  }
}     // end of Flow
}     // end of namespace
