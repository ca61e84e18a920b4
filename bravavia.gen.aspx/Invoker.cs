using System.Text;

using bravavia.gen.fmrt;

namespace bravavia.gen.aspx 
{
    /// <summary>
    /// Sends OCX commands to the client as text built up from appended results.
    /// </summary>
    public class Invoker : bravavia.gen.wmrt.OCXInvoker
    {
		StringBuilder _ocxCommand = new StringBuilder(200);

		public override void Invoke()
		{
			OutputAdapter.ExecuteClientCommand(BuildOCXcommand());
        }

		public override void DoCommand (CommandParm cmd)
		{
			OutputAdapter.DoCommand(cmd);
		}

		public string BuildOCXcommand()
		{
			// The buffer is never cleared, so the control prefix is inserted again on each call
			// and builds up.
			return _ocxCommand.Insert(0, ocxControl).ToString();
		}

		public void Append(string result)
		{
			_ocxCommand.Append(result);
		}
	}
}
