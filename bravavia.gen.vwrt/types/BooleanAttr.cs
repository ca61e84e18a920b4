using System;

namespace bravavia.gen.vwrt.types
{
    /// <summary>
    /// Wraps the native boolean to provide the additional capabilities provided by the 
    /// BaseAttr class.  It provides a number of static methods for conversion
    /// to and from the native type.  In some cases the native type will raise
    /// an exception if the value cannot be coerced to the resulting type.
    /// </summary>
    [ Serializable ]
    public class BooleanAttr : BaseAttr, ICloneable 
    {
        // Instance variables
        private bool value;
        
        // Default Value
        private const bool DefaultValue = false;
        
        // allocation optimization
        private static int countFree = 0;
        /// <summary>
        /// Pool of up to 20 released instances shared by all threads. countFree is the number of
        /// slots in use, and it changes only while freeArray is locked.
        /// </summary>
        private static BooleanAttr[] freeArray = new BooleanAttr[20];

        /// <summary>
        /// Overloaded method that provides the default value of the instance. 
        /// Some attribute classes will return a different value depending upon 
        /// what foundation services return as the default.  Others will return a
        /// default value specific for that class.
        /// </summary>
        /// <returns>Returns the class default.</returns>
        public static bool GetDefaultValue() {
            return DefaultValue;
        }
        
        /// <summary>
        /// Creates an instance with the default value.
        /// Clients never make direct use of this constructor.
        /// They call getInstance which allocates a free instance 
        /// or creates a new instance.
        /// </summary>
        public BooleanAttr() {
            // A new instance always starts at the default value, false.
            Reset();
        }
        
        /// <summary>
        /// Creates a class instance and initializes it to the requested value.
        /// </summary>
        /// <param name="initialValue">Value to assign to the instance being created.</param>
        private BooleanAttr(bool initialValue) { 
            value = ValueOf(initialValue);       
        }
        
        public override Object Clone() {
            // The clone comes from the pool, so it is a separate instance holding the same value.
            // It should be released with FreeInstance when no longer needed.
            return GetInstance(value);            
        }
        
        /// <summary>
        /// Compares two classes with the return as noted:
        /// 
        /// int comparison = negative than obj is lessthan attribute value
        /// int comparison = zero than obj is equal to attribute value
        /// int comparison = positive than obj is greater than attribute value
        /// </summary>
        /// <param name="obj">Class being compared.</param>
        /// <returns>Returns the result of the comparison as a the difference between
        /// the parameter and the instance value.
        /// </returns>
        public  int CompareTo(BooleanAttr obj) {
            // Ordering is null < false < true. A null argument therefore always compares lower.
            if (obj == null) return 1;
            if (Get() == obj.Get()) return 0;
            // extra comparisons as faster than calling to bool......
            if (Get() == false) return -1;
            return 1;
        }
        
        /// <summary>
        /// Compares a boolean with and instance and returns the result of the 
        /// comparison as follows:
        /// 
        /// int comparison = negative obj is lessthan attribute value
        /// int comparison = zero than obj value is equal to attribute value
        /// int comparison = positive than obj value is greater than attribute value
        /// </summary>
        /// <param name="obj">Native type being compared.</param>
        /// <returns>Returns the result of the comparison.</returns>
        public  int CompareTo(bool obj) {
            if (Get() == obj) return 0;
            if (Get() == false) return -1;
            return 1;
        }
        
        /// <summary>
        /// Compares an instance with an object and returns the result.  The object
        /// is converted to one of the above types depending upon what the type of
        /// the object is.  The allowable objects are bool, String or and 
        /// instance of BooleanAttr.
        /// If the object passed is not one of these types an exception is raised.
        /// 
        /// int comparison = negative obj is lessthan attribute value
        /// int comparison = zero than obj value is equal to attribute value
        /// int comparison = positive than obj value is greater than attribute value
        /// </summary>
        /// <param name="obj">Value being compared.</param>
        /// <returns>Returns the result of the comparison.</returns>
        /// <exception>InvalidCastException is thrown if the provided <code>object</code> cannot be 
        /// converted to the attribute type.</exception>
        public  int CompareTo(Object obj) {
            if (obj == null) {
                return 1;
            } else if (GetType() == obj.GetType()) {
                return CompareTo((BooleanAttr) obj);
            } else if (obj is bool) {
                return CompareTo(((bool) obj));
            } else if (obj is String) {
                return CompareTo((String) obj);
            } else {
                throw new InvalidCastException("Attempting to cast object to BooleanAttr for CompareTo failed");
            }
        }
        
        /// <summary>
        /// Compares a string to an instance and returns the result as follows:
        /// 
        /// int comparison = negative obj is lessthan attribute value
        /// int comparison = zero than obj value is equal to attribute value
        /// int comparison = positive than obj value is greater than attribute value
        /// </summary>
        /// <param name="obj">String value being compared.</param>
        /// <returns>Returns the comparison difference.</returns>
        /// <exception>Raises InvalidCastException if the early parameter could not be 
        /// converted to the attribute type.</exception>
        public  int CompareTo(String obj) {
            if (obj == null) {
                return 1;
            }

            // A temporary pooled instance parses the text and is returned to the pool after the
            // comparison. Any text other than "true" (in any letter case) parses as false, so for
            // example "yes" compares as false.
            BooleanAttr objv = GetInstance();
            try {
                objv.SetString(obj.ToString());
                int retVal = CompareTo(objv);
                objv.FreeInstance();
                return retVal;
            } catch (Exception){
                // Any failure while parsing or comparing is reported as InvalidCastException,
                // matching the Object overload. The temporary instance is not returned to the pool
                // on this path.
                throw new InvalidCastException("Attempting to cast object to BooleanAttr for CompareTo failed");
            }
        }
        
        /// <summary>
        /// Determines if two instances have equivalent values.
        /// </summary>
        /// <param name="obj">Compared with the instance value.</param>
        /// <returns>Returns true if two instances have equivalent values, false if otherwise.</returns>
        public  bool Equals(BooleanAttr obj) {
            if (obj != null) {
                if (CompareTo(obj) == 0) {
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Determines if an instance and a bool have equivalent values.
        /// </summary>
        /// <param name="obj">Compared with the instance value.</param>
        /// <returns>Returns true if two instances have equivalent values, false if otherwise.</returns>
        public  bool Equals(bool obj) {
            if (Get() == (obj)) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Determines if an object and an instance have equivalent values.
        /// The object is coerced to an instance of this class, bool, String.
        /// </summary>
        /// <param name="obj">Value being compared.</param>
        /// <returns>Returns true if the instance and the object have 
        /// equivalent values,  false if otherwise.</returns>
        public override bool Equals(Object obj) {
            if (obj == null) {
                return false;
            } else if (obj is bool) {
                return Equals(((bool) obj));
            } else if (obj is String) {
                return Equals((String) obj);
            } else if (obj is BooleanAttr) {
                return Equals((BooleanAttr) obj);
            } 
            // Any type other than bool, String or BooleanAttr is never equal, and no exception is
            // thrown. This differs from CompareTo(Object).
            return false;
        }
        
        public override int GetHashCode() {
            // The hash is based on the stored value, as Equals is.
            return value.GetHashCode();
        }
        
        /// <summary>
        /// Determines if a attribute and a string have equivalent values.
        /// </summary>
        /// <param name="obj">Value being compared.</param>
        /// <returns>Returns true if two instances have equivalent values, false if otherwise.</returns>
        public  bool Equals(String obj) {
            if (obj == null) {
                return false;
            }

            // Uses the same parsing rule as CompareTo(String): only "true" (in any letter case)
            // gives true, and null gives false.
            BooleanAttr objv = GetInstance();
            bool retVal = false;
            try {
                objv.SetString(obj.ToString());
                retVal = Equals(objv);
                objv.FreeInstance();
            } catch (Exception){
                // If parsing fails, the result is false instead of an exception.
                return retVal;
            }
            return retVal;
        }
        
        /// <summary>
        /// Returns the attribute value as a native boolean.  
        /// </summary>
        /// <returns>bool</returns>
        public bool Get() {
            return ToBool(value);
        }
        
        /// <summary>
        /// Returns the attribute value as a native boolean.  
        /// In most cases will simply  return the value stored inside the class. 
        /// </summary>
        /// <returns>Returns the native data type.</returns>
        public override bool GetNativeBoolean() {
            return ToBool(value);
        }
        
        /// <overloads>
        /// Returns an array of new instances, optionally assigning new values.
        /// </overloads>
        /// <summary>
        /// This static method will return an array of reset instances of this
        /// class.
        /// </summary>
        /// <param name="size">Indicates the size of the instance array to be returned.</param>
        /// <returns>Returns an array of non-NULL instances.</returns>
        public static BooleanAttr[] GetArrayInstance(int size) {
            // Each element is taken from the pool or newly created, and is reset to false. A size
            // of 0 gives an empty array. A negative size throws OverflowException.
            BooleanAttr[] rvar = new BooleanAttr[size];
            for (int i = 0; i < size; i++) {
                rvar[i] = GetInstance();
            }
            return rvar;
        }
        
        /// <summary>
        /// This static method will return an array of reset instances of this
        /// class.
        /// </summary>
        /// <param name="size1">Indicates the size of the instance array's first dimension to be returned.</param>
        /// <param name="size2">Indicates the size of the instance array's second dimension to be returned.</param>
        /// <returns>Returns an array of non-NULL instances.</returns>
        public static BooleanAttr[,] GetArrayInstance(int size1, int size2) {
            BooleanAttr[,] rvar = new BooleanAttr[size1, size2];
            for (int i = 0; i < size1; i++) {
            for (int j = 0; j < size2; j++) {
                    rvar[i,j] = GetInstance();
                }
            }
            return rvar;
        }
        
        /// <summary>
        /// This static method will return an array of reset instances of this
        /// class.
        /// </summary>
        /// <param name="size1">Indicates the size of the instance array's first dimension to be returned.</param>
        /// <param name="size2">Indicates the size of the instance array's second dimension to be returned.</param>
        /// <param name="size3">Indicates the size of the instance array's third dimension to be returned.</param>
        /// <returns>Returns an array of non-NULL instances.</returns>
        public static BooleanAttr[,,] GetArrayInstance(int size1, int size2, int size3) {
            BooleanAttr[,,] rvar = new BooleanAttr[size1, size2, size3];
            for (int i = 0; i < size1; i++) {
            for (int j = 0; j < size2; j++) {
                for (int k = 0; k < size3; k++) {
                    rvar[i,j,k] = GetInstance();
                }
                }
            }
            return rvar;
        }
        
        /// <summary>
        /// Deep-copies a BooleanAttr, or an array of them with rank one to three, into new pooled
        /// instances. The result has the same shape as the input. Null gives null. Any other type
        /// throws. An array of rank four or more returns null.
        /// </summary>
        public static Object GetInstance(Object original) {
            Object rvar = null;
            if (original == null) {
                return null;
            } else {
                Type objType = original.GetType();
                if (objType.IsArray && objType.GetElementType() == typeof (BooleanAttr)) {
                    switch (objType.GetArrayRank()) {
                    case 3:
                        rvar = GetInstance((BooleanAttr[,,]) original);
                        break;
                    case 2:
                        rvar = GetInstance((BooleanAttr[,]) original);
                        break;
                    case 1:
                        rvar = GetInstance((BooleanAttr[]) original);
                        break;
                    }
                } else if (objType == typeof (BooleanAttr)) {
                    rvar = GetInstance((BooleanAttr) original);
                } else {
                    throw new ApplicationException("Invalid parameter type");
                }
            }
            return rvar;
        }
        
        public static BooleanAttr[] GetInstance(BooleanAttr[] original) {
            if (original == null) {
                return null;
            } else {
                // Null cells stay null in the copy.
                BooleanAttr[] rvar = new BooleanAttr[original.GetLength(0)];
                for (int i = original.GetLength(0) - 1; !(i < 0); i--) {
                    rvar[i] = original[i] == null ? null : GetInstance(original[i]);
                }
                return rvar;
            }
        }
        
        private static BooleanAttr[,] GetInstance(BooleanAttr[,] original) {
            if (original == null) {
                return null;
            } else {
                BooleanAttr[,] rvar = new BooleanAttr[original.GetLength(0),original.GetLength(1)];
                for (int i = original.GetLength(0) - 1; !(i < 0); i--) {
                    for (int j = original.GetLength(1) - 1; !(j < 0); j--) {
                        rvar[i, j] = original[i, j] == null ? null : GetInstance(original[i, j]);
                    }
                }
                return rvar;
            }
        }
        
        private static BooleanAttr[,,] GetInstance(BooleanAttr[,,] original) {
            if (original == null) {
                return null;
            } else {
                BooleanAttr[,,] rvar = new BooleanAttr[original.GetLength(0),original.GetLength(1),original.GetLength(2)];
                for (int i = original.GetLength(0) - 1; !(i < 0); i--) {
                    for (int j = original.GetLength(1) - 1; !(j < 0); j--) {
                        for (int k = original.GetLength(2) - 1; !(k < 0); k--) {
                            rvar[i, j, k] = original[i, j, k] == null ? null : GetInstance(original[i, j, k]);
                        }
                    }
                }
                return rvar;
            }
        }
        
        /// <summary>
        /// Creates a new instance or uses a free one (allocation optimization).
        /// Every instance returned by this method MUST later be canceled by 
        /// calling FreeInstance().
        /// 
        /// This method initializes the instance with the default initial value.
        /// If this is not what is wanted then after the allocation, you should 
        /// call Set( some other value ) in order to override the defaults
        /// with the one you want.
        /// </summary>
        /// <returns>Class instance.</returns>
        public static BooleanAttr GetInstance() {
            // This quick check is done without the lock and is repeated under it. Another thread
            // may empty the pool in between, and the second check then falls back to allocating.
            if (countFree == 0) {
                return new BooleanAttr();
            }
            lock (freeArray) {
                if (countFree == 0) {
                    return new BooleanAttr();
                }
                // The slot is cleared so that the pool does not keep a reference to an instance
                // that has been handed out.
                BooleanAttr rvar = freeArray[--countFree];
                freeArray[countFree] = null;
                // A pooled instance may still hold its previous value, so it is reset to false
                // before reuse.
                rvar.Reset();
                return rvar;
            }
        }
        
        /// <summary>
        /// Frees a class instance by placing it in a pool for future calls or 
        /// relies on the GC to reclaim the instance if the pool is full.
        /// </summary>
        public void FreeInstance() {
            // When the pool is full the instance is simply dropped for garbage collection. After
            // this call the caller must not use the instance, because a later GetInstance may hand
            // it to someone else.
            lock (freeArray) {
                if (countFree < freeArray.Length) {
                    freeArray[countFree++] = this;
                }
            }
        }
        
        /// <summary>
        /// Return an instance of this class initialized to the parameter value.
        /// </summary>
        /// <param name="initialValue">Sets the value of the newly allocated instance.</param>
        /// <returns>Class instance.</returns>
        public static BooleanAttr GetInstance(bool initialValue)  {
            BooleanAttr rvar = GetInstance();
            rvar.Set(initialValue);
            return rvar;
        }
        
        /// <summary>
        /// Return an instance of this class initialized to the parameter value.
        /// </summary>
        /// <param name="initialValue">Sets the value of the newly allocated instance.</param>
        /// <returns>Class instance.</returns>
        public static BooleanAttr GetInstance(BooleanAttr initialValue) {
            BooleanAttr rvar = GetInstance();
            // A null argument throws ApplicationException through the BaseAttr null check. The
            // instance already taken from the pool is not returned.
            rvar.SetBooleanAttr(initialValue);
            return rvar;
        }
        
        /// <summary>
        /// Return an instance of this class initialized to the parameter value.
        /// </summary>
        /// <param name="initialValue">Sets the value of the newly allocated instance.</param>
        /// <returns>Class instance.</returns>
        public static BooleanAttr GetInstance(String initialValue) {
            BooleanAttr rvar = GetInstance();
            rvar.SetString(initialValue);
            return rvar;
        }
        
        /// <summary>
        /// Returns a BooleanAttr, or every cell of an array of them with rank one to three, to the
        /// pool. Null is ignored. Other types are ignored without an exception.
        /// </summary>
        public static void FreeInstance(Object freeCandidate) {
            if (freeCandidate != null) {
                Type objType = freeCandidate.GetType();
                if (objType.IsArray && objType.GetElementType() == typeof (BooleanAttr)) {
                    switch (objType.GetArrayRank()) {
                    case 3:
                        FreeInstance((BooleanAttr[,,]) freeCandidate);
                        break;
                    case 2:
                        FreeInstance((BooleanAttr[,]) freeCandidate);
                        break;
                    case 1:
                        FreeInstance((BooleanAttr[]) freeCandidate);
                        break;
                    }
                } else if (objType == typeof (BooleanAttr)) {
                    ((BooleanAttr) freeCandidate).FreeInstance();
                } else if (objType == typeof (BooleanAttr)) {
                    throw new ApplicationException("Invalid parameter type");
                }
            }
        }
        
        public static void FreeInstance(BooleanAttr[] freeCandidate) {
            if (freeCandidate == null) return;
            int i;
            lock (freeArray) {
                // The loop stops as soon as the pool is full, so the remaining cells are left for
                // garbage collection. The array still references the cells it has pooled, so it
                // must not be used afterwards.
                for (i = freeCandidate.GetLength(0) - 1; (countFree < freeArray.Length && !(i < 0)); i--) {
                    if (freeCandidate[i] != null) freeArray[countFree++] = freeCandidate[i];
                }
            }
        }
        
        private static void FreeInstance(BooleanAttr[,] freeCandidate) {
            if (freeCandidate == null) return;
            int i, j;
            lock (freeArray) {
                for (i = freeCandidate.GetLength(0) - 1; (countFree < freeArray.Length && !(i < 0)); i--) {
                    // The pool capacity is checked again inside each dimension, because one row
                    // can fill it.
                    for (j = freeCandidate.GetLength(1) - 1; (countFree < freeArray.Length && !(j < 0)); j--) {
                        if (freeCandidate[i, j] != null) freeArray[countFree++] = freeCandidate[i, j];
                    }
                }
            }
        }
        
        private static void FreeInstance(BooleanAttr[,,] freeCandidate) {
            if (freeCandidate == null) return;
            int i, j, k;
            lock (freeArray) {
                for (i = freeCandidate.GetLength(0) - 1; (countFree < freeArray.Length && !(i < 0)); i--) {
                    for (j = freeCandidate.GetLength(1) - 1; (countFree < freeArray.Length && !(j < 0)); j--) {
                        for (k = freeCandidate.GetLength(2) - 1; (countFree < freeArray.Length && !(k < 0)); k--) {
                            if (freeCandidate[i, j, k] != null) freeArray[countFree++] = freeCandidate[i, j, k];
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Resets this class instance to its default value.
        /// Foundation mechanism methods and abstract type methods will
        /// normally generate default values different from the
        /// GetDefaultValue method in this class.  That is the normal
        /// use of this class.  Programmers can modify this program
        /// to change the default value if desired.
        /// </summary>
        public override void Reset() {
            // Pooling relies on this method to clear the previous value before an instance is
            // reused.
            value = GetDefaultValue();
        }
        
        /// <summary>
        /// Sets the instance value to the parameter.  The parameter is
        /// validated to ensure it is a valid value.
        /// </summary>
        /// <param name="newValue">New value.</param>
        public void Set(bool newValue) {
            value = ValueOf(newValue);
        }
        
        /// <summary>
        /// Sets the instance value to the parameter.  The parameter is
        /// validated to ensure it is a valid value.
        /// </summary>
        /// <param name="newValue">New value.</param>
        public override void SetNativeBoolean(bool newValue) {
            value = ValueOf(newValue);
        }
        
        /// <summary>
        /// Sets the instance value to the parameter.  The parameter is
        /// validated to ensure it is a valid value.
        /// </summary>
        /// <param name="newValue">New value.</param>
        public override void SetString(String newValue) {
            value = ValueOf(newValue);
        }
        
        /// <summary>
        /// Returns a human readable version of the class.  After an operation has
        /// been performed on the class instance having one or more associated views,
        /// it is desirable to see the state variables of the class.
        /// </summary>
        /// <returns>Returns a string used to view the instance.</returns>
        public override string ToString() {
            return ToString(value);
        }
        
        /// <summary>
        /// Converts a native boolean into a native boolean.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns>Returns a boolean corresponding to the parameter.</returns>
        public static bool ToBool(bool value) {
            return value;
        }
        
        /// <summary>
        /// Converts a bool to a String value.  If the parameter is
        /// true it returns "True", otherwise, "False".
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns>Returns a String version of the parameter.</returns>
        public static String ToString(bool value) {
            // Gives "True" or "False" (Boolean.TrueString and Boolean.FalseString). These texts
            // parse back to the same value through ValueOf(String).
            return value.ToString();
        }

        /// <overloads>
        /// Converts a value to a native boolean data type.  
        /// </overloads>
        /// <summary>
        /// Overloaded method that returns the native parameter unchanged.
        /// </summary>
        /// <param name="value">Value being converted.</param>
        /// <returns>Returns a native boolean corresponding to the parameter.</returns>
        public static bool ValueOf(bool value) {
            return value;
        }
        
        /// <summary>
        /// This method converts a String to a boolean.  Any string, other than TRUE 
        /// (comparison not case sensitive), returns FALSE.   For example:  string 
        /// value="Banana" yields a result of false.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <returns>A booolean corresponding to the parameter.</returns>
        public static bool ValueOf(String value) {
            // Null or empty text gives false, and is not treated as an error.
            if (value == null || value.Length == 0) {
                return false;
            } else if (String.Compare( Boolean.TrueString, value, true) == 0  ){
                return true;
            }
            return false;
        }
    }
}
