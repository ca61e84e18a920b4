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
	//REUSABLE  FUNCTION:Double To Decimal .
	//</summary>
	public class TIRD2DEC {
		#region UserVariables
		private static double[] powerOfTen;
		public static int ROUND_NONE;
		public static int ROUND_NORMAL;
		#endregion
		
		static TIRD2DEC() {
			// Exact powers 10^0 through 10^18, indexed by decimal places, so common precisions
			// avoid Math.Pow.
			powerOfTen = new double[] {
					1,
					10,
					100,
					1000,
					10000,
					100000,
					1000000,
					10000000,
					100000000,
					1000000000,
					10000000000,
					100000000000,
					1000000000000,
					10000000000000,
					100000000000000,
					1000000000000000,
					10000000000000000,
					100000000000000000,
					1000000000000000000};
			// Only ROUND_NORMAL is tested below; every other mode value uses the magnitude-based
			// round amount.
			ROUND_NONE = 0;
			ROUND_NORMAL = 1;
		}
		#region UserMethods
		///<summary>
		///Rounds the data value to the specified precision, and returns                                                        
		///the result as a double.  Allows rounding using "normal rounding" as implemented by IBM                               
		///or rounding given some specific precision arithmetic.                                                                
		///</summary>
		///<param name="data">
		///Data.                                                                                                                
		///</param>
		///<param name="decimalPlaces">
		///Decimal2.                                                                                                            
		///</param>
		///<param name="roundMode">
		///Number 5.                                                                                                            
		///</param>
		///<singleparam name="roundResult">
		///Result is an intermediary variable used to handle complex rounding.  The value is the data a            
		///double.                                                                                                              
		///</singleparam>
    	public static double Execute(double data, int decimalPlaces, int roundMode)
    	{
        	double temp = 0;
        	// Places from 0 through 18 use the table; negative or larger values fall back to
        	// Math.Pow, so -1 rounds to tens.
        	if (decimalPlaces >= 0 && decimalPlaces < 19)
            	temp = powerOfTen[decimalPlaces];
        	else
            	temp = System.Math.Pow(10, decimalPlaces);

        	bool neg = false;
        	// The rounding works on the magnitude and the sign is put back at the end, so rounding
        	// is symmetric about zero.
        	if (data < 0)
        	{
	            data = -data;
	            neg = true;
	        }

	        double roundAmt = 0;
	        // Normal mode adds half a unit after scaling, so ties round away from zero: 2.345 at 2
	        // places gives floor(234.5 + 0.5) / 100 = 2.35, subject to the binary value of 234.5.
	        if (roundMode == ROUND_NORMAL)
	            roundAmt = 0.5;
	        else
	        {
	            // Outside normal mode the added amount is 5 in about the sixteenth significant
	            // digit for the value's magnitude, for example 5E-15 for values from 1 up to 10.
	            if (data < 10000000)
	            {
	                if (data < 1000)  // 1E(3)
	                {
	                    if (data < 10)
	                    {
	                        if (data < 1)
	                        {
	                            roundAmt = 0.0000000000000005;  // 5E(-16)
	                        }   // < 1            1E(0)
	                        else
	                        {
	                            roundAmt = 0.000000000000005; // 5E(-15)
	                        } // < 10           1E(1)
	                    }
	                    else
	                    {
	                        if (data < 100)
	                        {
	                            roundAmt = 0.00000000000005; // 5E(-14)
	                        }   // < 100          1E(2)
	                        else
	                        {
	                            roundAmt = 0.0000000000005; // 5E(-13)
	                        } // < 1000         1E(3)
	                    }
	                } // < 1E(3)
	                else
	                {
	                    if (data < 100000)
	                    {
	                        if (data < 10000)
	                        {
	                            roundAmt = 0.000000000005;  // 5E(-12)
	                        }   // < 10000        1E(4)
	                        else
	                        {
	                            roundAmt = 0.00000000005;   // 5E(-11)
	                        } // < 100000       1E(5)
	                    }
	                    else
	                    {
	                        if (data < 1000000)
	                        {
	                            roundAmt = 0.0000000005;    // 5E(-10)
	                        }   // < 1000000      1E(6)
	                        else
	                        {
	                            roundAmt = 0.000000005; // 5E(-9)
	                        } // < 10000000     1E(7)
	                    }
	                } // < 1E(7)
	            } // < 10000000    1E(7)
	            else
	            {
	                if (data < 100000000000)  // 1E(11)
	                {
	                    if (data < 1000000000)
	                    {
	                        if (data < 100000000)
	                        {
	                            roundAmt = 0.00000005;  // 5E(-8)
	                        }   // < 100000000    1E(8)
	                        else
	                        {
	                            roundAmt = 0.0000005;   // 5E(-7)
	                        } // < 1000000000   1E(9)
	                    }
	                    else
	                    {
	                        if (data < 10000000000)
	                        {
	                            roundAmt = 0.000005;    // 5E(-6)
	                        }   // < 10000000000  1E(10)
	                        else
	                        {
	                            roundAmt = 0.00005; // 5E(-5)
	                        } // < 100000000000 1E(11)
	                    }
	                } // < 1E(11)
	                else
	                {
	                    if (data < 10000000000000) // 1E(13)
	                    {
	                        if (data < 1000000000000)  // 1E(12)
	                        {
	                            roundAmt = 0.0005;  // 5E(-4)
	                        }   // < 1E(12)
	                        else
	                        {
	                            roundAmt = 0.005;   // 5E(-3)
	                        } // < 1E(13)
	                    } // < 1E(13)
	                    else
	                    {
	                        if (data < 100000000000000) // 1E(14)
	                        {
	                            roundAmt = 0.05;    // 5E(-2)
	                        }   // < 1E(14)
	                        else
	                        {
	                            // From 1E14 upward the amount stays at 0.5 and does not grow with
	                            // the value.
	                            roundAmt = 0.5; // 5E(-1)
	                        }
	                    }
	                }
	            }
	        }

	        double result = 0;
	        if (roundMode == ROUND_NORMAL)
	            result = (System.Math.Floor((data * temp) + roundAmt)) / temp;
	        else
	            result = System.Math.Floor((data + roundAmt) * temp) / temp;

	        if (neg == true)
	            result = -result;

	        return result;
    	}
		
		///<summary>
		///Rounds the data value to the specified precision, and returns                                                        
		///the result as a double.  Allows rounding using "normal rounding" as implemented by IBM                               
		///or rounding given some specific precision arithmetic.                                                                
		///</summary>
		///<param name="data">
		///Data.                                                                                                                
		///</param>
		///<param name="decimalPlaces">
		///Decimal2.                                                                                                            
		///</param>
		///<param name="roundMode">
		///Number 5.                                                                                                            
		///</param>
		///<param name="length">
		///Number.                                                                                                              
		///</param>
		///<singleparam name="roundResult">
		///Result is an intermediary variable used to handle complex rounding.  The value is the data a            
		///double.                                                                                                              
		///</singleparam>
    	public static double Execute1(double data, int decimalPlaces, int roundMode, int length)
    	{
        	double roundAmt = 0;
        	// Short fields, or ones with no decimal places, always go to the normal rounding path.
        	if (length < 15 || decimalPlaces == 0)
        	{
            	return Execute(data, decimalPlaces, roundMode);
        	}
        	else
        	{
            	// Integer digits are the field length minus the decimal places; when there are
            	// none the value is returned unrounded.
            	int intLength = length - decimalPlaces;
            	if (intLength == 0)
            	{
                	return data;
            	}
            	// The integer digit count is capped at 15, so the limit never goes past 1E14.
            	if (intLength > 14)
                	roundAmt = 100000000000000;
            	else
                	roundAmt = powerOfTen[intLength - 1];

            	// A magnitude at or above 10^(integer digits - 1) is returned unrounded: with
            	// length 17 and 2 places the limit is 1E14.
            	if (data >= roundAmt || data <= -roundAmt)
                	return data;
            	return Execute(data, decimalPlaces, roundMode);
        	}
    	}
		#endregion
		
	}
}
