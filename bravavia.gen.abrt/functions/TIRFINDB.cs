/*
 * Runs the substring search in TIRFINDX and then records "TIRFINDB" as the function name. Because
 * of this order, any error that TIRFINDX reports ends up under this name. Setting the name before
 * the call would let TIRFINDX overwrite it.
 */
namespace bravavia.gen.abrt.functions
{
	using System;
	using bravavia.gen.abrt.dispatcher.dbio;
	using bravavia.gen.abrt.serversync;
	using bravavia.gen.cobpdt;
	using bravavia.gen.csu;
	using bravavia.gen.vwrt;
	using bravavia.gen.msgs.abrt;
	using bravavia.gen.vwrt.types;
	using bravavia.gen.localizationrt;

	public class TIRFINDB
	{
		public static void Execute(Object rp1, bravavia.gen.abrt.IRuntimePStepContext rp2, GlobData globdata, String str1, String str2, bravavia.gen.vwrt.types.ShortAttr outIndex) 
		{
			TIRFINDX.Execute(rp1, rp2, globdata, str1, str2, outIndex);
			globdata.GetErrorData().SetFunctionName("TIRFINDB");
		}
	}
}
