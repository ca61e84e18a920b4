/*
 * Hands out objects from pools kept in the ASP.NET HttpRuntime cache, one stack per pool name, and
 * builds new ones through an IBuilder when a pool has nothing. GetInstance first pops from the
 * pool keyed by typeName; on a miss it builds, then stamps an IPoolable result with that typeName
 * as its PoolName. FreeInstance resets the object and pushes it onto the stack named by PoolName,
 * creating a synchronized stack the first time. A pooled object therefore comes back only for the
 * exact typeName string it was built with.
 */
using System;
using System.Web;
using System.Collections;

namespace bravavia.gen.csu
{
	/// <summary>
	/// Summary description for Factory.
	/// </summary>
	public class Factory
	{
		public static Factory GetFactory()
		{
			return _Factory;
		}


		/// <summary>
		/// args and assembly are used only on a miss; a pooled object is returned in its reset
		/// state whatever args are passed.
		/// </summary>
		public Object GetInstance(IBuilder builder, String typeName, Object[] args, String assembly)
		{			
			Object result;

			if (trace.Trace.IsTracing(trace.Trace.COARSE) == true)
			{
				trace.Trace.Record(trace.Trace.COARSE, "Factory.GetInstance Enter");
			}

			result = Activate(typeName);

			if (result == null)
			{
				result = builder.Build(typeName, args, assembly);

				// Results that are not IPoolable get no pool name and cannot be handed to
				// FreeInstance.
				if (result is IPoolable)
					((IPoolable)result).PoolName = typeName;
			}

			if (trace.Trace.IsTracing(trace.Trace.COARSE) == true)
			{
				trace.Trace.Record(trace.Trace.COARSE, "Factory.GetInstance Exit");
			}

			return result;
		}


		public void FreeInstance(IPoolable o)
		{
			Stack poolStack;

			if (trace.Trace.IsTracing(trace.Trace.COARSE) == true)
			{
				trace.Trace.Record(trace.Trace.COARSE, "Factory.FreeInstance Enter");
				trace.Trace.Record(trace.Trace.COARSE, "Freeing Object " + o);
			}

			// Reset runs before the push, so the next GetInstance receives a cleared object.
			o.reset();

			poolStack = (Stack)System.Web.HttpRuntime.Cache[o.PoolName];

			if (poolStack == null)
			{
				poolStack = Stack.Synchronized(new Stack());
				// DateTime.MaxValue with TimeSpan.Zero gives no absolute or sliding expiry; at
				// Normal priority the cache can still evict the stack, after which objects are
				// simply built again.
				HttpRuntime.Cache.Add(o.PoolName, poolStack, null, DateTime.MaxValue, TimeSpan.Zero, System.Web.Caching.CacheItemPriority.Normal, null);
			}

			poolStack.Push(o);

			if (trace.Trace.IsTracing(trace.Trace.COARSE) == true)
			{
				trace.Trace.Record(trace.Trace.COARSE, "Factory.FreeInstance Exit");
			}
		}


		private object Activate(String typeName)
		{
			Object result;

			if (trace.Trace.IsTracing(trace.Trace.COARSE) == true)
			{
				trace.Trace.Record(trace.Trace.COARSE, "Factory.Activate Enter");
				trace.Trace.Record(trace.Trace.COARSE, "Locating object " + typeName);
			}

			result = null;

			// The cache is read once, and the check and the Pop are done under the stack's lock.
			Stack poolStack = (Stack)HttpRuntime.Cache[typeName];
			if (poolStack != null)
			{
				lock (poolStack.SyncRoot)
				{
					if (poolStack.Count > 0)
						result = poolStack.Pop();
				}
			}


			if (trace.Trace.IsTracing(trace.Trace.COARSE) == true)
			{
				trace.Trace.Record(trace.Trace.COARSE, "Object Activation status " + result);
				trace.Trace.Record(trace.Trace.COARSE, "Factory.Activate Exit");
			}

			return result;
		}

		private static Factory _Factory = new Factory();

		private Factory()
		{

		}
	}
}
