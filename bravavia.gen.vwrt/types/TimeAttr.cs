//******************************************************************************
//
// C#
// REP ID: TimeAttr V20600000
// DESCRIPTION: A value holding class for type: TimeAttr
//******************************************************************************

using System;
using System.Globalization;
using bravavia.gen.vwrt;
using bravavia.gen.exits.common;

namespace bravavia.gen.vwrt.types {

	/// <summary>
	/// Class that contains TimeAttr type value holder.
	/// </summary>
	[System.Serializable]
	public class TimeAttr : BaseAttr, System.ICloneable {

		/// <summary>
		/// Zero doubles as the empty value: ToDateTime maps it to DateTime.MinValue, and
		/// ValueOf(DateTime) maps DateTime.MinValue back to zero. Midnight, 000000, therefore
		/// cannot be told apart from an unset time.
		/// </summary>
		private const int DefaultValue = 0;
		/// <summary>
		/// hhiiss
		/// </summary>
		private const String timeFormat = "HHmmss";

		/// <summary>
		/// Thread safe free instance object array.  At max capacity there are 20 free instances of objects.
		///
		/// countFree contains the count of free instances, and is only changed while the array is locked
		///                so that no other thread gets the same free instance.
		/// </summary>
		private static int countFree = 0;
		/// <summary>
		/// The pool holds at most 20 spare instances; frees beyond that are dropped.
		/// </summary>
		private static TimeAttr[] freeArray = new TimeAttr[20];

		/// <summary>
		/// Field containing the Attribute's data value.
		/// </summary>
		private int value;

		/// <summary>
		/// Get Default value for this attribute type.
		/// </summary>
		/// <returns>Returns default value, Null value for primative types</returns>
		public static int GetDefaultValue() {
			return DefaultValue;
		}

		/// <summary>
		/// Default constructor for the TimeAttr class.
		/// </summary>
		public TimeAttr() : base() {
			this.Reset();
		}

		/// <summary>
		/// Constructor for the TimeAttr class with an initial value.
		/// </summary>
		/// <param name="initialValue">Initial value</param>
		private TimeAttr(int initialValue) : base() {
			this.value = ValueOf(initialValue);
		}

		/// <summary>
		/// Implementing C# interface ICloneable to create a clone
		/// </summary>
		public override Object Clone() {
			return GetInstance(value);
		}

		/// <summary>
		/// CompareTo method to compare a TimeAttr object.
		/// </summary>
		/// <param name="obj">obj A TimeAttr to compare</param>
		/// <returns>Returns 0, 1 or -1 if the value is equal, greater or less then the compared value, null returns 1</returns>
		public int CompareTo(TimeAttr obj) {
			if (obj == null) return 1;
			// Comparison passes the ints to CompareExit, so ordering follows the numeric value,
			// which matches time order for valid hhmmss values.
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
			// The string is parsed by SetString, so "09:30" compares as 093000. A parse failure,
			// or a failure in the comparison, leaves the pooled temporary unreleased and is
			// reported as an InvalidCastException.
			TimeAttr tempAttr = GetInstance();
			try {
				tempAttr.SetString(obj.ToString());
				int i = this.CompareTo(tempAttr);
				tempAttr.FreeInstance();
				return i;
			} catch (Exception) {
				throw new System.InvalidCastException("Attempting to cast object to TimeAttr for CompareTo failed");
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
				return this.CompareTo((TimeAttr)obj);
			} else if (obj is String) {
				return this.CompareTo((String)obj);
			}
			else {
				throw new System.InvalidCastException("Attempting to cast object to TimeAttr for CompareTo failed");
			}
		}

		/// <summary>
		/// Equals method to compare a TimeAttr object.
		/// </summary>
		/// <param name="obj">obj A TimeAttr to compare</param>
		/// <returns>Returns true or false if the value is equal or not equal</returns>
		public bool Equals(TimeAttr obj) {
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
			// Any parse failure makes the result false rather than raising an exception.
			TimeAttr tempAttr = GetInstance();
			try {
				tempAttr.SetString(obj.ToString());
				bool i = this.Equals(tempAttr);
				tempAttr.FreeInstance();
				return i;
			} catch (Exception) {
				return false;
			}
		}

		/// <summary>
		/// Equals method to compare a generic object.
		/// There is an overloaded Equals method for comparing to *TimeAttr* or *String*.
		/// The overloaded Equals method should be preferred wherever possible.
		/// </summary>
		/// <param name="obj">obj An Object to compare</param>
		/// <returns>Returns true or false if the value is equal or not equal</returns>
		public override Boolean Equals(Object obj) {
			if (obj == null) return false;
			else if (obj is String) return this.Equals((String) obj);
			else if (obj is TimeAttr) return this.Equals((TimeAttr) obj);
			else return false;
		}

		/// <summary>
		/// Overridden C# GetHashCode method when Equals is overridden, returns the hash
		/// of the time value, should not be used as part of the logic
		/// of equality
		/// </summary>
		public override int GetHashCode() {
			// The hash is taken from the value, so equal times hash alike.
			return value.GetHashCode();
		}

		/// <summary>
		/// Method to return the attribute's value as an int
		/// </summary>
		public int Get() {
			return ToInt(this.value);
		}

		/// <summary>
		/// Method to return the attribute's value as a Native Int
		/// </summary>
		public override int GetNativeInt() {
			return ToInt(this.value);
		}

		/// <summary>
		/// Method to return the attribute's value as a TimeAttr
		/// </summary>
		public override TimeAttr GetTimeAttr() {
			// This returns a new pooled copy, not this instance, so changing the result does not
			// affect this one.
			return GetInstance(value);
		}

		/// <summary>
		/// Factory method that returns a new copy of an array of TimeAttr objects of length size.
		/// </summary>
		/// <param name="size">The size of the array (for example 3 in a 3 element array)</param>
		/// <returns>Returns a new copy of the TimeAttr array</returns>
		public static TimeAttr[] GetArrayInstance(int size) {
			TimeAttr[] newInstance = new TimeAttr[size];

			for (int i = 0; i < size; i++) {
				newInstance[i] = GetInstance();
			}
			return newInstance;
		}

		/// <summary>
		/// Factory method that returns a new copy of an array of TimeAttr objects of lengths size1 by size2
		/// </summary>
		/// <param name="size1">The first dimension size of the array</param>
		/// <param name="size2">The second dimension size of the array</param>
		/// <returns>Returns a new copy of the TimeAttr array</returns>
		public static TimeAttr[,] GetArrayInstance(int size1, int size2) {
			TimeAttr[,] newInstance = new TimeAttr[size1,size2];

			for (int i = 0; i < size1; i++) {
				for (int j = 0; j < size2; j++) {
					newInstance[i,j] = GetInstance();
				}
			}
			return newInstance;
		}

		/// <summary>
		/// Factory method that returns a new copy of an array of TimeAttr objects of lengths size1 by size2 by size3
		/// </summary>
		/// <param name="size1">The first dimension size of the array</param>
		/// <param name="size2">The second dimension size of the array</param>
		/// <param name="size3">The third dimension size of the array</param>
		/// <returns>Returns a new copy of the TimeAttr array</returns>
		public static TimeAttr[,,] GetArrayInstance(int size1, int size2, int size3) {
			TimeAttr[,,] newInstance = new TimeAttr[size1,size2,size3];

			for (int i = 0; i < size1; i++) {
				for (int j = 0; j < size2; j++) {
					for (int k = 0; k < size3; k++) {
						newInstance[i,j,k] = GetInstance();
					}
				}
			}
			return newInstance;
		}

		/// <summary>
		/// Factory method that returns a new copy of an instance or an array of instance of TimeAttr objects of unknown dimension.
		/// </summary>
		/// <param name="original">The original TimeAttr object to copy</param>
		/// <returns>Returns a new copy of the TimeAttr array</returns>
		public static Object GetInstance(Object original) {
			Object newInstance = null;

			if (original != null) {

				Type originalType = original.GetType();

				// Only arrays whose element type is exactly TimeAttr, with rank 1 to 3, are
				// copied. Other ranks return null, and other non-array types throw.
				if (originalType.IsArray && originalType.GetElementType() == typeof(TimeAttr)) {
					switch (originalType.GetArrayRank()) {
					case 3:
						newInstance = GetInstance((TimeAttr[,,]) original);
						break;
					case 2:
						newInstance = GetInstance((TimeAttr[,]) original);
						break;
					case 1:
						newInstance = GetInstance((TimeAttr[]) original);
						break;
					}
				} else if (originalType == typeof(TimeAttr)) {
					newInstance = GetInstance((TimeAttr) original);
				} else {
					throw new System.ApplicationException("Invalid parameter type");
				}
			}
			return newInstance;
		}

		/// <summary>
		/// Factory method that returns a new copy of an array of TimeAttr objects an exact copy of the original.
		/// </summary>
		/// <param name="original">The original TimeAttr array to copy</param>
		/// <returns>Returns a new copy of the elements in the TimeAttr array</returns>
		public static TimeAttr[] GetInstance(TimeAttr[] original) {
			if (original == null) {
				return null;
			}
			TimeAttr[] newInstance = new TimeAttr[original.GetLength(0)];

			for (int i = original.GetLength(0)-1; i >= 0; i--) {
				newInstance[i] = original[i] == null ? null : GetInstance(original[i]);
			}
			return newInstance;
		}

		/// <summary>
		/// Factory method that returns a new copy of a 2 dimensional array of TimeAttr objects an exact copy of the original.
		/// </summary>
		/// <param name="original">The original TimeAttr 2 dimensional array to copy</param>
		/// <returns>Returns a new copy of the elements in the TimeAttr 2 dimensional array</returns>
		private static TimeAttr[,] GetInstance(TimeAttr[,] original) {
			if (original == null) {
				return null;
			}
			TimeAttr[,] newInstance = new TimeAttr[original.GetLength(0), original.GetLength(1)];

			for (int i = original.GetLength(0)-1; i >= 0; i--) {
				for (int j = original.GetLength(1)-1; j >= 0; j--) {
					newInstance[i,j] = original[i,j] == null ? null : GetInstance(original[i,j]);
				}
			}
			return newInstance;
		}

		/// <summary>
		/// Factory method that returns a new copy of a 3 dimensional array of TimeAttr objects an exact copy of the original.
		/// </summary>
		/// <param name="original">The original TimeAttr 3 dimensional array to copy</param>
		/// <returns>Returns a new copy of the elements in the TimeAttr 3 dimensional array</returns>
		private static TimeAttr[,,] GetInstance(TimeAttr[,,] original) {
			if (original == null) {
				return null;
			}
			TimeAttr[,,] newInstance = new TimeAttr[original.GetLength(0), original.GetLength(1), original.GetLength(2)];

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
		/// Method to return the attribute's native DateTime value as a value
		/// </summary>
		public DateTime GetDateTime() {
			return ToDateTime(value);
		}

		/// <summary>
		/// Factory method that returns a new copy of the TimeAttr class.
		/// </summary>
		/// <returns>Returns a new instance of the TimeAttr class</returns>
		public static TimeAttr GetInstance() {
			if (countFree == 0) {
				return new TimeAttr();
			}
			// The count is checked again under the lock because another thread may have emptied
			// the pool after the unlocked test.
			lock (freeArray) {
				if (countFree == 0) {
					return new TimeAttr();
				}
				// The vacated slot is cleared so the pool does not keep a reference to an instance
				// that is in use.
				TimeAttr newInstance = freeArray[--countFree];
				freeArray[countFree] = null;
				newInstance.Reset();
				return newInstance;
			}
		}

		/// <summary>
		/// Factory method that returns a new copy of the TimeAttr class with an initial value.
		/// </summary>
		/// <param name="initialValue">Initial value</param>
		/// <returns>Returns a new instance of the TimeAttr class</returns>
		public static TimeAttr GetInstance(int initialValue) {
			TimeAttr newInstance = GetInstance();
			newInstance.SetNativeInt(initialValue);
			return newInstance;
		}

		/// <summary>
		/// Factory method that returns a new copy of the TimeAttr class with an initial value.
		/// </summary>
		/// <param name="initialValue">Initial value</param>
		/// <returns>Returns a new instance of the TimeAttr class</returns>
		public static TimeAttr GetInstance(TimeAttr initialValue) {
			TimeAttr newInstance = GetInstance();
			newInstance.SetTimeAttr(initialValue);
			return newInstance;
		}

		/// <summary>
		/// Factory method that returns a new copy of the TimeAttr class with an initial value.
		/// </summary>
		/// <param name="initialValue">Initial value</param>
		/// <returns>Returns a new instance of the TimeAttr class</returns>
		public static TimeAttr GetInstance(string initialValue) {
			TimeAttr newInstance = GetInstance();
			newInstance.SetString(initialValue);
			return newInstance;
		}

		/// <summary>
		/// Factory method that returns a new copy of the TimeAttr class with an initial value.
		/// </summary>
		/// <param name="initialValue">Initial value</param>
		/// <returns>Returns a new instance of the TimeAttr class</returns>
		public static TimeAttr GetInstance(DateTime initialValue) {
			TimeAttr newInstance = GetInstance();
			newInstance.SetDateTime(initialValue);
			return newInstance;
		}

		/// <summary>
		/// Implementing method to add the current instance to the free object list, done when cloned version of the object has expired.
		/// </summary>
		public void FreeInstance() {
			// Double frees are not detected. The same instance could be stored twice and then
			// handed out to two callers.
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

				if (objectType.IsArray && objectType.GetElementType() == typeof(TimeAttr)) {
					switch (objectType.GetArrayRank()) {
					case 3:
						FreeInstance((TimeAttr[,,]) freeCandidate);
						break;
					case 2:
						FreeInstance((TimeAttr[,]) freeCandidate);
						break;
					case 1:
						FreeInstance((TimeAttr[]) freeCandidate);
						break;
					}
				} else if (objectType == typeof(TimeAttr)) {
					((TimeAttr) freeCandidate).FreeInstance();
				}
			}
		}

		/// <summary>
		/// Frees an array instance of TimeAttr instances.
		/// </summary>
		/// <param name="freeCandidate">The TimeAttr array to be freed</param>
		public static void FreeInstance(TimeAttr[] freeCandidate) {
			if (freeCandidate == null) return;
			lock (freeArray) {
				// Elements are taken from the end and the loop stops when the pool is full. Null
				// elements are skipped, and the array itself still refers to the freed instances.
				for (int i = freeCandidate.GetLength(0)-1; countFree < freeArray.Length && i >= 0; i--) {
					if (freeCandidate[i] != null) freeArray[countFree++] = freeCandidate[i];
				}
			}
		}

		/// <summary>
		/// Frees an array instance of TimeAttr instances.
		/// </summary>
		/// <param name="freeCandidate">The TimeAttr array to be freed</param>
		private static void FreeInstance(TimeAttr[,] freeCandidate) {
			if (freeCandidate == null) return;
			lock (freeArray) {
				for (int j, i = freeCandidate.GetLength(0)-1; countFree < freeArray.Length && i >= 0; i--) {
					for (j = freeCandidate.GetLength(1)-1; countFree < freeArray.Length && j >= 0; j--) {
						if (freeCandidate[i,j] != null) freeArray[countFree++] = freeCandidate[i,j];
					}
				}
			}
		}

		/// <summary>
		/// Frees an array instance of TimeAttr instances.
		/// </summary>
		/// <param name="freeCandidate">The TimeAttr array to be freed</param>
		private static void FreeInstance(TimeAttr[,,] freeCandidate) {
			if (freeCandidate == null) return;
			lock (freeArray) {
				// Every loop level checks the pool capacity so that the whole walk stops once 20
				// instances are held.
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
		/// Method to return the attribute's value as a .NET string
		/// </summary>
		public override String GetString() {
			return ToString(this.value);
		}

		/// <summary>
		/// Reset the attribute's value to it's default.
		/// </summary>
		public override void Reset() {
			this.value = GetDefaultValue();
		}

		/// <summary>
		/// Method to set the attribute's value as a TimeAttr
		/// </summary>
		public override void SetTimeAttr(TimeAttr newValue) {
			if (newValue == null) {
				this.value = GetDefaultValue();
			} else {
				// This reads the other instance's field directly; a null source resets this
				// instance to zero instead of throwing.
				this.value = ValueOf(newValue.value);
			}
		}

		/// <summary>
		/// Method to set the attribute's value as an int
		/// </summary>
		/// <param name="newValue">
		/// </param>
		public void Set(int newValue) {
			this.value = ValueOf(newValue);
		}

		/// <summary>
		/// Method to set the attribute's value as a Native Int
		/// </summary>
		public override void SetNativeInt(int newValue) {
			this.value = ValueOf(newValue);
		}

		/// <summary>
		/// Method to set the attribute's value as a .NET string
		/// </summary>
		public override void SetString(String newValue) {
			this.value = ValueOf(newValue);
		}

		/// <summary>
		/// Method to set the attribute's value as a .NET DateTime
		/// </summary>
		public void SetDateTime(DateTime newValue) {
			this.value = ValueOf(newValue);
		}

		/// <summary>
		/// Method to set the attribute's value as a Native Short
		/// </summary>
		/// <param name="newValue">
		/// A new short value to set
		/// </param>
		public override void SetNativeShort(short newValue) {
			// Always throws, so a time can be set from an int, string or DateTime but not from a
			// short.
			throw new System.ApplicationException("Unsupported operation, TimeAttr SetNativeShort() method was called, internal error");
		}

		/// <summary>
		/// Method to return the attribute's value as a .NET string
		/// </summary>
		/// <returns>Returns the value contained in this instance as a .NET String instance</returns>
		public override String ToString() {
			return GetString();
		}

		/// <summary>
		/// Implementing method to create a new int according to an int parameter
		/// </summary>
		public static int ToInt(int value) {
			return value;
		}

		/// <summary>
		/// Implementing method to create a new DateTime according to an int parameter
		/// </summary>
		public static DateTime ToDateTime(int value) {
			// Zero, the empty value, maps to DateTime.MinValue without parsing.
			if (value == GetDefaultValue()) {
				return DateTime.MinValue;
			}
			DateTime newInstance = new DateTime();
			try {
				// The time is attached to the date 0001-01-01 so that only the clock part matters.
				// For example 93005 pads to "093005" and parses as 09:30:05. Values that do not
				// form a valid time, such as 250000, negatives, or values with more than six
				// digits, also give DateTime.MinValue.
				newInstance = DateTime.ParseExact("00010101" + TimeAttr.ToString(value), "yyyyMMddHHmmss", DateTimeFormatInfo.InvariantInfo);
				return newInstance;
			} catch (FormatException) {
				return DateTime.MinValue;
			}
		}

		/// <summary>
		/// Implementing method to create a new .NET string according to an int parameter
		/// </summary>
		public static string ToString(int value) {
			// Left padding restores leading zeros lost in the int, for example 5 becomes "000005".
			// Negative or over-long values are returned unpadded.
			string newInstance = value.ToString(DateTimeFormatInfo.InvariantInfo);
			if (newInstance.Length < 6) {
				return newInstance.PadLeft(6, '0');
			}
			return newInstance;
		}

		/// <summary>
		/// Implementing method to create a new int according to an int parameter
		/// </summary>
		public static int ValueOf(int newValue) {
			return newValue;
		}

		/// <summary>
		/// Implementing method to create a new int according to a .NET string parameter
		/// </summary>
		public static int ValueOf(string newValue) {
			if (newValue == null) {
				throw new System.ApplicationException("TimeAttr.ValueOf(string) null parameter");
			}
			// Colons and dots are removed before padding, so "9:30" becomes "930" and then
			// "930000" (93:00:00). Parts are not zero-padded on their own, so single-digit hours
			// must be written with two digits.
			int colonIndex = newValue.IndexOf(':');
			while (colonIndex != -1) {
				newValue = newValue.Remove(colonIndex, 1);
				colonIndex = newValue.IndexOf(':');
			}
			int stopIndex = newValue.IndexOf('.');
			while (stopIndex != -1) {
				newValue = newValue.Remove(stopIndex, 1);
				stopIndex = newValue.IndexOf('.');
			}
			// Short input is padded on the right, as if seconds and minutes were missing, for
			// example "1430" becomes 143000. Long input keeps only its first six characters, so
			// any fractional digits are dropped. An empty string becomes "000000", which is zero,
			// the empty value.
			if (newValue.Length < 6) {
				newValue = newValue.PadRight(6, '0');
			} else if (newValue.Length > 6) {
				newValue = newValue.Substring(0, 6);
			}
			try {
				// Only the digit layout is normalised; the hour, minute and second ranges are not
				// checked, so "996099" is accepted as is.
				return Int32.Parse(newValue, DateTimeFormatInfo.InvariantInfo);
			} catch (FormatException) {
				throw new System.ApplicationException("TimeAttr.ValueOf(string) incorrectly formatted parameter");
			}
		}

		/// <summary>
		/// Implementing method to create a new int according to a .NET DateTime parameter
		/// </summary>
		public static int ValueOf(DateTime newValue) {
			// DateTime.MinValue maps back to zero, the empty value, matching ToDateTime.
			if (newValue == DateTime.MinValue) {
				return GetDefaultValue();
			}
			try {
				// Only the time of day is kept and the date part is discarded, for example 2:05:09
				// PM becomes 140509.
				return Int32.Parse(newValue.ToString(timeFormat, DateTimeFormatInfo.InvariantInfo), DateTimeFormatInfo.InvariantInfo);
			} catch (FormatException) {
				throw new System.ApplicationException("TimeAttr.ValueOf(string) error parsing integer");
			}
		}
	}
}
