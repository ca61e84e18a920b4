/*
 * Writes the length of inStr to the output IntAttr. If either argument is null, it reports message
 * 130 and sets the output to 0 when the output exists.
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

	public class TIRFLGTH
	{
		public static void Execute(Object rp1, bravavia.gen.abrt.IRuntimePStepContext rp2, GlobData globdata, String inStr, bravavia.gen.vwrt.types.IntAttr length) 
		{
			globdata.GetErrorData().SetFunctionName("TIRFLGTH");
			if (length == null || inStr == null) 
			{
				globdata.GetErrorData().SetErrorEncountered('Y');
				globdata.GetErrorData().SetLastStatus("IE");
				globdata.GetErrorData().SetErrorMessageNumber(130);
				globdata.GetErrorData().SetErrorMessage( MessageBundle.GetMessage("abrt", "TIRM130E", null, globdata.GetStateData().Culture) );
				if (length != null)
				{
					length.Set(0);
				}
			} 
			else 
			{
				// Length counts UTF-16 code units, so an empty string gives 0 without an error.
				length.Set(inStr.Length);
			}
		}
	}
}
