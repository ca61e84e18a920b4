using System;
using System.Globalization;
namespace bravavia.gen.vwrt.types
{
    /// <summary>
    /// Attribute holding a double, pooled in the same way as DecimalAttr. Its string form never
    /// uses exponent notation and always shows a decimal separator.
    /// </summary>
    [Serializable()]
    public class DoubleAttr : BaseAttr, System.ICloneable
    {
        /// <summary>
        /// Returns the default constant value for the attribute
        /// </summary>
        public static double GetDefaultValue()
        {
            return DefaultValue;
        }

        private const double DefaultValue = 0.0;

        /// <summary>
        /// Separate pool from DecimalAttr's; the same size, ordering and locking rules apply.
        /// </summary>
        private static DoubleAttr[] freeArray = new DoubleAttr[20];
        private static int countFree = 0;        


        private double value;

        /// <summary>
        /// Default Constructor. Creates an attribute with the default value
        /// </summary>
        public DoubleAttr()
            : base()
        {
            Reset();
        }
        
        /// <summary>
        /// Creates an attribute with the given value
        /// </summary>
        private DoubleAttr(double initialValue)
            : base()
        {
            value = ValueOf(initialValue);
        }
        
        /// <summary>
        /// Clone - supports ICloneable
        /// </summary>
        public override object Clone()
        {
            return GetInstance(value);
        }

        /// <summary>
        /// Compares this object with the given DoubleAttr.
        /// </summary>
        /// <param name="obj">DoubleAttr to compare</param>
        /// <returns>Returns 1 for after, 0 for matching, -1 for before</returns>
        public int CompareTo(DoubleAttr obj)
        {
            if (obj == null)
            {
                return 1;
            }
            else
            {
                // Values are compared through CompareExit; how NaN is ordered depends on that
                // method.
                return exits.common.CompareExit.CompareTo(this.Get(), obj.Get());
            }
        } //CompareTo

        /// <summary>
        /// Works in the same way as CompareTo(DoubleAttr) but accepts String as input
        /// The string is first converted to a DoubleAttr and then the compare is done.
        /// </summary>
        public int CompareTo(string obj)
        {
            if (obj == null)
            {
                return 1;
            }
            else
            {
                // As in DecimalAttr, the temporary instance goes back to the pool only on the
                // success path.
                DoubleAttr objAttr = GetInstance();
                try
                {
                    objAttr.SetString(obj.ToString());
                    int retValue = CompareTo(objAttr);
                    objAttr.FreeInstance();
                    return retValue;
                }
                catch (Exception)
                {
                    throw new InvalidCastException("Attempting to cast object to DoubleAttr for CompareTo failed");
                }
            }
        } //CompareTo

        /// <summary>
        /// Works in the same way as CompareTo(DoubleAttr), but accepts any object as input.
        /// The object is first cast to DoubleAttr and then the compare is done.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null)
            {
                return 1;
            }
            else
            {
                if (GetType() == obj.GetType())
                {
                    return CompareTo((DoubleAttr)obj);
                }
                else if (obj is string)
                {
                    return CompareTo((string)obj);
                }
                else
                {
                    throw new InvalidCastException("Attempting to cast object to DoubleAttr for CompareTo failed");
                }
            }
        } //CompareTo


        /// <summary>
        /// Compares this DoubleAttr object with another. Returns true if values match else false.
        /// </summary>
        /// <param name="obj">DoubleAttr to compare</param>
        /// <returns></returns>
        public bool Equals(DoubleAttr obj)
        {
            // Equality follows CompareTo, so it is decided by CompareExit rather than by double
            // equality.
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
        /// Same as Equals(DoubleAttr) but obj is first cast to a DoubleAttr and then checked for equality.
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
                DoubleAttr objAttr = GetInstance();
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
        /// Same as Equals(DoubleAttr) but obj is first cast to a DoubleAttr and then checked for equality.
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
            else if (obj is DoubleAttr)
            {
                return Equals((DoubleAttr)obj);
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
            // Based on the value, so equal attributes hash alike.
            return Get().GetHashCode();
        }

        /// <summary>
        /// Returns the current value of the attribute
        /// </summary>
        public double Get()
        {
            return ToDouble(value);
        }

        /// <summary>
        /// Returns the current value of the attribute in a format
        /// native to this class
        /// </summary>
        public override double GetNativeDouble()
        {
            return ToDouble(value);
        }

        /// <summary>
        /// Returns an array of DoubleAttr with the specified size.
        /// </summary>
        public static DoubleAttr[] GetArrayInstance(int size)
        {
            DoubleAttr[] t = new DoubleAttr[size];
            for (int i = 0; i < size; i++)
            {
                t[i] = DoubleAttr.GetInstance();
            }
            return t;
        } //GetArrayInstance

        /// <summary>
        /// Returns an array of DoubleAttr with the specified size.
        /// </summary>
        public static DoubleAttr[,] GetArrayInstance(int size1, int size2)
        {
            DoubleAttr[,] t = new DoubleAttr[size1, size2];
            for (int i = 0; i < size1; i++)
                for (int j = 0; j < size2; j++)
                    t[i, j] = DoubleAttr.GetInstance();
            return t;
        } //GetArrayInstance

        /// <summary>
        /// Returns an array of DoubleAttr with the specified size.
        /// </summary>
        public static DoubleAttr[, ,] GetArrayInstance(int size1, int size2, int size3)
        {
            DoubleAttr[, ,] t = new DoubleAttr[size1, size2, size3];
            for (int i = 0; i < size1; i++)
                for (int j = 0; j < size2; j++)
                    for (int k = 0; k < size3; k++)
                        t[i, j, k] = DoubleAttr.GetInstance();
            return t;
        } //GetArrayInstance

        /// <summary>
        /// Returns an instance of any dimension array of DoubleAttr copied from the specified array.
        /// </summary>
        public static object GetInstance(object original)
        {
            // Null input, or an array of rank above three, gives null; any other non-attribute
            // type throws.
            object copy = null;
            if (original != null)
            {
                Type type = original.GetType();
                if (type.IsArray && type.GetElementType() == typeof(DoubleAttr))
                {
                    switch (type.GetArrayRank())
                    {
                        case 3:
                            copy = GetInstance((DoubleAttr[, ,])original);
                            break;
                        case 2:
                            copy = GetInstance((DoubleAttr[,])original);
                            break;
                        case 1:
                            copy = GetInstance((DoubleAttr[])original);
                            break;
                        default:
                            // not handled
                            break;
                    }
                }
                else
                {
                    if (type == typeof(DoubleAttr))
                    {
                        copy = GetInstance((DoubleAttr)original);
                    }
                    else
                    {
                        throw new ApplicationException("Invalid parameter type");
                    }
                }
            }
            return copy;
        } //GetInstance

        /// <summary>
        /// Returns an instance of an array of DoubleAttr copied from the specified array.
        /// </summary>
        public static DoubleAttr[] GetInstance(DoubleAttr[] original)
        {
            if (original == null)
            {
                return null;
            }
            else
            {
                // Each element is copied into its own instance, and null slots stay null.
                DoubleAttr[] t = new DoubleAttr[original.GetLength(0)];
                for (int i = original.GetLength(0) - 1; i >= 0; i--)
                {
                    t[i] = (DoubleAttr)DoubleAttr.GetInstance((object)original[i]);
                }
                return t;
            }
        } //GetInstance

        /// <summary>
        /// Returns an instance of a 2 dimensional array of DoubleAttr copied from the specified array.
        /// </summary>
        private static DoubleAttr[,] GetInstance(DoubleAttr[,] original)
        {
            if (original == null)
            {
                return null;
            }
            else
            {
                DoubleAttr[,] t = new DoubleAttr[original.GetLength(0), original.GetLength(1)];
                for (int i = original.GetLength(0) - 1; i >= 0; i--)
                    for (int j = original.GetLength(1) - 1; j >= 0; j--)
                        t[i, j] = (DoubleAttr)DoubleAttr.GetInstance((object)original[i, j]);
                return t;
            }
        } //GetInstance

        /// <summary>
        /// Returns an instance of a 3 dimensional array of DoubleAttr copied from the specified array.
        /// </summary>
        private static DoubleAttr[, ,] GetInstance(DoubleAttr[, ,] original)
        {
            if (original == null)
            {
                return null;
            }
            else
            {
                DoubleAttr[, ,] t = new DoubleAttr[original.GetLength(0), original.GetLength(1), original.GetLength(2)];
                for (int i = original.GetLength(0) - 1; i >= 0; i--)
                    for (int j = original.GetLength(1) - 1; j >= 0; j--)
                        for (int k = original.GetLength(2) - 1; k >= 0; k--)
                            t[i, j, k] = (DoubleAttr)DoubleAttr.GetInstance((object)original[i, j, k]);
                return t;
            }
        } //GetInstance
 
        /// <summary>
        /// Returns an attribute with default values
        /// </summary>
        public static DoubleAttr GetInstance()
        {
            
            // Unlocked fast check, repeated under the lock before anything is popped.
            if (DoubleAttr.countFree == 0)
            {
                return new DoubleAttr();
            }
            else
            {
                lock (DoubleAttr.freeArray)
                {
                    if (DoubleAttr.countFree == 0)
                    {
                        return new DoubleAttr();
                    }
                    else
                    {
                        // Pop, clear the slot, then reset the stale value before handing the
                        // instance out.
                        DoubleAttr r = DoubleAttr.freeArray[--DoubleAttr.countFree];
                        DoubleAttr.freeArray[DoubleAttr.countFree] = null;
                        r.Reset();
                        return r;
                    }
                } //lock - end synchronized
            } //if
        } //GetInstance

        /// <summary>
        /// Returns an attribute instance with the given value. If internal free list
        /// is empty a new instance is generated.
        /// </summary>
        public static DoubleAttr GetInstance(string initialValue)
        {
            DoubleAttr r = DoubleAttr.GetInstance();
            r.SetString(initialValue);
            return r;
        } //GetInstance

        /// <summary>
        /// Returns an attribute instance with the given value. If internal free list
        /// is empty a new instance is generated.
        /// </summary>
        public static DoubleAttr GetInstance(double initialValue)
        {
            DoubleAttr r = DoubleAttr.GetInstance();
            r.SetNativeDouble(initialValue);
            return r;
        } //GetInstance

        /// <summary>
        /// Returns an attribute instance with the given value. If internal free list
        /// is empty a new instance is generated.
        /// </summary>
        public static DoubleAttr GetInstance(float initialValue)
        {
            DoubleAttr r = DoubleAttr.GetInstance();
            r.SetNativeFloat(initialValue);
            return r;
        } //GetInstance

        /// <summary>
        /// Returns an attribute instance with the given value. If internal free list
        /// is empty a new instance is generated.
        /// </summary>
        public static DoubleAttr GetInstance(int initialValue)
        {
            DoubleAttr r = DoubleAttr.GetInstance();
            r.SetNativeInt(initialValue);
            return r;
        } //GetInstance

        /// <summary>
        /// Returns an attribute instance with the given value. If internal free list
        /// is empty a new instance is generated.
        /// </summary>
        public static DoubleAttr GetInstance(long initialValue)
        {
            DoubleAttr r = DoubleAttr.GetInstance();
            r.SetNativeLong(initialValue);
            return r;
        } //GetInstance

        /// <summary>
        /// Returns an attribute instance with the given value. If internal free list
        /// is empty a new instance is generated.
        /// </summary>
        public static DoubleAttr GetInstance(DoubleAttr initialValue)
        {
            DoubleAttr r = DoubleAttr.GetInstance();
            r.SetDoubleAttr(initialValue);
            return r;
        } //GetInstance

        /// <summary>
        /// Returns an attribute instance with the given value. If internal free list
        /// is empty a new instance is generated.
        /// </summary>
        public static DoubleAttr GetInstance(FloatAttr initialValue)
        {
            DoubleAttr r = DoubleAttr.GetInstance();
            r.SetFloatAttr(initialValue);
            return r;
        } //GetInstance

        /// <summary>
        /// Returns an attribute instance with the given value. If internal free list
        /// is empty a new instance is generated.
        /// </summary>
        public static DoubleAttr GetInstance(IntAttr initialValue)
        {
            DoubleAttr r = DoubleAttr.GetInstance();
            r.SetIntAttr(initialValue);
            return r;
        } //GetInstance

        /// <summary>
        /// Returns an attribute instance with the given value. If internal free list
        /// is empty a new instance is generated.
        /// </summary>
        public static DoubleAttr GetInstance(LongAttr initialValue)
        {
            DoubleAttr r = DoubleAttr.GetInstance();
            r.SetLongAttr(initialValue);
            return r;
        } //GetInstance

        /// <summary>
        /// Returns an attribute instance with the given value. If internal free list
        /// is empty a new instance is generated.
        /// </summary>
        public static DoubleAttr GetInstance(ShortAttr initialValue)
        {
            DoubleAttr r = DoubleAttr.GetInstance();
            r.SetShortAttr(initialValue);
            return r;
        } //GetInstance

        /// <summary>
        /// Returns an attribute instance with the given value. If internal free list
        /// is empty a new instance is generated.
        /// </summary>
        public static DoubleAttr GetInstance(short initialValue)
        {
            DoubleAttr r = DoubleAttr.GetInstance();
            r.SetNativeShort(initialValue);
            return r;
        } //GetInstance

        /// <summary>
        /// Returns given attribute instance to free stack
        /// </summary>
        public void FreeInstance()
        {
            // The instance is dropped once the pool already holds 20; free each instance only
            // once.
            lock (DoubleAttr.freeArray)
            {// synchronized
                if (DoubleAttr.countFree < DoubleAttr.freeArray.Length) DoubleAttr.freeArray[DoubleAttr.countFree++] = this;
            }//lock - end synchronized
        } //FreeInstance

        /// <summary>
        /// Returns an any dimension array to the free stack.
        /// </summary>
        public static void FreeInstance(object freeCandidate)
        {
            // Anything other than a DoubleAttr or an array of one to three dimensions of
            // DoubleAttr is ignored.
            if (freeCandidate != null)
            {
                Type type = freeCandidate.GetType();
                if (type.IsArray && type.GetElementType() == typeof(DoubleAttr))
                {
                    switch (type.GetArrayRank())
                    {
                        case 3:
                            FreeInstance((DoubleAttr[, ,])freeCandidate);
                            break;
                        case 2:
                            FreeInstance((DoubleAttr[,])freeCandidate);
                            break;
                        case 1:
                            FreeInstance((DoubleAttr[])freeCandidate);
                            break;
                        default:
                            // not handled
                            break;
                    }
                }
                else
                {
                    if (type == typeof(DoubleAttr))
                    {
                        ((DoubleAttr)freeCandidate).FreeInstance();
                    }
                }
            }
        } //FreeInstance

        /// <summary>
        /// Returns an array to the free stack.
        /// </summary>
        public static void FreeInstance(DoubleAttr[] freeCandidate)
        {
            int i;

            // not synchronized
            if (freeCandidate == null) return;

            // Walks downward from the last index, skips nulls and stops when the pool is full.
            lock (DoubleAttr.freeArray)
            {// synchronized
                i = freeCandidate.GetLength(0) - 1;
                while (DoubleAttr.countFree < DoubleAttr.freeArray.Length && i >= 0)
                {
                    if (freeCandidate[i] != null) DoubleAttr.freeArray[countFree++] = freeCandidate[i];
                    i--;
                } //while
            }//lock - end synchronized
        } //FreeInstance

        /// <summary>
        /// Returns an array to the free stack.
        /// </summary>
        private static void FreeInstance(DoubleAttr[,] freeCandidate)
        {
            int i, j;

            // not synchronized
            if (freeCandidate == null) return;

            lock (DoubleAttr.freeArray)
            {// synchronized
                // Every loop level checks capacity, so the walk ends as soon as 20 instances are
                // pooled.
                i = freeCandidate.GetLength(0) - 1;
                while (DoubleAttr.countFree < DoubleAttr.freeArray.Length && i >= 0)
                {
                    j = freeCandidate.GetLength(1) - 1;
                    while (DoubleAttr.countFree < DoubleAttr.freeArray.Length && j >= 0)
                    {
                        if (freeCandidate[i, j] != null) DoubleAttr.freeArray[countFree++] = freeCandidate[i, j];
                        j--;
                    } //while j
                    i--;
                } //while  i
            }//lock - end synchronized
        } //FreeInstance

        /// <summary>
        /// Returns an array to the free stack.
        /// </summary>
        private static void FreeInstance(DoubleAttr[, ,] freeCandidate)
        {
            int i, j, k;

            // not synchronized
            if (freeCandidate == null) return;

            lock (DoubleAttr.freeArray)
            {// synchronized
                // Same capacity-bounded walk in three dimensions.
                i = freeCandidate.GetLength(0) - 1;
                while (DoubleAttr.countFree < DoubleAttr.freeArray.Length && i >= 0)
                {
                    j = freeCandidate.GetLength(1) - 1;
                    while (DoubleAttr.countFree < DoubleAttr.freeArray.Length && j >= 0)
                    {
                        k = freeCandidate.GetLength(2) - 1;
                        while (DoubleAttr.countFree < DoubleAttr.freeArray.Length && k >= 0)
                        {
                            if (freeCandidate[i, j, k] != null) DoubleAttr.freeArray[countFree++] = freeCandidate[i, j, k];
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
            value = GetDefaultValue();
        }

        /// <summary>
        /// Sets the attribute with the given constant value
        /// </summary>
        public void Set(double newValue)
        {
            value = ValueOf(newValue);
        }

        /// <summary>
        /// Sets the attribute with the given native value
        /// </summary>
        public override void SetNativeDouble(double newValue)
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
        /// Returns the correct value of the double.
        /// </summary>
        public static double ToDouble(double value)
        {
            return value;
        }

        /// <summary>
        /// Converts a given value to the native string format
        /// </summary>
        public static string ToString(double value)
        {
            NumberFormatInfo culture = CultureInfo.CurrentCulture.NumberFormat;
            // The "r" round-trip format keeps enough digits to parse back to the same double, but
            // it may use exponent notation, for example "1.5E+20" or "1E-05".
            string valueString = value.ToString("r", culture);
            string upValueString = valueString;
            int index;

            // Rewrites exponent notation into plain digits. NaN and infinity have no 'E' and no
            // separator, so they take the last branch and get a decimal separator and "0" added.
            if ((index = upValueString.IndexOfAny("Ee".ToCharArray())) >= 0)
            {
                string exponent = valueString.Substring(index + 1);
                // Int32.Parse here runs under the current culture, which has to accept the
                // exponent's sign in the form "r" wrote it.
                int scale = Int32.Parse(exponent);
                valueString = valueString.Substring(0, index);
                bool negative = false;
                // The sign is removed before digits are shifted, so that padding and the separator
                // position count digits only; it is added back at the end.
                if (valueString.StartsWith(culture.NegativeSign))
                {
                    negative = true;
                    valueString = valueString.Substring(1);
                }
                else if (valueString.StartsWith(culture.PositiveSign))
                {
                    negative = false;
                    valueString = valueString.Substring(1);
                }
                // Positive exponent: the separator is taken out, zeros are added on the right, and
                // a new separator is placed after scale+1 digits. Example: "1.5E+20" becomes "15",
                // is padded to 22 characters, and "." is inserted at 21, giving
                // 150000000000000000000.0.
                if (scale > 0)
                {
                    // The position arithmetic assumes a one-digit integer part and a one-character
                    // separator.
                    valueString = valueString.Replace(culture.NumberDecimalSeparator, null);
                    valueString = valueString.PadRight(scale + 2, '0');
                    valueString = valueString.Insert(scale + 1, culture.NumberDecimalSeparator);
                }
                else if (scale < 0)
                {
                    // Negative exponent: -scale zeros are added on the left and the separator goes
                    // after the first zero. Example: "1.5E-05" becomes "15", is padded to
                    // "0000015", and becomes "0.000015".
                    valueString = valueString.Replace(culture.NumberDecimalSeparator, null);
                    valueString = valueString.PadLeft(-scale + valueString.Length, '0');
                    valueString = valueString.Insert(1, culture.NumberDecimalSeparator);
                }
                if (negative)
                    valueString = culture.NegativeSign + valueString;
            }
            else if (valueString.IndexOf(culture.NumberDecimalSeparator) == -1)
                valueString = valueString + culture.NumberDecimalSeparator + "0";

            return valueString;
        }

        /// <summary>
        /// Validates the double value of the parameter
        /// </summary>
        public static double ValueOf(double newValue)
        {
            return newValue;
        }

        /// <summary>
        /// Validates the double value of the parameter
        /// </summary>
        public static double ValueOf(long newValue)
        {
            // Conversion from long to double can round values above 2^53, so large longs may lose
            // their lowest digits.
            return newValue;
        }

        /// <summary>
        /// Validates and sets the string value of the parameter
        /// </summary>
        public static double ValueOf(string newValue)
        {
            if (newValue == null)
            {
                throw new ApplicationException("DoubleAttr.ValueOf(string) null parameter");
            }
            try
            {
                // Uses Float and AllowThousands styles, so exponent strings such as "1E5" parse
                // here, unlike in DecimalAttr. Values out of range throw OverflowException on .NET
                // Framework, and that exception is not wrapped.
                return double.Parse(newValue, CultureInfo.CurrentCulture.NumberFormat);
            }
            catch (FormatException)
            {
                throw new ApplicationException("DoubleAttr.ValueOf(string) incorrectly formatted parameter");
            }
        }
    } //DoubleAttr
} //bravavia.gen.vwrt.types
