/*
 * Contract for running the current event and storing window alerts.
 */
using bravavia.gen.abrt;
using bravavia.gen.vwrt;

namespace bravavia.gen.fmrt
{
	public interface IRuntimeManager
	{
		void Process();
		void StoreAlerts(WindowData wd);
	}
}
