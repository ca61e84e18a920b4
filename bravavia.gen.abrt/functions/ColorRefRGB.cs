using System;
using System.Drawing;
using bravavia.gen.csu.trace;
using bravavia.gen.localizationrt;
namespace bravavia.gen.abrt.functions
{
	public class ColorRefRGB
	{
		/// <summary>
		/// Packs the channels into an RGB int without the alpha byte, the range GetRed, GetGreen and
		/// GetBlue accept; for example 255, 0, 0 gives the value of 0xFF0000.
		/// </summary>
		public static int  Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, int red, int green, int blue)
		{
			globdata.GetErrorData().SetFunctionName("ColorRefRGB");
			globdata.GetErrorData().SetErrorMessage(""); 
			globdata.GetErrorData().SetErrorMessageNumber(0);
			
			// Each channel must lie in 0 to 255, or Color.FromArgb would throw.
			if (red < 0 || red > 255 || green < 0 || green > 255 || blue < 0 || blue > 255)
			{
				globdata.GetErrorData().SetErrorMessageNumber(100); 
				globdata.GetErrorData().SetErrorMessage(MessageBundle.GetMessage("abrt", "RGBValueOutOfRange", new string[]{"0", "255"}, globdata.GetStateData().Culture));
				return - 1;
			}

			Color color = Color.FromArgb(red, green, blue);
			return color.ToArgb() & 0xFFFFFF; // returns int 
		}
	
		// convenience function
		public static int  Execute(System.Object rp1, IRuntimePStepContext rp2, GlobData globdata, double red, double green, double blue)
		{
			return Execute(rp1, rp2, globdata, (int) red, (int) green, (int) blue);
		}
	}
}
