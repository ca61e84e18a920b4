/*
 * Decides which flow event, if any, to queue after a step, and runs the queued one. IsAutoFlow
 * matches the current command against returns-on and then flows-on auto flows. QueueFlow matches
 * the exit state in a fixed order of priority. A match queues a Flow, ReturnFlow or Restoration on
 * the business system manager, and Process and StoreAlerts later reach it through the current
 * event.
 */
namespace bravavia.gen.fmrt {
using System;
using bravavia.gen.abrt ;
using bravavia.gen.csu; 

// Definition of the flow manager that determines what flow to do and performs the flow.

[Serializable()] /* Export AspectCS="Serializable" */
public class FlowManager : IRuntimeManager {
  IBusinessSystemManager _Bsm;

  public FlowManager( IBusinessSystemManager bsm ) {
    _Bsm = bsm;
  }


  IBusinessSystemManager Bsm {
    get {
      return _Bsm;
    }
  }
  
  /// <summary>
  /// An event that is already a flow never starts an auto flow. A returns-on match wins over any
  /// flows-on match, and true means an event was queued.
  /// </summary>
  public bool IsAutoFlow() {
    DialogFlowDefinition dfd;
    
    if (Bsm.CurrentEvent is Flow) {
      return false;
    }
    
    dfd = IsReturnsOnAutoFlow();
    if (dfd != null) {
      QueueReturnFlow(dfd);
      return true;
    }
 
    dfd = IsFlowsOnAutoFlow();
    if (dfd != null) {
      QueueFlow(dfd);
      return true;
    }
    
    return false;
  }
  
  /// <summary>
  /// Priority runs as follows: returns-on by exit state, then the first flows-on in list order by
  /// exit state, then returns-on as a default when not windowed, then a restoration when not
  /// windowing. When none applies, nothing is queued.
  /// </summary>
  public void QueueFlow() {
    DialogFlowDefinition dfd;
    
    dfd = IsReturnsOn();
    if (dfd != null) { // Non-defaulted Returns-On wins at SMTIME_T.
      QueueReturnFlow(dfd);
      return;
    }
    
    dfd = IsFlowsOn();
    if (dfd != null) { // Non-defaulted Flows-On wins at SMTIME_F.
      QueueFlow(dfd);
      return;
    }
    
    dfd = IsDefaultReturnsOn();  // Defaulted Returns-On wins at SMTIME_R.
    if (dfd != null) {
      QueueReturnFlow(dfd);
      return;
    }

    dfd = IsRestoring();  // Restore-On wins if no Actives with Default-On. Window return.
    if (dfd != null) { 
      Bsm.QueueEvent( new Restoration(Bsm, dfd) );
      return;
    }
  }

  void QueueFlow(DialogFlowDefinition dfd) {
    // The manager is told about a transfer before the flow event is queued.
    if (dfd.IsTransfer()) Bsm.WillTransfer();
    Bsm.QueueEvent( new Flow( Bsm, dfd ) );
  }
  
  void QueueReturnFlow(DialogFlowDefinition dfd) {
    // Each return flow first tells the manager that it will return.
    Bsm.WillReturn();
    Bsm.QueueEvent( new ReturnFlow(Bsm, dfd) );
  }
  
  /// <summary>
  /// The current event must be a Flow or a subclass, or the cast throws. The virtual DoFlow then
  /// runs the subclass's own steps.
  /// </summary>
  public void Process() {
    ((Flow) Bsm.CurrentEvent).DoFlow();
  }
  
  public void StoreAlerts(WindowData wd) {
    ((Flow) Bsm.CurrentEvent).StoreAlerts(wd);
  }
  
  DialogFlowDefinition IsReturnsOnAutoFlow() {
    if (Bsm.ReturnsOn != null && Bsm.ReturnsOn.IsReturnsOnAutoFlow(Bsm.GlobData.GetStateData().Command)) {
      return Bsm.ReturnsOn;
    }

    return null;
  }

  DialogFlowDefinition IsFlowsOnAutoFlow() {
    // Definitions are tested in list order, and the first match wins.
    foreach (DialogFlowDefinition c in Bsm.FlowsOn) {
      if (c.IsFlowsOnAutoFlow(Bsm.GlobData.GetStateData().Command)) {
        return c;
      }
    }

    return null;
  }

  DialogFlowDefinition IsReturnsOn() {
    if (Bsm.ReturnsOn != null && Bsm.ReturnsOn.IsReturnsOn(Bsm.GlobData.GetStateData().ExitState)) {
      return Bsm.ReturnsOn;
    }

    return null;
  }

  DialogFlowDefinition IsFlowsOn() {
    foreach (DialogFlowDefinition c in Bsm.FlowsOn) {
      if (c.IsFlowsOn(Bsm.GlobData.GetStateData().ExitState)) {
        return c;
      }
    }

    return null;
  }

  DialogFlowDefinition IsDefaultReturnsOn() {
    if (Bsm.ReturnsOn != null && !Bsm.IsWindowed()) {
      return Bsm.ReturnsOn;
    }

    return null;
  }

  DialogFlowDefinition IsRestoring() {
    if (Bsm.ReturnsOn != null && !Bsm.IsWindowing()) {
      return Bsm.ReturnsOn;
    }

    return null;
  }
}     // end of FlowManager
}     // end of namespace
