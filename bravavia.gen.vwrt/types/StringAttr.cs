//******************************************************************************
//
// C#
// REP ID: StringAttr V20600000
// DESCRIPTION: A value holding class for type: StringAttr
//******************************************************************************

using System;
using System.Text;
using bravavia.gen.vwrt;
using bravavia.gen.exits.common;

namespace bravavia.gen.vwrt.types {

	/// <summary>
	/// Class that contains StringAttr type value holder.
	/// </summary>
	[Serializable]
	public class StringAttr : BaseAttr, System.ICloneable {
		/// <summary>
		/// Reset and GetDefaultValue return this, so a new or reset instance holds an empty string,
		/// never null.
		/// </summary>
		protected const string DefaultValue = "";

		/// <summary>
		/// Thread safe free instance object array.  At max capacity there are 20 free instances of objects.
		///
		/// countFree contains the count of free instances, and is only changed while the array is locked
		///                so that no other thread gets the same free instance.
		/// </summary>
		private static int countFree = 0;
		/// <summary>
		/// The pool holds at most 20 spare instances; frees beyond that are dropped and left to the
		/// garbage collector.
		/// </summary>
		private static StringAttr[] freeArray = new StringAttr[20];

		/// <summary>
		/// Field containing the Attribute's data value.
		/// </summary>
		protected string value;
		/// <summary>
		/// Maximum number of characters kept by ValueOf(String, short); -1 disables truncation. The
		/// constructors taking an initial value convert it with ValueOf(String), which passes -1,
		/// so the stored length is not applied to that first value.
		/// </summary>
		private short length;

		/// <summary>
		/// Get Default value for this attribute type.
		/// </summary>
		/// <returns>Returns default value, an empty string</returns>
		public static string GetDefaultValue() {
			return DefaultValue;
		}

		/// <summary>
		/// Default constructor for the StringAttr class.
		/// </summary>
		public StringAttr() : base() {
			// A length of -1 means no truncation; ValueOf only cuts when the length is not -1.
			length = -1;
			this.Reset();
		}

		/// <summary>
		/// Constructor for the StringAttr class with length to truncate.
		/// </summary>
		/// <param name="newLength">New length to truncate</param>
		public StringAttr(short newLength) : base() {
			this.length = newLength;
			this.Reset();
		}

		/// <summary>
		/// Constructor for the StringAttr class with initial value.
		/// </summary>
		/// <param name="initialValue">Initial value</param>
		protected StringAttr(String initialValue) : base() {
			this.length = -1;
			this.value = ValueOf(initialValue);
		}

		/// <summary>
		/// Constructor for the StringAttr class with initial value with length to truncate.
		/// </summary>
		/// <param name="initialValue">Initial value</param>
		/// <param name="newLength">New length to truncate</param>
		protected StringAttr(String initialValue, short newLength) : base() {
			this.length = newLength;
			this.value = ValueOf(initialValue);
		}

		/// <summary>
		/// Implementing C# interface ICloneable to create a clone
		/// </summary>
		public override Object Clone() {
			// The clone is taken from the pool through GetInstance(String), which passes a length
			// of -1, so the clone does not keep this instance's truncation length.
			return GetInstance(value);
		}

		/// <summary>
		/// CompareTo method to compare a StringAttr object.
		/// </summary>
		/// <param name="obj">obj A StringAttr to compare</param>
		/// <returns>Returns 0, 1 or -1 if the value is equal, greater or less then the compared string, null returns 1</returns>
		public int CompareTo(StringAttr obj) {
			if (obj == null) return 1;
			// Ordering is delegated to CompareExit on the plain string values, so any collation
			// rules live there rather than in this class.
			return CompareExit.CompareTo(this.Get(), obj.Get());
		}

		/// <summary>
		/// CompareTo method to compare a FixedStringAttr object.
		/// </summary>
		/// <param name="obj">obj A FixedStringAttr to compare</param>
		/// <returns>Returns 0, 1 or -1 if the value is equal, greater or less then the compared string, null returns 1</returns>
		public int CompareTo(FixedStringAttr obj) {
			if (obj == null) return 1;
			return CompareExit.CompareTo(this.Get(), obj.Get());
		}

		/// <summary>
		/// CompareTo method to compare a String object.
		/// </summary>
		/// <param name="obj">obj A String to compare</param>
		/// <returns>Returns 0, 1 or -1 if the value is equal, greater or less then the compared string, null returns 1</returns>
		public int CompareTo(String obj) {
			if (obj == null) {
				return 1;
			}
			// The string is wrapped in a pooled temporary so the comparison goes through the same
			// StringAttr path. The temporary is returned to the pool only when the comparison
			// succeeds; if it throws, the temporary is abandoned and the exception is reported as
			// an InvalidCastException.
			StringAttr tempAttr = GetInstance();
			try {
				tempAttr.Set(obj.ToString());
				int i = this.CompareTo(tempAttr);
				tempAttr.FreeInstance();
				return i;
			} catch (Exception) {
				throw new System.InvalidCastException("Attempting to cast object to StringAttr for CompareTo failed");
			}
		}

		/// <summary>
		/// CompareTo method to compare a generic object.
		/// </summary>
		/// <param name="obj">obj An Object to compare</param>
		/// <returns>Returns 0, 1 or -1 if the value is equal, greater or less then the compared value, null returns 1</returns>
		public int CompareTo(Object obj) {
			if (obj == null) {
				return 1;
			} else if (this.GetType() == obj.GetType()) {
				return this.CompareTo((StringAttr)obj);
			} else if (obj is String) {
				return this.CompareTo((String)obj);
			}
			else {
				throw new System.InvalidCastException("Attempting to cast object to StringAttr for CompareTo failed");
			}
		}

		/// <summary>
		/// Equals method to compare a StringAttr object.
		/// </summary>
		/// <param name="obj">obj A StringAttr to compare</param>
		/// <returns>Returns true or false if the value is equal or not equal</returns>
		public bool Equals(StringAttr obj) {
			if (obj != null && this.CompareTo(obj) == 0) {
				return true;
			} else {
				return false;
			}
		}

		/// <summary>
		/// Equals method to compare a FixedStringAttr object.
		/// </summary>
		/// <param name="obj">obj A FixedStringAttr to compare</param>
		/// <returns>Returns true or false if the value is equal or not equal</returns>
		public bool Equals(FixedStringAttr obj) {
			if (obj != null && this.CompareTo(obj) == 0) {
				return true;
			} else {
				return false;
			}
		}

		/// <summary>
		/// Equals method to compare a String object.
		/// </summary>
		/// <param name="obj">obj A String to compare</param>
		/// <returns>Returns true or false if the value is equal or not equal</returns>
		public bool Equals(String obj) {
			if (obj == null) return false;
			// The temporary is pooled and created with no truncation, so the full string is
			// compared. Any exception while setting or comparing yields false rather than
			// propagating.
			StringAttr tempAttr = GetInstance();
			try {
				tempAttr.Set(obj.ToString());
				bool i = this.Equals(tempAttr);
				tempAttr.FreeInstance();
				return i;
			} catch (Exception) {
				return false;
			}
		}

		/// <summary>
		/// Equals method to compare a generic object.
		/// There is an overloaded Equals method for comparing to *StringAttr*, *FixedStringAttr* or *String*.
		/// The overloaded Equals method should be preferred wherever possible.
		/// </summary>
		/// <param name="obj">obj An Object to compare</param>
		/// <returns>Returns true or false if the value is equal or not equal</returns>
		public override Boolean Equals(Object obj) {
			if (obj == null) return false;
			else if (obj is String) return this.Equals((String) obj);
			else if (obj is StringAttr) return this.Equals((StringAttr) obj);
			else if (obj is FixedStringAttr) return this.Equals((FixedStringAttr) obj);
			else return false;
		}

		/// <summary>
		/// Overridden C# GetHashCode method when Equals is overridden, returns the hash
		/// of the string value, should not be used as part of the logic
		/// of equality
		/// </summary>
		public override int GetHashCode() {
			// The hash is taken from the string value without its trailing blanks, which Equals
			// ignores, so instances holding the same value hash alike.
			return Get().TrimEnd(' ').GetHashCode();
		}

		/// <summary>
		/// Method to return the attribute's value as a .NET string
		/// </summary>
		public String Get() {
			return ToString(this.value);
		}

		/// <summary>
		/// Factory method that returns a new copy of an array of StringAttr objects of length size.
		/// </summary>
		/// <param name="size">The size of the array (for example 3 in a 3 element array)</param>
		/// <returns>Returns a new copy of the StringAttr array</returns>
		public static StringAttr[] GetArrayInstance(int size) {
			return GetArrayInstance(size, (short)-1);
		}

		/// <summary>
		/// Factory method that returns a new copy of an array of StringAttr objects of length sizes with new length to truncate.
		/// </summary>
		/// <param name="size">The size of the array (for example 3 in a 3 element array)</param>
		/// <param name="newLength">New length to truncate</param>
		/// <returns>Returns a new copy of the StringAttr array</returns>
		public static StringAttr[] GetArrayInstance(int size, short newLength) {
			StringAttr[] newInstance = new StringAttr[size];

			for (int i = 0; i < size; i++) {
				newInstance[i] = GetInstance(newLength);
			}
			return newInstance;
		}

		/// <summary>
		/// Factory method that returns a new copy of an array of StringAttr objects of lengths size1 by size2
		/// </summary>
		/// <param name="size1">The first dimension size of the array</param>
		/// <param name="size2">The second dimension size of the array</param>
		/// <returns>Returns a new copy of the StringAttr array</returns>
		public static StringAttr[,] GetArrayInstance(int size1, int size2) {
			return GetArrayInstance(size1, size2, (short)-1);
		}

		/// <summary>
		/// Factory method that returns a new copy of an array of StringAttr objects of lengths size1 by size2 with new length to truncate.
		/// </summary>
		/// <param name="size1">The first dimension size of the array</param>
		/// <param name="size2">The second dimension size of the array</param>
		/// <param name="newLength">New length to truncate</param>
		/// <returns>Returns a new copy of the StringAttr array</returns>
		public static StringAttr[,] GetArrayInstance(int size1, int size2, short newLength) {
			StringAttr[,] newInstance = new StringAttr[size1,size2];

			for (int i = 0; i < size1; i++) {
				for (int j = 0; j < size2; j++) {
					newInstance[i,j] = GetInstance(newLength);
				}
			}
			return newInstance;
		}

		/// <summary>
		/// Factory method that returns a new copy of an instance or an array of instance of StringAttr objects of unknown dimension.
		/// </summary>
		/// <param name="original">The original StringAttr object to copy</param>
		/// <returns>Returns a new copy of the StringAttr array</returns>
		public static Object GetInstance(Object original) {
			Object newInstance = null;

			if (original != null) {

				Type originalType = original.GetType();

				// Only arrays whose element type is exactly StringAttr are copied. Arrays of any
				// other rank fall through the switch and return null, as does a null argument; any
				// other non-array type throws.
				if (originalType.IsArray && originalType.GetElementType() == typeof(StringAttr)) {
					switch (originalType.GetArrayRank()) {
					case 3:
						newInstance = GetInstance((StringAttr[,,]) original);
						break;
					case 2:
						newInstance = GetInstance((StringAttr[,]) original);
						break;
					case 1:
						newInstance = GetInstance((StringAttr[]) original);
						break;
					}
				} else if (originalType == typeof(StringAttr)) {
					newInstance = GetInstance((StringAttr) original);
				} else {
					throw new System.ApplicationException("Invalid parameter type");
				}
			}
			return newInstance;
		}

		/// <summary>
		/// Factory method that returns a new copy of an array of StringAttr objects an exact copy of the original.
		/// </summary>
		/// <param name="original">The original StringAttr array to copy</param>
		/// <returns>Returns a new copy of the elements in the StringAttr array</returns>
		public static StringAttr[] GetInstance(StringAttr[] original) {
			if (original == null) {
				return null;
			}
			StringAttr[] newInstance = new StringAttr[original.GetLength(0)];

			// Each element is copied through GetInstance(StringAttr), so the copies come from the
			// pool and carry no truncation length. A null element stays null.
			for (int i = original.GetLength(0)-1; i >= 0; i--) {
				newInstance[i] = original[i] == null ? null : GetInstance(original[i]);
			}
			return newInstance;
		}

		/// <summary>
		/// Factory method that returns a new copy of a 2 dimensional array of StringAttr objects an exact copy of the original.
		/// </summary>
		/// <param name="original">The original StringAttr 2 dimensional array to copy</param>
		/// <returns>Returns a new copy of the elements in the StringAttr 2 dimensional array</returns>
		private static StringAttr[,] GetInstance(StringAttr[,] original) {
			if (original == null) {
				return null;
			}
			StringAttr[,] newInstance = new StringAttr[original.GetLength(0), original.GetLength(1)];

			for (int i = original.GetLength(0)-1; i >= 0; i--) {
				for (int j = original.GetLength(1)-1; j >= 0; j--) {
					newInstance[i,j] = original[i,j] == null ? null : GetInstance(original[i,j]);
				}
			}
			return newInstance;
		}

		/// <summary>
		/// Factory method that returns a new copy of a 3 dimensional array of StringAttr objects an exact copy of the original.
		/// </summary>
		/// <param name="original">The original StringAttr 3 dimensional array to copy</param>
		/// <returns>Returns a new copy of the elements in the StringAttr 3 dimensional array</returns>
		private static StringAttr[,,] GetInstance(StringAttr[,,] original) {
			if (original == null) {
				return null;
			}
			StringAttr[,,] newInstance = new StringAttr[original.GetLength(0), original.GetLength(1), original.GetLength(2)];

			for (int i = original.GetLength(0)-1; i >= 0; i--) {
				for (int j = original.GetLength(1)-1; j >= 0; j--) {
					for (int k = original.GetLength(2)-1; k >= 0; k--) {
						newInstance[i,j,k] = original[i,j,k] == null ? null : GetInstance(original[i,j,k]);
					}
				}
			}
			return newInstance;
		}

		/// <summary>
		/// Factory method that returns a new copy of an array of StringAttr objects of lengths size1 by size2 by size3
		/// </summary>
		/// <param name="size1">The first dimension size of the array</param>
		/// <param name="size2">The second dimension size of the array</param>
		/// <param name="size3">The third dimension size of the array</param>
		/// <returns>Returns a new copy of the StringAttr array</returns>
		public static StringAttr[,,] GetArrayInstance(int size1, int size2, int size3) {
			return GetArrayInstance(size1, size2, size3, -1);
		}

		/// <summary>
		/// Factory method that returns a new copy of an array of StringAttr objects of lengths size1 by size2 by size3 with new length to truncate.
		/// </summary>
		/// <param name="size1">The first dimension size of the array</param>
		/// <param name="size2">The second dimension size of the array</param>
		/// <param name="size3">The third dimension size of the array</param>
		/// <param name="newLength">New length to truncate</param>
		/// <returns>Returns a new copy of the StringAttr array</returns>
		public static StringAttr[,,] GetArrayInstance(int size1, int size2, int size3, short newLength) {
			StringAttr[,,] newInstance = new StringAttr[size1,size2,size3];

			for (int i = 0; i < size1; i++) {
				for (int j = 0; j < size2; j++) {
					for (int k = 0; k < size3; k++) {
						newInstance[i,j,k] = GetInstance(newLength);
					}
				}
			}
			return newInstance;
		}

		/// <summary>
		/// Factory method that returns a new copy of the StringAttr class.
		/// </summary>
		/// <returns>Returns a new copy of the StringAttr class</returns>
		public static StringAttr GetInstance() {
			return GetInstance((short)-1);
		}

		/// <summary>
		/// Factory method that returns a new copy of the StringAttr class with new length to truncate.
		/// </summary>
		/// <param name="newLength">New length to truncate</param>
		/// <returns>Returns a new copy of the StringAttr class</returns>
		public static StringAttr GetInstance(short newLength) {
			// This first check runs without the lock as a fast path. Because countFree can change
			// before the lock is taken, it is tested again inside the lock before an instance is
			// taken.
			if (countFree == 0) {
				return new StringAttr(newLength);
			}
			lock (freeArray) {
				if (countFree == 0) {
					return new StringAttr(newLength);
				}
				// Pre-decrement takes the top slot, and clearing that slot stops the pool from
				// holding a reference to an instance that is now in use. The length is set before
				// Reset so the reused instance behaves like a new one built with newLength.
				StringAttr newInstance = freeArray[--countFree];
				freeArray[countFree] = null;
				newInstance.length = newLength;
				newInstance.Reset();
				return newInstance;
			}
		}

		/// <summary>
		/// Factory method that returns a new copy of the StringAttr class with an initial value.
		/// </summary>
		/// <param name="initialValue">Initial value</param>
		/// <returns>Returns a new instance of the StringAttr class</returns>
		public static StringAttr GetInstance(CharAttr initialValue) {
			return GetInstance(initialValue, -1);
		}

		/// <summary>
		/// Factory method that returns a new copy of the StringAttr class with an initial value with new length to truncate.
		/// </summary>
		/// <param name="initialValue">Initial value</param>
		/// <param name="newLength">New length to truncate</param>
		/// <returns>Returns a new instance of the StringAttr class</returns>
		public static StringAttr GetInstance(CharAttr initialValue, short newLength) {
			StringAttr newInstance = GetInstance(newLength);
			newInstance.SetCharAttr(initialValue);
			return newInstance;
		}

		/// <summary>
		/// Factory method that returns a new copy of the StringAttr class with an initial value.
		/// </summary>
		/// <param name="initialValue">Initial value</param>
		/// <returns>Returns a new instance of the StringAttr class</returns>
		public static StringAttr GetInstance(StringAttr initialValue) {
			return GetInstance(initialValue, -1);
		}

		/// <summary>
		/// Factory method that returns a new copy of the StringAttr class with an initial value with new length to truncate.
		/// </summary>
		/// <param name="initialValue">Initial value</param>
		/// <param name="newLength">New length to truncate</param>
		/// <returns>Returns a new instance of the StringAttr class</returns>
		public static StringAttr GetInstance(StringAttr initialValue, short newLength) {
			StringAttr newInstance = GetInstance(newLength);
			newInstance.SetStringAttr(initialValue);
			return newInstance;
		}

		/// <summary>
		/// Factory method that returns a new copy of the StringAttr class with an initial value.
		/// </summary>
		/// <param name="initialValue">Initial value</param>
		/// <returns>Returns a new instance of the StringAttr class</returns>
		public static StringAttr GetInstance(FixedStringAttr initialValue) {
			return GetInstance(initialValue, -1);
		}

		/// <summary>
		/// Factory method that returns a new copy of the StringAttr class with an initial value with new length to truncate.
		/// </summary>
		/// <param name="initialValue">Initial value</param>
		/// <param name="newLength">New length to truncate</param>
		/// <returns>Returns a new instance of the StringAttr class</returns>
		public static StringAttr GetInstance(FixedStringAttr initialValue, short newLength) {
			StringAttr newInstance = GetInstance(newLength);
			newInstance.SetFixedStringAttr(initialValue);
			return newInstance;
		}

		/// <summary>
		/// Factory method that returns a new copy of the StringAttr class with an initial value.
		/// </summary>
		/// <param name="initialValue">Initial value</param>
		/// <returns>Returns a new instance of the StringAttr class</returns>
		public static StringAttr GetInstance(String initialValue) {
			return GetInstance(initialValue, -1);
		}

		/// <summary>
		/// Factory method that returns a new copy of the StringAttr class with an initial value with new length to truncate.
		/// </summary>
		/// <param name="initialValue">Initial value</param>
		/// <param name="newLength">New length to truncate</param>
		/// <returns>Returns a new instance of the StringAttr class</returns>
		public static StringAttr GetInstance(String initialValue, short newLength) {
			StringAttr newInstance = GetInstance(newLength);
			newInstance.Set(initialValue);
			return newInstance;
		}

		/// <summary>
		/// Factory method that returns a new copy of the StringAttr class with an initial value.
		/// </summary>
		/// <param name="initialValue">Initial value</param>
		/// <returns>Returns a new instance of the StringAttr class</returns>
		public static StringAttr GetInstance(StringBuilder initialValue) {
			return GetInstance(initialValue, -1);
		}

		/// <summary>
		/// Factory method that returns a new copy of the StringAttr class with an initial value with new length to truncate.
		/// </summary>
		/// <param name="initialValue">Initial value</param>
		/// <param name="newLength">New length to truncate</param>
		/// <returns>Returns a new instance of the StringAttr class</returns>
		public static StringAttr GetInstance(StringBuilder initialValue, short newLength) {
			StringAttr newInstance = GetInstance(newLength);
			newInstance.SetStringBuilder(initialValue);
			return newInstance;
		}

		/// <summary>
		/// Implementing method to add the current instance to the free object list, done when cloned version of the object has expired.
		/// </summary>
		public void FreeInstance() {
			// No check prevents the same instance from being added twice, and nothing stops a
			// caller from still using it after it is freed. Once a second GetInstance hands it out
			// again, both holders share one object, so callers must free an instance only once and
			// stop using it afterwards.
			lock (freeArray) {
				if (countFree < freeArray.Length) {
					freeArray[countFree++] = this;
				}
			}
		}

		/// <summary>
		/// Static implementing method to add the passed instance to the free object list, done when cloned version of the object has expired.
		/// </summary>
		public static void FreeInstance(Object freeCandidate) {
			if (freeCandidate != null) {

				Type objectType = freeCandidate.GetType();

				// Only exact StringAttr instances and StringAttr arrays of rank 1 to 3 are pooled;
				// any other object is ignored without error.
				if (objectType.IsArray && objectType.GetElementType() == typeof(StringAttr)) {
					switch (objectType.GetArrayRank()) {
					case 3:
						FreeInstance((StringAttr[,,]) freeCandidate);
						break;
					case 2:
						FreeInstance((StringAttr[,]) freeCandidate);
						break;
					case 1:
						FreeInstance((StringAttr[]) freeCandidate);
						break;
					}
				} else if (objectType == typeof(StringAttr)) {
					((StringAttr) freeCandidate).FreeInstance();
				}
			}
		}

		/// <summary>
		/// Frees an array instance of StringAttr instances.
		/// </summary>
		/// <param name="freeCandidate">The StringAttr array to be freed</param>
		public static void FreeInstance(StringAttr[] freeCandidate) {
			if (freeCandidate == null) return;
			lock (freeArray) {
				// Elements are taken from the end, and the loop stops as soon as the pool is full,
				// so in a large array only the last ones are kept. Null elements are skipped. The
				// array itself is not cleared, so it still refers to instances that may be handed
				// out again.
				for (int i = freeCandidate.GetLength(0)-1; countFree < freeArray.Length && i >= 0; i--) {
					if (freeCandidate[i] != null) freeArray[countFree++] = freeCandidate[i];
				}
			}
		}

		/// <summary>
		/// Frees an array instance of StringAttr instances.
		/// </summary>
		/// <param name="freeCandidate">The StringAttr array to be freed</param>
		private static void FreeInstance(StringAttr[,] freeCandidate) {
			if (freeCandidate == null) return;
			lock (freeArray) {
				// The pool capacity is checked at every nesting level so both loops stop once 20
				// instances are held.
				for (int j, i = freeCandidate.GetLength(0)-1; countFree < freeArray.Length && i >= 0; i--) {
					for (j = freeCandidate.GetLength(1)-1; countFree < freeArray.Length && j >= 0; j--) {
						if (freeCandidate[i,j] != null) freeArray[countFree++] = freeCandidate[i,j];
					}
				}
			}
		}

		/// <summary>
		/// Frees an array instance of StringAttr instances.
		/// </summary>
		/// <param name="freeCandidate">The StringAttr array to be freed</param>
		private static void FreeInstance(StringAttr[,,] freeCandidate) {
			if (freeCandidate == null) return;
			lock (freeArray) {
				// Each loop checks the pool capacity so that all three levels stop once the pool
				// is full.
				for (int k, j, i = freeCandidate.GetLength(0)-1; countFree < freeArray.Length && i >= 0; i--) {
					for (j = freeCandidate.GetLength(1)-1; countFree < freeArray.Length && j >= 0; j--) {
						for (k = freeCandidate.GetLength(2)-1; countFree < freeArray.Length && k >= 0; k--) {
							if (freeCandidate[i,j,k] != null) freeArray[countFree++] = freeCandidate[i,j,k];
						}
					}
				}
			}
		}

		/// <summary>
		/// Reset the attribute's value to it's default.
		/// </summary>
		public override void Reset() {
			value = GetDefaultValue();
		}

		/// <summary>
		/// Method to set the attribute's value as a .NET string
		/// </summary>
		/// <param name="newValue">
		/// </param>
		public void Set(String newValue) {
			// ValueOf(String) throws ApplicationException on null and applies no truncation, so
			// this setter ignores the length field.
			this.value = ValueOf(newValue);
		}

		/// <summary>
		/// Method to set the attribute's value as a .NET string
		/// </summary>
		public override void SetString(String newValue) {
			this.value = ValueOf(newValue);
		}

		/// <summary>
		/// Method to set the attribute's value as a .NET char
		/// </summary>
		public override void SetNativeChar(char newValue) {
			this.value = ValueOf(newValue);
		}

		/// <summary>
		/// Method to return the attribute's value as a .NET string
		/// </summary>
		/// <returns>Returns the value contained in this instance as a .NET String instance</returns>
		public override String ToString() {
			return ToString(this.value);
		}

		/// <summary>
		/// Implementing method to create a new string according to a String parameter
		/// </summary>
		/// <param name="value">
		/// The .NET string to create the return value
		/// </param>
		/// <returns>
		/// Returns a new .NET string based upon the parameter String
		/// </returns>
		public static String ToString(String value) {
			return ValueOf(value);
		}

		/// <summary>
		/// Implementing method to create a new string according to a character parameter
		/// </summary>
		/// <param name="newValue">
		/// Character representation of a new .NET string instance to create
		/// </param>
		/// <returns>
		/// Returns a new .NET string based upon the character parameter
		/// </returns>
		public static String ValueOf(char newValue) {
			// The single character is turned into a one-character string and passed on with -1, so
			// it is never truncated.
			StringBuilder sb = new StringBuilder();
			sb.Append(newValue);
			return ValueOf(sb.ToString(), -1);
		}

		/// <summary>
		/// Implementing method to create a new string according to a character parameter in length
		/// </summary>
		/// <param name="newValue">
		/// Character representation of a new string instance to create
		/// </param>
		/// <param name="length">
		/// Length of the new .NET string instance to return
		/// </param>
		/// <returns>
		/// Returns a new process independant string based upon the character parameter
		/// </returns>
		public static String ValueOf(char newValue, short length) {
			StringBuilder sb = new StringBuilder();
			sb.Append(newValue);
			return ValueOf(sb.ToString(), length);
		}

		/// <summary>
		/// Implementing method to create a new string according to a .NET string parameter
		/// </summary>
		/// <param name="newValue">
		/// The .NET string to create the return value
		/// </param>
		/// <returns>
		/// Returns a new .NET string based upon the string parameter
		/// </returns>
		public static String ValueOf(String newValue) {
			return ValueOf(newValue, -1);
		}

		/// <summary>
		/// Implementing method to create a new .NET string according to a .NET string parameter and length to truncate
		/// </summary>
		/// <param name="newValue">
		/// The .NET string to create the return value
		/// </param>
		/// <returns>
		/// Returns a new .NET string based upon the string parameter
		/// </returns>
		public static String ValueOf(String newValue, short length) {
			// Null is rejected rather than stored, which keeps the value field non-null.
			if (newValue == null) {
				throw new System.ApplicationException("StringAttr.ValueOf(string, short) null parameter");
			}

			// Strings no longer than length, or any string when length is -1, are returned
			// unchanged. For example ("abcdef", 3) returns "abc". A length of 0 gives an empty
			// string, and a negative length other than -1 makes Substring throw.
			if (length != -1 && newValue.Length > length) {
				return newValue.Substring(0, length);
			}
			return newValue;
		}
	}
}
