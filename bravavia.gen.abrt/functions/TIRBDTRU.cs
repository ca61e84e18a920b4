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
	//REUSABLE  FUNCTION:Truncate .
	//</summary>
	public class TIRBDTRU {
		/// <summary>
		/// Sentinel that keeps 18 digits in all; the same value as in TIRBDRND.
		/// </summary>
		public static int MAINTAIN_MOST_SIGNIFICANT = -2;
		/// <summary>
		/// Sentinel that keeps the fractional digits already shown by the operand.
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
    	private static int leftDigits(decimal operand)
    	{
        	int count = 0;
        	// Digits are counted from invariant-formatted text; a minus sign is ignored.
        	string stringImage = operand.ToString(System.Globalization.CultureInfo.InvariantCulture);

        	for (int i = 0; i < stringImage.Length; i++)
        	{
            	if (stringImage[i] == '.')
            	{
                	break;
            	}
            	if (Char.IsDigit(stringImage[i]))
            	{
                	count++;
            	}
        	}
        	return count;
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
    	private static int rightDigits(decimal operand)
    	{
        	int count = 0;
        	string stringImage = operand.ToString(System.Globalization.CultureInfo.InvariantCulture);

        	// Returns 0 when the text has no period, for example for whole numbers.
        	for (int i = stringImage.IndexOf('.'); i != -1 && i < stringImage.Length; i++)
        	{
            	if (Char.IsDigit(stringImage[i]))
            	{
                	count++;
            	}
        	}
        	return count;
    	}
		
		///<summary>
		///Truncates the operand to the specified precision.                                                                    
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
    	public static decimal TruncateToDecimal(decimal operand, int precision)
    	{
        	if(precision == MAINTAIN_MOST_SIGNIFICANT)
			{
				int num = leftDigits(operand);
				// With 19 or more left digits this becomes negative and the check below returns
				// the operand unchanged.
				precision = 18 - num;
			}
			else if(precision == MAINTAIN_LEAST_SIGNIFICANT)
			{
				precision = rightDigits(operand);
			}
			// Any negative precision left here, including other negative values from the caller,
			// skips truncation and returns the operand as is.
			if(precision < 0)
			{
				return operand;
			}
        	decimal multFactor = TIRBDEXP.Exp(10, precision);
			// decimal.Truncate drops toward zero: 2.349 at precision 2 gives 234.9, then 234, then
			// 2.34, and -2.349 gives -2.34.
			return decimal.Divide(decimal.Truncate(operand * multFactor), multFactor);
    	}
		
		///<summary>
		///Truncates the operand to the specified precision.                                                                    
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
    	public static decimal TruncateToDecimal(double operand, int precision)
    	{
        	// The double is truncated using its DoubleAttr text form, not its binary value.
        	return TruncateToDecimal(decimal.Parse(bravavia.gen.vwrt.types.DoubleAttr.ToString(operand)), precision);
    	}
		
		///<summary>
		///Truncates the operand to the specified precision.                                                                    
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
    	public static decimal TruncateToDecimal(int operand, int precision)
    	{
        	return TruncateToDecimal((decimal)operand, precision);

    	}
		
		///<summary>
		///Truncates the operand to the specified precision.                                                                    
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
    	public static decimal TruncateToDecimal(short operand, int precision)
    	{
        	return TruncateToDecimal((decimal)operand, precision);
    	}
		
		///<summary>
		///Truncates the operand to the specified precision.                                                                    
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
    	public static decimal TruncateToDecimal(string operand, int precision)
    	{
        	if (operand == null)
        	{
        	// Null truncates as zero.
        	operand = "0.0";
        	}
        	return TruncateToDecimal(decimal.Parse(operand), precision);
    	}
		
		///<summary>
		///Truncates the operand to the specified precision.                                                                    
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
    	public static double TruncateToDouble(decimal operand, int precision)
    	{
        	return decimal.ToDouble(TruncateToDecimal(operand,precision));
    	}
		
		///<summary>
		///Truncates the operand to the specified precision.                                                                    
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
    	public static int TruncateToInt(decimal operand, int precision)
    	{
        	// decimal.ToInt32 drops any fraction toward zero and throws OverflowException outside
        	// the int range.
        	return decimal.ToInt32(TruncateToDecimal(operand,precision));
    	}
		
		///<summary>
		///Truncates the operand to the specified precision.                                                                    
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
    	public static short TruncateToShort(decimal operand, int precision)
    	{
        	// Throws OverflowException outside the short range.
        	return decimal.ToInt16(TruncateToDecimal(operand,precision));
    	}
		
		///<summary>
		///Truncates the operand to the specified precision.                                                                    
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
    	public static string TruncateToString(decimal operand, int precision)
    	{
        	return TruncateToDecimal(operand,precision).ToString();
    	}
		#endregion
		
	}
}
