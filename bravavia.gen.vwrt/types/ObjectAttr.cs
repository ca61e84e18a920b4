/*
 * Holds one arbitrary object reference as a pooled attribute that defaults to null. It supports
 * comparison, equality and copying of single instances and of arrays up to three dimensions.
 * GetInstance draws from a static free list of up to 20 spare objects before allocating, and
 * resets each reused one to null. FreeInstance returns objects to that list while it has room.
 * Values are stored as given, so copies made by Clone or GetInstance share the underlying object
 * instead of duplicating it. Strings passed to CompareTo or Equals are wrapped as the held object,
 * not parsed.
 */
using System;

namespace bravavia.gen.vwrt.types
{
	[Serializable]
	public class ObjectAttr:BaseAttr, ICloneable
	{
		/// <summary>
		/// Free list of spare ObjectAttr instances, separate from the pools of the other attribute
		/// classes. It is also the lock guarding itself and countFree.
		/// </summary>
		private static ObjectAttr[] freeArray = new ObjectAttr[20];
		/// <summary>
		/// Count of filled slots at the front of freeArray; pops take slot countFree - 1.
		/// </summary>
		private static int countFree;
		private const System.Object DefaultValue = null;
		public static System.Object GetDefaultValue()
		{
			return DefaultValue;
		}
		/// <summary>
		/// The held reference, possibly null; setting it stores the reference without copying the
		/// object.
		/// </summary>
		private System.Object value;
		
		public ObjectAttr()
		{
			Reset();
		}
		
		private ObjectAttr(System.Object initialValue)
		{
			this.value = ValueOf(initialValue);
		}
		
		public override System.Object Clone()
		{
			// Resolves to GetInstance(ObjectAttr), so the clone is a pooled wrapper around the
			// same object reference.
			return GetInstance(this);
		}
		
		public int CompareTo(ObjectAttr obj)
		{
			// A null argument makes this attribute greater (result 1); otherwise both held objects
			// are passed to CompareExit.
			if (obj == null)
				return 1;
			else
				return bravavia.gen.exits.common.CompareExit.CompareTo(this.Get(), obj.Get());
		}
		
		public int CompareTo(System.String obj)
		{
			if (obj == null)
			{
				return 1;
			}
			else
			{
				ObjectAttr tempAttr = GetInstance();
				try
				{
					// The string itself becomes the held object of the temporary, so the held
					// value is compared with the text as CompareExit orders them.
					tempAttr.SetObject(obj.ToString());
					int returnValue = CompareTo(tempAttr);
					tempAttr.FreeInstance();
					return returnValue;
				}
				catch (System.ApplicationException)
				{
					// Only an ApplicationException is turned into InvalidCastException; other
					// exceptions propagate unchanged.
					throw new System.InvalidCastException("Attempting to cast object to ObjectAttr for CompareTo failed");
				}
			}
		}
		
		public int CompareTo(System.Object obj)
		{
			// Only an exact runtime-type match is compared as an attribute, and a string is
			// wrapped. Any other type throws InvalidCastException.
			if (obj == null)
			{
				return 1;
			}
			else if (GetType() == obj.GetType())
			{
				return CompareTo((ObjectAttr) obj);
			}
			else if (obj is System.String)
			{
				return CompareTo((System.String) obj);
			}
			else
			{
				throw new System.InvalidCastException("Attempting to cast object to ObjectAttr for CompareTo failed");
			}
		}
		
		public bool Equals(ObjectAttr obj)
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
				ObjectAttr tempAttr = GetInstance();
				try
				{
					// The result is true exactly when CompareTo of the two wrappers returns 0.
					tempAttr.SetObject(obj.ToString());
					bool returnValue = Equals(tempAttr);
					tempAttr.FreeInstance();
					return returnValue;
				}
				catch (System.ApplicationException)
				{
					return false;
				}
			}
		}
		
		public override bool Equals(System.Object obj)
		{
			// A string is wrapped and compared, and an ObjectAttr is compared by its held value.
			// Any other object gives false, even one equal to the held value.
			if (obj == null)
				return false;
			else if (obj is System.String)
				return Equals((System.String) obj);
			else if (obj is ObjectAttr)
				return Equals((ObjectAttr) obj);
			else
				return false;
		}
		
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		
		public System.Object Get()
		{
			return ToObject(value);
		}

        public override System.Object GetObject()
		{
			return ToObject(value);
		}
		
		/// <summary>
		/// Each slot gets its own pooled wrapper holding null.
		/// </summary>
		public static ObjectAttr[] GetArrayInstance(int size)
		{
			ObjectAttr[] tempArray = new ObjectAttr[size];
			for (int index = 0; index < size; index++)
			{
				tempArray[index] = GetInstance();
			}
			return tempArray;
		}
		
		public static ObjectAttr[,] GetArrayInstance(int size1, int size2)
		{
			ObjectAttr[,] tempArray = new ObjectAttr[size1, size2];
			for (int index1 = 0; index1 < size1; index1++)
			{
				for (int index2 = 0; index2 < size2; index2++)
				{
					tempArray[index1, index2] = GetInstance();
				}
			}
			return tempArray;
		}
		
		public static ObjectAttr[, , ] GetArrayInstance(int size1, int size2, int size3)
		{
			ObjectAttr[, , ] tempArray = new ObjectAttr[size1, size2, size3];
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
				if (type.IsArray && type.GetElementType() == typeof(ObjectAttr))
				{
					// ObjectAttr arrays of rank 1 to 3 are copied element by element; a higher
					// rank leaves the result null.
					switch (type.GetArrayRank())
					{
						case 3: 
							returnValue = GetInstance((ObjectAttr[, , ]) original);
							break;
						
						case 2: 
							returnValue = GetInstance((ObjectAttr[,]) original);
							break;
						
						case 1: 
							returnValue = GetInstance((ObjectAttr[]) original);
							break;
						}
				}
				else if (type == typeof(ObjectAttr))
				{
					returnValue = GetInstance((ObjectAttr) original);
				}
				else
				{
					// Any other value is wrapped rather than rejected, including arrays of other
					// element types. GetInstance(5) returns an attribute holding the boxed 5.
					returnValue = GetInstance();
					((ObjectAttr) returnValue).Set(original);
				}
			}
			return returnValue;
		}
		
		public static ObjectAttr[] GetInstance(ObjectAttr[] original)
		{
			if (original == null)
				return null;
			ObjectAttr[] returnValue = new ObjectAttr[original.GetLength(0)];
			for (int index = original.GetLength(0) - 1; index >= 0; index--)
			{
				// Null slots stay null; each copy wraps the same object as its source element.
				returnValue[index] = original[index] == null ? null : GetInstance(original[index]);
			}
			return returnValue;
		}
		
		private static ObjectAttr[,] GetInstance(ObjectAttr[,] original)
		{
			if (original == null)
				return null;
			ObjectAttr[,] returnValue = new ObjectAttr[original.GetLength(0), original.GetLength(1)];
			for (int index1 = original.GetLength(0) - 1; index1 >= 0; index1--)
			{
				for (int index2 = original.GetLength(1) - 1; index2 >= 0; index2--)
				{
					returnValue[index1, index2] = original[index1, index2] == null ? null : GetInstance(original[index1, index2]);
				}
			}
			return returnValue;
		}
		
		private static ObjectAttr[, , ] GetInstance(ObjectAttr[, , ] original)
		{
			if (original == null)
				return null;
			ObjectAttr[, , ] returnValue = new ObjectAttr[original.GetLength(0), original.GetLength(1), original.GetLength(2)];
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
		
		public static ObjectAttr GetInstance()
		{
			// Unlocked read that only decides whether taking the lock is worth it; the count is
			// checked again under the lock.
			if (countFree == 0)
			{
				return new ObjectAttr();
			}
			else
			{
				lock (freeArray)
				{
					if (countFree == 0)
					{
						return new ObjectAttr();
					}
					ObjectAttr retValue = freeArray[--countFree];
					// Clearing the slot keeps the pool from referencing an object now in use.
					freeArray[countFree] = null;
					// Drops the reference held when the instance was freed, so a reused wrapper
					// starts at null.
					retValue.Reset();
					return retValue;
				}
			}
		}
		
		/// <summary>
		/// The source must not be null, since its Get is called directly.
		/// </summary>
		public static ObjectAttr GetInstance(ObjectAttr initialValue)
		{
			ObjectAttr retValue = GetInstance();
			retValue.Set(initialValue.Get());
			return retValue;
		}
		
		public void FreeInstance()
		{
			lock (freeArray)
			{
				// Once 20 instances are pooled, further ones are not kept and are left to the
				// garbage collector.
				if (countFree < freeArray.Length)
				{
					freeArray[countFree++] = this;
				}
			}
		}
		
		/// <summary>
		/// Dispatches like GetInstance(object), but silently ignores any other type.
		/// </summary>
		public static void FreeInstance(System.Object freeCandidate)
		{
			if (freeCandidate != null)
			{
				System.Type type = freeCandidate.GetType();
				if (type.IsArray && type.GetElementType() == typeof(ObjectAttr))
				{
					switch (type.GetArrayRank())
					{
						case 3: 
							FreeInstance((ObjectAttr[, , ]) freeCandidate);
							break;
						
						case 2: 
							FreeInstance((ObjectAttr[,]) freeCandidate);
							break;
						
						case 1: 
							FreeInstance((ObjectAttr[]) freeCandidate);
							break;
						}
				}
				else if (type == typeof(ObjectAttr))
				{
					((ObjectAttr) freeCandidate).FreeInstance();
				}
			}
		}
		
		public static void FreeInstance(ObjectAttr[] freeCandidate)
		{
			if (freeCandidate == null)
				return ;
			int tempIndex1;
			lock (freeArray)
			{
				// Walks backwards, skipping nulls, and stops when the pool fills; the array keeps
				// its references, so its elements must not be used afterwards.
				for (tempIndex1 = freeCandidate.GetLength(0) - 1; countFree < freeArray.Length && tempIndex1 >= 0; tempIndex1--)
				{
					if (freeCandidate[tempIndex1] != null)
						freeArray[countFree++] = freeCandidate[tempIndex1];
				}
			}
		}
		
		private static void FreeInstance(ObjectAttr[,] freeCandidate)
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
		
		private static void FreeInstance(ObjectAttr[, , ] freeCandidate)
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
		
		public void  Set(System.Object newValue)
		{
			this.value = ValueOf(newValue);
		}
		
		public override void  SetObject(System.Object newValue)
		{
			this.value = ValueOf(newValue);
		}
		
		public override System.String ToString()
		{
			return ToString(value);
		}
		
		public static System.Object ToObject(System.Object value)
		{
			return value;
		}
		
		/// <summary>
		/// A null reference renders as the text null, so an empty attribute still prints.
		/// </summary>
		public static System.String ToString(System.Object value)
		{
			if (value == null)
			{
				return "null";
			}
			else
			{
				return value.ToString();
			}
		}
		
		public static System.Object ValueOf(System.Object newValue)
		{
			return newValue;
		}
	}
}
