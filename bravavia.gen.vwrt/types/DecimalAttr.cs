using System;
using System.Globalization;
using bravavia.gen.exits.common;
namespace bravavia.gen.vwrt.types
{
    /// <summary>
    /// Attribute holding a decimal value, with instances reused through a shared pool of at most 20
    /// freed objects. Parsing and formatting follow the current culture, so the same string can
    /// read differently on another locale.
    /// </summary>
    [Serializable()]
    public class DecimalAttr : BaseAttr, System.ICloneable
    {
        /// <summary>
        /// Returns the default constant value for the attribute
        /// </summary>
        public static decimal GetDefaultValue()
        {
            return DefaultValue;
        }

        private const decimal DefaultValue = 0.0m;

        /// <summary>
        /// Shared LIFO stack of freed instances; countFree is the number of filled slots from the
        /// bottom, and every change to either happens under a lock on this array.
        /// </summary>
        private static DecimalAttr[] freeArray = new DecimalAttr[20];
        private static int countFree = 0;

        private decimal value;

        /// <summary>
        /// Default Constructor. Creates an attribute with the default value
        /// </summary>
        public DecimalAttr() : base()
        {
            Reset();
        }
        
        /// <summary>
        /// Creates an attribute with the given value
        /// </summary>
        private DecimalAttr(decimal initialValue) : base()
        {
            // Unlike the public constructor, this one sets the value directly and never calls
            // Reset.
            value = ValueOf(initialValue);
        }

        /// <summary>
        /// Clone - supports ICloneable
        /// </summary>
        public override object Clone()
        {
            // The copy may be a pooled object, so it is a different instance from this one but
            // holds an equal value.
            return GetInstance(value);
        }

        /// <summary>
        /// Compares this object with the given DecimalAttr.
        /// </summary>
        /// <param name="obj">DecimalAttr to compare</param>
        /// <returns>Returns 1 for after, 0 for matching, -1 for before</returns>
        public int CompareTo(DecimalAttr obj)
        {
            // A null argument sorts before any value, so a non-null attribute always compares as
            // greater than null.
            if (obj == null)
            {
                return 1;
            }
            else
            {
                return CompareExit.CompareTo(this.Get(), obj.Get());
            }
        } //CompareTo

        /// <summary>
        /// Works in the same way as CompareTo(DecimalAttr) but accepts String as input
        /// The string is first converted to a DecimalAttr and then the compare is done.
        /// </summary>
        public int CompareTo(string obj)
        {
            if (obj == null)
            {
                return 1;
            }
            else
            {
                // The temporary attribute goes back to the pool only when the parse and compare
                // succeed; if they throw, it is simply dropped rather than returned.
                DecimalAttr objAttr = GetInstance();
                try
                {
                    objAttr.SetString(obj.ToString());
                    int retValue = CompareTo(objAttr);
                    objAttr.FreeInstance();
                    return retValue;
                }
                catch (Exception)
                {
                    // Any parse failure, including an unparsable or empty string, is reported as
                    // an InvalidCastException, so callers see one exception type for bad input.
                    throw new InvalidCastException("Attempting to cast object to DecimalAttr for CompareTo failed");
                }
            }
        } //CompareTo

        /// <summary>
        /// Works in the same way as CompareTo(DecimalAttr), but accepts any object as input.
        /// The object is first cast to DecimalAttr and then the compare is done.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null)
            {
                return 1;
            }
            else
            {
                // The exact runtime type is required here, so a subclass instance with a different
                // type is rejected by the final branch rather than cast.
                if (GetType() == obj.GetType())
                {
                    return CompareTo((DecimalAttr)obj);
                }
                else if (obj is string)
                {
                    return CompareTo((string)obj);
                }
                else
                {
                    throw new InvalidCastException("Attempting to cast object to DecimalAttr for CompareTo failed");
                }
            }
        } //CompareTo


        /// <summary>
        /// Compares this DecimalAttr object with another. Returns true if values match else false.
        /// </summary>
        /// <param name="obj">DecimalAttr to compare</param>
        /// <returns></returns>
        public bool Equals(DecimalAttr obj)
        {
            // Equality is defined through CompareTo, so it follows whatever ordering CompareExit
            // applies rather than plain decimal equality.
            if (obj != null && CompareTo(obj) == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        } //Equals

        /// <summary>
        /// Same as Equals(DecimalAttr) but obj is first cast to a DecimalAttr and then checked for equality.
        /// If the cast fails it will return false.
        /// </summary>
        /// <param name="obj">Object to compare</param>
        /// <returns></returns>
        public bool Equals(string obj)
        {
            if (obj == null)
            {
                return false;
            }
            else
            {
                // Unlike CompareTo(string), a string that cannot be parsed gives false here
                // instead of throwing.
                DecimalAttr objAttr = GetInstance();
                try
                {
                    objAttr.SetString(obj.ToString());
                    bool retValue = Equals(objAttr);
                    objAttr.FreeInstance();
                    return retValue;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        } //Equals

        /// <summary>
        /// Same as Equals(DecimalAttr) but obj is first cast to a DecimalAttr and then checked for equality.
        /// If the cast fails it will return false.
        /// </summary>
        /// <param name="obj">Object to compare</param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            else if (obj is string)
            {
                return Equals((string)obj);
            }
            else if (obj is DecimalAttr)
            {
                return Equals((DecimalAttr)obj);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// .Net GetHashCode method for overridden Equals()
        /// </summary>
        public override int GetHashCode()
        {
            // The hash comes from the value, so two attributes that are Equal give the same hash
            // code when used as dictionary keys.
            return value.GetHashCode();
        }

        /// <summary>
        /// Returns the current value of the attribute
        /// </summary>
        public decimal Get()
        {
            return ToDecimal(value);
        }

        /// <summary>
        /// Returns current value in decimal format.
        /// </summary>
        public override decimal GetDecimal()
        {
            return ToDecimal(value);
        }

        /// <summary>
        /// Returns an array of DecimalAttr with the specified size.
        /// </summary>
        public static DecimalAttr[] GetArrayInstance(int size)
        {
            // A negative size throws from the array allocation; zero gives an empty array.
            DecimalAttr[] t = new DecimalAttr[size];
            for (int i = 0; i < size; i++)
            {
                // Each element may come from the pool, but Reset runs on it, so every element
                // starts at the default value.
                t[i] = DecimalAttr.GetInstance();
            }
            return t;
        } //GetArrayInstance

        /// <summary>
        /// Returns an array of DecimalAttr with the specified size.
        /// </summary>
        public static DecimalAttr[,] GetArrayInstance(int size1, int size2)
        {
            DecimalAttr[,] t = new DecimalAttr[size1, size2];
            for (int i = 0; i < size1; i++)
                for (int j = 0; j < size2; j++)
                    t[i, j] = DecimalAttr.GetInstance();
            return t;
        } //GetArrayInstance

        /// <summary>
        /// Returns an array of DecimalAttr with the specified size.
        /// </summary>
        public static DecimalAttr[, ,] GetArrayInstance(int size1, int size2, int size3)
        {
            DecimalAttr[, ,] t = new DecimalAttr[size1, size2, size3];
            for (int i = 0; i < size1; i++)
                for (int j = 0; j < size2; j++)
                    for (int k = 0; k < size3; k++)
                        t[i, j, k] = DecimalAttr.GetInstance();
            return t;
        } //GetArrayInstance

        /// <summary>
        /// Returns an instance of any dimension array of DecimalAttr copied from the specified array.
        /// </summary>
        public static object GetInstance(object original)
        {
            // Returns null for null input and also for an array of rank above three, which is not
            // copied.
            object copy = null;
            if (original != null)
            {
                Type type = original.GetType();
                // GetElementType is compared exactly, so arrays declared with a base or derived
                // element type fall through to the non-array branch and throw.
                if (type.IsArray && type.GetElementType() == typeof(DecimalAttr))
                {
                    switch (type.GetArrayRank())
                    {
                        case 3:
                            copy = GetInstance((DecimalAttr[, ,])original);
                            break;
                        case 2:
                            copy = GetInstance((DecimalAttr[,])original);
                            break;
                        case 1:
                            copy = GetInstance((DecimalAttr[])original);
                            break;
                        default:
                            // not handled
                            break;
                    }
                }
                else
                {
                    if (type == typeof(DecimalAttr))
                    {
                        copy = GetInstance((DecimalAttr)original);
                    }
                    else
                    {
                        // Any other type, including arrays of other element types, is rejected
                        // here.
                        throw new ApplicationException("Invalid parameter type");
                    }
                }
            }
            return copy;
        } //GetInstance

        /// <summary>
        /// Returns an instance of an array of DecimalAttr copied from the specified array.
        /// </summary>
        public static DecimalAttr[] GetInstance(DecimalAttr[] original)
        {
            if (original == null)
            {
                return null;
            }
            else
            {
                // Deep copy: every non-null element is copied into a new instance, so the copy
                // shares no attribute objects with the original.
                DecimalAttr[] t = new DecimalAttr[original.GetLength(0)];
                for (int i = original.GetLength(0) - 1; i >= 0; i--)
                {
                    // Passing through the object overload returns null for a null element, so null
                    // slots stay null in the copy.
                    t[i] = (DecimalAttr)DecimalAttr.GetInstance((object)original[i]);
                }
                return t;
            }
        } //GetInstance

        /// <summary>
        /// Returns an instance of a 2 dimensional array of DecimalAttr copied from the specified array.
        /// </summary>
        private static DecimalAttr[,] GetInstance(DecimalAttr[,] original)
        {
            if (original == null)
            {
                return null;
            }
            else
            {
                DecimalAttr[,] t = new DecimalAttr[original.GetLength(0), original.GetLength(1)];
                for (int i = original.GetLength(0) - 1; i >= 0; i--)
                    for (int j = original.GetLength(1) - 1; j >= 0; j--)
                        t[i, j] = (DecimalAttr)DecimalAttr.GetInstance((object)original[i, j]);
                return t;
            }
        } //GetInstance

        /// <summary>
        /// Returns an instance of a 3 dimensional array of DecimalAttr copied from the specified array.
        /// </summary>
        private static DecimalAttr[, ,] GetInstance(DecimalAttr[, ,] original)
        {
            if (original == null)
            {
                return null;
            }
            else
            {
                DecimalAttr[, ,] t = new DecimalAttr[original.GetLength(0), original.GetLength(1), original.GetLength(2)];
                for (int i = original.GetLength(0) - 1; i >= 0; i--)
                    for (int j = original.GetLength(1) - 1; j >= 0; j--)
                        for (int k = original.GetLength(2) - 1; k >= 0; k--)
                            t[i, j, k] = (DecimalAttr)DecimalAttr.GetInstance((object)original[i, j, k]);
                return t;
            }
        } //GetInstance
 
        /// <summary>
        /// Returns an attribute with default values
        /// </summary>
        public static DecimalAttr GetInstance()
        {
            // Reads the count without the lock as a fast path; the count is checked again after
            // locking because another thread may have emptied the pool meanwhile.
            if (DecimalAttr.countFree == 0)
            {
                return new DecimalAttr();
            }
            else
            {
                lock (DecimalAttr.freeArray)
                {
                    if (DecimalAttr.countFree == 0)
                    {
                        return new DecimalAttr();
                    }
                    else
                    {
                        // Pops the top of the stack and clears the slot so the pool does not keep
                        // a reference to an object that is in use.
                        DecimalAttr r = DecimalAttr.freeArray[--DecimalAttr.countFree];
                        DecimalAttr.freeArray[DecimalAttr.countFree] = null;
                        // A pooled object still holds its old value, so it must be reset before it
                        // is handed out.
                        r.Reset();
                        return r;
                    }
                } //lock - end synchronized
            } //if
        } //GetInstance

        /// <summary>
        /// Returns given attribute instance to free stack
        /// </summary>
        public void FreeInstance()
        {
            // When the pool already holds 20 instances this one is not stored and is left to the
            // garbage collector. Nothing prevents the same instance from being pushed twice, so it
            // should be freed only once and not used afterwards.
            lock (DecimalAttr.freeArray)
            {// synchronized
                if (DecimalAttr.countFree < DecimalAttr.freeArray.Length) DecimalAttr.freeArray[DecimalAttr.countFree++] = this;
            }//lock - end synchronized
        } //FreeInstance

        /// <summary>
        /// Returns an attribute instance with the given value. If internal free list
        /// is empty a new instance is generated.
        /// </summary>
        public static DecimalAttr GetInstance(double initialValue)
        {
            // The Set... conversion methods used by these factories belong to the base class; each
            // factory only fills a pooled or new instance.
            DecimalAttr r = DecimalAttr.GetInstance();
            r.SetNativeDouble(initialValue);
            return r;
        } //GetInstance

        /// <summary>
        /// Returns an attribute instance with the given value. If internal free list
        /// is empty a new instance is generated.
        /// </summary>
        public static DecimalAttr GetInstance(float initialValue)
        {
            DecimalAttr r = DecimalAttr.GetInstance();
            r.SetNativeFloat(initialValue);
            return r;
        } //GetInstance

        /// <summary>
        /// Returns an attribute instance with the given value. If internal free list
        /// is empty a new instance is generated.
        /// </summary>
        public static DecimalAttr GetInstance(int initialValue)
        {
            DecimalAttr r = DecimalAttr.GetInstance();
            r.SetNativeInt(initialValue);
            return r;
        } //GetInstance

        /// <summary>
        /// Returns an attribute instance with the given value. If internal free list
        /// is empty a new instance is generated.
        /// </summary>
        public static DecimalAttr GetInstance(long initialValue)
        {
            DecimalAttr r = DecimalAttr.GetInstance();
            r.SetNativeLong(initialValue);
            return r;
        } //GetInstance

        /// <summary>
        /// Returns an attribute instance with the given value. If internal free list
        /// is empty a new instance is generated.
        /// </summary>
        public static DecimalAttr GetInstance(DecimalAttr initialValue)
        {
            DecimalAttr r = DecimalAttr.GetInstance();
            r.SetDecimalAttr(initialValue);
            return r;
        } //GetInstance

        /// <summary>
        /// Returns an attribute instance with the given value. If internal free list
        /// is empty a new instance is generated.
        /// </summary>
        public static DecimalAttr GetInstance(DoubleAttr initialValue)
        {
            DecimalAttr r = DecimalAttr.GetInstance();
            r.SetDoubleAttr(initialValue);
            return r;
        } //GetInstance

        /// <summary>
        /// Returns an attribute instance with the given value. If internal free list
        /// is empty a new instance is generated.
        /// </summary>
        public static DecimalAttr GetInstance(FloatAttr initialValue)
        {
            DecimalAttr r = DecimalAttr.GetInstance();
            r.SetFloatAttr(initialValue);
            return r;
        } //GetInstance

        /// <summary>
        /// Returns an attribute instance with the given value. If internal free list
        /// is empty a new instance is generated.
        /// </summary>
        public static DecimalAttr GetInstance(IntAttr initialValue)
        {
            DecimalAttr r = DecimalAttr.GetInstance();
            r.SetIntAttr(initialValue);
            return r;
        } //GetInstance

        /// <summary>
        /// Returns an attribute instance with the given value. If internal free list
        /// is empty a new instance is generated.
        /// </summary>
        public static DecimalAttr GetInstance(LongAttr initialValue)
        {
            DecimalAttr r = DecimalAttr.GetInstance();
            r.SetLongAttr(initialValue);
            return r;
        } //GetInstance

        /// <summary>
        /// Returns an attribute instance with the given value. If internal free list
        /// is empty a new instance is generated.
        /// </summary>
        public static DecimalAttr GetInstance(ShortAttr initialValue)
        {
            DecimalAttr r = DecimalAttr.GetInstance();
            r.SetShortAttr(initialValue);
            return r;
        } //GetInstance

        /// <summary>
        /// Returns an attribute instance with the given value. If internal free list
        /// is empty a new instance is generated.
        /// </summary>
        public static DecimalAttr GetInstance(decimal initialValue)
        {
            DecimalAttr r = DecimalAttr.GetInstance();
            r.SetDecimal(initialValue);
            return r;
        } //GetInstance

        /// <summary>
        /// Returns an attribute instance with the given value. If internal free list
        /// is empty a new instance is generated.
        /// </summary>
        public static DecimalAttr GetInstance(short initialValue)
        {
            DecimalAttr r = DecimalAttr.GetInstance();
            r.SetNativeShort(initialValue);
            return r;
        } //GetInstance

        /// <summary>
        /// Returns an attribute instance with the given value. If internal free list
        /// is empty a new instance is generated.
        /// </summary>
        public static DecimalAttr GetInstance(string initialValue)
        {
            DecimalAttr r = DecimalAttr.GetInstance();
            r.SetString(initialValue);
            return r;
        } //GetInstance

        /// <summary>
        /// Returns an any dimension array to the free stack.
        /// </summary>
        public static void FreeInstance(object freeCandidate)
        {
            // Non-attribute objects and arrays of rank above three are ignored silently, unlike
            // GetInstance(object), which throws.
            if (freeCandidate != null)
            {
                Type type = freeCandidate.GetType();
                if (type.IsArray && type.GetElementType() == typeof(DecimalAttr))
                {
                    switch (type.GetArrayRank())
                    {
                        case 3:
                            FreeInstance((DecimalAttr[, ,])freeCandidate);
                            break;
                        case 2:
                            FreeInstance((DecimalAttr[,])freeCandidate);
                            break;
                        case 1:
                            FreeInstance((DecimalAttr[])freeCandidate);
                            break;
                        default:
                            // not handled
                            break;
                    }
                }
                else
                {
                    if (type == typeof(DecimalAttr))
                    {
                        ((DecimalAttr)freeCandidate).FreeInstance();
                    }
                }
            }
        } //FreeInstance

        /// <summary>
        /// Returns an array to the free stack.
        /// </summary>
        public static void FreeInstance(DecimalAttr[] freeCandidate)
        {
            int i;

            // not synchronized
            if (freeCandidate == null) return;

            // Pushes elements from the last index down and stops as soon as the pool is full, so
            // the rest of a large array is left to the garbage collector. Null slots are skipped.
            // The array itself is left unchanged and still refers to the pushed elements.
            lock (DecimalAttr.freeArray)
            {// synchronized
                i = freeCandidate.GetLength(0) - 1;
                while (DecimalAttr.countFree < DecimalAttr.freeArray.Length && i >= 0)
                {
                    if (freeCandidate[i] != null) DecimalAttr.freeArray[countFree++] = freeCandidate[i];
                    i--;
                } //while
            }//lock - end synchronized
        } //FreeInstance

        /// <summary>
        /// Returns an array to the free stack.
        /// </summary>
        private static void FreeInstance(DecimalAttr[,] freeCandidate)
        {
            int i, j;

            // not synchronized
            if (freeCandidate == null) return;

            lock (DecimalAttr.freeArray)
            {// synchronized
                // Each inner loop also checks the capacity limit, so filling the pool part-way
                // through a row stops the whole walk.
                i = freeCandidate.GetLength(0) - 1;
                while (DecimalAttr.countFree < DecimalAttr.freeArray.Length && i >= 0)
                {
                    j = freeCandidate.GetLength(1) - 1;
                    while (DecimalAttr.countFree < DecimalAttr.freeArray.Length && j >= 0)
                    {
                        if (freeCandidate[i, j] != null) DecimalAttr.freeArray[countFree++] = freeCandidate[i, j];
                        j--;
                    } //while j
                    i--;
                } //while  i
            }//lock - end synchronized
        } //FreeInstance

        /// <summary>
        /// Returns an array to the free stack.
        /// </summary>
        private static void FreeInstance(DecimalAttr[, ,] freeCandidate)
        {
            int i, j, k;

            // not synchronized
            if (freeCandidate == null) return;

            lock (DecimalAttr.freeArray)
            {// synchronized
                // Same walk as the two-dimensional case, from the highest index in every
                // dimension, stopping once 20 instances are pooled.
                i = freeCandidate.GetLength(0) - 1;
                while (DecimalAttr.countFree < DecimalAttr.freeArray.Length && i >= 0)
                {
                    j = freeCandidate.GetLength(1) - 1;
                    while (DecimalAttr.countFree < DecimalAttr.freeArray.Length && j >= 0)
                    {
                        k = freeCandidate.GetLength(2) - 1;
                        while (DecimalAttr.countFree < DecimalAttr.freeArray.Length && k >= 0)
                        {
                            if (freeCandidate[i, j, k] != null) DecimalAttr.freeArray[countFree++] = freeCandidate[i, j, k];
                            k--;
                        } //while k
                        j--;
                    } //while j
                    i--;
                } //while  i
            }//lock - end synchronized
        } //FreeInstance


        /// <summary>
        /// Resets the attribute to its default value
        /// </summary>
        public override void Reset()
        {
            // Used both when an instance is created and when it is taken from the pool.
            value = GetDefaultValue();
        }

        /// <summary>
        /// Sets the attribute with the given constant value
        /// </summary>
        public void Set(decimal newValue)
        {
            value = ValueOf(newValue);
        }

        /// <summary>
        /// Sets this object with the decimal as the value
        /// </summary>
        public override void SetDecimal(decimal newValue)
        {
            value = ValueOf(newValue);
        }

        /// <summary>
        /// Sets the attribute with the given native value
        /// </summary>
        public override void SetNativeLong(long newValue)
        {
            value = ValueOf(newValue);
        }

        /// <summary>
        /// Sets the attribute with the given native value
        /// </summary>
        public override void SetString(string newValue)
        {
            value = ValueOf(newValue);
        }

        /// <summary>
        /// Returns the string value of the current value
        /// </summary>
        public override string ToString() 
        { 
            return ToString(value); 
        }

        /// <summary>
        /// Returns the correct value of the decimal.
        /// </summary>
        public static decimal ToDecimal(decimal value)
        {
            return value;
        }

        /// <summary>
        /// Converts a given value to the native string format
        /// </summary>
        public static string ToString(decimal value)
        {
            return value.ToString(CultureInfo.CurrentCulture.NumberFormat);
        }
        
        /// <summary>
        /// Validates the decimal value of the parameter
        /// </summary>
        public static decimal ValueOf(decimal newValue)
        {
            // Does no range or scale check; any decimal is accepted unchanged.
            return newValue;
        }

        /// <summary>
        /// Validates and sets the native value of the parameter
        /// </summary>
        public static decimal ValueOf(long newValue)
        {
            // Any long fits in a decimal exactly, so this widening never loses precision.
            return newValue;
        }

        /// <summary>
        /// Validates and sets the string value of the parameter
        /// </summary>
        public static decimal ValueOf(string newValue)
        {

            if (newValue == null)
            {
                throw new ApplicationException("DecimalAttr.ValueOf(string) null parameter");
            }
            try
            {
                // Uses NumberStyles.Number, so digits, thousands separators and a leading sign are
                // accepted but exponent notation is not. OverflowException is not caught here and
                // reaches the caller as it is.
                return decimal.Parse(newValue, CultureInfo.CurrentCulture.NumberFormat);
            }
            catch (FormatException)
            {
                throw new ApplicationException("DecimalAttr.ValueOf(string) could not parse " + newValue);
            }
        }

    } //DecimalAttr
} //bravavia.gen.vwrt.types
