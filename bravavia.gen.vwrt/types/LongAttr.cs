/*
 * Wraps a single 64-bit integer as a pooled attribute object. It can parse the value from a
 * string, compare it, test equality and deep-copy single instances and one- to three-dimensional
 * arrays of them. Instances come from GetInstance, which reuses objects from a small static free
 * list before allocating. FreeInstance pushes them back onto that list while it has room. Every
 * reused instance is reset to 0 before the value-taking overloads write over it. String input goes
 * through ValueOf(string); the string forms of CompareTo and Equals turn its failures into an
 * InvalidCastException or false.
 */
using System;

using bravavia.gen.exits.common;

namespace bravavia.gen.vwrt.types
{
	[Serializable]
	public class LongAttr:BaseAttr, ICloneable
	{
		/// <summary>
		/// Free list shared by every thread and by all LongAttr instances, holding at most 20 spare
		/// objects. The array itself is also the lock object that guards it together with
		/// countFree.
		/// </summary>
		private static LongAttr[] freeArray = new LongAttr[20];
		/// <summary>
		/// Number of filled slots at the front of freeArray. The next GetInstance takes slot
		/// countFree - 1 and the next FreeInstance fills slot countFree.
		/// </summary>
		private static int countFree;
		private const long DefaultValue = 0L;
		public static long GetDefaultValue()
		{
			return DefaultValue;
		}
		/// <summary>
		/// Held number; every setter writes it through ValueOf, and Reset puts it back to 0.
		/// </summary>
		private long value;
		
		public LongAttr()
		{
			Reset();
		}
		
		private LongAttr(long initialValue)
		{
			this.value = ValueOf(initialValue);
		}
		
		/// <summary>
		/// Goes through GetInstance(long), so the copy holding the same value may be a recycled
		/// pooled object rather than a fresh allocation.
		/// </summary>
		public override System.Object Clone()
		{
			return GetInstance(value);
		}
		
		/// <summary>
		/// A null argument counts as smaller, so any attribute compares greater than null and the
		/// result is 1. Otherwise the two held longs are passed to CompareExit.
		/// </summary>
		public int CompareTo(LongAttr obj)
		{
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
				// The text is parsed into a temporary pooled attribute, compared, and the
				// temporary is handed back to the pool before returning.
				LongAttr tempAttr = GetInstance();
				try
				{
					tempAttr.SetString(obj.ToString());
					int returnValue = CompareTo(tempAttr);
					tempAttr.FreeInstance();
					return returnValue;
				}
				catch (System.Exception)
				{
					// A bad-format or out-of-range string, such as "12a", is reported as
					// InvalidCastException rather than the parser's own exception.
					throw new System.InvalidCastException("Attempting to cast object to LongAttr for CompareTo failed");
				}
			}
		}
		
		/// <summary>
		/// Only an argument whose runtime type is exactly this one's is compared as an attribute,
		/// and a string is parsed. Anything else, such as a boxed long, throws
		/// InvalidCastException.
		/// </summary>
		public int CompareTo(System.Object obj)
		{
			if (obj == null)
			{
				return 1;
			}
			else if (GetType() == obj.GetType())
			{
				return CompareTo((LongAttr) obj);
			}
			else if (obj is System.String)
			{
				return CompareTo((System.String) obj);
			}
			else
			{
				throw new System.InvalidCastException("Attempting to cast object to LongAttr for CompareTo failed");
			}
		}
		
		public bool Equals(LongAttr obj)
		{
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
				// With 42 held, "42" gives true. "4x" or "9223372036854775808" fail inside the try
				// and give false instead of an exception.
				LongAttr tempAttr = GetInstance();
				try
				{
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
		
		/// <summary>
		/// Strings are tested first and parsed. Any LongAttr, including a subclass instance, is
		/// compared by value, and other types such as a boxed long give false.
		/// </summary>
		public override bool Equals(System.Object obj)
		{
			if (obj == null)
				return false;
			else if (obj is System.String)
				return Equals((System.String) obj);
			else if (obj is LongAttr)
				return Equals((LongAttr) obj);
			else
				return false;
		}
		
		/// <summary>
		/// The hash follows the held value, as Equals does, so two equal attributes hash alike
		/// when they are used as dictionary keys.
		/// </summary>
		public override int GetHashCode()
		{
			return value.GetHashCode();
		}
		
		public long Get()
		{
			return ToLong(value);
		}
		
		public override System.Int64 GetNativeLong()
		{
			return ToLong(value);
		}
		
		/// <summary>
		/// Each slot gets its own pooled instance reset to 0; a size of 0 yields an empty array.
		/// </summary>
		public static LongAttr[] GetArrayInstance(int size)
		{
			LongAttr[] tempArray = new LongAttr[size];
			for (int index = 0; index < size; index++)
			{
				tempArray[index] = GetInstance();
			}
			return tempArray;
		}
		
		public static LongAttr[,] GetArrayInstance(int size1, int size2)
		{
			LongAttr[,] tempArray = new LongAttr[size1, size2];
			for (int index1 = 0; index1 < size1; index1++)
			{
				for (int index2 = 0; index2 < size2; index2++)
				{
					tempArray[index1, index2] = GetInstance();
				}
			}
			return tempArray;
		}
		
		public static LongAttr[, , ] GetArrayInstance(int size1, int size2, int size3)
		{
			LongAttr[, , ] tempArray = new LongAttr[size1, size2, size3];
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
		
		/// <summary>
		/// Copies what it is given: a LongAttr array of rank 1, 2 or 3 element by element, a single
		/// LongAttr as a fresh pooled copy, and null as null.
		/// </summary>
		public static System.Object GetInstance(System.Object original)
		{
			System.Object returnValue = null;
			if (original != null)
			{
				System.Type type = original.GetType();
				if (type.IsArray && type.GetElementType() == typeof(LongAttr))
				{
					// A LongAttr array of rank above 3 matches no case, so the result stays null.
					switch (type.GetArrayRank())
					{
						case 3: 
							returnValue = GetInstance((LongAttr[, , ]) original);
							break;
						
						case 2: 
							returnValue = GetInstance((LongAttr[,]) original);
							break;
						
						case 1: 
							returnValue = GetInstance((LongAttr[]) original);
							break;
						}
				}
				else if (type == typeof(LongAttr))
				{
					returnValue = GetInstance((LongAttr) original);
				}
				else
				{
					// Any other type, including arrays of other element types such as long[], is
					// rejected here.
					throw new System.ApplicationException("Invalid parameter type");
				}
			}
			return returnValue;
		}
		
		public static LongAttr[] GetInstance(LongAttr[] original)
		{
			if (original == null)
				return null;
			LongAttr[] returnValue = new LongAttr[original.GetLength(0)];
			for (int index = original.GetLength(0) - 1; index >= 0; index--)
			{
				// Null slots stay null; each non-null element is copied into its own pooled
				// instance with the same value, so no element object is shared with the original.
				returnValue[index] = original[index] == null ? null : GetInstance(original[index]);
			}
			return returnValue;
		}
		
		private static LongAttr[,] GetInstance(LongAttr[,] original)
		{
			if (original == null)
				return null;
			LongAttr[,] returnValue = new LongAttr[original.GetLength(0), original.GetLength(1)];
			for (int index1 = original.GetLength(0) - 1; index1 >= 0; index1--)
			{
				for (int index2 = original.GetLength(1) - 1; index2 >= 0; index2--)
				{
					returnValue[index1, index2] = original[index1, index2] == null ? null : GetInstance(original[index1, index2]);
				}
			}
			return returnValue;
		}
		
		private static LongAttr[, , ] GetInstance(LongAttr[, , ] original)
		{
			if (original == null)
				return null;
			LongAttr[, , ] returnValue = new LongAttr[original.GetLength(0), original.GetLength(1), original.GetLength(2)];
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
		
		public static LongAttr GetInstance()
		{
			// This read of countFree is outside the lock, so it only decides whether taking the
			// lock is worth it.
			if (countFree == 0)
			{
				return new LongAttr();
			}
			else
			{
				lock (freeArray)
				{
					// Another thread may empty the list between the first check and acquiring the
					// lock, so the count is checked again before popping.
					if (countFree == 0)
					{
						return new LongAttr();
					}
					LongAttr retValue = freeArray[--countFree];
					// Clearing the slot keeps the free list from referencing an object that is now
					// in use.
					freeArray[countFree] = null;
					// A recycled instance still carries the value it had when freed, so it is set
					// back to 0 here.
					retValue.Reset();
					return retValue;
				}
			}
		}
		
		/// <summary>
		/// This and the attribute and short overloads below write their argument through setters
		/// inherited from the base class, over the reset value.
		/// </summary>
		public static LongAttr GetInstance(int initialValue)
		{
			LongAttr retValue = GetInstance();
			retValue.SetNativeInt(initialValue);
			return retValue;
		}
		
		public static LongAttr GetInstance(long initialValue)
		{
			LongAttr retValue = GetInstance();
			retValue.SetNativeLong(initialValue);
			return retValue;
		}
		
		/// <summary>
		/// Parses through SetString, so a null or malformed string throws ApplicationException and
		/// no attribute is returned.
		/// </summary>
		public static LongAttr GetInstance(System.String initialValue)
		{
			LongAttr retValue = GetInstance();
			retValue.SetString(initialValue);
			return retValue;
		}
		
		public static LongAttr GetInstance(IntAttr initialValue)
		{
			LongAttr retValue = GetInstance();
			retValue.SetIntAttr(initialValue);
			return retValue;
		}
		
		public static LongAttr GetInstance(LongAttr initialValue)
		{
			LongAttr retValue = GetInstance();
			retValue.SetLongAttr(initialValue);
			return retValue;
		}
		
		public static LongAttr GetInstance(ShortAttr initialValue)
		{
			LongAttr retValue = GetInstance();
			retValue.SetShortAttr(initialValue);
			return retValue;
		}
		
		public static LongAttr GetInstance(short initialValue)
		{
			LongAttr retValue = GetInstance();
			retValue.SetNativeShort(initialValue);
			return retValue;
		}
		
		/// <summary>
		/// After this call the caller must stop using the instance, because the next GetInstance
		/// may hand it out and reset it.
		/// </summary>
		public void FreeInstance()
		{
			lock (freeArray)
			{
				// With 20 already held, the instance is not kept and is left to the garbage
				// collector.
				if (countFree < freeArray.Length)
				{
					freeArray[countFree++] = this;
				}
			}
		}
		
		/// <summary>
		/// Dispatches like GetInstance(object), but an argument of any other type is ignored rather
		/// than rejected.
		/// </summary>
		public static void FreeInstance(System.Object freeCandidate)
		{
			if (freeCandidate != null)
			{
				System.Type type = freeCandidate.GetType();
				if (type.IsArray && type.GetElementType() == typeof(LongAttr))
				{
					switch (type.GetArrayRank())
					{
						case 3: 
							FreeInstance((LongAttr[, , ]) freeCandidate);
							break;
						
						case 2: 
							FreeInstance((LongAttr[,]) freeCandidate);
							break;
						
						case 1: 
							FreeInstance((LongAttr[]) freeCandidate);
							break;
						}
				}
				else if (type == typeof(LongAttr))
				{
					((LongAttr) freeCandidate).FreeInstance();
				}
			}
		}
		
		public static void FreeInstance(LongAttr[] freeCandidate)
		{
			if (freeCandidate == null)
				return ;
			int tempIndex1;
			lock (freeArray)
			{
				// Walks from the last index down, skipping nulls, and stops once the pool is full.
				// With 18 pooled and 5 non-null elements, only indices 4 and 3 are kept. The array
				// still references every element.
				for (tempIndex1 = freeCandidate.GetLength(0) - 1; countFree < freeArray.Length && tempIndex1 >= 0; tempIndex1--)
				{
					if (freeCandidate[tempIndex1] != null)
						freeArray[countFree++] = freeCandidate[tempIndex1];
				}
			}
		}
		
		private static void FreeInstance(LongAttr[,] freeCandidate)
		{
			if (freeCandidate == null)
				return ;
			int tempIndex1;
			int tempIndex2;
			lock (freeArray)
			{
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
		
		private static void FreeInstance(LongAttr[, , ] freeCandidate)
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
		
		public void  Set(long newValue)
		{
			this.value = ValueOf(newValue);
		}
		
		public override void  SetNativeLong(long newValue)
		{
			this.value = ValueOf(newValue);
		}
		
		public override void  SetString(System.String newValue)
		{
			// ValueOf throws before the assignment, so a failed parse leaves the held value
			// unchanged.
			this.value = ValueOf(newValue);
		}
		
		public override System.String ToString()
		{
			return ToString(value);
		}
		
		public static long ToLong(long value)
		{
			return value;
		}
		
		public static System.String ToString(long value)
		{
			return value.ToString();
		}
		
		public static long ValueOf(long newValue)
		{
			return newValue;
		}
		
		/// <summary>
		/// Turns text into a long with Int64.Parse; a null argument and a format error both become
		/// ApplicationException.
		/// </summary>
		public static long ValueOf(System.String newValue)
		{
			if (newValue == null)
			{
				throw new System.ApplicationException("LongAttr.ValueOf(string) null parameter");
			}
			try
			{
				// Only FormatException is translated. A number outside the long range leaves
				// Int64.Parse as an OverflowException and propagates as that.
				return System.Int64.Parse(newValue);
			}
			catch (System.FormatException)
			{
				throw new System.ApplicationException("LongAttr.ValueOf(string) incorrectly formatted parameter");
			}
		}
	}
}
