/*
 * Finds where str2 first occurs in str1 and writes that position, counted from 1, to outIndex. It
 * writes 0 when there is no match or when str2 is empty. A null argument is reported with message
 * 130. An exception thrown during the search is also reported as message 130 with output 0.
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

	public class TIRFINDX
	{
		public static void Execute(Object rp1, bravavia.gen.abrt.IRuntimePStepContext rp2, GlobData globdata, String str1, String str2, bravavia.gen.vwrt.types.ShortAttr outIndex) 
		{
			globdata.GetErrorData().SetFunctionName("TIRFINDX");
			if (outIndex == null || str1 == null || str2 == null) 
			{
				globdata.GetErrorData().SetErrorEncountered('Y');
				globdata.GetErrorData().SetLastStatus("IE");
				globdata.GetErrorData().SetErrorMessageNumber(130);
				globdata.GetErrorData().SetErrorMessage( MessageBundle.GetMessage("abrt", "TIRM130E", null, globdata.GetStateData().Culture) );
				if (outIndex != null)
				{
					outIndex.Set((short)0);
				}
			} 
			else if (str2.Length < 1) 
			{
				outIndex.Set((short)0);
			} 
			else 
			{
				try
				{
					// String.IndexOf(string) compares using the current culture, not ordinal
					// comparison.
					int index = str1.IndexOf(str2);
					if (index == -1) 
					{
						outIndex.Set((short)0);
			}
					else 
			{
						// The position is converted to count from 1: searching "ABCD" for "CD"
						// gives index 2, so the output is 3. The cast to short limits the
						// positions that can be returned.
						outIndex.Set((short)(index + 1));
			}
		}
		catch(Exception)
		{
			globdata.GetErrorData().SetErrorEncountered('Y');
			globdata.GetErrorData().SetLastStatus("IE");
			globdata.GetErrorData().SetErrorMessageNumber(130);
			globdata.GetErrorData().SetErrorMessage( MessageBundle.GetMessage("abrt", "TIRM130E", null, globdata.GetStateData().Culture) );
			if (outIndex != null)
			{
					outIndex.Set((short)0);
			}
		}
	}
		}
	}
}
