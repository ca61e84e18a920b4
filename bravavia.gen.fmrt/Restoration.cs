namespace bravavia.gen.fmrt {
using System;
using bravavia.gen.abrt ;
using bravavia.gen.csu; 

// Definition of the flow event used to flow to restored graphical actions and procedures.

[Serializable()] /* Export AspectCS="Serializable" */
public class Restoration : ReturnFlow {
  /// <summary>
  /// A restore reuses the return's step reload but leaves command and exit state as they are and
  /// does not execute.
  /// </summary>
  public Restoration(IBusinessSystemManager bsm, DialogFlowDefinition dialogFlow) : base(bsm, dialogFlow) {
  }
  
  protected override void LoadCommand() {
  }

  protected override void LoadExitState() {
  } 
  
  public override void Execute() {
  }
}     // end of Restoration
}     // end of namespace
