namespace bravavia.gen.fmrt {
using System;
using bravavia.gen.abrt ;
using bravavia.gen.csu; 

// Definition of the flow event used to flow back to graphical actions and procedures.

[Serializable()] /* Export AspectCS="Serializable" */
public class ReturnFlow : Flow {
  int _Current;
  
  public ReturnFlow(IBusinessSystemManager bsm, DialogFlowDefinition dialogFlow) : base(bsm, dialogFlow) {
    Type = EVENT_RETURNFLOW;
    // Remembers which step was current when the return was queued, so DoFlow can bring it back
    // first.
    Current = bsm.Current;
  }
  
  public int Current {
    get {
      return _Current;
    }
    set {
      _Current = value;
    }
  }
  
  public override void DoFlow() {
    Bsm.LoadCurrent(Current);
    base.DoFlow();
  }

  protected override void LoadPsteps() {
    Bsm.Return(this);
  }
  
/*
  If Returned COMMAND is same as the Current Action (<current>), then unRETURN_WINDOW CURRENT's Original
  else if Returned COMMAND is same as original (<original>) then unRETURN_WINDOW ORIGINAL's Original
  else just set Returned Command and unRETURN_WINDOW
  
  */
  protected override void LoadCommand() {
    if (DialogFlow.CommandReturnedIsCurr()) {
      // do nothing
    }
    else if (DialogFlow.CommandReturnedIsPrev()) {
      Bsm.GlobData.GetStateData().Command = DialogFlow.CommandOriginal;
    }
    else {
      Bsm.GlobData.GetStateData().Command = DialogFlow.CommandReturned;
    }
    // The saved command is cleared, so it can only be restored once.
    DialogFlow.CommandOriginal = "";
  }
  
  protected override void LoadExitState() {
    if (!DialogFlow.IsReturnExitState()) ResetExitState();
  }
  
  public override void Map() {
    DialogFlow.ReturnsOnViewMap.Map(Bsm.SourceOutinViewmap, Bsm.SourceExportView, Bsm.SourceImportView, Bsm.DestExportView);
  }
  public override void Execute() {
    Bsm.InoutViewmap();
    if (0 == DialogFlow.ReturnsOnExecutionType) {
      Bsm.Execute();
    }    
  }
  
  public override void StoreAlerts(WindowData wd) {
    // Unlike a forward flow, a return always stores alerts.
    Bsm.StoreAlerts(wd);
  }
}     // end of ReturnFlow
}     // end of namespace
