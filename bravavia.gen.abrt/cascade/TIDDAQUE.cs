/*
 * Keeps a FIFO queue of pending entries in the disassociate queue of globdata's DBMS data and lets
 * callers add to it, take from it or inspect it. Append stores an entry of entity id, relationship
 * id and keys. Remove hands back the oldest entry's ids through cmcb and its key values through
 * the caller's keys. Peek reads the oldest ids without removing anything. Status goes back in
 * cmcb: OK, Q4 for missing or wrong input, Q1 for an empty queue. A null cmcb makes any of them
 * return silently.
 */
using System;
using System.Collections;
using bravavia.gen.csu.trace;
namespace bravavia.gen.abrt.cascade
{
	public class TIDDAQUE
	{
		/// <summary>
		/// Validates the inputs and then queues one entry, so a later Remove returns entries in the
		/// order they were appended.
		/// </summary>
		public static void  Append(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, DAQueue cmcb, DAQueueObject[] keys)
		{
			if (Trace.IsTracing(Trace.PREP))
			{
				Trace.Record(Trace.PREP, "entered");
			}
			// Without cmcb there is nowhere to report status, so the call returns with no code
			// set.
			if (cmcb == null)
			{
				if (Trace.IsTracing(Trace.PREP))
				{
					Trace.Record(Trace.PREP, "cmcb is null, returning");
				}
				return ;
			}
			// Status is reset first, so each later exit leaves either OK or the code of the check
			// that failed, never a value from a previous call.
			cmcb.SetReturnMessage("");
			cmcb.SetReturnCode("OK");
			if (globdata == null)
			{
				cmcb.SetReturnMessage("globdata missing for append operation.");
				cmcb.SetReturnCode("Q4");
				if (Trace.IsTracing(Trace.PREP))
				{
					Trace.Record(Trace.PREP, "returning: " + cmcb.GetReturnCode() + " (" + cmcb.GetReturnMessage() + ")");
				}
				return ;
			}
			if (keys == null || keys.Length == 0)
			{
				cmcb.SetReturnMessage("Key list missing for append operation.");
				cmcb.SetReturnCode("Q4");
				if (Trace.IsTracing(Trace.PREP))
				{
					Trace.Record(Trace.PREP, "returning: " + cmcb.GetReturnCode() + " (" + cmcb.GetReturnMessage() + ")");
				}
				return ;
			}
			// A relationship id of zero counts as missing.
			if (cmcb.GetRelmmID() == 0)
			{
				cmcb.SetReturnMessage("Relationship id missing for append operation.");
				cmcb.SetReturnCode("Q4");
				if (Trace.IsTracing(Trace.PREP))
				{
					Trace.Record(Trace.PREP, "returning: " + cmcb.GetReturnCode() + " (" + cmcb.GetReturnMessage() + ")");
				}
				return ;
			}
			Queue q = globdata.GetDBMSData().GetDisassociateQueue();
			// Queued entries are three-slot arrays of entity id, relationship id and key array;
			// Remove and Peek read them back by these positions and unbox the ids as int.
			System.Object[] item = new System.Object[]{cmcb.GetEntityID(), cmcb.GetRelmmID(), DAQueueObject.GetArrayInstance(keys)};
			q.Enqueue(item);
			if (Trace.IsTracing(Trace.PREP))
			{
				Trace.Record(Trace.PREP, "appended item entityid: " + cmcb.GetEntityID() + " relmmid: " + cmcb.GetRelmmID());
			}
		}
		
		/// <summary>
		/// Takes the oldest entry off the queue, writes its ids into cmcb and copies its key values
		/// into the caller's keys, which must match the queued key count.
		/// </summary>
		public static void  Remove(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, DAQueue cmcb, DAQueueObject[] keys)
		{
			if (Trace.IsTracing(Trace.PREP))
			{
				Trace.Record(Trace.PREP, "entered");
			}
			if (cmcb == null)
			{
				if (Trace.IsTracing(Trace.PREP))
				{
					Trace.Record(Trace.PREP, "cmcb is null, returning");
				}
				return ;
			}
			cmcb.SetReturnMessage("");
			cmcb.SetReturnCode("OK");
			if (globdata == null)
			{
				cmcb.SetReturnMessage("globdata missing for remove operation.");
				cmcb.SetReturnCode("Q4");
				if (Trace.IsTracing(Trace.PREP))
				{
					Trace.Record(Trace.PREP, "returning: " + cmcb.GetReturnCode() + " (" + cmcb.GetReturnMessage() + ")");
				}
				return ;
			}
			if (keys == null || keys.Length == 0)
			{
				cmcb.SetReturnMessage("Key list missing for remove operation.");
				cmcb.SetReturnCode("Q4");
				if (Trace.IsTracing(Trace.PREP))
				{
					Trace.Record(Trace.PREP, "returning: " + cmcb.GetReturnCode() + " (" + cmcb.GetReturnMessage() + ")");
				}
				return ;
			}

			
			Queue q = globdata.GetDBMSData().GetDisassociateQueue();
			// An empty queue is reported as Q1 rather than Q4, so callers can tell running out of
			// data from bad input.
			if (q.Count == 0)
			{
				cmcb.SetReturnMessage("No data found for remove operation.");
				cmcb.SetReturnCode("Q1");
				if (Trace.IsTracing(Trace.PREP))
				{
					Trace.Record(Trace.PREP, "returning: " + cmcb.GetReturnCode() + " (" + cmcb.GetReturnMessage() + ")");
				}
				return ;
			}
			
			// The entry is dequeued before the key count is compared, so a size mismatch still
			// consumes it and leaves its ids in cmcb.
			System.Object[] item = (System.Object[]) q.Dequeue();
			cmcb.SetEntityID((int) item[0]);
			cmcb.SetRelmmID((int) item[1]);
			DAQueueObject[] qitems = (DAQueueObject[]) item[2];
			// verify the key list has the correct number of keys
			if (keys.Length != qitems.Length)
			{
				cmcb.SetReturnMessage("Key list parameter not correct size for remove operation.");
				cmcb.SetReturnCode("Q4");
				if (Trace.IsTracing(Trace.PREP))
				{
					Trace.Record(Trace.PREP, "returning: " + cmcb.GetReturnCode() + " (" + cmcb.GetReturnMessage() + ")");
				}
				return ;
			}
			
			// Each queued key value is passed to Set on the caller's key at the same index, so
			// keys must line up with the order given to Append.
			for (int i = keys.Length - 1; i >= 0; i -= 1)
			{
				keys[i].Set(qitems[i]);
			}
		}
		
		/// <summary>
		/// Reads the ids of the oldest entry into cmcb without removing it; no key list is needed,
		/// so only cmcb, globdata and an empty queue are checked.
		/// </summary>
		public static void  Peek(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, DAQueue cmcb)
		{
			if (Trace.IsTracing(Trace.PREP))
			{
				Trace.Record(Trace.PREP, "entered");
			}
			if (cmcb == null)
			{
				if (Trace.IsTracing(Trace.PREP))
				{
					Trace.Record(Trace.PREP, "cmcb is null, returning");
				}
				return ;
			}
			cmcb.SetReturnMessage("");
			cmcb.SetReturnCode("OK");
			if (globdata == null)
			{
				cmcb.SetReturnMessage("globdata missing for peek operation.");
				cmcb.SetReturnCode("Q4");
				if (Trace.IsTracing(Trace.PREP))
				{
					Trace.Record(Trace.PREP, "returning: " + cmcb.GetReturnCode() + " (" + cmcb.GetReturnMessage() + ")");
				}
				return ;
			}

			
			Queue q = globdata.GetDBMSData().GetDisassociateQueue();
			if (q.Count == 0)
			{
				cmcb.SetReturnMessage("No data found for peek operation.");
				cmcb.SetReturnCode("Q1");
				if (Trace.IsTracing(Trace.PREP))
				{
					Trace.Record(Trace.PREP, "returning: " + cmcb.GetReturnCode() + " (" + cmcb.GetReturnMessage() + ")");
				}
				return ;
			}


			System.Object[] item = (System.Object[]) q.Peek();
			cmcb.SetEntityID((int) item[0]);
			cmcb.SetRelmmID((int) item[1]);
			cmcb.SetReturnMessage("");
		}
	}
}
