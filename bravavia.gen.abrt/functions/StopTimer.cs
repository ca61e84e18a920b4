/*
 * Ends a timer started by StartTimer and returns the elapsed milliseconds, or -1 when the id is
 * unknown or the timer was already stopped.
 */
using System;

using bravavia.gen.exits;
using bravavia.gen.vwrt;

namespace bravavia.gen.abrt.functions
{
	public class StopTimer
	{

		public static int Execute(Object rp1, IRuntimePStepContext rp2, GlobData globdata, int timerId)
		{
			globdata.GetErrorData().SetFunctionName("StopTimer");
			globdata.GetErrorData().SetErrorMessage("");
			globdata.GetErrorData().SetErrorMessageNumber(0);
			
			// An id of 0 stands for the id StartTimer issued most recently.
			if (timerId == 0)
			{
				lock (StartTimer.hashtable)
				{
					timerId = StartTimer.lastId;
				}
			}
			String idObject = Convert.ToString(timerId);
			lock (StartTimer.hashtable)
			{
				if (StartTimer.hashtable.Contains(idObject))
				{
					long startTime = (long) StartTimer.hashtable[idObject];
					
					StartTimer.hashtable.Remove(idObject);
					// Removing the entry means each timer can be stopped only once. The elapsed
					// value uses the same tick conversion as StartTimer and is cast to int.
					return ((int)((DateTime.Now.Ticks - 621355968000000000L) / 10000 - startTime));
				}
				else
				{
					return -1;
				}
			}
		}

		public static int Execute(Object rp1, IRuntimePStepContext rp2, GlobData globdata, double timerId)
		{
			return Execute(rp1, rp2, globdata, (int)timerId);
		}
	}
}
