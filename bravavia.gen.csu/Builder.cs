/*
 * Creates objects by reflection from a type name and an assembly name, through one shared instance
 * that GetBuilder returns; Build gives null rather than throwing when the type cannot be resolved.
 */
using System;

namespace bravavia.gen.csu
{
	/// <summary>
	/// Summary description for Builder.
	/// </summary>
	public class Builder : IBuilder
	{
		public static IBuilder GetBuilder()
		{
			return _Builder;
		}

		/// <summary>
		/// The two names are joined as "typeName,assembly", so "A.B" and "Lib" give "A.B,Lib";
		/// Activator picks the constructor that matches args.
		/// </summary>
		public virtual Object Build(String typeName, Object[] args, String assembly)
		{
			Object result;

			if (trace.Trace.IsTracing(trace.Trace.COARSE) == true)
			{
				trace.Trace.Record(trace.Trace.COARSE, "Builder.Build Enter");
			}

			result = null;

			Type t = System.Type.GetType(typeName + "," + assembly);

			if (t != null)
			{
				result = Activator.CreateInstance(t, args);
			}
			else 
			{
				if (trace.Trace.IsTracing(trace.Trace.COARSE) == true)
				{
					trace.Trace.Record(trace.Trace.COARSE, "Unable to build " + typeName + " from assembly " + assembly);
				}
			}

			if (trace.Trace.IsTracing(trace.Trace.COARSE) == true)
			{
				trace.Trace.Record(trace.Trace.COARSE, "Builder.Build Exit");
			}

			return result;
		}


		/// <summary>
		/// Created once, when the class is first used; with the private constructor, GetBuilder is
		/// the only way to reach a Builder.
		/// </summary>
		private static Builder _Builder = new Builder();
	
		private Builder()
		{
		}
	}


}
