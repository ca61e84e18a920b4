using bravavia.gen.exits.common;
using System;

namespace bravavia.gen.vwrt.types {
	/// <summary>
	///  This is the class utilized to hold integer attributes
	///  (maps to int).
	/// </summary>
    [Serializable]
    public class IntAttr : BaseAttr, ICloneable
    {
        
        // Define the default value for the attribute.
        private const int DefaultValue = 0;
        
        // Array of unallocated objects of this attribute type (max of 20 in array).
        private static IntAttr[] freeArray = new IntAttr[20];
        
        // Count of unallocated objects of this attribute type.
        private static int countFree = 0;
        
        /// <summary> The encapsulated attribute value (as defined inside this class).</summary>
        private int value;
        
        /// <summary> Gets the default value for the attribute represented by this object.</summary>
        /// <returns> 
        /// Default value for the instance of the class.
        /// </returns>
        public static int GetDefaultValue()
        {
            return DefaultValue;
        }
        
        /// <summary> Constructor for the IntAttr.</summary>
        public IntAttr()
        {
            // Goes through Reset so a new instance starts at the same default value that a pooled
            // instance is given when it is handed out again.
            Reset();
        }
        
        /// <summary> Internal constructor for the IntAttr.</summary>
        /// <param name="initialValue"> Initial value to assign to the new IntAttr.
        /// </param>
        private IntAttr(int initialValue)
        {
            value = ValueOf(initialValue);
        }
        
        /// <summary> Create a clone (a deep copy) of the current object.</summary>
        /// <returns> Cloned copy of the object instance.
        /// </returns>
        public override object Clone()
        {
            // The copy is drawn from the shared pool, so it may be a reused object; it is still a
            // separate instance that holds only the int value.
            return GetInstance(value);
        }
        
        /// <summary> Method to support comparable characteristics to other attribute values.</summary>
        /// <param name="obj"> Object being compared to this object instance.
        /// </param>
        /// <returns> -1 - if this object is less than the compared object<br/>
        /// 0 - if this object is equal to the compared object<br/>
        /// +1 - if this object is greater than the compared object.
        /// </returns>
        public int CompareTo(IntAttr obj)
		{
			// A null argument sorts below every instance, so any instance compares greater than
			// null.
			if (obj == null) return 1;
			return CompareExit.CompareTo(Get(), obj.Get());
		}

        /// <summary>
        /// Method to support generic CompareTo and hence instances being add to a SortedSet
        /// </summary>
        /// <param name="obj">The object to compare this with (currently must be a String)</param>
        public int CompareTo(String obj)
        {
            if (obj == null)
            {
                return 1;
            }
            else
            {
                // The text is parsed into a pooled temporary so that the comparison follows the
                // same int rule as comparing two instances.
                IntAttr tmp = IntAttr.GetInstance();
                try
                {
                    tmp.SetString(obj.ToString());
                    int result = CompareTo(tmp);
                    // The temporary goes back to the pool only when parsing and comparing succeed;
                    // on failure it is left for the garbage collector.
                    tmp.FreeInstance();
                    return result;
                }
                catch (Exception)
                {
                    // Any failure, including a null, overflowing or badly formatted string, is
                    // reported as InvalidCastException rather than a parse error.
                    throw new InvalidCastException("Attempting to cast object to IntAttr for CompareTo failed");
                }
            }

        }

        /// <summary>
        /// Method to support generic CompareTo and hence instances being add to a SortedSet
        /// </summary>
        /// <param name="obj">The object to compare this with (currently must be the same type)</param>
        public int CompareTo(object obj)
        {
            if (obj == null)
            {
                return 1;
            }
            else if (this.GetType() == obj.GetType())
            {
                return CompareTo((IntAttr)obj);
            }
            else if (obj is string)
            {
                return CompareTo((string)obj);
            }
            else
            {
                throw new InvalidCastException("Attempting to cast object to IntAttr for CompareTo failed");
            }
        }
        
        /// <summary> Method to support Equals characteristics to other attribute values.</summary>
        /// <param name="obj"> Object being compared to this object instance.
        /// </param>
        /// <returns> true - if this object is equal to the compared object<br/>
        /// false - if this object is not equal to the compared object.
        /// </returns>
        public bool Equals(IntAttr obj)
        {
            // Equality is defined through CompareTo, so two instances are equal exactly when
            // CompareExit reports zero for their values.
            if (obj != null && CompareTo(obj) == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Method to support Equals characteristics to other attribute values.
        /// </summary>
        /// <param name="obj"> Object being compared to this object instance.</param>
        /// <returns> true - if this object is equal to the compared object<br/>
        /// false - if this object is not equal to the compared object.</returns>
        public bool Equals(String obj)
        {
            if (obj == null) return false;

            // Unlike CompareTo(String), a string that cannot be parsed yields false here instead
            // of an exception.
            IntAttr tmp = IntAttr.GetInstance();
            try
            {
                tmp.SetString(obj.ToString());
                bool result = Equals(tmp);
                tmp.FreeInstance();
                return result;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary> Method to support Equals characteristics to other attribute values.</summary>
        /// <param name="obj"> Object being compared to this object instance.
        /// </param>
        /// <returns> true - if this object is equal to the compared object<br/>
        /// false - if this object is not equal to the compared object.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            // A string argument is parsed and compared by value, so an instance holding 42 equals
            // "42" and also " 42 ", since int.Parse allows leading and trailing white space.
            if (obj is string) return Equals((string)obj);
            else if (obj is IntAttr) return Equals((IntAttr)obj);
            return false;
        }
        
        /// <summary> Compute the hashcode value for this class instance.</summary>
        /// <returns> Hash code value for the instance of the class.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash comes from the value, so two instances that Equals calls equal hash alike.
            return value.GetHashCode();
        }
        
        /// <summary>  Method to return the internal encapsulated value held by the object.</summary>
        /// <returns> the encapsulated value.
        /// </returns>
        public int Get()
        {
            return ToInt(value);
        }
        
        /// <summary>  Method to return the internal encapsulated value held by the object.</summary>
        /// <returns> the encapsulated value.
        /// </returns>
        public override int GetNativeInt()
        {
            return ToInt(value);
        }
        
        /// <summary> Gets an array of unallocated objects of this attribute type.</summary>
        /// <param name="size"> Number of slots in the requested array.
        /// </param>
        /// <returns> Array of objects of the requested size.
        /// </returns>
        public static IntAttr[] GetArrayInstance(int size)
        {
            IntAttr[] local = new IntAttr[size];
            for (int i = 0; i < size; i++)
            {
                // Every slot is filled from the pool, so no element is null and each starts at the
                // default value of zero.
                local[i] = GetInstance();
            }
            return local;
        }
        
        /// <summary> Gets an 2d array of unallocated objects of this attribute type.</summary>
        /// <param name="size1"> Number of slots of first size.
        /// </param>
        /// <param name="size2"> Number of slots of second size.
        /// </param>
        /// <returns> 2d array of objects of the dimensions requested.
        /// </returns>
        public static IntAttr[,] GetArrayInstance(int size1, int size2)
        {
            IntAttr[,] local = new IntAttr[size1, size2];
            for (int i = 0; i < size1; i++)
            {
                for (int j = 0; j < size2; j++)
                {
                    local[i, j] = IntAttr.GetInstance();
                }
            }
            return local;
        }
        
        /// <summary> Gets a 3d array of unallocated objects of this attribute type.</summary>
        /// <param name="size1"> Number of slots of first size.
        /// </param>
        /// <param name="size2"> Number of slots of second size.
        /// </param>
        /// <param name="size3"> Number of slots of third size.
        /// </param>
        /// <returns> 3d array of objects of the dimensions requested.
        /// </returns>
        public static IntAttr[,,] GetArrayInstance(int size1, int size2, int size3)
        {
            IntAttr[,,] local = new IntAttr[size1, size2, size3];
            for (int i = 0; i < size1; i++)
            {
                for (int j = 0; j < size2; j++)
                {
                    for (int k = 0; k < size3; k++)
                    {
                        local[i, j, k] = IntAttr.GetInstance();
                    }
                }
            }
            return local;
        }
        
        /// <summary> Gets an array of unallocated objects of this attribute type.</summary>
        /// <param name="original"> Array of slots description.
        /// </param>
        /// <returns> Array of objects of the dimensions requested.
        /// </returns>
        public static object GetInstance(object original)
        {
            object result = null;
            if (original != null)
            {
                Type typeClass = original.GetType();
                // Only arrays whose element type is exactly IntAttr of rank one, two or three are
                // copied; any other rank leaves the result null.
                if (typeClass.IsArray && typeClass.GetElementType() == typeof(IntAttr))
                {
                    switch (typeClass.GetArrayRank())
                    {
                        case 3:
                            result = GetInstance((IntAttr[,,])original);
                            break;
                        case 2:
                            result = GetInstance((IntAttr[,])original);
                            break;
                        case 1:
                            result = GetInstance((IntAttr[])original);
                            break;
                    }
                }
                else if (typeClass == typeof(IntAttr))
                {
                    result = GetInstance((IntAttr)original);
                }
                else
                {
                    // Any argument that is not an IntAttr or an IntAttr array is rejected, while a
                    // null argument returns null above.
                    throw new ApplicationException("Invalid parameter type");
                }
            }
            return result;
        }
        
        /// <summary> Gets an array of unallocated objects of this attribute type.</summary>
        /// <param name="original"> Array of slots description.
        /// </param>
        /// <returns> Array of objects of the dimensions requested.
        /// </returns>
        public static IntAttr[] GetInstance(IntAttr[] original)
        {
            if (original == null)
            {
                return null;
            }
            IntAttr[] local = new IntAttr[original.GetLength(0)];
            // Each element is copied by value into a new pooled instance, so the result shares no
            // objects with the original; the loop runs from the end.
            for (int i = original.GetLength(0) - 1; i >= 0; i--)
            {
                local[i] = original[i] == null ? null : IntAttr.GetInstance(original[i]);
            }
            return local;
        }
        
        /// <summary> Gets an array of unallocated objects of this attribute type.</summary>
        /// <param name="original"> Array of slots description.
        /// </param>
        /// <returns> Array of objects of the dimensions requested.
        /// </returns>
        static private IntAttr[,] GetInstance(IntAttr[,] original)
        {
            if (original == null)
            {
                return null;
            }
            IntAttr[,] local = new IntAttr[original.GetLength(0), original.GetLength(1)];
            for (int i = original.GetLength(0) - 1; i >= 0; i--)
            {
                for (int j = original.GetLength(1) - 1; j >= 0; j--)
                {
                    local[i, j] = original[i, j] == null ? null : IntAttr.GetInstance(original[i, j]);
                }
            }
            return local;
        }
        
        /// <summary> Gets a 3d array of unallocated objects of this attribute type.</summary>
        /// <param name="original"> Array of slots description.
        /// </param>
        /// <returns> Array of objects of the dimensions requested.
        /// </returns>
        static private IntAttr[,,] GetInstance(IntAttr[,,] original)
        {
            if (original == null)
            {
                return null;
            }
            IntAttr[,,] local = new IntAttr[original.GetLength(0), original.GetLength(1), original.GetLength(2)];
            for (int i = original.GetLength(0) - 1; i >= 0; i--)
            {
                for (int j = original.GetLength(1) - 1; j >= 0; j--)
                {
                    for (int k = original.GetLength(2) - 1; k >= 0; k--)
                    {
                        local[i, j, k] = original[i, j, k] == null ? null : IntAttr.GetInstance(original[i, j, k]);
                    }
                }
            }
            return local;
        }
        
        /// <summary> Gets an unallocated attribute of this type.  If no free attributes are available, a new one is created.
        /// This does not distinguish between multiple threads requesting objects at the same time.
        ///  </summary>
        /// <returns> 
        /// Object instance that can be used.
        /// </returns>
        public static IntAttr GetInstance()
        {
            // This count is read outside the lock as a quick path when the pool is empty; the same
            // check is repeated under the lock before the pool is used.
            if (countFree == 0) {
		        return new IntAttr();
	        }

            // All changes to the pool happen while this array is locked, so FreeInstance and
            // GetInstance never change countFree at the same time.
            lock (freeArray)
            {
                // Determine if any objects have been freed.
                if (countFree == 0) {
			        return new IntAttr();
		        }
			
		        // Grab an object from the reused object list.
		        IntAttr newObject = freeArray[--countFree];
		        // The slot is cleared so the pool no longer holds a reference to an object that
		        // has been handed out.
		        freeArray[countFree] = null;
		        // The value is reset when an object leaves the pool, not when it enters, so a
		        // freed object keeps its last value while it sits there.
		        newObject.Reset();
		        return newObject;
            }
	
        }
        
        /// <summary> Gets an attribute of this type with an assigned value.  If no free attributes are available, a new one is created.
        /// This does not distinguish between multiple threads requesting objects at the same time.
        ///  </summary>
        /// <param name="initialValue"> Initial value to assign to the new attribute.</param>
        /// <returns> 
        /// The newly created object.
        /// </returns>
        public static IntAttr GetInstance(String initialValue)
        {
            IntAttr tmpObj = GetInstance();
            // A null or badly formatted string throws ApplicationException from ValueOf after an
            // instance has already been taken, and that instance is not returned to the pool.
            tmpObj.SetString(initialValue);
            return tmpObj;
        }

        /// <summary> Gets an attribute of this type with an assigned value.  If no free attributes are available, a new one is created.
        /// This does not distinguish between multiple threads requesting objects at the same time.
        ///  </summary>
        /// <param name="initialValue"> Initial value to assign to the new attribute.</param>
        /// <returns> 
        /// The newly created object.
        /// </returns>
        public static IntAttr GetInstance(int initialValue)
        {
            IntAttr tmpObj = GetInstance();
            tmpObj.SetNativeInt(initialValue);
            return tmpObj;
        }
        
        /// <summary> Gets an attribute of this type with an assigned value.  If no free attributes are available, a new one is created.
        /// This does not distinguish between multiple threads requesting objects at the same time.
        ///  </summary>
        /// <param name="initialValue"> Initial value to assign to the new attribute.</param>
        /// <returns> 
        /// The newly created object.
        /// </returns>
        public static IntAttr GetInstance(IntAttr initialValue)
        {
            IntAttr tmpObj = GetInstance();
            tmpObj.SetIntAttr(initialValue);
            return tmpObj;
        }
        
        /// <summary> Gets an attribute of this type with an assigned value.  If no free attributes are available, a new one is created.
        /// This does not distinguish between multiple threads requesting objects at the same time.
        ///  </summary>
        /// <param name="initialValue"> Initial value to assign to the new attribute.</param>
        /// <returns> 
        /// The newly created object.
        /// </returns>
        public static IntAttr GetInstance(ShortAttr initialValue)
        {
            IntAttr tmpObj = GetInstance();
            tmpObj.SetShortAttr(initialValue);
            return tmpObj;
        }
        
        /// <summary> Gets an attribute of this type with an assigned value.  If no free attributes are available, a new one is created.
        /// This does not distinguish between multiple threads requesting objects at the same time.
        ///  </summary>
        /// <param name="initialValue"> Initial value to assign to the new attribute.</param>
        /// <returns> 
        /// The newly created object.
        /// </returns>
        public static IntAttr GetInstance(short initialValue)
        {
            IntAttr tmpObj = GetInstance();
            tmpObj.SetNativeShort(initialValue);
            return tmpObj;
        }
        
        /// <summary> Frees the object back to the reusable pool.  The object's value are reset to the default value so that the
        /// next "creation" behaves correctly.</summary>
        public void FreeInstance()
        {
            lock (freeArray)
            {
                // At most 20 objects are kept; once the pool is full, further freed objects are
                // dropped and left to the garbage collector.
                if (countFree < freeArray.Length)
                {
                    // Nothing stops the same instance from being freed twice, and it is not reset
                    // here; a caller must not use an object after freeing it.
                    freeArray[countFree++] = this;
                }
            }
        }
        
        /// <summary> Frees the object back to the reusable pool.  The object's values are reset to the default value so that the
        /// next "creation" behaves correctly.
        /// </summary>
        /// <param name="freeCandidate"> Object (or object array) being freed.  Reset and then added to the
        /// reusable pool.
        /// </param>
        public static void FreeInstance(object freeCandidate)
        {
            if (freeCandidate != null)
            {
                Type typeClass = freeCandidate.GetType();
                // Arrays of other ranks and objects of other types are ignored without any error,
                // unlike GetInstance(object).
                if (typeClass.IsArray && typeClass.GetElementType() == typeof(IntAttr))
                {
                    switch (typeClass.GetArrayRank())
                    {
                        case 3:
                            FreeInstance((IntAttr[,,])freeCandidate);
                            break;
                        case 2:
                            FreeInstance((IntAttr[,])freeCandidate);
                            break;
                        case 1:
                            FreeInstance((IntAttr[])freeCandidate);
                            break;
                    }
                }
                else if (typeClass == typeof(IntAttr))
                {
                    ((IntAttr)freeCandidate).FreeInstance();
                }
            }
        }
        
        /// <summary> Frees the object array back to the reusable pool.  The objects' values are reset to the default value so that the
        /// next "creation" behaves correctly.
        /// </summary>
        /// <param name="freeCandidate"> Object array being freed.  Reset and then added to the
        /// reusable pool.
        /// </param>
        public static void FreeInstance(IntAttr[] freeCandidate)
        {
            if (freeCandidate == null) return;
            lock (freeArray)
            {
                // The loop stops as soon as the pool is full, so for long arrays only the last
                // elements up to the free space are kept; null slots are skipped.
                for (int i = freeCandidate.GetLength(0) - 1; (countFree < freeArray.Length) && (i >= 0); i--)
                {
                    // The caller's array keeps its references, so those elements are shared with
                    // the pool and must not be used after this call.
                    if (freeCandidate[i] != null) freeArray[countFree++] = freeCandidate[i];
                }
            }
        }
        
        /// <summary> Frees the object array back to the reusable pool.  The objects' values are reset to the default value so that the
        /// next "creation" behaves correctly.
        /// </summary>
        /// <param name="freeCandidate"> Object array being freed.  Reset and then added to the
        /// reusable pool.
        /// </param>
        static private void FreeInstance(IntAttr[,] freeCandidate)
        {
            if (freeCandidate == null) return;
            lock (freeArray)
            {
                // The capacity test is repeated at each level so the nested loops end once the
                // pool holds 20 objects.
                for (int i = freeCandidate.GetLength(0) - 1; (countFree < freeArray.Length) && (i >= 0); i--)
                {
                    for (int j = freeCandidate.GetLength(1) - 1; (countFree < freeArray.Length) && (j >= 0); j--)
                    {
                        if (freeCandidate[i, j] != null) freeArray[countFree++] = freeCandidate[i, j];
                    }
                }
            }
        }
        
        /// <summary> Frees the object array back to the reusable pool.  The objects' values are reset to the default value so that the
        /// next "creation" behaves correctly.
        /// </summary>
        /// <param name="freeCandidate"> Object array being freed.  Reset and then added to the
        /// reusable pool.
        /// </param>
        static private void FreeInstance(IntAttr[,,] freeCandidate)
        {
            if (freeCandidate == null) return;
            lock (freeArray)
            {
                for (int i = freeCandidate.GetLength(0) - 1; (countFree < freeArray.Length) && (i >= 0); i--)
                {
                    for (int j = freeCandidate.GetLength(1) - 1; (countFree < freeArray.Length) && (j >= 0); j--)
                    {
                        for (int k = freeCandidate.GetLength(2) - 1; (countFree < freeArray.Length) && (k >= 0); k--)
                        {
                            if (freeCandidate[i, j, k] != null) freeArray[countFree++] = freeCandidate[i, j, k];
                        }
                    }
                }
            }
        }
        
        /// <summary> Method to reset the value of the attribute to its initial default value.</summary>
        public override void Reset()
        {
            value = GetDefaultValue();
        }
        
        /// <summary> Method to set the value of the attribute.</summary>
        /// <param name="newValue"> New value to assign to the attribute.
        /// </param>
        public void Set(int newValue)
        {
            value = IntAttr.ValueOf(newValue);
        }
        
        /// <summary> Method to set the value of the attribute from a native value.</summary>
        /// <param name="newValue"> New value to assign to the attribute.
        /// </param>
        public override void SetNativeInt(int newValue)
        {
            value = IntAttr.ValueOf(newValue);
        }
        
        /// <summary> Method to set the value of the attribute from a string.</summary>
        /// <param name="newValue"> New value to assign to the attribute.
        /// </param>
        public override void SetString(string newValue)
        {
            value = ValueOf(newValue);
        }
 
        /// <summary> Create a string representation of the current object.</summary>
        /// <returns> Text string copy of the object contents.
        /// </returns>
        public override string ToString()
        {
            return IntAttr.ToString(value);
        }
        
        /// <summary> Converts a int into the native type.</summary>
        /// <param name="value"> attribute whose value is being converted.  
        /// </param>
        /// <returns> the native int.
        /// </returns>
        public static int ToInt(int value)
        {
            return value;
        }
        
        /// <summary> Converts a int into a string.</summary>
        /// <param name="value"> int to be converted into a string.  
        /// </param>
        /// <returns> the string value of the int.
        /// </returns>
        public static String ToString(int value)
        {
            // This uses the culture of the current thread, so the text may differ between
            // cultures, for example in the negative sign.
            return value.ToString();
        }
        
        /// <summary> Converts a int into the wrapper class.</summary>
        /// <param name="newValue"> int to be wrapped.
        /// </param>
        /// <returns> a wrapper for the value.
        /// </returns>
        public static int ValueOf(int newValue)
        {
            return newValue;
        }
        
        /// <summary> Converts a string to a IntAttr type.</summary>
        /// <param name="newValue"> string being converted into a int.
        /// </param>
        /// <returns> a String converted as a int.
        /// </returns>
        public static int ValueOf(String newValue)
        {
            if (newValue == null) {
			    throw new System.ApplicationException("IntAttr.ValueOf(string) null parameter");
		    }
		
		    try {
			    // int.Parse uses the current culture and accepts only an optional sign and whole
			    // digits, so "12.0" is rejected with a FormatException.
			    return int.Parse(newValue);
		    } catch (FormatException) {
			    throw new System.ApplicationException("IntAttr.ValueOf(string) incorrectly formatted parameter");
		    }
        }
    }
}
