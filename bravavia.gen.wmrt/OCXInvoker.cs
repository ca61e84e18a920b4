/*
 * Base invoker whose two-argument Invoke passes each command from the builder to DoCommand until
 * NextCommand returns null, then calls the parameterless Invoke; both hooks are empty here for
 * subclasses to fill.
 */
using bravavia.gen.wmrt;
using bravavia.gen.fmrt;

namespace bravavia.gen.wmrt
{
	public class OCXInvoker: IInvoker
	{
		protected object ocxControl;

		private IOutputAdapter _OutputAdapter;
		public IOutputAdapter OutputAdapter
		{
			get
			{
				return _OutputAdapter;
			}
			set
			{
				_OutputAdapter = value;
			}
		}

		virtual public void Invoke()
		{
		}

		virtual public void DoCommand(CommandParm cmd)
		{
		}

		public string Invoke(OCXCommandBuilder commandBuilder, IOutputAdapter outputAdapter)
		{
			for(CommandParm cmd = commandBuilder.NextCommand(); cmd != null; cmd = commandBuilder.NextCommand())
			{
				DoCommand(cmd);
			}

			Invoke();

			return "TO DO";
		}

	}

}
