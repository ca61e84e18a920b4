/*
 * Returns stored CommandParm entries one per call, in a repeating cycle.
 */
using System.Collections;

namespace bravavia.gen.fmrt
{
  /// <summary>
  /// Summary description for OCXCommandBuilder.
  /// </summary>
  public class OCXCommandBuilder
  {
    private ArrayList _CommandList = new ArrayList();
    private IEnumerator _It;
    public void AddCommand(CommandParm commandParm)
    {
    }
    public CommandParm NextCommand()
    {
      bool hasMore = true;
      // When the enumerator is missing or used up, a fresh one starts from the front: entries A
      // and B give A, B, A, B; an empty list gives null.
      if (_It == null || !_It.MoveNext()) 
      {
        _It = _CommandList.GetEnumerator();
        hasMore = _It.MoveNext();
      }
      return hasMore ? (CommandParm)_It.Current : null;
    } 
  }
}
