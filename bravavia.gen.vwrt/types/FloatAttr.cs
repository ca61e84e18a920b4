using bravavia.gen.exits.common;
using System;

namespace bravavia.gen.vwrt.types
{
    /// <summary>
    /// This is the class utilized to hold floating point attributes
    /// (maps to a single precision float).
    /// </summary>
    [Serializable]
    public class FloatAttr : BaseAttr, ICloneable
    {
        // Define the default value for the attribute.
        private const float DefaultValue = 0;

        // Array of unallocated objects of this attribute type (max of 20 in array).
        private static FloatAttr[] freeArray = new FloatAttr[20];

        // Count of unallocated objects of this attribute type.
        private static int countFree = 0;

        /// <summary>
        /// The encapsulated attribute value (as defined inside this class).
        /// </summary>
        private float value;

        /// <summary>
        /// Gets the default value for the attribute represented by this object.
        /// </summary>
        /// <returns>
        /// Default value for the instance of the class.
        /// </returns>
        public static float GetDefaultValue()
        {
            return DefaultValue;
        }

        /// <summary>
        /// Constructor for the FloatAttr.
        /// </summary>
        public FloatAttr()
        {
            // Goes through Reset so a new instance starts at the same default value that a pooled
            // instance is given when it is handed out again.
            Reset();
        }

        /// <summary>
        /// Internal constructor for the FloatAttr.
        /// </summary>
        /// <param name="initialValue"> Initial value to assign to the new FloatAttr.</param>
        private FloatAttr(float initialValue)
        {
            value = ValueOf(initialValue);
        }

        /// <summary>
        /// Create a clone (a deep copy) of the current object.
        /// </summary>
        /// <returns> Cloned copy of the object instance.</returns>
        public override object Clone()
        {
            // The copy is drawn from the shared pool, so it may be a reused object; it is still a
            // separate instance that holds only the float value.
            return FloatAttr.GetInstance(value);
        }

        /// <summary>
        /// Method to support comparable characteristics to other attribute values.
        /// </summary>
        /// <param name="obj"> Object being compared to this object instance.</param>
        /// <returns> -1 - if this object is less than the compared object<br/>
        /// 0 - if this object is equal to the compared object<br/>
        /// +1 - if this object is greater than the compared object.</returns>
        public int CompareTo(FloatAttr obj)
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
                // same float rule as comparing two instances.
                FloatAttr tmp = FloatAttr.GetInstance();
                try
                {
                    tmp.SetString(obj.ToString());
                    int result = CompareTo(tmp);
                    // The temporary goes back to the pool only when parsing and comparing succeed;
                    // on failure it is left for the garbage collector.
                    tmp.FreeInstance();
                    return result;
                } catch (Exception)
                {
                    // A parse failure of any kind, including a null or badly formatted string
                    // rejected by ValueOf, is reported as InvalidCastException rather than a parse
                    // error.
                    throw new InvalidCastException("Attempting to cast object to FloatAttr for CompareTo failed");
                }
            }

        }

 
            /// <summary>
            /// Method to support generic CompareTo and hence instances being add to a SortedSet
            /// </summary>
            /// <param name="obj">The object to compare this with (currently must be the same type)</param>
            public int CompareTo(object obj)
            {
                // Matching is by exact runtime type, so an instance of a subclass compared with a
                // FloatAttr falls through to the exception below.
                if (obj == null)
                {
                    return 1;
                } 
                else if (this.GetType() == obj.GetType())
                {
                    return CompareTo((FloatAttr)obj);
                } else if (obj is string)
                {
                    return CompareTo((string)obj);
                } else
                {
                    throw new InvalidCastException("Attempting to cast object to FloatAttr for CompareTo failed");
                }
            }

        /// <summary>
        /// Method to support Equals characteristics to other attribute values.
        /// </summary>
        /// <param name="obj"> Object being compared to this object instance.</param>
        /// <returns> true - if this object is equal to the compared object<br/>
        /// false - if this object is not equal to the compared object.</returns>
        public bool Equals(FloatAttr obj)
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
            FloatAttr tmp = FloatAttr.GetInstance();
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

        /// <summary>
        /// Method to support Equals characteristics to other attribute values.
        /// </summary>
        /// <param name="obj"> Object being compared to this object instance.</param>
        /// <returns> true - if this object is equal to the compared object<br/>
        /// false - if this object is not equal to the compared object.</returns>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            // A string argument is parsed and compared by value, so an instance can equal the text
            // of its number, for example "1.5" when it holds 1.5.
            if (obj is String) return Equals((String)obj);
            else if (obj is FloatAttr) return Equals((FloatAttr)obj);
            return false;
        }

        /// <summary>
        /// Compute the hashcode value for this class instance.
        /// </summary>
        /// <returns> Hash code value for the instance of the class.</returns>
        public override int GetHashCode()
        {
            // The hash comes from the value, so two instances that Equals calls equal hash alike.
            return value.GetHashCode();
        }

        /// <summary>
        /// Method to return the internal encapsulated value held by the object.
        /// </summary>
        /// <returns> The encapsulated value.</returns>
        public float Get()
        {
            return ToFloat(value);
        }

        /// <summary>
        /// Method to return the internal encapsulated value held by the object.
        /// </summary>
        /// <returns> The encapsulated value.</returns>
        public override float GetNativeFloat()
        {
            return ToFloat(value);
        }

        /// <summary>
        /// Gets an array of unallocated objects of this attribute type.
        /// </summary>
        /// <param name="size"> Number of slots in the requested array.</param>
        /// <returns> Array of objects of the requested size.</returns>
        public static FloatAttr[] GetArrayInstance(int size)
        {
            // Every slot is filled from the pool, so no element is null and each starts at the
            // default value of zero.
            FloatAttr[] local = new FloatAttr[size];
            for (int i = 0; i < size; i++)
            {
                local[i] = FloatAttr.GetInstance();
            }
            return local;
        }

        /// <summary>
        /// Gets an 2d array of unallocated objects of this attribute type.
        /// </summary>
        /// <param name="size1"> Number of slots of first size.</param>
        /// <param name="size2"> Number of slots of second size.</param>
        /// <returns> 2d array of objects of the dimensions requested.</returns>
        public static FloatAttr[,] GetArrayInstance(int size1, int size2)
        {
            FloatAttr[,] local = new FloatAttr[size1, size2];
            for (int i = 0; i < size1; i++)
            {
                for (int j = 0; j < size2; j++)
                {
                    local[i, j] = FloatAttr.GetInstance();
                }
            }
            return local;
        }

        /// <summary>
        /// Gets a 3d array of unallocated objects of this attribute type.
        /// </summary>
        /// <param name="size1"> Number of slots of first size.</param>
        /// <param name="size2"> Number of slots of second size.</param>
        /// <param name="size3"> Number of slots of third size.</param>
        /// <returns> 3d array of objects of the dimensions requested.</returns>
        public static FloatAttr[,,] GetArrayInstance(int size1, int size2, int size3)
        {
            FloatAttr[,,] local = new FloatAttr[size1, size2, size3];
            for (int i = 0; i < size1; i++)
            {
                for (int j = 0; j < size2; j++)
                {
                    for (int k = 0; k < size3; k++)
                    {
                        local[i, j, k] = FloatAttr.GetInstance();
                    }
                }
            }
            return local;
        }

        /// <summary>
        /// Gets an array of unallocated objects of this attribute type.
        /// </summary>
        /// <param name="original"> Array of slots description.</param>
        /// <returns> Array of objects of the dimensions requested.</returns>
        public static object GetInstance(object original)
        {
            object result = null;
            if (original != null)
            {
                Type typeClass = original.GetType();
                // Only arrays whose element type is exactly FloatAttr of rank one, two or three
                // are copied; any other rank leaves the result null.
                if (typeClass.IsArray && typeClass.GetElementType() == typeof(FloatAttr))
                {
                    switch (typeClass.GetArrayRank())
                    {
                        case 3:
                            result = GetInstance((FloatAttr[,,])original);
                            break;
                        case 2:
                            result = GetInstance((FloatAttr[,])original);
                            break;
                        case 1:
                            result = GetInstance((FloatAttr[])original);
                            break;
                    }
                }
                else if (typeClass == typeof(FloatAttr))
                {
                    result = GetInstance((FloatAttr)original);
                }
                else
                {
                    // Any argument that is not a FloatAttr or a FloatAttr array is rejected, while
                    // a null argument returns null above.
                    throw new ApplicationException("Invalid parameter type");
                }
            }
            return result;
        }

        /// <summary>
        /// Gets an array of unallocated objects of this attribute type.
        /// </summary>
        /// <param name="original"> Array of slots description.</param>
        /// <returns> Array of objects of the dimensions requested.</returns>
        public static FloatAttr[] GetInstance(FloatAttr[] original)
        {
            if (original == null)
            {
                return null;
            }
            FloatAttr[] local = new FloatAttr[original.GetLength(0)];
            // Each element is copied by value into a new pooled instance, so the result shares no
            // objects with the original; the loop runs from the end.
            for (int i = original.GetLength(0) - 1; i >= 0; i--)
            {
                // A null element in the source stays null.
                local[i] = original[i] == null ? null : FloatAttr.GetInstance(original[i]);
            }
            return local;
        }

        /// <summary>
        /// Gets an array of unallocated objects of this attribute type.
        /// </summary>
        /// <param name="original"> Array of slots description.</param>
        /// <returns> Array of objects of the dimensions requested.</returns>
        static private FloatAttr[,] GetInstance(FloatAttr[,] original)
        {
            if (original == null)
            {
                return null;
            }
            FloatAttr[,] local = new FloatAttr[original.GetLength(0), original.GetLength(1)];
            for (int i = original.GetLength(0) - 1; i >= 0; i--)
            {
                for (int j = original.GetLength(1) - 1; j >= 0; j--)
                {
                    local[i, j] = original[i, j] == null ? null : FloatAttr.GetInstance(original[i, j]);
                }
            }
            return local;
        }

        /// <summary>
        /// Gets a 3d array of unallocated objects of this attribute type.
        /// </summary>
        /// <param name="original"> Array of slots description.</param>
        /// <returns> Array of objects of the dimensions requested.</returns>
        static private FloatAttr[,,] GetInstance(FloatAttr[,,] original)
        {
            if (original == null)
            {
                return null;
            }
            FloatAttr[,,] local = new FloatAttr[original.GetLength(0), original.GetLength(1), original.GetLength(2)];
            for (int i = original.GetLength(0) - 1; i >= 0; i--)
            {
                for (int j = original.GetLength(1) - 1; j >= 0; j--)
                {
                    for (int k = original.GetLength(2) - 1; k >= 0; k--)
                    {
                        local[i, j, k] = original[i, j, k] == null ? null : FloatAttr.GetInstance(original[i, j, k]);
                    }
                }
            }
            return local;
        }

        /// <summary>
        /// Gets an unallocated attribute of this type.  If no free attributes are available, a new one is created.
        /// This does not distinguish between multiple threads requesting objects at the same time.
        /// </summary>
        /// <returns> Object instance that can be used.</returns>
        public static FloatAttr GetInstance()
        {
            // This count is read outside the lock as a quick path when the pool is empty; the same
            // check is repeated under the lock before the pool is used.
            if (countFree == 0) {
		        return new FloatAttr();
	        }

            // All changes to the pool happen while this array is locked, so FreeInstance and
            // GetInstance never change countFree at the same time.
            lock (freeArray)
            {
                // Determine if any objects have been freed.
                if (countFree == 0) {
			        return new FloatAttr();
		        }
			
		        // Grab an object from the reused object list.
		        FloatAttr newObject = freeArray[--countFree];
		        // The slot is cleared so the pool no longer holds a reference to an object that
		        // has been handed out.
		        freeArray[countFree] = null;
		        // The value is reset when an object leaves the pool, not when it enters, so a
		        // freed object keeps its last value while it sits there.
		        newObject.Reset();
		        return newObject;
            }
	
        }

        /// <summary>
		/// Gets an attribute of this type with an assigned value.  If no free attributes are available, a new one is created.
        /// This does not distinguish between multiple threads requesting objects at the same time.
		/// </summary>
        /// <param name="initialValue"> Initial value to assign to the new attribute.</param>
		/// <returns> The newly created object.</returns>
        public static FloatAttr GetInstance(float initialValue)
        {
            FloatAttr tmpObj = GetInstance();
            // Getting the instance and setting its value are two steps, so the reset to zero in
            // GetInstance is always overwritten by the caller's value.
            tmpObj.SetNativeFloat(initialValue);
            return tmpObj;
        }

        /// <summary>
		/// Gets an attribute of this type with an assigned value.  If no free attributes are available, a new one is created.
        /// This does not distinguish between multiple threads requesting objects at the same time.
		/// </summary>
        /// <param name="initialValue"> Initial value to assign to the new attribute.</param>
		/// <returns> The newly created object.</returns>
        public static FloatAttr GetInstance(int initialValue)
        {
            FloatAttr tmpObj = GetInstance();
            tmpObj.SetNativeInt(initialValue);
            return tmpObj;
        }

        /// <summary>
		/// Gets an attribute of this type with an assigned value.  If no free attributes are available, a new one is created.
        /// This does not distinguish between multiple threads requesting objects at the same time.
		/// </summary>
        /// <param name="initialValue"> Initial value to assign to the new attribute.</param>
		/// <returns> The newly created object.</returns>
        public static FloatAttr GetInstance(long initialValue)
        {
            FloatAttr tmpObj = GetInstance();
            tmpObj.SetNativeLong(initialValue);
            return tmpObj;
        }

        /// <summary>
		/// Gets an attribute of this type with an assigned value.  If no free attributes are available, a new one is created.
        /// This does not distinguish between multiple threads requesting objects at the same time.
		/// </summary>
        /// <param name="initialValue"> Initial value to assign to the new attribute.</param>
		/// <returns> The newly created object.</returns>
        public static FloatAttr GetInstance(String initialValue)
        {
            FloatAttr tmpObj = GetInstance();
            // A null or badly formatted string throws ApplicationException from ValueOf after an
            // instance has already been taken, and that instance is not returned to the pool.
            tmpObj.SetString(initialValue);
            return tmpObj;
        }

        /// <summary>
		/// Gets an attribute of this type with an assigned value.  If no free attributes are available, a new one is created.
        /// This does not distinguish between multiple threads requesting objects at the same time.
		/// </summary>
        /// <param name="initialValue"> Initial value to assign to the new attribute.</param>
		/// <returns> The newly created object.</returns>
        public static FloatAttr GetInstance(FloatAttr initialValue)
        {
            FloatAttr tmpObj = GetInstance();
            tmpObj.SetFloatAttr(initialValue);
            return tmpObj;
        }

        /// <summary>
		/// Gets an attribute of this type with an assigned value.  If no free attributes are available, a new one is created.
        /// This does not distinguish between multiple threads requesting objects at the same time.
		/// </summary>
        /// <param name="initialValue"> Initial value to assign to the new attribute.</param>
		/// <returns> The newly created object.</returns>
        public static FloatAttr GetInstance(IntAttr initialValue)
        {
            FloatAttr tmpObj = GetInstance();
            tmpObj.SetIntAttr(initialValue);
            return tmpObj;
        }

        /// <summary>
		/// Gets an attribute of this type with an assigned value.  If no free attributes are available, a new one is created.
        /// This does not distinguish between multiple threads requesting objects at the same time.
		/// </summary>
        /// <param name="initialValue"> Initial value to assign to the new attribute.</param>
		/// <returns> The newly created object.</returns>
        public static FloatAttr GetInstance(LongAttr initialValue)
        {
            FloatAttr tmpObj = GetInstance();
            tmpObj.SetLongAttr(initialValue);
            return tmpObj;
        }

        /// <summary>
		/// Gets an attribute of this type with an assigned value.  If no free attributes are available, a new one is created.
        /// This does not distinguish between multiple threads requesting objects at the same time.
		/// </summary>
        /// <param name="initialValue"> Initial value to assign to the new attribute.</param>
		/// <returns> The newly created object.</returns>
        public static FloatAttr GetInstance(ShortAttr initialValue)
        {
            FloatAttr tmpObj = GetInstance();
            tmpObj.SetShortAttr(initialValue);
            return tmpObj;
        }

        /// <summary>
		/// Gets an attribute of this type with an assigned value.  If no free attributes are available, a new one is created.
        /// This does not distinguish between multiple threads requesting objects at the same time.
		/// </summary>
        /// <param name="initialValue"> Initial value to assign to the new attribute.</param>
		/// <returns> The newly created object.</returns>
        public static FloatAttr GetInstance(short initialValue)
        {
            FloatAttr tmpObj = GetInstance();
            tmpObj.SetNativeShort(initialValue);
            return tmpObj;
        }

        /// <summary>
        /// Frees the object back to the reusable pool.  The object's value are reset to the default value so that the
        /// next "creation" behaves correctly.
        /// </summary>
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

        /// <summary>
        /// Frees the object back to the reusable pool.  The object's values are reset to the default value so that the
        /// next "creation" behaves correctly.
        /// </summary>
        /// <param name="freeCandidate"> Object (or object array) being freed.  Reset and then added to the
        /// reusable pool.</param>
        public static void FreeInstance(object freeCandidate)
        {
            if (freeCandidate != null)
            {
                Type typeClass = freeCandidate.GetType();
                // Arrays of other ranks and objects of other types are ignored without any error,
                // unlike GetInstance(object).
                if (typeClass.IsArray && typeClass.GetElementType() == typeof(FloatAttr))
                {
                    switch (typeClass.GetArrayRank())
                    {
                        case 3:
                            FreeInstance((FloatAttr[,,])freeCandidate);
                            break;
                        case 2:
                            FreeInstance((FloatAttr[,])freeCandidate);
                            break;
                        case 1:
                            FreeInstance((FloatAttr[])freeCandidate);
                            break;
                    }
                }
                else if (typeClass == typeof(FloatAttr))
                {
                    ((FloatAttr)freeCandidate).FreeInstance();
                }
            }
        }

        /// <summary>
        /// Frees the object array back to the reusable pool.  The objects' values are reset to the default value so that the
        /// next "creation" behaves correctly.
        /// </summary>
        /// <param name="freeCandidate"> Object array being freed.  Reset and then added to the
        /// reusable pool.</param>
        public static void FreeInstance(FloatAttr[] freeCandidate)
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

        /// <summary>
        /// Frees the object array back to the reusable pool.  The objects' values are reset to the default value so that the
        /// next "creation" behaves correctly.
        /// </summary>
        /// <param name="freeCandidate"> Object array being freed.  Reset and then added to the
        /// reusable pool.</param>
        static private void FreeInstance(FloatAttr[,] freeCandidate)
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

        /// <summary>
        /// Frees the object array back to the reusable pool.  The objects' values are reset to the default value so that the
        /// next "creation" behaves correctly.
        /// </summary>
        /// <param name="freeCandidate"> Object array being freed.  Reset and then added to the
        /// reusable pool.</param>
        static private void FreeInstance(FloatAttr[,,] freeCandidate)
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

        /// <summary>
        /// Method to reset the value of the attribute to its initial default value.
        /// </summary>
        public override void Reset()
        {
            // Zero is the value every new or reused instance starts with.
            value = FloatAttr.GetDefaultValue();
        }

        /// <summary>
        /// Method to set the value of the attribute.
        /// </summary>
        /// <param name="newValue"> New value to assign to the attribute.</param>
        public void Set(float newValue)
        {
            value = ValueOf(newValue);
        }

        /// <summary>
        /// Method to set the value of the attribute from a native value.
        /// </summary>
        /// <param name="newValue"> New value to assign to the attribute.</param>
        public override void SetNativeFloat(float newValue)
        {
            value = ValueOf(newValue);
        }

        /// <summary>
        /// Method to set the value of the attribute from a string.
        /// </summary>
        /// <param name="newValue"> New value to assign to the attribute.</param>
        public override void SetString(String newValue)
        {
            value = ValueOf(newValue);
        }

        /// <summary>
        /// Create a string representation of the current object.
        /// </summary>
        /// <returns> Text string copy of the object contents.</returns>
        public override String ToString()
        {
            return ToString(value);
        }

        /// <summary>
        /// Converts a float into the native type.
        /// </summary>
        /// <param name="value"> attribute whose value is being converted.</param>
        /// <returns> the native float.</returns>
        public static float ToFloat(float value)
        {
            return value;
        }

        /// <summary>
        /// Converts a float into a string.
        /// </summary>
        /// <param name="value"> float to be converted into a string.</param>
        /// <returns> the string value of the float.</returns>
        public static String ToString(float value)
        {
            // At least one digit is always written on each side of the point, so 0 becomes "0.0"
            // and 2.5 becomes "2.5"; up to 19 fractional digits are shown when present.
            return value.ToString("##################0.0##################");
        }

        /// <summary>
        /// Converts a float into the wrapper class.
        /// </summary>
        /// <param name="newValue"> float to be wrapped.</param>
        /// <returns> a wrapper for the value.</returns>
        public static float ValueOf(float newValue)
        {
            return newValue;
        }

        /// <summary>
        /// Converts a string to a FloatAttr type.
        /// </summary>
        /// <param name="newValue"> string being converted into a float.</param>
        /// <returns> a String converted as a float.</returns>
        public static float ValueOf(String newValue)
        {
            if (newValue == null) {
			    throw new System.ApplicationException("FloatAttr.ValueOf(string) null parameter");
		    }
		
		    try {
			    // This uses the culture of the current thread, so the decimal separator that is
			    // accepted depends on the thread's culture settings.
			    return float.Parse(newValue);
		    } catch (FormatException) {
			    throw new System.ApplicationException("FloatAttr.ValueOf(string) incorrectly formatted parameter");
		    }
        }

    }
}
