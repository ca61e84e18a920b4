/*
 * Wraps a single 16-bit integer, range -32768 to 32767, as a pooled attribute object. It supports
 * string parsing, comparison, equality and copying of single instances and of arrays up to three
 * dimensions. GetInstance reuses objects from a static free list of at most 20 before allocating
 * and resets each to 0. FreeInstance pushes objects back while there is room. Text is parsed by
 * ValueOf(string) with Int16.Parse. The string forms of CompareTo and Equals turn parse failures
 * into InvalidCastException or false.
 */
using System;

using bravavia.gen.exits.common;

namespace bravavia.gen.vwrt.types
{
	[Serializable]
	public class ShortAttr:BaseAttr, ICloneable
	{
		/// <summary>
		/// Pool of spare ShortAttr instances shared by all threads; the array doubles as the lock
		/// guarding it and countFree.
		/// </summary>
		private static ShortAttr[] freeArray = new ShortAttr[20];
		/// <summary>
		/// Number of filled slots at the front of freeArray; the next pop takes countFree - 1.
		/// </summary>
		private static int countFree;
		private const short DefaultValue = (short) 0;
		public static short GetDefaultValue()
		{
			return DefaultValue;
		}
		/// <summary>
		/// Held number; Reset puts it back to 0 and setters go through ValueOf.
		/// </summary>
		private short value;
		
		public ShortAttr()
		{
			Reset();
		}
		
		private ShortAttr(short initialValue)
		{
			this.value = ValueOf(initialValue);
		}
		
		public override System.Object Clone()
		{
			// Calls GetInstance(short), so the copy is taken from the pool when one is spare.
			return GetInstance(value);
		}
		
		public int CompareTo(ShortAttr obj)
		{
			// Null sorts below any attribute, giving 1; otherwise both shorts are passed to
			// CompareExit.
			if (obj == null)
				return 1;
			else
				return CompareExit.CompareTo(this.Get(), obj.Get());
		}
		
		public int CompareTo(System.String obj)
		{
			if (obj == null)
			{
				return 1;
			}
			else
			{
				// The text is parsed into a temporary pooled attribute, which goes back to the
				// pool after the comparison.
				ShortAttr tempAttr = GetInstance();
				try
				{
					tempAttr.SetString(obj.ToString());
					int returnValue = CompareTo(tempAttr);
					tempAttr.FreeInstance();
					return returnValue;
				}
				catch (System.Exception)
				{
					// Bad format and out-of-range text alike, for example "40000", end as
					// InvalidCastException.
					throw new System.InvalidCastException("Attempting to cast object to ShortAttr for CompareTo failed");
				}
			}
		}
		
		public int CompareTo(System.Object obj)
		{
			if (obj == null)
			{
				return 1;
			}
			else if (GetType() == obj.GetType())
			{
				return CompareTo((ShortAttr) obj);
			}
			else if (obj is System.String)
			{
				return CompareTo((System.String) obj);
			}
			else
			{
				throw new System.InvalidCastException("Attempting to cast object to ShortAttr for CompareTo failed");
			}
		}
		
		public bool Equals(ShortAttr obj)
		{
			// Equal means CompareTo returns 0; null gives false.
			if (obj != null && CompareTo(obj) == 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		
		public bool Equals(System.String obj)
		{
			if (obj == null)
				return false;
			else
			{
				ShortAttr tempAttr = GetInstance();
				try
				{
					// With 7 held, "7" gives true. "x" or "40000" fail inside the try and give
					// false.
					tempAttr.SetString(obj.ToString());
					bool returnValue = Equals(tempAttr);
					tempAttr.FreeInstance();
					return returnValue;
				}
				catch (System.Exception)
				{
					return false;
				}
			}
		}
		
		public override bool Equals(System.Object obj)
		{
			// Strings are parsed first, and any ShortAttr including subclasses is compared by
			// value. A boxed short or other object gives false.
			if (obj == null)
				return false;
			else if (obj is System.String)
				return Equals((System.String) obj);
			else if (obj is ShortAttr)
				return Equals((ShortAttr) obj);
			else
				return false;
		}
		
		/// <summary>
		/// The hash follows the held value, so attributes that Equals treats as equal hash the same.
		/// </summary>
		public override int GetHashCode()
		{
			return value.GetHashCode();
		}
		
		public short Get()
		{
			return ToShort(value);
		}
		
		public override short GetNativeShort()
		{
			return ToShort(value);
		}
		
		/// <summary>
		/// Fills each slot with a separate pooled instance reset to 0.
		/// </summary>
		public static ShortAttr[] GetArrayInstance(int size)
		{
			ShortAttr[] tempArray = new ShortAttr[size];
			for (int index = 0; index < size; index++)
			{
				tempArray[index] = GetInstance();
			}
			return tempArray;
		}
		
		public static ShortAttr[,] GetArrayInstance(int size1, int size2)
		{
			ShortAttr[,] tempArray = new ShortAttr[size1, size2];
			for (int index1 = 0; index1 < size1; index1++)
			{
				for (int index2 = 0; index2 < size2; index2++)
				{
					tempArray[index1, index2] = GetInstance();
				}
			}
			return tempArray;
		}
		
		public static ShortAttr[, , ] GetArrayInstance(int size1, int size2, int size3)
		{
			ShortAttr[, , ] tempArray = new ShortAttr[size1, size2, size3];
			for (int index1 = 0; index1 < size1; index1++)
			{
				for (int index2 = 0; index2 < size2; index2++)
				{
					for (int index3 = 0; index3 < size3; index3++)
					{
						tempArray[index1, index2, index3] = GetInstance();
					}
				}
			}
			return tempArray;
		}
		
		public static System.Object GetInstance(System.Object original)
		{
			System.Object returnValue = null;
			if (original != null)
			{
				System.Type type = original.GetType();
				if (type.IsArray && type.GetElementType() == typeof(ShortAttr))
				{
					// A ShortAttr array of rank 1 to 3 is copied element by element; a higher rank
					// leaves null.
					switch (type.GetArrayRank())
					{
						case 3: 
							returnValue = GetInstance((ShortAttr[, , ]) original);
							break;
						
						case 2: 
							returnValue = GetInstance((ShortAttr[,]) original);
							break;
						
						case 1: 
							returnValue = GetInstance((ShortAttr[]) original);
							break;
						}
				}
				else if (type == typeof(ShortAttr))
				{
					returnValue = GetInstance((ShortAttr) original);
				}
				else
				{
					// Other types, including arrays of other element types, are rejected.
					throw new System.ApplicationException("Invalid parameter type");
				}
			}
			return returnValue;
		}
		
		public static ShortAttr[] GetInstance(ShortAttr[] original)
		{
			if (original == null)
				return null;
			ShortAttr[] returnValue = new ShortAttr[original.GetLength(0)];
			for (int index = original.GetLength(0) - 1; index >= 0; index--)
			{
				// Null slots stay null; non-null elements get their own pooled instance with the
				// same value.
				returnValue[index] = original[index] == null ? null : GetInstance(original[index]);
			}
			return returnValue;
		}
		
		private static ShortAttr[,] GetInstance(ShortAttr[,] original)
		{
			if (original == null)
				return null;
			ShortAttr[,] returnValue = new ShortAttr[original.GetLength(0), original.GetLength(1)];
			for (int index1 = original.GetLength(0) - 1; index1 >= 0; index1--)
			{
				for (int index2 = original.GetLength(1) - 1; index2 >= 0; index2--)
				{
					returnValue[index1, index2] = original[index1, index2] == null ? null : GetInstance(original[index1, index2]);
				}
			}
			return returnValue;
		}
		
		private static ShortAttr[, , ] GetInstance(ShortAttr[, , ] original)
		{
			if (original == null)
				return null;
			ShortAttr[, , ] returnValue = new ShortAttr[original.GetLength(0), original.GetLength(1), original.GetLength(2)];
			for (int index1 = original.GetLength(0) - 1; index1 >= 0; index1--)
			{
				for (int index2 = original.GetLength(1) - 1; index2 >= 0; index2--)
				{
					for (int index3 = original.GetLength(2) - 1; index3 >= 0; index3--)
					{
						returnValue[index1, index2, index3] = original[index1, index2, index3] == null ? null : GetInstance(original[index1, index2, index3]);
					}
				}
			}
			return returnValue;
		}
		
		public static ShortAttr GetInstance()
		{
			// Unlocked check that only decides whether to take the lock.
			if (countFree == 0)
			{
				return new ShortAttr();
			}
			else
			{
				lock (freeArray)
				{
					// The pool may have been emptied by another thread before the lock was
					// acquired, so the count is checked again.
					if (countFree == 0)
					{
						return new ShortAttr();
					}
					ShortAttr retValue = freeArray[--countFree];
					// Clears the slot so the pool no longer references the instance being handed
					// out.
					freeArray[countFree] = null;
					// Resets the value the instance carried when freed back to 0.
					retValue.Reset();
					return retValue;
				}
			}
		}
		
		public static ShortAttr GetInstance(System.String initialValue)
		{
			// A null or malformed string throws ApplicationException from SetString, and text
			// outside the short range throws OverflowException.
			ShortAttr retValue = GetInstance();
			retValue.SetString(initialValue);
			return retValue;
		}
		
		public static ShortAttr GetInstance(ShortAttr initialValue)
		{
			// Copies through a setter inherited from the base class, over the reset value.
			ShortAttr retValue = GetInstance();
			retValue.SetShortAttr(initialValue);
			return retValue;
		}
		
		public static ShortAttr GetInstance(short initialValue)
		{
			ShortAttr retValue = GetInstance();
			retValue.SetNativeShort(initialValue);
			return retValue;
		}
		
		/// <summary>
		/// The caller must stop using the instance afterwards, since a later GetInstance may hand
		/// it out reset.
		/// </summary>
		public void FreeInstance()
		{
			lock (freeArray)
			{
				// When 20 are already pooled the instance is not kept.
				if (countFree < freeArray.Length)
				{
					freeArray[countFree++] = this;
				}
			}
		}
		
		/// <summary>
		/// Dispatches by array rank like GetInstance(object), but ignores other types silently.
		/// </summary>
		public static void FreeInstance(System.Object freeCandidate)
		{
			if (freeCandidate != null)
			{
				System.Type type = freeCandidate.GetType();
				if (type.IsArray && type.GetElementType() == typeof(ShortAttr))
				{
					switch (type.GetArrayRank())
					{
						case 3: 
							FreeInstance((ShortAttr[, , ]) freeCandidate);
							break;
						
						case 2: 
							FreeInstance((ShortAttr[,]) freeCandidate);
							break;
						
						case 1: 
							FreeInstance((ShortAttr[]) freeCandidate);
							break;
						}
				}
				else if (type == typeof(ShortAttr))
				{
					((ShortAttr) freeCandidate).FreeInstance();
				}
			}
		}
		
		public static void FreeInstance(ShortAttr[] freeCandidate)
		{
			if (freeCandidate == null)
				return ;
			int tempIndex1;
			lock (freeArray)
			{
				// Last index first, skipping nulls, stopping when the pool is full; the array
				// still references its elements.
				for (tempIndex1 = freeCandidate.GetLength(0) - 1; countFree < freeArray.Length && tempIndex1 >= 0; tempIndex1--)
				{
					if (freeCandidate[tempIndex1] != null)
						freeArray[countFree++] = freeCandidate[tempIndex1];
				}
			}
		}
		
		private static void FreeInstance(ShortAttr[,] freeCandidate)
		{
			if (freeCandidate == null)
				return ;
			int tempIndex1;
			int tempIndex2;
			lock (freeArray)
			{
				// Both loops test the pool size, so with 19 pooled and a full 2 by 2 array, only
				// element [1,1] is kept before both loops stop.
				for (tempIndex1 = freeCandidate.GetLength(0) - 1; countFree < freeArray.Length && tempIndex1 >= 0; tempIndex1--)
				{
					for (tempIndex2 = freeCandidate.GetLength(1) - 1; countFree < freeArray.Length && tempIndex2 >= 0; tempIndex2--)
					{
						if (freeCandidate[tempIndex1, tempIndex2] != null)
							freeArray[countFree++] = freeCandidate[tempIndex1, tempIndex2];
					}
				}
			}
		}
		
		private static void FreeInstance(ShortAttr[, , ] freeCandidate)
		{
			if (freeCandidate == null)
				return ;
			int tempIndex1;
			int tempIndex2;
			int tempIndex3;
			lock (freeArray)
			{
				for (tempIndex1 = freeCandidate.GetLength(0) - 1; countFree < freeArray.Length && tempIndex1 >= 0; tempIndex1--)
				{
					for (tempIndex2 = freeCandidate.GetLength(1) - 1; countFree < freeArray.Length && tempIndex2 >= 0; tempIndex2--)
					{
						for (tempIndex3 = freeCandidate.GetLength(2) - 1; countFree < freeArray.Length && tempIndex3 >= 0; tempIndex3--)
						{
							if (freeCandidate[tempIndex1, tempIndex2, tempIndex3] != null)
								freeArray[countFree++] = freeCandidate[tempIndex1, tempIndex2, tempIndex3];
						}
					}
				}
			}
		}	
		
		public override void  Reset()
		{
			this.value = GetDefaultValue();
		}
		
		public void  Set(short newValue)
		{
			this.value = ValueOf(newValue);
		}
		
		public override void  SetNativeShort(short newValue)
		{
			this.value = ValueOf(newValue);
		}
		
		public override void  SetString(System.String newValue)
		{
			// ValueOf throws before the assignment, leaving the value unchanged on bad input.
			this.value = ValueOf(newValue);
		}
		
		public override System.String ToString()
		{
			return ToString(value);
		}
		
		public static short ToShort(short value)
		{
			return value;
		}
		
		public static System.String ToString(short value)
		{
			return value.ToString();
		}
		
		public static short ValueOf(short newValue)
		{
			return newValue;
		}
		
		public static short ValueOf(System.String newValue)
		{
			// A null argument and a format error both become ApplicationException.
			if (newValue == null)
			{
				throw new System.ApplicationException("ShortAttr.ValueOf(string) null parameter");
			}
			try
			{
				// Only FormatException is caught. Text outside -32768 to 32767, such as "40000",
				// escapes as OverflowException.
				return System.Int16.Parse(newValue);
			}
			catch (System.FormatException)
			{
				throw new System.ApplicationException("ShortAttr.ValueOf(string) incorrectly formatted parameter");
			}
		}
	}
}
