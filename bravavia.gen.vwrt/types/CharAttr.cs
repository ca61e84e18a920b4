using System;
using bravavia.gen.exits.common;

namespace bravavia.gen.vwrt.types
{
	/// <summary>
	///<para>
	///  CharAttr variables hold a single character.  The Unicode UTF-16 character code is stored internally.  This is designed
	///  so that Unicode values 0-127 are the same as sbcs byte values.
	///
	///</para>
	/// </summary>
	[System.SerializableAttribute()]
	public class CharAttr : BaseAttr, ICloneable
	{
		/// <summary>
		///<para>
		///  Hold free instances of CharAttr.
		///  These instances are reused as an optimization technique.  
		///  This is only accessed inside the array locks.
		///
		///  The size of 20 is somewhat arbitrary but should be ok for short periods of time.
		///</para>
		/// </summary>
		private static CharAttr[] freeArray = new CharAttr[20];
		
		/// <summary>
		/// Hold the number of free instances in the freeArray.
		/// </summary>
		private static int countFree = 0;

		/// <summary>
		/// The default value for an attribute.
		/// </summary>
		private const char DefaultValue = ' ';

		/// <summary>
		/// The value of the attribute.
		/// </summary>
		private char value;

		/// <summary>
		/// Provide for code that needs to get the value of a default without a variable.
		/// </summary>
		public static char GetDefaultValue()
		{
			return DefaultValue;
		}

		/// <summary>
		///<para>
		///  CharAttr:CharAttr()
		///
		///  Prefer the GetInstance methods to create new instances.
		///</para>
		/// </summary>
		public CharAttr()
		{
			Reset();
		}

		/// <summary>
		///<para>
		///  This constructor is for creation of initialized variables.
		///</para>
		/// </summary>
		private CharAttr(char initialValue)
		{
			value = ValueOf(initialValue);
		}

		/// <summary>
		/// Create a copy of the attribute.
		/// </summary>
		public override Object Clone()
		{ // Clone() support
			// Goes through the pool, so a clone should be freed like any other instance.
			return GetInstance(value); // faster 
		}

		/// <summary>
		/// Compares two CharAttrs.
		/// </summary>
		public int CompareTo(CharAttr obj)
		{
			// A null argument always sorts before this instance.
			if(obj==null)
				return 1;
			else
				// String.CompareTo() can't guarantee operational equivalence
				return CompareExit.CompareTo(Get(), obj.Get());
		}

		/// <summary>
		/// Support comparison between a CharAttr and a String.
		/// </summary>
		public int CompareTo(string obj)
		{
			if(obj==null)
			{
				return 1;
			}
			else
			{
				CharAttr tempCharAttr=GetInstance();
				try
				{
					// SetString keeps only the first character, so "AB" compares as 'A'. An empty
					// string throws inside ValueOf and comes out as InvalidCastException.
					tempCharAttr.SetString(obj.ToString());
					int returnValue=CompareTo(tempCharAttr);
					// The temporary goes back to the pool only when the comparison finishes
					// normally.
					tempCharAttr.FreeInstance();
					return returnValue;
				}
				catch(System.Exception)
				{
					throw new System.InvalidCastException("Attempting to cast object to CharAttr for CompareTo failed");
				}
			}
		}

		/// <summary>
		/// Supports comparisons between this attribute and other String and CharAttr variables.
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
				return CompareTo((CharAttr) obj);
			}
			else if(obj is string)
			{
				return CompareTo((string) obj);
			}
			else
			{
				throw new System.InvalidCastException("Attempting to cast object to CharAttr for CompareTo failed");
			}
		}

		/// <summary>
		/// Compares two CharAttrs
		/// </summary>
		public bool Equals(CharAttr obj)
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
		/// Compares a Char Attr and a System.String
		/// </summary>
		public bool Equals(string obj)
		{
			if(obj==null)
				return false;
		
			CharAttr tempCharAttr=GetInstance();
			try
			{
				// The string is reduced to its first character before comparing, so "AB" equals a
				// CharAttr holding 'A'.
				tempCharAttr.SetString(obj.ToString());
				bool returnValue=this.Equals(tempCharAttr);
				tempCharAttr.FreeInstance();
				return returnValue;
			}
			catch(System.Exception)
			{
				// Any failure, including an empty string, counts as not equal rather than being
				// thrown.
				return false;
			}
		}

		/// <summary>
		///<para>
		///  Supports comparisons between a CharAttr and other String and CharAttr variables.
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
			else if(obj is CharAttr)
			{
				return Equals((CharAttr) obj);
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
			// Equals compares values, and so does the hash code.
			return value.GetHashCode();
		}


		/// <summary>
		/// Accessor for the attribute value.
		/// </summary>
		public char Get()
		{
			return ToChar(value);
		}

		/// <summary>
		/// Accessor for the attribute value.
		/// Better to use Get() in custom application code.
		/// </summary>
		public override char GetNativeChar()
		{
			return ToChar(value);
		}

		/// <summary>
		/// Returns a new array that has each element allocated from the 
		/// instance array.
		/// </summary>
		public static CharAttr[] GetArrayInstance(int size)
		{
			CharAttr[] returnValue=new CharAttr[size];
			// Each element is a separate pooled instance already reset to a blank, so the caller
			// must free the whole array when it is done.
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
		public static CharAttr[,] GetArrayInstance(int size1, int size2)
		{
			CharAttr[,] returnValue=new CharAttr[size1,size2];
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
		public static CharAttr[,,] GetArrayInstance(int size1, int size2, int size3)
		{
			CharAttr[,,] returnValue=new CharAttr[size1,size2,size3];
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
				// Arrays of rank 1 to 3 are copied element by element; an array of higher rank
				// leaves the result null.
				if(originalType.IsArray && originalType.GetElementType()==typeof(CharAttr))
				{
					switch (originalType.GetArrayRank())
					{
						case 3:
							returnValue=GetInstance((CharAttr[,,])original);
							break;
						case 2:
							returnValue=GetInstance((CharAttr[,])original);
							break;
						case 1:
							returnValue=GetInstance((CharAttr[])original);
							break;
					}
				}
				else if(originalType==typeof(CharAttr))
				{
					returnValue=GetInstance((CharAttr) original);
				}
				else
				{
					// Unlike the matching FreeInstance, an argument of any other type is rejected
					// here rather than ignored.
					throw new System.ApplicationException("Invalid parameter type");
				}
			}
			return returnValue;
		} // GetInstance()

		/// <summary>
		/// Make one dimensional array copy with data from the instance array.
		/// </summary>
		public static CharAttr[] GetInstance(CharAttr[] original)
		{
			if(original==null)
			{
				return null;
			}
			else
			{
				CharAttr[] returnValue=new CharAttr[original.GetLength(0)];

				for(int i=original.GetLength(0)-1; i>=0; i--)
				{
					// Each element gets its own pooled instance, so the copy shares no instances
					// with the original; a null element stays null.
					returnValue[i]=original[i] == null ? null : GetInstance(original[i]);
				}
				return returnValue;
			}
		} // GetInstance()

		/// <summary>
		/// Make copy with data from the instance array.
		/// </summary>
		private static CharAttr[,] GetInstance(CharAttr[,] original)
		{
			if(original==null)
			{
				return null;
			}
			else
			{
				CharAttr[,] returnValue=new CharAttr[original.GetLength(0),original.GetLength(1)];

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
		private static CharAttr[,,] GetInstance(CharAttr[,,] original)
		{
			if(original==null)
			{
				return null;
			}
			else
			{
				CharAttr[,,] returnValue=new CharAttr[original.GetLength(0),original.GetLength(1),original.GetLength(2)];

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
		///<para>
		///  CharAttr:GetInstance()
		///
		///  Use this method when you require a CharAttr instance.
		///
		///  Always call it rather than the constructor unless you have a good reason.
		///  It is critically important that the FreeInstance method is called when your block model exits
		///  or a statement block completes.
		///</para>
		/// </summary>
		public static CharAttr GetInstance()
		{
			// We override the sync with an if to save an object allocation and/or lock.
			if(countFree==0)
			{
				// An empty pool falls back to a plain allocation, so callers always get an
				// instance.
				return(new CharAttr());
			}
			else
			{
				lock(freeArray)
				{ 
					// Re-check under the lock, because the unlocked test above can be passed by
					// two callers when only one instance is free.
					if(countFree==0)
					{ // Double check after we lock in case someone was in the sync.
						return(new CharAttr());
					}
					else
					{
						// Pop from the top of the stack; the slot is cleared so the pool keeps no
						// second reference to an instance now in use.
						CharAttr returnValue=freeArray[--countFree];
						freeArray[countFree]=null;

						// A pooled instance still holds whatever value it had when freed, so it
						// must be reset before it is handed out.
						returnValue.Reset();
						return returnValue;
					}
				} // lock
			}
		} // GetInstance()

		/// <summary>
		///<para>
		///  CharAttr:FreeInstance()
		///
		///  Use this method when you have completed a block or model and you wish to
		///  free an attribute instance.
		///
		///  It is critically important that the FreeInstance method is called when your block model exits
		///</para>
		/// </summary>
		public void FreeInstance()
		{
			// The pool array is also the lock object, so every push and pop on it goes through the
			// same monitor.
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
		/// Create a new instance of CharAttr and set it to the value of the parameter.
		///
		/// </summary>
		public static CharAttr GetInstance(char initialValue)
		{
			// We do not use a constructor to do the initialization since keeping a few controlled constructor
			// would create major head aches.
			CharAttr returnValue=GetInstance();
			// The value is set after GetInstance has reset the instance, so the parameter always
			// replaces the blank default.
			returnValue.Set(initialValue);
			return returnValue;
		}

		/// <summary>
		/// Create a new instance of CharAttr and set it to the value of the parameter.
		/// </summary>
		public static CharAttr GetInstance(CharAttr initialValue)
		{
			CharAttr returnValue=GetInstance();
			returnValue.SetCharAttr(initialValue);
			return returnValue;
		}

		/// <summary>
		/// Create a new instance of CharAttr and set it to the value of the parameter.
		/// </summary>
		public static CharAttr GetInstance(string initialValue)
		{
			// We do not use a constructor to do the initialization since keeping a few controlled constructor
			// would create major head aches.
			CharAttr returnValue=GetInstance();
			returnValue.SetString(initialValue);
			return returnValue;
		}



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
				if(originalType.IsArray && originalType.GetElementType()==typeof(CharAttr))
				{
					switch (originalType.GetArrayRank())
					{
						case 3:
							FreeInstance((CharAttr[,,])freeCandidate);
							break;
						case 2:
							FreeInstance((CharAttr[,])freeCandidate);
							break;
						case 1:
							FreeInstance((CharAttr[])freeCandidate);
							break;
					}
				}
				else if(originalType==typeof(CharAttr))
				{
					((CharAttr) freeCandidate).FreeInstance();
				}
			}
		} // FreeInstance()

		/// <summary>
		/// Free the elements of the array that will fit in the free array.
		/// </summary>
		public static void FreeInstance(CharAttr[] freeCandidate)
		{
			if(freeCandidate==null)
				return;
			// Only one lock for the entire loop.
			lock(freeArray)
			{
				// Walks from the last element down and stops as soon as the pool is full, so with
				// a full pool the rest of the array is skipped. Null elements are skipped and do
				// not use a slot.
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
		private static void FreeInstance(CharAttr[,] freeCandidate)
		{
			if(freeCandidate==null)
				return;
			// Only one lock for the entire loop.
			lock(freeArray)
			{
				// Both loop conditions test the pool count, so filling the pool ends the inner and
				// the outer loop together.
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
		private static void FreeInstance(CharAttr[,,] freeCandidate)
		{
			if(freeCandidate==null)
				return;
			// Only one lock for the entire loop.
			lock(freeArray)
			{
				// All three loop levels check the pool count, so one lock covers the whole array
				// and the walk ends once the pool reaches 20.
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
		/// Set to the default.
		/// </summary>
		public override void Reset()
		{
			// The default is a single space, so a new or recycled instance holds " " rather than a
			// null character.
			value=GetDefaultValue();
		}

		/// <summary>
		/// Set the variable to a character.
		/// </summary>
		public void Set(char newValue)
		{
			value=ValueOf(newValue);
		}

		/// <summary>
		/// Set the variable to a character.
		/// </summary>
		public override void SetNativeChar(char newValue)
		{
			value=ValueOf(newValue);
		}


		/// <summary>
		/// Set the variable to the first character of a string.
		/// </summary>
		public override void SetString(string newValue)
		{
			value=ValueOf(newValue);
		}

		/// <summary>
		/// Returns the character as a string.
		/// </summary>
		public override String ToString()
		{
			return value.ToString();
		}


		// static methods

		/// <summary>
		/// Return the native value.
		/// </summary>
		public static char ToChar(char value)
		{
			return value;
		}

		/// <summary>
		///<para>
		///  Conversion of a character to a String.
		///
		///  value: The value to convert to a string.
		///
		///  Returns the conversion of the value to a string.
		///</para>
		/// </summary>
		public static string ToString(char value)
		{
			return value.ToString();
		}


		/// <summary>
		/// Standard call on copies.
		/// </summary>
		public static char ValueOf(char newValue)
		{
			return newValue;
		}

		/// <summary>
		///<para>
		///  Conversion of String to CharAttr.
		///
		///  newValue: The value to be converted; its first character is used.
		///
		///  Returns the conversion of the input to a CharAttr
		///</para>
		/// </summary>
		public static char ValueOf(string newValue)
		{
			// An empty string has no first character, so it is rejected here together with null.
			if(newValue==null || newValue.Length==0)
			{
				throw new System.ApplicationException("CharAttr.ValueOf(string) null or empty input value");
			}
			// Only the first UTF-16 code unit is kept; the rest of the string is discarded.
			return newValue[0];
		}

	}
}
