namespace bravavia.gen.vwrt.types {
  using System;
  using System.Text;
  using bravavia.gen.exits.common;

  //------------------------------------ file: FixedStringAttr.cs

  /// <summary>
  /// Fixed length String Attribute Class. This class is used to contain attribute of type 
  /// X(n) in displayed forms.  X(n) applies only to files (fixed and relative) and indicates a 
  /// position of length 'n' where 'X' may be any character of the PC character set. Numeric values are 
  /// processed as character values with the file attribute X(3) and 3 decimals: 123.  That is the decimal 
  /// points are ignored and values are stored and moved as characters from left to right.  For example 
  /// 123.45 will be moved as 123.4 or 12 in X(3). Use blanks for padding on the right end of the value. 
  /// The value is truncated if larger than the defined attribute.
  /// </summary>
  ///\addtogroup g_jvwrt_types
  ///@{
  [Serializable]
  public class FixedStringAttr : BaseAttr, ICloneable {

    /// <summary>
    /// Return a default value of the instance type.
    /// </summary>
    /// <param name="length">The length of the default value to create.</param>
    /// <returns>string of the specified length filled with spaces " "</returns> 
    public static String GetDefaultValue(Int32 length) {
      // A length of 0 gives an empty string. A negative length makes the String constructor throw.
      return new String(' ', length);
    }

    /// <summary>
    /// Default value used to initialize variables
    /// </summary>
    protected const string DefaultValue = " ";

    /// <summary>
    /// Value
    /// </summary>
    protected string value;

    /// <summary>
    /// Length
    /// </summary>
    private Int16 length;

    /// <summary>
    /// Separate pool of at most 20 instances for this type, following the same locking rules as
    /// DynamicAttr.
    /// </summary>
    private static FixedStringAttr[] freeArray = new FixedStringAttr[20];
    private static int countFree = 0;


    /// <summary>
    /// Creates a new FixedStringAttr using the default constructor.
    /// </summary>
    public FixedStringAttr()
      : base() {
      // The default length is 0, so Reset stores an empty string.
      this.length = 0;
      Reset();
    }

    /// <summary>
    /// Creates a new FixedStringAttr of fixed newLength.
    /// </summary>
    /// <param name="newLength">The fixed newLength of the string.</param>
    private FixedStringAttr(Int16 newLength) {
      // length is set before Reset because Reset pads to it.
      this.length = newLength;
      Reset();
    }

    /// <summary>
    /// Creates a new FixedStringAttr of fixed newLength with a
    /// specific initial value.
    /// </summary>
    /// <param name="initialValue">The value to initialize the string to.</param>
    /// <param name="newLength">The length of the string.</param>
    private FixedStringAttr(string initialValue, Int16 newLength) {
      // length is set before Set, which pads or truncates to it.
      this.length = newLength;
      Set(initialValue);
    }

    /// <summary>
    /// Creates a new FixedStringAttr that is exactly the same as this instance.
    /// </summary>
    /// <returns>A clone of this instance.</returns>
    public override object Clone() {
      // The clone keeps this instance's length and stored value.
      return GetInstance(this.value, this.length);
    }

    /// <summary>
    /// Compares this instance with a ca.gen.vwrt.types.StringAttr and returns an integer that
    /// indicates whether it occurs before, after, or in the same position 
    /// ina sortd order as the other object.
    /// </summary>
    /// <param name="obj">The ca.gen.vwrt.types.StringAttr object that is to be compared with this instance for order.</param>
    /// <returns>0 indicates the values are equivalent, a negative value indicates that this instance
    /// should be considered before the object supplied; a postive value indicates it should
    /// be considered after the object supplied.</returns>
    public int CompareTo(StringAttr obj) {
      // A null argument sorts this instance after it.
      if (obj == null) return 1;

      // Trailing blanks are trimmed on both sides, so "AB" and "AB  " compare as equal. Leading
      // blanks still count.
      String v1 = this.value.TrimEnd(' ');
      String v2 = obj.GetString().TrimEnd(' ');

      return CompareExit.CompareTo(v1, v2);
    }

    /// <summary>
    /// Compares this instance with another instance of this same type and returns an integer that
    /// indicates whether it occurs before, after, or in the same position 
    /// ina sortd order as the other object.
    /// </summary>
    /// <param name="obj">The ca.gen.vwrt.types.FixedStringAttr object that is to be compared with this instance for order.</param>
    /// <returns>0 indicates the values are equivalent, a negative value indicates that this instance
    /// should be considered before the object supplied; a postive value indicates it should
    /// be considered after the object supplied.</returns>
    public int CompareTo(FixedStringAttr obj) {
      if (obj == null) return 1;

      String v1 = this.value.TrimEnd(' ');
      String v2 = obj.value.TrimEnd(' ');

      return CompareExit.CompareTo(v1, v2);
    }

    /// <summary>
    /// Compares this instance with an object of type System.String and returns an integer 
    /// that indicates whether it occurs before, after, or in the same position 
    /// ina sortd order as the other object.
    /// </summary>
    /// <param name="obj">The System.String that is to be compared with this instance for order.</param>
    /// <returns>0 indicates the values are equivalent, a negative value indicates that this instance
    /// should be considered before the object supplied; a postive value indicates it should
    /// be considered after the object supplied.</returns>
    public int CompareTo(string obj) {
      if (obj == null) {
        return 1;
      }

      // The string is wrapped in a pooled StringAttr so the StringAttr comparison rules apply. The
      // wrapper is returned to the pool after comparing.
      StringAttr stringAttr = StringAttr.GetInstance();
      try {
        stringAttr.SetString(obj.ToString());
        int comparison = CompareTo(stringAttr);
        stringAttr.FreeInstance();
        return comparison;
      } catch (System.ApplicationException ) {
        throw new System.InvalidCastException("Attempting to cast object to " +
                                               "FixedStringAttr for CompareTo failed");
      }
    }

    /// <summary>
    /// Compares this instance with an object of the same type or a string
    /// representing the value of same  
    /// and returns an integer that
    /// indicates whether it occurs before, after, or in the same position 
    /// ina sortd order as the other object.
    /// </summary>
    /// <param name="obj">The object that is to be compared with this instance for order, may be of
    ///   type FixedStringAttr or System.String.</param>
    /// <returns>0 indicates the values are equivalent, a negative value indicates that this instance
    /// should be considered before the object supplied; a postive value indicates it should
    /// be considered after the object supplied.</returns>
    public int CompareTo(Object obj) {
      if (obj == null) {
        return 1;
      } else if (this.GetType() == obj.GetType()) {
        return CompareTo((FixedStringAttr)obj);
      } else if (obj is string) {
        return CompareTo((string)obj);
      } else {
        throw new System.InvalidCastException("Attempting to cast object to " +
                                               "FixedStringAttr for CompareTo failed");
      }
    }

    /// <summary>
    /// Determines if the supplied value is equal to the value of this instance.
    /// </summary>
    /// <param name="obj">The ca.gen.vwrt.types.StringAttr value to compare with.</param>
    /// <returns>true if the values are equal.</returns>
    public bool Equals(StringAttr obj) {
      // Equality means comparing equal, so values that differ only in trailing blanks are equal.
      if (obj != null && CompareTo(obj) == 0) {
        return true;
      } else {
        return false;
      }
    }

    /// <summary>
    /// Determines if the supplied value is equal to the value of this instance.
    /// </summary>
    /// <param name="obj">The ca.gen.vwrt.types.FixedStringAttr value to compare with.</param>
    /// <returns>true if the values are equal.</returns>
    public bool Equals(FixedStringAttr obj) {
      if (obj != null && CompareTo(obj) == 0) {
        return true;
      } else {
        return false;
      }
    }

    /// <summary>
    /// Determines if the supplied value is equal to the value of this instance.
    /// </summary>
    /// <param name="obj">The System.String value to compare with.</param>
    /// <returns>true if the values are equal.</returns>
    public bool Equals(string obj) {
      if (obj == null) return false;

      // A string that cannot be wrapped counts as unequal, not as an error.
      StringAttr stringAttr = StringAttr.GetInstance();
      try {
        stringAttr.SetString(obj.ToString());
        bool result = Equals(stringAttr);
        stringAttr.FreeInstance();
        return result;
      } catch (System.ApplicationException ) {
        return false;
      }
    }

    /// <summary>
    /// Determines if the specified object is considered equal to
    /// this instance.
    /// </summary>
    /// <param name="obj">The object to be compared with, may be System.String
    /// if the contents are being tested or an instance of a fixed string attribute,
    /// or of a variable length string attribute.</param>
    /// <returns>true if the contents are considered equal.</returns>
    public override bool Equals(Object obj) {
      // string is tested first. An unsupported type returns false instead of throwing, unlike
      // CompareTo(Object).
      if (obj == null) return false;
      if (obj is string) return Equals((string)obj);
      if (obj is FixedStringAttr) return Equals((FixedStringAttr)obj);
      if (obj is StringAttr) return Equals((StringAttr)obj);
      return false;
    }

    /// <summary>
    /// Calculate a hash value for the instance, used by collection classes 
    /// to provide improved search performance.
    /// </summary>
    /// <returns>a hash value, may not be unique</returns>
    public override int GetHashCode() {
      return base.GetHashCode();
    }

    /// <summary>
    /// Returns the value of the attribute
    /// </summary>
    /// <returns>string containing value of attribute</returns>
    public String Get() {
      // Returns the value padded or cut to the current length, without changing the stored value.
      return ToString(value, length);
    }

    /// <summary>
    /// Creates an array of the specified FixedStringAttr type
    /// </summary>
    /// <param name="size">Number of elements in the array</param>
    /// <param name="newLength">The length of each string in the array</param>
    /// <returns>an array of FixedStringAttr instances</returns>
    public static FixedStringAttr[] GetArrayInstance(Int32 size, Int16 newLength) {

      FixedStringAttr[] result = new FixedStringAttr[size];
      for (int i = 0; i < size; ++i) {
        result[i] = GetInstance(newLength);
      }
      return result;

    }

    /// <summary>
    /// Creates a two dimensional array of the specified FixedStringAttr type
    /// </summary>
    /// <param name="size1">Number of elements in first dimension of the array</param>
    /// <param name="size2">Number of elements in second dimension of the array</param>
    /// <param name="newLength">The length of each string in the array</param>
    /// <returns>A two dimensional array of FixedStringAttr instances</returns>
    public static FixedStringAttr[,] GetArrayInstance(Int32 size1, Int32 size2, Int16 newLength) {

      FixedStringAttr[,] result = new FixedStringAttr[size1, size2];
      for (int i = 0; i < size1; ++i) {
        for (int j = 0; j < size2; ++j) {
          result[i, j] = GetInstance(newLength);
        }
      }
      return result;

    }

    /// <summary>
    /// Creates a three dimensional array of the specified FixedStringAttr type
    /// </summary>
    /// <param name="size1">Number of elements in first dimension of the array</param>
    /// <param name="size2">Number of elements in second dimension of the array</param>
    /// <param name="size3">Number of elements in third dimension of the array</param>
    /// <param name="newLength">The length of each string in the array</param>
    /// <returns>A three dimensional array of FixedStringAttr instances</returns>
    public static FixedStringAttr[,,] GetArrayInstance(Int32 size1, Int32 size2, Int32 size3, Int16 newLength) {

      FixedStringAttr[,,] result = new FixedStringAttr[size1, size2, size3];
      for (int i = 0; i < size1; ++i) {
        for (int j = 0; j < size2; ++j) {
          for (int k = 0; k < size3; ++k) {
            result[i, j, k] = GetInstance(newLength);
          }
        }
      }
      return result;

    }


    /// <summary>
    /// Creates an array of FixedStringAttr with the same property values
    /// as in the supplied array of FixedStringAttr.
    /// </summary>
    /// <param name="original">The existing values to use as a basis for new instances.</param>
    /// <returns>An array of FixedStringAttr.</returns>
    public static object GetInstance(object original) {
      object result = null;
      if (original != null) {
        System.Type t = original.GetType();
        // Ranks other than 1 to 3 return null. Null input returns null, and an unrelated type
        // throws.
        if (t.IsArray && t.GetElementType() == typeof(FixedStringAttr)) {
          switch (t.GetArrayRank()) {
            case 3:
              result = GetInstance((FixedStringAttr[,,])original);
              break;
            case 2:
              result = GetInstance((FixedStringAttr[,])original);
              break;
            case 1:
              result = GetInstance((FixedStringAttr[])original);
              break;
            default:
              break;
          }
        } else if (t == typeof(FixedStringAttr)) {
          result = GetInstance((FixedStringAttr)original);
        } else {
          throw new System.ApplicationException("Invalid parameter type");
        }
      }

      return result;
    }

    /// <summary>
    /// Creates an array of FixedStringAttr with the same property values
    /// as in the supplied array of FixedStringAttr.
    /// </summary>
    /// <param name="original">The existing values to use as a basis for new instances.</param>
    /// <returns>An array of FixedStringAttr.</returns>
    public static FixedStringAttr[] GetInstance(FixedStringAttr[] original) {
      if (original == null) {
        return null;
      } else {
        FixedStringAttr[] result = new FixedStringAttr[original.GetLength(0)];
        for (int i = original.GetLength(0) - 1; i >= 0; --i) {
          // A null element stays null.
          result[i] = original[i] == null ? null : GetInstance(original[i]);
        }
        return result;
      }
    }


    /// <summary>
    /// Creates a 2-dimensional array of FixedStringAttr with the same property values
    /// as in the supplied array of FixedStringAttr.
    /// </summary>
    /// <param name="original">The existing values to use as a basis for new instances.</param>
    /// <returns>A 2-dimensional array of FixedStringAttr.</returns>
    private static FixedStringAttr[,] GetInstance(FixedStringAttr[,] original) {
      if (original == null) {
        return null;
      } else {
        FixedStringAttr[,] result = new FixedStringAttr[original.GetLength(0), original.GetLength(1)];
        for (int i = original.GetLength(0) - 1; i >= 0; --i) {
          for (int j = original.GetLength(1) - 1; j >= 0; --j) {
            result[i, j] = original[i, j] == null ? null : GetInstance(original[i, j]);
          }
        }
        return result;
      }
    }

    /// <summary>
    /// Creates a 3-dimensional array of FixedStringAttr with the same property values
    /// as in the supplied array of FixedStringAttr.
    /// </summary>
    /// <param name="original">The existing values to use as a basis for new instances.</param>
    /// <returns>A 3-dimensional array of FixedStringAttr.</returns>
    private static FixedStringAttr[,,] GetInstance(FixedStringAttr[,,] original) {
      if (original == null) {
        return null;
      } else {
        FixedStringAttr[,,] result = new FixedStringAttr[original.GetLength(0), original.GetLength(1), original.GetLength(2)];
        for (int i = original.GetLength(0) - 1; i >= 0; --i) {
          for (int j = original.GetLength(1) - 1; j >= 0; --j) {
            for (int k = original.GetLength(2) - 1; k >= 0; --k) {
              result[i, j, k] = original[i, j, k] == null ? null : GetInstance(original[i, j, k]);
            }
          }
        }
        return result;
      }
    }


    /// <summary>
    /// Creates a newLength of FixedStringAttr type.  This will be a
    /// newly allocated object unless one is available for reuse.
    /// See also FreeInstance method.
    /// </summary>
    /// <param name="newLength">length of string</param>
    /// <returns>FixedStringAttr with default value</returns>
    public static FixedStringAttr GetInstance(Int16 newLength) {
      FixedStringAttr[] a;
      FixedStringAttr result;

      // Unlocked fast path. It is rechecked under the lock because another thread may empty the
      // pool in between.
      if (countFree == 0) {
        return new FixedStringAttr(newLength);
      }

      lock (a = freeArray) {
        if (countFree == 0) {
          return new FixedStringAttr(newLength);
        }
        // Pop the top entry and clear its slot. The new length is recorded before Reset, which pads
        // to it.
        result = freeArray[--countFree];
        freeArray[countFree] = null;
        result.length = newLength;
        result.Reset();
      }
      return result;
    }


    /// <summary>
    /// Creates a new of FixedStringAttr type with initial value.
    /// This will be a newly allocated object unless one is
    /// available for reuse. See also FreeInstance method.
    /// </summary>
    /// <param name="initialValue">CharAttr</param>
    /// <param name="newLength">length of string</param>
    /// <returns>FixedStringAttr with value of newValue, padded on the right
    /// .with blanks or truncated from the right.</returns>

    public static FixedStringAttr GetInstance(CharAttr initialValue, Int16 newLength) {
      FixedStringAttr result;
      result = GetInstance(newLength);
      result.SetCharAttr(initialValue);
      return result;
    }

    /// <summary>
    /// Creates a new of FixedStringAttr type with initial value
    /// and with the same length as the initial value.
    /// This will be a newly allocated object unless one is
    /// available for reuse. See also FreeInstance method.
    /// </summary>
    /// <param name="initialValue">FixedStringAttr</param>
    /// <returns>FixedStringAttr with value of newValue</returns>

    public static FixedStringAttr GetInstance(FixedStringAttr initialValue) {
      FixedStringAttr result;
      // The copy takes the source's length. A null initialValue fails here before anything is
      // taken from the pool.
      result = GetInstance(initialValue.length);
      result.SetFixedStringAttr(initialValue);
      return result;
    }

    /// <summary>
    /// Creates a new of FixedStringAttr type with initial value.
    /// This will be a newly allocated object unless one is
    /// available for reuse. See also FreeInstance method.
    /// </summary>
    /// <param name="initialValue">FixedStringAttr</param>
    /// <param name="newLength">length of string</param>
    /// <returns>FixedStringAttr with value of newValue, padded on the right
    /// .with blanks or truncated from the right.</returns>

    public static FixedStringAttr GetInstance(FixedStringAttr initialValue, Int16 newLength) {
      FixedStringAttr result;
      // The length given here wins over the source's length. For example, "ABCD" copied with
      // length 2 becomes "AB".
      result = GetInstance(newLength);
      result.SetFixedStringAttr(initialValue);
      return result;
    }

    /// <summary>
    /// Creates a new of FixedStringAttr type with initial value.
    /// This will be a newly allocated object unless one is
    /// available for reuse. See also FreeInstance method.
    /// </summary>
    /// <param name="initialValue">StringAttr</param>
    /// <param name="newLength">length of string</param>
    /// <returns>FixedStringAttr with value of newValue, padded on the right
    /// with blanks or truncated from the right.</returns>

    public static FixedStringAttr GetInstance(StringAttr initialValue, Int16 newLength) {
      FixedStringAttr result;
      result = GetInstance(newLength);
      result.SetStringAttr(initialValue);
      return result;
    }


    /// <summary>
    /// Creates a new of FixedStringAttr type with initial value.
    /// This will be a newly allocated object unless one is
    /// available for reuse. See also FreeInstance method.
    /// </summary>
    /// <param name="initialValue">string</param>
    /// <param name="newLength">length of string</param>
    /// <returns>FixedStringAttr with value of newValue, padded on the right
    /// .with blanks or truncated from the right.</returns>

    public static FixedStringAttr GetInstance(string initialValue, Int16 newLength) {
      FixedStringAttr result;
      result = GetInstance(newLength);
      result.SetString(initialValue);
      return result;
    }

    /// <summary>
    /// Creates a new of FixedStringAttr type with initial value.
    /// This will be a newly allocated object unless one is
    /// available for reuse. See also FreeInstance method.
    /// </summary>
    /// <param name="initialValue">StringBuilder</param>
    /// <param name="newLength">length of string</param>
    /// <returns>FixedStringAttr with value of newValue, padded on the right
    /// .with blanks or truncated from the right.</returns>

    public static FixedStringAttr GetInstance(StringBuilder initialValue, Int16 newLength) {
      FixedStringAttr result;
      result = GetInstance(newLength);
      result.SetStringBuilder(initialValue);
      return result;
    }


    /// <summary>
    /// Returns object to pool of reusable objects. This instance should not be
    /// referenced after it has been returned.
    /// See also GetInstance assessor.
    /// </summary>
    public void FreeInstance() {
      FixedStringAttr[] a;
      lock (a = freeArray) {
        // When the pool is full the instance is dropped and left to the garbage collector.
        if (countFree < freeArray.Length) {
          freeArray[countFree++] = this;
        }
      }
    }

    /// <summary>
    /// Returns objects to pool of reusable objects. These instances should not be
    /// referenced after they have been returned.
    /// See also GetInstance assessor.
    /// </summary>
    /// <param name="freeCandidate">An instance or collection of instances that
    ///                             may be freed.</param>
    public static void FreeInstance(object freeCandidate) {
      if (freeCandidate != null) {
        System.Type t = freeCandidate.GetType();
        if (t.IsArray && t.GetElementType() == typeof(FixedStringAttr)) {
          switch (t.GetArrayRank()) {
            case 3:
              FreeInstance((FixedStringAttr[,,])freeCandidate);
              break;
            case 2:
              FreeInstance((FixedStringAttr[,])freeCandidate);
              break;
            case 1:
              FreeInstance((FixedStringAttr[])freeCandidate);
              break;
            default:
              break;
          }
        } else if (t == typeof(FixedStringAttr)) {
          ((FixedStringAttr)freeCandidate).FreeInstance();
        }
      }
    }

    /// <summary>
    /// Returns objects to pool of reusable objects. These instances should not be
    /// referenced after they have been returned.
    /// See also GetInstance assessor.
    /// </summary>
    /// <param name="freeCandidate">A collection of instances that may be freed.</param>
    public static void FreeInstance(FixedStringAttr[] freeCandidate) {
      FixedStringAttr[] array;
      if (freeCandidate != null) {
        lock (array = freeArray) {
          // Filling stops when the pool is full, and null elements are skipped. The caller's array
          // still references the freed instances.
          for (int i = freeCandidate.GetLength(0) - 1; countFree < freeArray.Length && i >= 0; --i) {
            if (freeCandidate[i] != null) freeArray[countFree++] = freeCandidate[i];
          }
        }
      }
    }

    /// <summary>
    /// Returns objects to pool of reusable objects. These instances should not be
    /// referenced after they have been returned.
    /// See also GetInstance assessor.
    /// </summary>
    /// <param name="freeCandidate">A collection of instances that may be freed.</param>
    private static void FreeInstance(FixedStringAttr[,] freeCandidate) {
      FixedStringAttr[] array;
      if (freeCandidate != null) {
        lock (array = freeArray) {
          for (int i = freeCandidate.GetLength(0) - 1; countFree < freeArray.Length && i >= 0; --i) {
            for (int j = freeCandidate.GetLength(1) - 1; countFree < freeArray.Length && j >= 0; --j) {
              if (freeCandidate[i, j] != null) freeArray[countFree++] = freeCandidate[i, j];
            }
          }
        }
      }
    }

    /// <summary>
    /// Returns objects to pool of reusable objects. These instances should not be
    /// referenced after they have been returned.
    /// See also GetInstance assessor.
    /// </summary>
    /// <param name="freeCandidate">A collection of instances that may be freed.</param>
    private static void FreeInstance(FixedStringAttr[,,] freeCandidate) {
      FixedStringAttr[] array;
      if (freeCandidate != null) {
        lock (array = freeArray) {
          for (int i = freeCandidate.GetLength(0) - 1; countFree < freeArray.Length && i >= 0; --i) {
            for (int j = freeCandidate.GetLength(1) - 1; countFree < freeArray.Length && j >= 0; --j) {
              for (int k = freeCandidate.GetLength(2) - 1; countFree < freeArray.Length && k >= 0; --k) {
                if (freeCandidate[i, j, k] != null) freeArray[countFree++] = freeCandidate[i, j, k];
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Returns attribute as a StringBuilder.
    /// </summary>
    /// <returns>StringBuilder with value of attribute</returns>

    public override StringBuilder GetStringBuilder() {
      // Returns a new builder each time, so changing it does not affect this instance.
      return new StringBuilder(ToString(value, length));
    }

    /// <summary>
    /// Resets the attribute to its default value (' ')
    /// </summary>

    public override void Reset() {
      // Depends on length already being set. A length of 3 gives three blanks.
      this.value = GetDefaultValue(this.length);
    }

    /// <summary>
    /// Sets the value of the attribute. If attribute is longer than current
    /// newLength, then truncate as required.
    /// </summary>
    /// <param name="newValue">The new value</param>
    public void Set(String newValue) {
      this.value = ValueOf(newValue, this.length);
    }

    /// <summary>
    /// Sets the value of the attribute. If attribute is longer than current
    /// newLength, then truncate as required.
    /// </summary>
    /// <param name="newValue">The new value</param>
    public override void SetString(String newValue) {
      this.value = ValueOf(newValue, this.length);
    }

    /// <summary>
    /// Sets the value of the attribute. If attribute is longer than current
    /// newLength, then truncate as required.
    /// </summary>
    /// <param name="newValue">The new value - may not be null</param>
    public void Set(StringBuilder newValue) {
      // Null is rejected before the stored value changes.
      if (newValue == null) {
        throw new System.ApplicationException("FixedStringAttr.Set(StringBuilder) null parameter");
      }

      this.value = ValueOf(newValue.ToString(), this.length);
    }

    /// <summary>
    /// Sets the value of the attribute. If attribute is longer than current
    /// newLength, then truncate as required.
    /// </summary>
    /// <param name="newValue">The new value</param>
    public override void SetNativeChar(System.Char newValue) {
      // A single character is padded. 'X' with length 3 gives "X  ", and with length 0 it gives
      // "".
      this.value = ValueOf(newValue, this.length);
    }

    /// <summary>
    /// Returns a String representing the current value
    /// </summary>
    /// <returns>string containing value of this instance</returns>
    public override string ToString() {
      // Returns the stored value as it is, with no re-padding, unlike Get.
      return this.value;
    }

    /// <summary>
    /// Returns a String representing the specified value.
    /// </summary>
    /// <param name="value">string to use as basis for return value</param>
    /// <param name="length">number of characters in the string returned</param>
    /// <returns>string representation of value</returns>
    public static String ToString(String value, Int32 length) {
      return ValueOf(value, length);
    }


    /// <summary>
    /// This method is designed to be used internally by the
    /// style generator.
    /// </summary>
    /// <param name="newValue">char value</param>
    /// <param name="length">The number of characters in the resulting string</param>
    /// <returns>String resulting from the conversion @exclude</returns>
    public static String ValueOf(System.Char newValue, Int32 length) {
      return ValueOf(newValue.ToString(), length);
    }

    /// <summary>
    /// This method is designed to be used internally by the
    /// style generator.
    /// </summary>
    /// <param name="newValue">string value</param>
    /// <param name="length">The number of characters in the resulting string</param>
    /// <returns>String resulting from the conversion @exclude</returns>
    public static String ValueOf(String newValue, Int32 length) {

      // The result is always exactly length characters. "ABCDE" with length 3 gives "ABC", and
      // "AB" with length 4 gives "AB  ". A null input throws ApplicationException.
      String result = newValue;
      if (newValue == null) {
        throw new System.ApplicationException("FixedStringAttr.ValueOf(string, int) null parameter");
      }
      // Truncation keeps the leftmost characters, and padding adds blanks on the right. A string
      // that already has the right length is returned unchanged.
      if (result.Length > length) {
        result = result.Substring(0, length);
      } else if (result.Length < length) {
        result = result.PadRight(length);
      }
      return result;

    }

  }

}
///@}
