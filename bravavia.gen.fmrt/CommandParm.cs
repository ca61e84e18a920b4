using System.Collections;
using bravavia.gen.vwrt;

namespace bravavia.gen.fmrt
{
  /// <summary>
  /// Summary description for CommandParm.
  /// </summary>
  public class CommandParm
  {
    /// <summary>
    /// Starts with room for five parameters; the list grows as needed and is never replaced.
    /// </summary>
    private ArrayList _ParameterList = new ArrayList(5);
    private string _Method;

    // dialog-box object reference to help resource definition.
    private object _Obj;

    public string Method
    {
      set { _Method = value;} 
      get { return _Method;}
    }

    public ArrayList ParameterList
    {
			get { return _ParameterList;}
    }

    /// <summary>
    /// Holds whatever object the caller supplies; no type is enforced.
    /// </summary>
    public object Obj
    {
      set {_Obj = value;}
      get {return _Obj;}
    }

    public CommandParm()
    {
    }
  }
}
