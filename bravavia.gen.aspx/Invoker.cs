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
			// The buffer is emptied once the command is built, so each call starts afresh.
			string command = _ocxCommand.Insert(0, ocxControl).ToString();
			_ocxCommand.Length = 0;
			return command;
		}

		public void Append(string result)
		{
			_ocxCommand.Append(result);
		}
	}
}
