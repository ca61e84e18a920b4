using System;
using System.Windows.Forms;

namespace bravavia.gen.fmrt
{
  /// <summary>
  /// Summary description for ButtonEdit.
  /// </summary>
  /// 
  [Serializable()]
  public class ButtonEdit : Domain
  {
    /// <summary>
    /// Carries no state of its own; everything comes from the Domain base.
    /// </summary>
    public ButtonEdit()
    {
    }
  }
}
