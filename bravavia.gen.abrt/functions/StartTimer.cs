/*
 * Issues timer ids and records each timer's start time in milliseconds in a table that StopTimer
 * reads and removes from.
 */
using System;
using System.Collections;

using bravavia.gen.exits;
using bravavia.gen.vwrt;

namespace bravavia.gen.abrt.functions
{
	public class StartTimer
	{
		public static int lastId = 1;
		public static Hashtable hashtable = new Hashtable();

		public static int Execute(Object rp1, IRuntimePStepContext rp2, GlobData globdata)
		{
			globdata.GetErrorData().SetFunctionName("StartTimer");
			globdata.GetErrorData().SetErrorMessage("");
			globdata.GetErrorData().SetErrorMessageNumber(0);

			int id	;
			lock (hashtable)
			{	
				// lastId starts at 1 and is raised before use, so the first id issued is 2.
				lastId++;
				id = lastId;
			
				hashtable.Add(Convert.ToString(id) , (DateTime.Now.Ticks - 621355968000000000L) / 10000);
			}
			return id;
		}
	}
}
