using System;
using bravavia.gen.exits.common;
using System.Runtime.Serialization;
using System.Globalization;

namespace bravavia.gen.vwrt.types
{
	/// <summary>
	///<para>
	///  DateAttr variables hold a date value.  The date is stored internally as an
	///  integer in yyyyMMdd form; the default value 0 maps to MinDate.
	///
	///  This class holds data that is:
	///  Invariant, i.e. no matter what the current culture is, the number will be properly parsed.
	///  System independent, i.e. ISO value.
	///
	///  ValueOf, ToInt and ToDateTime are role model routines that perform direct conversions.
	///
	///  Some of the API routines are convenience routines and/or are for run-time model generation use.
	///
	/// </para>
	/// </summary>
	[System.SerializableAttribute()]
	public class DateAttr : BaseAttr, ICloneable
	{
		/// <summary>
		///<para>
		///  Hold free instances of DateAttr.
		///  These instances are reused as an optimization technique.  
		///  This is only accessed inside the array locks.
		///
		///  The size of 20 is somewhat arbitrary but should be ok for short periods of time.
		///</para>
		/// </summary>
		private static DateAttr[] freeArray = new DateAttr[20];
		
		/// <summary>
		/// Hold the number of free instances in the freeArray.
		/// </summary>
		private static int countFree = 0;

		/// <summary>
		/// The default value for an attribute.
		/// </summary>
		private const int DefaultValue = 0;

		/// <summary>
		/// The value of the attribute.
		/// </summary>
		private int value;

		/// <summary>
		/// Provide for code that needs to get the value of a default without a variable.
		/// </summary>
		public static int GetDefaultValue()
		{
			return DefaultValue;
		}

		/// <summary>
		/// Shared by parsing and formatting so the stored int and the text form always use the same
		/// eight-digit layout.
		/// </summary>
		private const string dateFormat="yyyyMMdd";

		/// <summary>
		///<para>
		///  DateAttr:DateAttr()
		///
		///  Prefer the GetInstance methods to create new instances.
		///</para>
		/// </summary>
		public DateAttr()
		{
			Reset();
		}

		/// <summary>
		///<para>
		///  This constructor is for creation of initialized variables.
		///</para>
		/// </summary>
		private DateAttr(int initialValue)
		{
			value=ValueOf(initialValue);
		}

		/// <summary>
		/// Create a copy of the attribute.
		/// </summary>
		public override Object Clone()
		{ // Clone() support
			return GetInstance(value); // faster 
		}

		/// <summary>
		/// Compares two DateAttrs.
		/// </summary>
		public int CompareTo(DateAttr obj)
		{
			if(obj==null)
				return 1;
			else
				return CompareExit.CompareTo(Get(), obj.Get());
		}

		/// <summary>
		/// Support comparison between a DateAttr and a String.
		/// </summary>
		public int CompareTo(string obj)
		{
			if(obj==null)
			{
				return 1;
			}
			else
			{
				DateAttr tempDateAttr=GetInstance();
				try
				{
					// The string goes through the same normalization as SetString, so "2024-12-31"
					// compares equal to 20241231. A string that cannot be parsed throws
					// InvalidCastException.
					tempDateAttr.SetString(obj.ToString());
					int returnValue=CompareTo(tempDateAttr);
					tempDateAttr.FreeInstance();
					return returnValue;
				}
				catch(System.Exception)
				{
					throw new System.InvalidCastException("Attempting to cast object to DateAttr for CompareTo failed");
				}
			}
		}

		/// <summary>
		/// Supports comparisons between this attribute and other String and DateAttr variables.
		/// Like the C/C++ routines, this routine returns less than zero when the object is less 
		/// than, equal to zero when it is equal to, and greater than zero when it is greater than the 
		/// string passed in as an argument.
		///
		/// The rules are different than normal .Net string comparison because this is
		/// designed to act like C/C++ for legacy code.
		///</summary>
		public int CompareTo(object obj)
		{
			if(obj==null)
			{ 
				return 1;
			}
			else if(GetType()==obj.GetType())
			{ // Use the faster compare.
				return CompareTo((DateAttr) obj);
			}
			else if(obj is string)
			{
				return CompareTo((string) obj);
			}
			else
			{
				throw new System.InvalidCastException("Attempting to cast object to DateAttr for CompareTo failed");
			}
		}

		/// <summary>
		/// Compares two DateAttrs
		/// </summary>
		public bool Equals(DateAttr obj)
		{
			if(obj!=null && CompareTo(obj)==0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Compares a Date Attr and a System.String
		/// </summary>
		public bool Equals(string obj)
		{
			if(obj==null)
				return false;
		
			DateAttr tempDateAttr=GetInstance();
			try
			{
				// A string that cannot be parsed counts as not equal rather than throwing.
				tempDateAttr.SetString(obj.ToString());
				bool returnValue=this.Equals(tempDateAttr);
				tempDateAttr.FreeInstance();
				return returnValue;
			}
			catch(System.Exception)
			{
				return false;
			}
		}

		/// <summary>
		///<para>
		///  Supports comparisons between a DateAttr and other String and DateAttr variables.
		///
		///  The code is optimized for typical cases first.
		///</para>
		/// </summary>
		public override bool Equals(object obj)
		{
			if(obj==null)
			{
				return false;
			}
			else if(obj is string)
			{
				return Equals((string) obj);
			}
			else if(obj is DateAttr)
			{
				return Equals((DateAttr) obj);
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Return hash code for the attr.
		/// </summary>
		public override int GetHashCode()
		{
			// Equals compares date values, and so does the hash code.
			return value.GetHashCode();
		}


		/// <summary>
		/// Accessor for the attribute value.
		/// </summary>
		public int Get()
		{
			return ToInt(value);
		}

		/// <summary>
		/// Accessor for the attribute value.
		/// </summary>
		public override int GetNativeInt()
		{
			return ToInt(value);
		}

		/// <summary>
		/// Returns a new array that has each element allocated from the 
		/// instance array.
		/// </summary>
		public static DateAttr[] GetArrayInstance(int size)
		{
			DateAttr[] returnValue=new DateAttr[size];
			for(int i=0; i<size; i++)
			{
				returnValue[i]=GetInstance();
			}
			return returnValue;
		} // GetArrayInstance()

		/// <summary>
		/// Returns a new multidimensional array that has each element allocated from the 
		/// instance array.
		/// </summary>
		public static DateAttr[,] GetArrayInstance(int size1, int size2)
		{
			DateAttr[,] returnValue=new DateAttr[size1,size2];
			for(int i=0; i<size1; i++)
			{ 
				for(int j=0; j<size2; j++)
				{					
					returnValue[i,j]=GetInstance();
				}
			}
			return returnValue;
		} // GetArrayInstance()

		/// <summary>
		/// Returns a new multidimensional array that has each element allocated from the 
		/// instance array.
		/// </summary>
		public static DateAttr[,,] GetArrayInstance(int size1, int size2, int size3)
		{
			DateAttr[,,] returnValue=new DateAttr[size1,size2,size3];
			for(int i=0; i<size1; i++)
			{ 
				for(int j=0; j<size2; j++)
				{					
					for(int k=0; k<size3; k++)
					{
						returnValue[i,j,k]=GetInstance();
					}
				}
			}
			return returnValue;
		} // GetArrayInstance()

		/// <summary>
		/// Provide a generic copy utility method.
		/// </summary>
		public static Object GetInstance(object original)
		{
			Object returnValue=null; // consistent with return for invalid types in the switch statement.
			// Remember that the normal cast exception could be thrown from this method.
			if(original!=null)
			{
				System.Type originalType=original.GetType(); // do this only once
				if(originalType.IsArray && originalType.GetElementType()==typeof(DateAttr))
				{
					switch (originalType.GetArrayRank())
					{
						case 3:
							returnValue=GetInstance((DateAttr[,,])original);
							break;
						case 2:
							returnValue=GetInstance((DateAttr[,])original);
							break;
						case 1:
							returnValue=GetInstance((DateAttr[])original);
							break;
					}
				}
				else if(originalType==typeof(DateAttr))
				{
					returnValue=GetInstance((DateAttr) original);
				}
				else
				{
					// Unlike FreeInstance(object), an unsupported type is rejected here rather
					// than ignored.
					throw new System.ApplicationException("Invalid parameter type");
				}
			}
			return returnValue;
		} // GetInstance()

		/// <summary>
		/// Make one dimensional array copy with data from the instance array.
		/// </summary>
		public static DateAttr[] GetInstance(DateAttr[] original)
		{
			if(original==null)
			{
				return null;
			}
			else
			{
				DateAttr[] returnValue=new DateAttr[original.GetLength(0)];

				for(int i=original.GetLength(0)-1; i>=0; i--)
				{
					// A null element stays null; each element is a separate pooled copy.
					returnValue[i]=original[i] == null ? null : GetInstance(original[i]);
				}
				return returnValue;
			}
		} // GetInstance()

		/// <summary>
		/// Make copy with data from the instance array.
		/// </summary>
		private static DateAttr[,] GetInstance(DateAttr[,] original)
		{
			if(original==null)
			{
				return null;
			}
			else
			{
				DateAttr[,] returnValue=new DateAttr[original.GetLength(0),original.GetLength(1)];

				for(int i=original.GetLength(0)-1; i>=0; i--)
				{
					for(int j=original.GetLength(1)-1; j>=0; j--)
					{ 
						returnValue[i,j]=original[i,j] == null ? null : GetInstance(original[i,j]);
					}
				}
				return returnValue;
			}
		} // GetInstance()

		/// <summary>
		/// Make multidimensional array copy with data from the instance array.
		/// </summary>
		private static DateAttr[,,] GetInstance(DateAttr[,,] original)
		{
			if(original==null)
			{
				return null;
			}
			else
			{
				DateAttr[,,] returnValue=new DateAttr[original.GetLength(0),original.GetLength(1),original.GetLength(2)];

				for(int i=original.GetLength(0)-1; i>=0; i--)
				{
					for(int j=original.GetLength(1)-1; j>=0; j--)
					{ 
						for(int k=original.GetLength(2)-1; k>=0; k--)
						{		
							returnValue[i,j,k]=original[i,j,k] == null ? null : GetInstance(original[i,j,k]);
						}
					}
				}
				return returnValue;
			}
		} // GetInstance()

		/// <summary>
		/// Get the object as a date time, MinDate if there are problems.
		/// </summary>
		public DateTime GetDateTime()
		{
			// Stored values that are not real dates come back as MinValue rather than throwing.
			return ToDateTime(value);
		}

		/// <summary>
		/// Generate a duplicate.
		/// </summary>
		public override DateAttr GetDateAttr()
		{
			// Returns a new pooled instance, not this one, so the caller must free the copy.
			return GetInstance(value);
		}

		/// <summary>
		///<para>
		///  DateAttr:GetInstance()
		///
		///  Use this method when you require a DateAttr instance.
		///
		///  Always call it rather than the constructor unless you have a good reason.
		///  It is critically important that the FreeInstance method is called when your block model exits
		///  or a statement block completes.
		///</para>
		/// </summary>
		public static DateAttr GetInstance()
		{
			// We override the sync with an if to save an object allocation and/or lock.
			if(countFree==0)
			{
				return(new DateAttr());
			}
			else
			{
				lock(freeArray)
				{ 
					if(countFree==0)
					{ // Double check after we lock in case someone was in the sync.
						return(new DateAttr());
					}
					else
					{
						DateAttr returnValue=freeArray[--countFree];
						freeArray[countFree]=null;

						// A recycled instance is reset to 0, the unset date, before it is handed
						// out.
						returnValue.Reset();
						return returnValue;
					}
				} // lock
			}
		} // GetInstance()

		/// <summary>
		/// Create a new instance of DateAttr and set it to the value of the parameter.
		/// </summary>
		public static DateAttr GetInstance(int initialValue)
		{
			// We do not use a constructor to do the initialization since keeping a few controlled constructor
			// would create major head aches.
			DateAttr returnValue=GetInstance();
			// Any int is accepted without checking; ToDateTime only finds out later that a value
			// is not a real date, and then returns MinValue.
			returnValue.SetNativeInt(initialValue);
			return returnValue;
		}

		/// <summary>
		/// Create a new instance of DateAttr and set it to the value of the parameter.
		/// </summary>
		public static DateAttr GetInstance(DateAttr initialValue)
		{
			DateAttr returnValue=GetInstance();
			returnValue.SetDateAttr(initialValue);
			return returnValue;
		}

		/// <summary>
		/// Create a new instance of DateAttr and set it to the value of the parameter.
		/// </summary>
		public static DateAttr GetInstance(string initialValue)
		{
			// We do not use a constructor to do the initialization since keeping a few controlled constructor
			// would create major head aches.
			DateAttr returnValue=GetInstance();
			returnValue.SetString(initialValue);
			return returnValue;
		}

		/// <summary>
		/// Create a new instance of DateAttr and set it to the value of the parameter.
		/// </summary>
		public static DateAttr GetInstance(DateTime initialValue)
		{
			// We do not use a constructor to do the initialization since keeping a few controlled constructor
			// would create major head aches.
			DateAttr returnValue=GetInstance();
			returnValue.SetDateTime(initialValue);
			return returnValue;
		}

		/// <summary>
		///<para>
		///  DateAttr:FreeInstance()
		///
		///  Use this method when you have completed a block or model and you wish to
		///  free an attribute instance.
		///
		///  It is critically important that the FreeInstance method is called when your block model exits
		///</para>
		/// </summary>
		public void FreeInstance()
		{
			lock(freeArray)
			{
				// it is okay to ignore the max but it's ugly with a memory heap.
				if(countFree<freeArray.Length)
				{
					// When the pool already holds 20 instances, this one is not kept and is left
					// for the garbage collector.
					freeArray[countFree++]=this;
				}
			}
		} // FreeInstance()


		/// <summary>
		/// Allow generic call site free calls for single objects.
		/// </summary>
		public static void FreeInstance(object freeCandidate)
		{
			if(freeCandidate!=null)
			{
				System.Type originalType=freeCandidate.GetType(); // do this only once
				// Arrays of rank 1 to 3 are passed on to the matching overload; an array of higher
				// rank is ignored, as is any other type.
				if(originalType.IsArray && originalType.GetElementType()==typeof(DateAttr))
				{
					switch (originalType.GetArrayRank())
					{
						case 3:
							FreeInstance((DateAttr[,,])freeCandidate);
							break;
						case 2:
							FreeInstance((DateAttr[,])freeCandidate);
							break;
						case 1:
							FreeInstance((DateAttr[])freeCandidate);
							break;
					}
				}
				else if(originalType==typeof(DateAttr))
				{
					((DateAttr) freeCandidate).FreeInstance();
				}
			}
		} // FreeInstance()

		/// <summary>
		/// Free the elements of the array that will fit in the free array.
		/// </summary>
		public static void FreeInstance(DateAttr[] freeCandidate)
		{
			if(freeCandidate==null)
				return;
			// Only one lock for the entire loop.
			lock(freeArray)
			{
				// Walks from the last element down and stops once the pool is full. Null elements
				// are skipped and do not use a slot.
				for(int i=freeCandidate.GetLength(0)-1; countFree<freeArray.Length && i>=0; i--)
				{
					if(freeCandidate[i]!=null)
						freeArray[countFree++]=freeCandidate[i];
				}
			}
		}// FreeInstance()

		/// <summary>
		/// Free the elements of the array that will fit in the free array.
		/// </summary>
		private static void FreeInstance(DateAttr[,] freeCandidate)
		{
			if(freeCandidate==null)
				return;
			// Only one lock for the entire loop.
			lock(freeArray)
			{
				for(int i=freeCandidate.GetLength(0)-1; countFree<freeArray.Length && i>=0; i--)
				{
					for(int j=freeCandidate.GetLength(1)-1; countFree<freeArray.Length && j>=0; j--)
					{
						if(freeCandidate[i,j]!=null)
							freeArray[countFree++]=freeCandidate[i,j];
					}
				}
			}
		}// FreeInstance()

		/// <summary>
		/// Free the elements of the array that will fit in the free array.
		/// </summary>
		private static void FreeInstance(DateAttr[,,] freeCandidate)
		{
			if(freeCandidate==null)
				return;
			// Only one lock for the entire loop.
			lock(freeArray)
			{
				for(int i=freeCandidate.GetLength(0)-1; countFree<freeArray.Length && i>=0; i--)
				{
					for(int j=freeCandidate.GetLength(1)-1; countFree<freeArray.Length && j>=0; j--)
					{
						for(int k=freeCandidate.GetLength(2)-1; countFree<freeArray.Length && k>=0; k--)
						{
							if(freeCandidate[i,j,k]!=null)
								freeArray[countFree++]=freeCandidate[i,j,k];
						}
					}
				}
			}
		}// FreeInstance()

		// Instance methods


		/// <summary>
		/// Returns the value of the attribute as an eight digit string.
		/// </summary>
		public override string GetString()
		{
			return ToString(value);
		}

		/// <summary>
		/// Set to the default.
		/// </summary>
		public override void Reset()
		{
			value=GetDefaultValue();
		}

		/// <summary>
		/// Set the variable to a C# int.
		/// </summary>
		public void Set(int newValue)
		{
			value=ValueOf(newValue);
		}

		/// <summary>
		/// Set the variable to a C# int.
		/// </summary>
		public override void SetNativeInt(int newValue)
		{
			value=ValueOf(newValue);
		}


		/// <summary>
		/// Set the variable to a string.
		/// </summary>
		public override void SetString(string newValue)
		{
			value=ValueOf(newValue);
		}

		/// <summary>
		/// Set the variable to a DateTime.
		/// </summary>
		public void SetDateTime(DateTime newValue)
		{
			value=ValueOf(newValue);
		}

		/// <summary>
		/// Set the value of the attribute
		/// </summary>
		public override void SetDateAttr(DateAttr newValue)
		{
			if(newValue==null)
			{
				// Null is rejected here, whereas ValueOf(string) handles null separately.
				throw new System.ApplicationException("DateAttr.SetDateAttr() null parameter");
			}
			value=ValueOf(newValue.value);
		}

		/// <summary>
		/// Part of required interface for DateAttr.
		/// </summary>
		public override void SetNativeShort(short newValue)
		{
			// A date cannot be set from a short, so this always throws.
			throw new System.ApplicationException("Unsupported operation, DateAttr SetNativeShort() method was called, internal error");
		}
		
		/// <summary>
		///<para>
		///  Returns the variable as an eight digit string.
		///</para>
		/// </summary>
		public override String ToString()
		{
			return GetString();
		}


		// static methods

		/// <summary>
		/// Return the native int.
		/// </summary>
		public static int ToInt(int value)
		{
			return value;
		}

		/// <summary>
		///<para>
		///  Conversion of DateAttr to a DateTime.
		///
		///  value: The value to convert.
		///
		///  Returns the conversion of the value to a DateTime, MinValue if it cannot be parsed.
		///</para>
		/// </summary>
		public static DateTime ToDateTime(int value)
		{
			// Zero is the unset default and maps straight to MinValue without parsing.
			if(value==0)
			{
				return DateTime.MinValue;
			}
			else
			{
				DateTime returnValue;
				returnValue=default(DateTime);
				try{
					// The number is padded to eight digits and parsed as yyyyMMdd with the
					// invariant culture, so 101 becomes "00000101". A value that is not a real
					// calendar day returns MinValue instead of throwing.
					returnValue=DateTime.ParseExact(ToString(value), dateFormat, CultureInfo.InvariantCulture.DateTimeFormat);
					return returnValue;
				}
				catch(FormatException)
				{
					return DateTime.MinValue;
				}
			}
		}

		/// <summary>
		///<para>
		///  Conversion of DateAttr to a String.
		///
		///  value: The value to convert to a string.
		///
		///  Returns the conversion of the value to a string, padded to eight digits.
		///</para>
		/// </summary>
		public static string ToString(int value)
		{
			string returnBuffer=value.ToString(CultureInfo.InvariantCulture.DateTimeFormat);
			if(returnBuffer.Length<8)
			{
				// Left padding keeps the yyyyMMdd layout for short values, so 101 becomes
				// "00000101". A negative number is formatted as it is, sign included.
				return returnBuffer.PadLeft(8, '0');
			}
			else
				return returnBuffer;
		}


		/// <summary>
		/// Standard call on copies.
		/// </summary>
		public static int ValueOf(int newValue)
		{
			return newValue;
		}

		/// <summary>
		///<para>
		///  Conversion of String to DateAttr.  This only checks the
		///  size and that the contents are numeric.
		///
		///  newValue: The value to be converted to a DateAttr.
		///
		///  Returns the conversion of the input to a DateAttr
		///</para>
		/// </summary>
		public static int ValueOf(string newValue)
		{
			if(newValue==null)
			{
				throw new System.ApplicationException("DateAttr.ValueOf(string) null parameter");
			}
			// Recognize dates in some other formats
			string[] parts=newValue.Split('/', '-');
			if(parts.Length>1)
			{
				for(int i=1; i<parts.Length; i++)
				{
					if(parts[i].Length==1)
						parts[i]="0"+parts[i];
				}
				newValue=String.Join("/", parts);
			}
			int find=newValue.IndexOf('/');
			// A single digit after a separator gets a leading zero, then every '/' is removed,
			// then every '-', so "12/31" becomes "1231" and "19-5" becomes "1905".
			while(find!=-1)
			{
				newValue=newValue.Remove(find,1);
				find=newValue.IndexOf('/');
			}
			find=newValue.IndexOf('-');
			while(find!=-1)
			{
				newValue=newValue.Remove(find,1);
				find=newValue.IndexOf('-');
			}
				
			// Pad with zeros
			if(newValue.Length<8)
			{
				// Short input is padded on the right, the opposite side from ToString, so "1231"
				// becomes "12310000" and "195" becomes "19500000".
				newValue=newValue.PadRight(8, '0');
			}
			else if(newValue.Length>8)
			{ // Cut off excess.
				// Anything past eight characters is dropped, so "202412311" becomes "20241231".
				newValue=newValue.Substring(0,8);
			}

			try{
				// Only the number is parsed here; a month of 13 or a day of 32 is still accepted
				// and stored.
				return Int32.Parse(newValue, CultureInfo.InvariantCulture.DateTimeFormat);
			}
			catch(FormatException)
			{
				// The message quotes the string after the separators are removed and the length is
				// adjusted, not the text the caller passed in.
				throw new System.ApplicationException("DateAttr.ValueOf(string) could not parse "+newValue);
			}
		}

		/// <summary>
		///<para>
		///  Conversion of DateTime to DateAttr.
		///
		///  newValue: The value to be converted to a DateAttr.
		///
		///  Returns the conversion of the input to a DateAttr
		///</para>
		/// </summary>
		public static int ValueOf(DateTime newValue)
		{
			// MinValue is the reverse of the 0 mapping in ToDateTime, so the two round-trip.
			if(newValue==DateTime.MinValue)
			{
				return GetDefaultValue();
			}
			else
			{
				try{
					// Formats the date as yyyyMMdd with the invariant culture and reads it back as
					// an int, so a year, month and day of 2024, 12 and 31 become 20241231.
					return Int32.Parse(newValue.ToString(dateFormat,CultureInfo.InvariantCulture.DateTimeFormat),CultureInfo.InvariantCulture.DateTimeFormat);
				}
				catch(FormatException)
				{
					throw new System.ApplicationException("DateAttr.ValueOf(string) error parsing integer");
				}
			}
		}


	}
}
