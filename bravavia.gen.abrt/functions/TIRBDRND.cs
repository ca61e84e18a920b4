#pragma warning disable 1591

namespace bravavia.gen.abrt.functions {
	using System;
	using System.Xml.Serialization;
	using bravavia.gen.vwrt;
	using bravavia.gen.abrt;
	using bravavia.gen.csu;
	using bravavia.gen.vwrt.eb.management;
	using bravavia.gen.vwrt.exe;
	using bravavia.gen.vwrt.@event;
	using bravavia.gen.vwrt.execmod;
	using bravavia.gen.vwrt.services;
	using bravavia.gen.vwrt.types;
	using bravavia.gen.vwrt.view.runtime;
	
	//<summary>
	//REUSABLE  FUNCTION:Round .
	//</summary>
	public class TIRBDRND {
		/// <summary>
		/// Sentinel precision that keeps 18 significant integer-side digits; see RoundToDecimal.
		/// </summary>
		public static int MAINTAIN_MOST_SIGNIFICANT = -2;
		/// <summary>
		/// Sentinel precision that keeps as many fractional digits as the operand already shows.
		/// </summary>
		public static int MAINTAIN_LEAST_SIGNIFICANT = -1;
		#region UserMethods
		///<summary>
		///Returns the number of digits to the left of the decimal point.  If there is no decimal point the                    
		///number of digits is returned.                                                                                        
		///</summary>
		///<param name="operand">
		///The operand whose left-sided size is being determined.                                                               
		///</param>
		///<singleparam name="number_of_left_digits">
		///The returned size.                                                                                                   
		///</singleparam>
    	private static int LeftDigits(decimal operand)
    	{
        	// The count is taken from invariant-formatted text, so the separator is always a period.
        	int number_of_left_digits = 0;
        	string stringImage = operand.ToString(System.Globalization.CultureInfo.InvariantCulture);

	        for (int i = 0; i < stringImage.Length; i++)
	        {
	            if (stringImage[i] == '.')
	            {
	                break;
	            }
	            // The minus sign is skipped, so -12.5 gives 2.
	            if (Char.IsDigit(stringImage[i]))
	            {
	                number_of_left_digits++;
	            }
	        }
	        return number_of_left_digits;
    	}
		
		///<summary>
		///Returns the number of digits to the right of the decimal point.                                                      
		///</summary>
		///<param name="operand">
		///The operand whose right side size is being determined.                                                               
		///</param>
		///<singleparam name="number_of_right_digits">
		///The returned size.                                                                                                   
		///</singleparam>
    	private static int RightDigits(decimal operand)
    	{
        	int number_of_right_digits = 0;
        	string stringImage = operand.ToString(System.Globalization.CultureInfo.InvariantCulture);

        	// Starts at the separator, which is not a digit; if there is no period the loop never
        	// runs and the result is 0.
        	for (int i = stringImage.IndexOf('.'); i != -1 && i < stringImage.Length; i++)
        	{
            	if (Char.IsDigit(stringImage[i]))
            	{
                	number_of_right_digits++;
            	}
        	}			
        	return number_of_right_digits;
    	}
		
		///<summary>
		///Rounds the operand to the specified precision.                                                                       
		///Precision must be zero or greater.                                                                                   
		///</summary>
		///<param name="operand">
		///Single.                                                                                                              
		///</param>
		///<param name="precision">
		///Single.                                                                                                              
		///</param>
		///<singleparam name="roundedDecimal">
		///Single.                                                                                                              
		///</singleparam>
    	public static decimal RoundToDecimal(decimal operand, int precision)
    	{
        	// Adds 0.5 away from zero before truncating, so halves round away from zero: 2.345 at
        	// precision 2 gives 234.5 + 0.5 = 235, then 2.35.
        	decimal fiveToAdd = new decimal(5, 0, 0, false, 1);
        	// Negative operands add -0.5 so that -2.345 becomes -235 and then -2.35, keeping the
        	// rounding symmetric.
        	if (operand < 0)
            	fiveToAdd = new decimal(5, 0, 0, true, 1);
			
        	if(precision == MAINTAIN_MOST_SIGNIFICANT)
			{
				int num = LeftDigits(operand);
				// Keeps 18 digits in all: 12345.678 has 5 left digits, so precision becomes 13.
				precision = 18 - num;
			}
			else if(precision == MAINTAIN_LEAST_SIGNIFICANT)
			{
				// Rounding to the digits already present leaves the value unchanged apart from
				// trailing zeros shown by ToString.
				precision = RightDigits(operand);
			}		
	
        	// A precision below zero is not caught here and goes straight to TIRBDEXP.Exp; the
        	// comments require zero or greater.
        	decimal multFactor = TIRBDEXP.Exp(10, precision);
        	// A large operand times a large power of ten can exceed the decimal range and throw
        	// OverflowException.
        	return decimal.Divide(decimal.Truncate(decimal.Multiply(operand, multFactor) + fiveToAdd), multFactor);
    	}
		
		///<summary>
		///Rounds the operand to the specified precision.                                                                       
		///Precision must be zero or greater.                                                                                   
		///</summary>
		///<param name="operand">
		///Single.                                                                                                              
		///</param>
		///<param name="precision">
		///Single.                                                                                                              
		///</param>
		///<singleparam name="roundedDecimal">
		///Single.                                                                                                              
		///</singleparam>
    	public static decimal RoundToDecimal(double operand, int precision)
    	{
        	// The double goes through its DoubleAttr text form before rounding, so the rounding
        	// works on its printed digits.
        	return RoundToDecimal(decimal.Parse(bravavia.gen.vwrt.types.DoubleAttr.ToString(operand)),precision);
    	}
		
		///<summary>
		///Rounds the operand to the specified precision.                                                                       
		///Precision must be zero or greater.                                                                                   
		///</summary>
		///<param name="operand">
		///Single.                                                                                                              
		///</param>
		///<param name="precision">
		///Single.                                                                                                              
		///</param>
		///<singleparam name="roundedDecimal">
		///Single.                                                                                                              
		///</singleparam>
    	public static decimal RoundToDecimal(int operand, int precision)
    	{
        	return RoundToDecimal((decimal)operand,precision);
    	}
		
		///<summary>
		///Rounds the operand to the specified precision.                                                                       
		///Precision must be zero or greater.                                                                                   
		///</summary>
		///<param name="operand">
		///Single.                                                                                                              
		///</param>
		///<param name="precision">
		///Single.                                                                                                              
		///</param>
		///<singleparam name="roundedDecimal">
		///Single.                                                                                                              
		///</singleparam>
    	public static decimal RoundToDecimal(short operand, int precision)
    	{
        	return RoundToDecimal((decimal)operand,precision);
    	}
		
		///<summary>
		///Rounds the operand to the specified precision.                                                                       
		///Precision must be zero or greater.                                                                                   
		///</summary>
		///<param name="operand">
		///Single.                                                                                                              
		///</param>
		///<param name="precision">
		///Single.                                                                                                              
		///</param>
		///<singleparam name="roundedDecimal">
		///Single.                                                                                                              
		///</singleparam>
    	public static decimal RoundToDecimal(string operand, int precision)
    	{
        	if (operand == null)
        	{
        	// Null rounds as zero.
        	operand = "0.0";
        	}
        	return RoundToDecimal(decimal.Parse(operand),precision);
    	}
		
		///<summary>
		///Rounds the operand to the specified precision.                                                                       
		///Precision must be zero or greater.                                                                                   
		///</summary>
		///<param name="operand">
		///Single.                                                                                                              
		///</param>
		///<param name="precision">
		///Single.                                                                                                              
		///</param>
		///<singleparam name="roundedDecimal">
		///Single.                                                                                                              
		///</singleparam>
    	public static double RoundToDouble(decimal operand, int precision)
    	{
        	// Rounding happens in decimal first; the result is then converted to double and may
        	// not be exact.
        	return (Convert.ToDouble(RoundToDecimal(operand,precision)));
    	}
		
		///<summary>
		///Rounds the operand to the specified precision.                                                                       
		///Precision must be zero or greater.                                                                                   
		///</summary>
		///<param name="operand">
		///Single.                                                                                                              
		///</param>
		///<param name="precision">
		///Single.                                                                                                              
		///</param>
		///<singleparam name="roundedDecimal">
		///Single.                                                                                                              
		///</singleparam>
    	public static int RoundToInt(decimal operand, int precision)
    	{
        	// Convert.ToInt32 rounds any remaining fraction to even and throws OverflowException
        	// outside the int range.
        	return (Convert.ToInt32(RoundToDecimal(operand,precision)));
    	}
		
		///<summary>
		///Rounds the operand to the specified precision.                                                                       
		///Precision must be zero or greater.                                                                                   
		///</summary>
		///<param name="operand">
		///Single.                                                                                                              
		///</param>
		///<param name="precision">
		///Single.                                                                                                              
		///</param>
		///<singleparam name="roundedDecimal">
		///Single.                                                                                                              
		///</singleparam>
    	public static short RoundToShort(decimal operand, int precision)
    	{
        	// Throws OverflowException when the rounded value is outside the short range.
        	return (Convert.ToInt16(RoundToDecimal(operand,precision)));
    	}
		
		///<summary>
		///Rounds the operand to the specified precision.                                                                       
		///Precision must be zero or greater.                                                                                   
		///</summary>
		///<param name="operand">
		///Single.                                                                                                              
		///</param>
		///<param name="precision">
		///Single.                                                                                                              
		///</param>
		///<singleparam name="roundedDecimal">
		///Single.                                                                                                              
		///</singleparam>
    	public static string RoundToString(decimal operand, int precision)
    	{
        	// The result text uses the current culture and keeps the decimal's scale.
        	return RoundToDecimal(operand,precision).ToString();
    	}
		#endregion
		
	}
}
