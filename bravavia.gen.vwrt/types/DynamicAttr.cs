namespace bravavia.gen.vwrt.types {
  using System;
  using System.Text;
  using bravavia.gen.csu.vif;

  //----------------------------------------- file: DynamicAttr.cs

  /// <summary>
  /// The Dynamic Attribute class contains the attribute characteristics for 
  /// all dynamic attribute bytes created in the GEN Map Viewing Architecture (GEN MVA).
  /// </summary>
  ///\addtogroup g_jvwrt_types
  ///@{
  [Serializable]
  public class DynamicAttr : BaseAttr, ICloneable {

    /// <summary>
    /// Display highlighted and base intensity
    /// </summary>
    public const int IntensityError = 1;

    /// <summary>
    /// Display base intensity
    /// </summary>
    public const int IntensityDisplay = 2;

    /// <summary>
    /// Display highlighted
    /// </summary>
    public const int IntensityDetect = 4;

    /// <summary>
    /// Display high intensity
    /// </summary>
    public const int IntensityHigh = 6;

    /// <summary>
    /// Display dark
    /// </summary>
    public const int IntensityDark = 8;

    /// <summary>
    /// Display default color
    /// </summary>
    public const int ColorDefault = -1;

    /// <summary>
    /// Display normal color
    /// </summary>
    public const int ColorNormal = 0;

    /// <summary>
    /// Display blue
    /// </summary>
    public const int ColorBlue = 1;

    /// <summary>
    /// Display red
    /// </summary>
    public const int ColorRed = 2;

    /// <summary>
    /// Display pink
    /// </summary>
    public const int ColorPink = 3;

    /// <summary>
    /// Display green
    /// </summary>
    public const int ColorGreen = 4;

    /// <summary>
    /// Display cyan
    /// </summary>
    public const int ColorCyan = 5;

    /// <summary>
    /// Display yellow
    /// </summary>
    public const int ColorYellow = 6;

    /// <summary>
    /// Display white
    /// </summary>
    public const int ColorWhite = 7;

    /// <summary>
    /// Display normal highlight
    /// </summary>
    public const int HighlightNormal = 0;

    /// <summary>
    /// Display with blinking highlight
    /// </summary>
    public const int HighlightBlink = 1;

    /// <summary>
    /// Display reverse video highlight
    /// </summary>
    public const int HighlightReversevideo = 2;

    /// <summary>
    /// Display with underline highlight
    /// </summary>
    public const int HighlightUnderline = 4;

    /// <summary>
    /// Return a default value of DynamicAttr type.
    /// </summary>
    /// <returns>DynamicAttr default value</returns>
    public static DynamicAttr GetDefaultValue() {
      return GetInstance();
    }

    /// <summary>
    /// Replace attribute, replace the current contents of the screen
    /// </summary>
    private bool replace = true;

    /// <summary>
    /// Intensity attribute
    /// </summary>
    private int intensity = IntensityDisplay;

    /// <summary>
    /// For a screen panel. Signifies that the cursor is in this 
    /// panel. The first serviceable field in a forms panel with 
    /// the cursor set will be the field selected. If no panel 
    /// attribute is set, the field which has the cursor set is used.
    /// </summary>
    protected bool cursor = false;

    /// <summary>
    /// If the field value is numeric.
    /// </summary>
    private bool numeric = false;

    /// <summary>
    /// Modified data tag. Event fires when the user hits enter and the field is modified.
    /// </summary>
    private bool mdt = false;


    /// <summary>
    /// Protect field from receiving user input (panel from selection).
    /// </summary>
    private bool protect = false;

    /// <summary>
    /// True if cursor is present in the panel.
    /// </summary>
    private bool makeCursor = false;

    /// <summary>
    /// Color.
    /// </summary>
    private int color = ColorDefault;

    /// <summary>
    /// Highlight attribute.
    /// </summary>
    private int highlight = HighlightNormal;


    /// <summary>
    /// Pool of at most 20 recycled instances, shared by every thread and guarded by locking the
    /// array itself. Slots 0 to countFree-1 hold free instances, and countFree stays within 0..20.
    /// </summary>
    private static DynamicAttr[] freeArray = new DynamicAttr[20];
    private static int countFree = 0;

    /// <summary>
    /// Creates a new DynamicAttr using the default constructor.
    /// </summary>
    public DynamicAttr() {
      // A new instance gets the same state that Reset gives a pooled one.
      Reset();
    }

    /// <summary>
    /// Creates a new DynamicAttr with the same property values
    /// as in the supplied parameter.
    /// </summary>
    /// <param name="obj">The existing value to use as a basis for a new instance.</param>
    private DynamicAttr(DynamicAttr obj) {
      // Copies every attribute that Set copies.
      Set(obj);
    }

    /// <summary>
    /// Creates a new DynamicAttr that is exactly the same as this instance.
    /// </summary>
    /// <returns>A clone of this instance.</returns>
    public override object Clone() {
      return GetInstance(this);
    }

    /// <summary>
    /// Compares this instance with an object and returns an integer that
    /// indicates whether it occurs before, after, or in the same position 
    /// ina sortd order as the other object.
    /// </summary>
    /// <param name="obj">The object that is to be compared with this instance for order.</param>
    /// <returns>0 indicates the values are equivalent, a negative value indicates that this instance
    /// should be considered before the object supplied; a postive value indicates it should
    /// be considered after the object supplied.</returns>
    public int CompareTo(Object obj) {
      // A null argument sorts this instance after it. Any non-null argument throws.
      if (obj == null) {
        return 1;
      } else {
        throw new System.InvalidCastException("Attempting to compare an object to DynamicAttr failed");
      }
    }

    /// <summary>
    /// Determines if the supplied value is equal to the value of this instance.
    /// </summary>
    /// <param name="obj">The DynamicAttr value to be compared with.</param>
    /// <returns>true if the values are equal.</returns>
    public bool Equals(DynamicAttr obj) {
      // All attributes except makeCursor take part in equality.
      if (obj == null) {
        return false;
      } else if (this.replace == obj.replace &&
                 this.intensity == obj.intensity &&
                 this.cursor == obj.cursor &&
                 this.numeric == obj.numeric &&
                 this.mdt == obj.mdt &&
                 this.protect == obj.protect &&
                 this.color == obj.color &&
                 this.highlight == obj.highlight) {
        return true;
      } else {
        return false;
      }
    }

    /// <summary>
    /// Determines if the supplied object is considered equal to
    /// this instance.
    /// </summary>
    /// <param name="obj">The object to be compared with.</param>
    /// <returns>true if the objects are equal.</returns>
    public override bool Equals(Object obj) {
      // The types must match exactly, so an instance of a subclass is never equal to a
      // DynamicAttr.
      if (obj == null || this.GetType() != obj.GetType()) return false;
      return Equals((DynamicAttr)obj);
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
    /// Returns the replace property's value
    /// </summary>
    /// <returns>true if replace attribute set</returns>
    public bool GetReplace() {
      return this.replace;
    }

    /// <summary>
    /// Returns the intensity property's value
    /// </summary>
    /// <returns>The intensity attribute.</returns>
    public int GetIntensity() {
      return this.intensity;
    }

    /// <summary>
    /// Returns the cursor state for a given panel
    /// </summary>
    /// <returns>true if this panel has the cursor.</returns>
    public bool GetCursor() {
      return this.cursor;
    }

    /// <summary>
    /// Determines if this panel should have the cursor.
    /// </summary>
    /// <returns>true if a cursor should be added.</returns>
    public bool IsMakeCursor() {
      return this.makeCursor;
    }

    /// <summary>
    /// Sets the flag for this panel regarding the use of the cursor.
    /// </summary>
    /// <param name="makeCursor">true if the cursor should be activated.</param>
    public void SetMakeCursor(bool makeCursor) {
      this.makeCursor = makeCursor;
    }

    /// <summary>
    /// Returns the numeric property's value
    /// </summary>
    /// <returns>true if field should receive only numeric input</returns>
    public bool GetNumeric() {
      return this.numeric;
    }

    /// <summary>
    /// Returns the MDT(Modified Data Tag) property's value
    /// </summary>
    /// <returns>true is this input field has been changed.</returns>
    public bool GetMDT() {
      return this.mdt;
    }

    /// <summary>
    /// Returns the protect property's value 
    /// </summary>
    /// <returns>true if attribute protecting field from user input, otherwise false</returns>
    public bool GetProtect() {
      return this.protect;
    }

    /// <summary>
    /// Returns the value of the color attribute
    /// </summary>
    /// <returns>the color attribute.</returns>
    public int GetColor() {
      return this.color;
    }

    /// <summary>
    /// Returns the highlight attribute property's value 
    /// </summary>
    /// <returns>the highlight attribute.</returns>
    public int GetHighlight() {
      return this.highlight;
    }

    /// <summary>
    /// Get the encoded value of the attributes of this instance
    /// as a byte sequence.
    /// </summary>
    /// <returns>an array of byte containing the attributes in encoded form.</returns>
    public byte[] GetBytes() {

      // Lookup tables for the encoding. h turns a flag sum from 0 to 15 into a letter from 'a' to
      // 'p', and i turns a value from 0 to 9 into its ASCII digit.
      char[] h = new char[] { 'a', 'b', 'c', 'd', 'e', 'f', 'g',
                                'h', 'i', 'j', 'k', 'l', 'm', 'n',
                                'o', 'p' };
      char[] i = new char[] { '0', '1', '2', '3', '4', '5', '6', '7',
                                '8', '9' };
      // The result is always 6 bytes. Positions that no attribute writes stay as spaces, so the
      // length never depends on which attributes are set.
      byte[] j = { (byte)' ', (byte)' ', (byte)' ',
                     (byte)' ', (byte)' ', (byte)' ' };

      int p = 0;

      /* 
       * Set intensity, set bit for attach replace, replace value is 0 (false)
       */
      p = this.intensity;
      if (this.replace)
        p++;
      j[0] = (byte)i[p];

      /* 
       * MDT is bit 1 (2**bit 0) value
       * Numeric is bit 2 (2**bit 1) value
       * Protect is bit 3 (2**bit 2) value
       * Cursor is bit 4 (2**bit 3) value
       */
      p = 0;
      if (this.mdt)
        p = p + 1;
      if (this.numeric)
        p = p + 2;
      if (this.protect)
        p = p + 4;
      if (this.cursor)
        p = p + 8;
      j[1] = (byte)h[p];

      // From here p is the next write position rather than a value. Highlight and colour pairs are
      // packed after the two fixed bytes in that order.
      p = 2;

      // Only blink, reverse video and underline write a pair, 'A' followed by the digit. Underline
      // gives "A4". Normal or any other value writes nothing and leaves p at 2.
      switch (this.highlight) {
        case (HighlightBlink):
        case (HighlightReversevideo):
        case (HighlightUnderline):
          j[p] = (byte)('A');
          p++;
          j[p] = (byte)(i[highlight]);
          p++;
          break;
        case (HighlightNormal):
          break;
        default:
          break;
      }

      // The colour pair 'B' plus a digit lands at bytes 2-3 when no highlight pair was written,
      // and at bytes 4-5 otherwise. ColorDefault, ColorNormal and any value outside 1..7 write
      // nothing.
      switch (this.color) {
        case (ColorBlue):
        case (ColorRed):
        case (ColorPink):
        case (ColorGreen):
        case (ColorCyan):
        case (ColorYellow):
        case (ColorWhite):
          j[p] = (byte)('B');
          p++;
          j[p] = (byte)(i[color]);
          p++;
          break;
        case (ColorNormal):
          break;
        default:
          break;
      }

      // With the defaults (replace, intensity 2, no flags) the result is "3a" followed by four
      // spaces. Red with underline gives "3aA4B2".
      return j;
    }

    /// <summary>
    /// Creates an array of the specified DynamicAttr type
    /// </summary>
    /// <param name="size">Number of elements in the array</param>
    /// <returns>an array of DynamicAttr instances</returns>
    public static DynamicAttr[] GetArrayInstance(Int32 size) {

      DynamicAttr[] result = new DynamicAttr[size];
      for (int i = 0; i < size; ++i) {
        result[i] = GetInstance();
      }
      return result;

    }


    /// <summary>
    /// Creates a two dimensional array of the specified DynamicAttr type
    /// </summary>
    /// <param name="size1">Number of elements in first dimension of the array</param>
    /// <param name="size2">Number of elements in second dimension of the array</param>
    /// <returns>A two dimensional array of DynamicAttr instances</returns>
    public static DynamicAttr[,] GetArrayInstance(Int32 size1, Int32 size2) {

      DynamicAttr[,] result = new DynamicAttr[size1, size2];
      for (int i = 0; i < size1; ++i) {
        for (int j = 0; j < size2; ++j) {
          result[i, j] = GetInstance();
        }
      }
      return result;

    }


    /// <summary>
    /// Creates a three dimensional array of the specified DynamicAttr type
    /// </summary>
    /// <param name="size1">Number of elements in first dimension of the array</param>
    /// <param name="size2">Number of elements in second dimension of the array</param>
    /// <param name="size3">Number of elements in third dimension of the array</param>
    /// <returns>A three dimensional array of DynamicAttr instances</returns>
    public static DynamicAttr[,,] GetArrayInstance(Int32 size1, Int32 size2, Int32 size3) {

      DynamicAttr[,,] result = new DynamicAttr[size1, size2, size3];
      for (int i = 0; i < size1; ++i) {
        for (int j = 0; j < size2; ++j) {
          for (int k = 0; k < size3; ++k) {
            result[i, j, k] = GetInstance();
          }
        }
      }
      return result;

    }

    /// <summary>
    /// Creates an array of DynamicAttr with the same property values
    /// as in the supplied array of DynamicAttr.
    /// </summary>
    /// <param name="original">The existing values to use as a basis for new instances.</param>
    /// <returns>An array of DynamicAttr.</returns>
    public static object GetInstance(object original) {
      object result = null;
      if (original != null) {
        System.Type t = original.GetType();
        if (t.IsArray && t.GetElementType() == typeof(DynamicAttr)) {
          // Only ranks 1 to 3 are copied. Any other rank of DynamicAttr array returns null.
          switch (t.GetArrayRank()) {
            case 3:
              result = GetInstance((DynamicAttr[,,])original);
              break;
            case 2:
              result = GetInstance((DynamicAttr[,])original);
              break;
            case 1:
              result = GetInstance((DynamicAttr[])original);
              break;
            default:
              break;
          }
        } else if (t == typeof(DynamicAttr)) {
          result = GetInstance((DynamicAttr)original);
        } else {
          // A null argument returns null. Anything that is neither a DynamicAttr nor an array of
          // it throws.
          throw new System.ApplicationException("Invalid parameter type");
        }
      }

      return result;
    }

    /// <summary>
    /// Creates an array of DynamicAttr with the same property values
    /// as in the supplied array of DynamicAttr.
    /// </summary>
    /// <param name="original">The existing values to use as a basis for new instances.</param>
    /// <returns>An array of DynamicAttr.</returns>
    public static DynamicAttr[] GetInstance(DynamicAttr[] original) {
      if (original == null) {
        return null;
      } else {
        DynamicAttr[] result = new DynamicAttr[original.GetLength(0)];
        // Each element is copied through GetInstance(DynamicAttr), which calls Set. A null element
        // stays null.
        for (int i = original.GetLength(0) - 1; i >= 0; --i) {
          result[i] = original[i] == null ? null : GetInstance(original[i]);
        }
        return result;
      }
    }


    /// <summary>
    /// Creates a 2-dimensional array of DynamicAttr with the same property values
    /// as in the supplied array of DynamicAttr.
    /// </summary>
    /// <param name="original">The existing values to use as a basis for new instances.</param>
    /// <returns>A 2-dimensional array of DynamicAttr.</returns>
    private static DynamicAttr[,] GetInstance(DynamicAttr[,] original) {
      if (original == null) {
        return null;
      } else {
        DynamicAttr[,] result = new DynamicAttr[original.GetLength(0), original.GetLength(1)];
        for (int i = original.GetLength(0) - 1; i >= 0; --i) {
          for (int j = original.GetLength(1) - 1; j >= 0; --j) {
            result[i, j] = original[i, j] == null ? null : GetInstance(original[i, j]);
          }
        }
        return result;
      }
    }


    /// <summary>
    /// Creates a 3-dimensional array of DynamicAttr with the same property values
    /// as in the supplied array of DynamicAttr.
    /// </summary>
    /// <param name="original">The existing values to use as a basis for new instances.</param>
    /// <returns>A 3-dimensional array of DynamicAttr.</returns>
    private static DynamicAttr[,,] GetInstance(DynamicAttr[,,] original) {
      if (original == null) {
        return null;
      } else {
        DynamicAttr[,,] result = new DynamicAttr[original.GetLength(0), original.GetLength(1), original.GetLength(2)];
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
    /// Creates a new of DynamicAttr type.  This will be a
    /// newly allocated object unless one is available for reuse.
    /// See also FreeInstance method.
    /// </summary>
    /// <returns>DynamicAttr with default value</returns>
    public static DynamicAttr GetInstance() {
      DynamicAttr[] a;
      DynamicAttr result;

      // This check runs without the lock so an empty pool costs no locking. It is repeated under
      // the lock because another thread may take the last instance in between.
      if (countFree == 0) {
        return new DynamicAttr();
      }

      lock (a = freeArray) {
        if (countFree == 0) {
          return new DynamicAttr();
        }
        // Take from the top of the stack and clear the slot so the pool holds no reference to an
        // instance in use. Reset makes a reused instance look freshly constructed.
        result = freeArray[--countFree];
        freeArray[countFree] = null;
        result.Reset();
      }
      return result;
    }

    /// <summary>
    /// Creates a new of DynamicAttr type with initial value.
    /// This will be a newly allocated object unless one is
    /// available for reuse.  See also FreeInstance method.
    /// </summary>
    /// <param name="initialValue">DynamicAttr</param>
    /// <returns>DynamicAttr with the value copied from newValue</returns>

    public static DynamicAttr GetInstance(DynamicAttr initialValue) {
      DynamicAttr result;
      // The instance comes from the pool before the copy. If initialValue is null, Set throws
      // after the pooled instance has already been taken.
      result = GetInstance();
      result.Set(initialValue);
      return result;
    }

    /// <summary>
    /// Returns object to pool of reusable objects. This instance should not be
    /// referenced after it has been returned.
    /// See also GetInstance assessor.
    /// </summary>
    public void FreeInstance() {
      DynamicAttr[] a;
      lock (a = freeArray) {
        // When the pool is full the instance is simply not kept, and the garbage collector
        // reclaims it.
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
        if (t.IsArray && t.GetElementType() == typeof(DynamicAttr)) {
          switch (t.GetArrayRank()) {
            case 3:
              FreeInstance((DynamicAttr[,,])freeCandidate);
              break;
            case 2:
              FreeInstance((DynamicAttr[,])freeCandidate);
              break;
            case 1:
              FreeInstance((DynamicAttr[])freeCandidate);
              break;
            default:
              break;
          }
        } else if (t == typeof(DynamicAttr)) {
          ((DynamicAttr)freeCandidate).FreeInstance();
        }
      }
    }

    /// <summary>
    /// Returns objects to pool of reusable objects. These instances should not be
    /// referenced after they have been returned.
    /// See also GetInstance assessor.
    /// </summary>
    /// <param name="freeCandidate">A collection of instances that may be freed.</param>
    public static void FreeInstance(DynamicAttr[] freeCandidate) {
      DynamicAttr[] array;
      if (freeCandidate != null) {
        lock (array = freeArray) {
          // Filling stops as soon as the pool is full, and null elements are skipped. The caller's
          // array still references the freed instances, so its elements must not be used
          // afterwards.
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
    private static void FreeInstance(DynamicAttr[,] freeCandidate) {
      DynamicAttr[] array;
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
    private static void FreeInstance(DynamicAttr[,,] freeCandidate) {
      DynamicAttr[] array;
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
    /// Sets the attribute properties of this instance to the default values.
    /// </summary>
    public override void Reset() {
      // These are the defaults that GetBytes encodes as "3a". makeCursor is not part of the reset.
      this.replace = true;
      this.intensity = IntensityDisplay;
      this.cursor = false;
      this.numeric = false;
      this.mdt = false;
      this.protect = false;
      this.color = ColorDefault;
      this.highlight = DynamicAttr.HighlightNormal;
    }

    /// <summary>
    /// Provide a copy of the supplied parameter.
    /// </summary>
    /// <param name="newValue">Value containing instance properties to be copied from</param>
    public void Set(DynamicAttr newValue) {
      // A null source is rejected before any field changes, so the instance is never left
      // half-copied.
      if (newValue == null) {
        throw new System.ApplicationException("DynamicAttr.Set(DynamicAttr) null parameter");
      }
      this.replace = newValue.replace;
      this.intensity = newValue.intensity;
      this.cursor = newValue.cursor;
      this.numeric = newValue.numeric;
      this.mdt = newValue.mdt;
      this.protect = newValue.protect;
      this.color = newValue.color;
      this.highlight = newValue.highlight;
    }

    /// <summary>
    /// Sets the replace property's value
    /// </summary>
    /// <param name="newValue">The new replace to set</param>
    public void SetReplace(bool newValue) {
      this.replace = newValue;
    }

    /// <summary>
    /// Sets the intensity property's value
    /// </summary>
    /// <param name="newValue">The new intensity to set</param>
    public void SetIntensity(int newValue) {
      this.intensity = newValue;
    }

    /// <summary>
    /// Sets whether this panel is to become a cursor carrier.
    /// </summary>
    /// <param name="newValue">true if panel should be a cursor carrier.</param>
    public void SetCursor(bool newValue) {
      // Without an owner, no other panel's cursor is cleared.
      SetCursor(newValue, null);
    }

    /// <summary>
    /// Sets whether this panel is to become a cursor carrier.
    /// </summary>
    /// <param name="newValue">true if panel should be a cursor carrier.</param>
    /// <param name="viewOwner">The owner of this panel, needed to ensure only one
    /// cursor carrier per view.</param>
    public void SetCursor(bool newValue, IExportView viewOwner) {

      // Give value to local for displaying/logging/testing use
      this.makeCursor = true;

      // Turn off all panels in this view export
      if (viewOwner != null) {
        try {
          // Every public field of the owner whose type is exactly DynamicAttr is told
          // SetCursor(false). This keeps at most one cursor carrier among those fields.
          System.Reflection.FieldInfo[] fields = viewOwner.GetType().GetFields();
          for (int i = 0; i < fields.Length; i++) {
            if (fields[i].FieldType == this.GetType()) {
              fields[i].FieldType.GetMethod("SetCursor", new Type[] { typeof(bool) }).Invoke(fields[i].GetValue(viewOwner), new Object[] { false });
            }
          }
        } catch (Exception ex) {
          // A failure in the reflection step is only logged. The cursor flag below is still
          // assigned.
          System.Console.Error.WriteLine("Exception: " + ex.ToString());
        }
      }

      // This must come after the loop, because this instance can itself be one of the owner's
      // fields and would otherwise be switched back off.
      this.cursor = newValue;
    }

    /// <summary>
    /// Sets whether this field should contain only numeric
    /// data.
    /// </summary>
    /// <param name="newValue">true if the field may only receive numeric data</param>
    public void SetNumeric(bool newValue) {
      this.numeric = newValue;
    }

    /// <summary>
    /// Sets Modified Data Tag
    /// </summary>
    /// <param name="newValue">The new MDT</param>
    public void SetMDT(bool newValue) {
      this.mdt = newValue;
    }

    /// <summary>
    /// Sets whether this field should protect against user input.
    /// </summary>
    /// <param name="newValue">true if the user for this field should be protected</param>
    public void SetProtect(bool newValue) {
      this.protect = newValue;
    }

    /// <summary>
    /// Sets the color attribute.
    /// </summary>
    /// <param name="newValue">The new color attribute value.</param>
    public void SetColor(int newValue) {
      this.color = newValue;
    }

    /// <summary>
    /// Sets the highlight attribute.
    /// </summary>
    /// <param name="newValue">The new highlight attribute value</param>
    public void SetHighlight(int newValue) {
      this.highlight = newValue;
    }


    /// <summary>
    /// Returns a readable string representing the instance.
    /// </summary>
    /// <returns>string containing a readable listing of the property values</returns>
    public override String ToString() {
      return ToString(this);
    }


    /// <summary>
    /// Returns a readable string representing the value supplied.
    /// </summary>
    /// <param name="value">DynamicAttr: the current instance</param>
    /// <returns>string containing a readable listing of all property values</returns>
    public static String ToString(DynamicAttr value) {

      // value must not be null. Each attribute goes on its own line.
      String LineSeparator = Environment.NewLine;
      StringBuilder writer = new StringBuilder();

      writer.Append("DynamicAttr: replace = ")
        .Append(value.replace).Append(LineSeparator);
      writer.Append("             intensity = ")
        .Append(value.intensity).Append(LineSeparator);
      writer.Append("             cursor = ")
        .Append(value.cursor).Append(LineSeparator);
      writer.Append("             numeric = ")
        .Append(value.numeric).Append(LineSeparator);
      writer.Append("             MDT = ")
        .Append(value.mdt).Append(LineSeparator);
      writer.Append("             protect = ")
        .Append(value.protect).Append(LineSeparator);
      writer.Append("             color = ")
        .Append(value.color).Append(LineSeparator);
      writer.Append("             highlight = ")
        .Append(value.highlight).Append(LineSeparator);

      return writer.ToString();
    }

    /// <summary>
    /// This method is designed to be used internally by the
    /// style generator.
    /// </summary>
    /// <param name="newValue">A DynamicAttr instance</param>
    /// <returns>A DynamicAttr instance @exclude</returns>
    public static DynamicAttr ValueOf(DynamicAttr newValue) {
      // Returns the same reference and makes no copy.
      return newValue;
    }

  }
}
///@}
