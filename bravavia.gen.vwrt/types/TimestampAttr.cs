/*
 * A 20-digit timestamp attribute value laid out as yyyyMMddHHmmssffffff, plus a small shared pool
 * of reusable instances. Every stored value goes through ValueOf, which pads or truncates input to
 * 20 characters, rejects non-digits and checks five leading digits. The all-zero default maps to
 * and from DateTime.MinValue. String comparisons and equality borrow a temporary instance from the
 * pool, compare the normalized strings through CompareExit.CompareTo, and then return the
 * temporary to the pool. GetInstance takes from the pool or allocates, and FreeInstance pushes
 * back under a lock on freeArray, so a freed instance may later be handed to another caller.
 */
using System;
using System.Globalization;
using bravavia.gen.exits.common;
	
namespace bravavia.gen.vwrt.types
{
    [System.Serializable]
		
	public  class TimestampAttr : BaseAttr , ICloneable 
	{		
		/// <summary>
		/// Returns the default string that Reset stores and that ValueOf(DateTime) returns for
		/// DateTime.MinValue.
		/// </summary>
		public static String GetDefaultValue() 
		{
			return DefaultValue;
		}	
		/*********************
		* begin default data
		**********************/
		private const String DefaultValue = "00000000000000000000";
		
		/// <summary>
		/// Holds the normalized 20-digit string. It is assigned only by Reset or through ValueOf,
		/// so its length stays 20.
		/// </summary>
		private String value;
		/*********************
		* end default data
		**********************/
		private const String timestampFormat = "yyyyMMddHHmmssffffff";

		/// <summary>
		/// Starts in the default state. Callers that want pooled objects use GetInstance instead.
		/// </summary>
		public TimestampAttr() 
		{
			Reset();
		}
		private TimestampAttr(String initialValue) 
		{
			SetString(initialValue);
		}

		/// <summary>
		/// Goes through GetInstance(String), so the copy's value is validated again by ValueOf and
		/// the copy may be a recycled pool instance.
		/// </summary>
		public override Object Clone() {
			return GetInstance(value);
		}

		public int CompareTo(TimestampAttr obj) 
		{   
			if (obj == null)
				return 1;
			return CompareExit.CompareTo(Get(), obj.Get());
		}
		/// <summary>
		/// The string is normalized first, so "1234" compares as "12340000000000000000". Any
		/// failure while building the temporary, including a ValueOf rejection, surfaces as
		/// InvalidCastException, and the temporary is then not returned to the pool.
		/// </summary>
		public int CompareTo(String obj)
		{
			if (obj == null) 
			{
				return 1;
			}
			
			TimestampAttr tempMe = TimestampAttr.GetInstance();
			try 
			{
				tempMe.SetString(obj.ToString());
				int retval = CompareTo(tempMe);
				tempMe.FreeInstance();
				return retval;
			}
			catch(Exception) 
			{
				throw new InvalidCastException("Attempting to cast object to TimestampAttr for CompareTo failed");
			}
		}
		
		/// <summary>
		/// Dispatches on the runtime type: the same type gets the typed compare, a string is
		/// normalized and compared, and any other type throws.
		/// </summary>
		public int CompareTo(Object obj)
		{
			if (obj == null) 
			{
				return 1;
			}
			else if (this.GetType() == obj.GetType()) 
				return CompareTo((TimestampAttr) obj);
			else if (obj is String) 
				return CompareTo((String) obj);
			else 
			{
				throw new InvalidCastException("Attempting to cast object to TimestampAttr for CompareTo failed");
			}
		}
		
		public bool Equals(TimestampAttr obj) 
		{
			return ((obj != null) && (CompareTo(obj) == 0)) ? true : false;
		}
		/// <summary>
		/// Unlike CompareTo(String), a string that ValueOf rejects yields false instead of an
		/// exception.
		/// </summary>
		public bool Equals(String obj)
		{
			if (obj == null)
				return false;
			
			TimestampAttr tempMe = TimestampAttr.GetInstance();
			try 
			{
				tempMe.SetString(obj.ToString());
				bool retval = Equals(tempMe);
				tempMe.FreeInstance();
				return retval;
			}
			catch(Exception) 
			{
				return false;
			}
		}
		
		public override bool Equals(Object obj) 
		{
			if (obj == null)
				return false;
			else if (obj is String)
				return Equals((String) obj);
			else if (obj is TimestampAttr)
				return Equals((TimestampAttr) obj);
			return false;
		}
		public override int GetHashCode() 
		{
			// Hash is taken from the value, so two equal timestamps hash alike.
			return Get().GetHashCode();
		}
		public String Get() {
			return ToString(value);
		}
		public override String GetString() {
			return ToString(value);
		}
		public override TimestampAttr GetTimestampAttr() {
			return GetInstance(value);
		}
		/// <summary>
		/// Unlike a plain new array, every slot is filled with a default-valued instance, drawn
		/// from the pool where one is available.
		/// </summary>
		public static TimestampAttr[] GetArrayInstance( int size )
		{
			TimestampAttr[] newArray = new TimestampAttr[size];
			for( int i = 0 ; i < size ; i++ ) 
			{
				newArray[ i ] = GetInstance();
			}
			return newArray;
		}
		public static TimestampAttr[,] GetArrayInstance( int size1, int size2 )
		{
			TimestampAttr[,] newArray = new TimestampAttr[size1,size2];
			for( int i = 0 ; i < size1 ; i++ ) 
			{
				for( int j = 0 ; j < size2 ; j++ ) 
				{
					newArray[ i, j ] = GetInstance();
				}
			}
			return newArray;
		}
		public static TimestampAttr[,,] GetArrayInstance( int size1, int size2, int size3 )
		{
			TimestampAttr[,,] newArray = new TimestampAttr[size1,size2,size3];
			for( int i = 0 ; i < size1 ; i++ ) 
			{
				for( int j = 0 ; j < size2 ; j++ ) 
				{
					for( int k = 0 ; k < size3 ; k++ ) 
					{
						newArray[ i, j, k ] = GetInstance();
					}
				}
			}
			return newArray;
		}
		/// <summary>
		/// Null returns null. A TimestampAttr array of rank 1 to 3 is deep-copied; any other rank
		/// matches no case and returns null. A single TimestampAttr is copied, and any other type
		/// throws.
		/// </summary>
		public static Object GetInstance( Object original )
		{
			Object result = null;
			if (original != null) 
			{
				Type objType = original.GetType();
				if (objType.IsArray && objType.GetElementType() == typeof(TimestampAttr)) 
				{
					switch (objType.GetArrayRank()) 
					{
						case 3:
							result = GetInstance( (TimestampAttr[,,])original );
							break;
						case 2:
							result = GetInstance( (TimestampAttr[,])original );
							break;
						case 1:
							result = GetInstance( (TimestampAttr[])original );
							break;
					}
				}
				else 
					if (objType == typeof(TimestampAttr)) 
				{
					result = GetInstance( (TimestampAttr)original );
				}
				else 
				{
					throw new ApplicationException("Invalid parameter type");
				}
			}
			return result;
		}
		/// <summary>
		/// The loop runs from the last index down. Each element copy draws from the pool, so
		/// copying a large array can empty it.
		/// </summary>
		public static TimestampAttr[] GetInstance( TimestampAttr[] original )
		{
			if( original == null ) 
			{
				return null;
			}
			TimestampAttr[] newArray = new TimestampAttr[original.GetLength(0)];
			// Each element is copied through GetInstance; a null element stays null.
			for( int i = original.GetLength(0) - 1 ; i >= 0 ; i-- ) 
			{
				newArray[i] = original[i] == null ? null : GetInstance(original[i]);
			}
			return newArray;
		}
		private static TimestampAttr[,] GetInstance( TimestampAttr[,] original )
		{
			if( original == null ) 
			{
				return null;
			}
			TimestampAttr[,] newArray = new TimestampAttr[original.GetLength(0),original.GetLength(1)];
			for( int i = original.GetLength(0) - 1 ; i >= 0 ; i-- ) 
			{
				for( int j = original.GetLength(1) - 1 ; j >= 0 ; j-- ) 
				{
					newArray[i,j] = original[i,j] == null ? null : GetInstance(original[i,j]);
				}
			}
			return newArray;
		}
		private static TimestampAttr[,,] GetInstance( TimestampAttr[,,] original )
		{
			if( original == null ) 
			{
				return null;
			}
			TimestampAttr[,,] newArray = new TimestampAttr[original.GetLength(0),original.GetLength(1),original.GetLength(2)];
			for( int i = original.GetLength(0) - 1 ; i >= 0 ; i-- ) 
			{
				for( int j = original.GetLength(1) - 1 ; j >= 0 ; j-- ) 
				{
					for( int k = original.GetLength(2) - 1 ; k >= 0 ; k-- ) 
					{
						newArray[i,j,k] = original[i,j,k] == null ? null : GetInstance(original[i,j,k]);
					}
				}
			}
			return newArray;
		}		
		
		/// <summary>
		/// Yields DateTime.MinValue both for the default value and for digit strings that do not
		/// form a real date, as ToDateTime explains.
		/// </summary>
		public DateTime GetDateTime() {
			return ToDateTime(value);
		}
		/// <summary>
		/// The pool, capped at 20 entries, also serves as the lock object for every pool operation.
		/// </summary>
		private static TimestampAttr[] freeArray = new TimestampAttr[20];
		/// <summary>
		/// Number of pooled entries. Slots 0 to countFree-1 are filled, and the rest are null.
		/// </summary>
		private static int countFree = 0;
	
		/// <summary>
		/// The first check runs without the lock as a quick path. It is repeated inside the lock
		/// because another thread may have emptied the pool in between. A reused instance is Reset,
		/// so its previous value does not carry over.
		/// </summary>
		public static TimestampAttr GetInstance() 
		{
			if (countFree == 0)
				return new TimestampAttr();
			lock(freeArray)
			{
				if (countFree == 0)
					return new TimestampAttr();
				else 
				{
					// Pops the top entry and clears its slot, so the pool holds no reference to an
					// instance that is in use.
					TimestampAttr result = freeArray[--countFree];
					freeArray[countFree] = null;
					result.Reset();
					return result;
				}
			}
		}

		public static TimestampAttr GetInstance(TimestampAttr initialValue) 
		{
			TimestampAttr result = GetInstance();
			result.SetTimestampAttr(initialValue);
			return result;
		}
		public static TimestampAttr GetInstance(String initialValue) 
		{
			TimestampAttr result = GetInstance();
			result.SetString(initialValue);
			return result;
		}
		public static TimestampAttr GetInstance(DateTime initialValue) 
		{
			TimestampAttr result = GetInstance();
			result.SetDateTime(initialValue);
			return result;
		}

		/// <summary>
		/// When the pool already holds 20 entries the instance is not stored and is left for the
		/// garbage collector. The caller must not use it after this call.
		/// </summary>
		public void FreeInstance() 
		{
			lock(freeArray)
			{
				if (countFree < freeArray.Length) 
					freeArray[countFree++] = this;
			}
		}
		/// <summary>
		/// Routes arrays of rank 1 to 3 and single instances to the matching overload. Objects of
		/// other types are left alone without error.
		/// </summary>
		public static void FreeInstance(object freeCandidate) 
		{
			if (freeCandidate != null) 
			{
				Type objType = freeCandidate.GetType();
				if (objType.IsArray && objType.GetElementType() == typeof(TimestampAttr)) 
				{
					switch (objType.GetArrayRank()) 
					{
						case 3:
							FreeInstance( (TimestampAttr[,,])freeCandidate );
							break;
						case 2:
							FreeInstance( (TimestampAttr[,])freeCandidate );
							break;
						case 1:
							FreeInstance( (TimestampAttr[])freeCandidate );
							break;
					}
				}
				else 
					if (objType == typeof(TimestampAttr)) 
				{
					((TimestampAttr)freeCandidate).FreeInstance();
				}
				else 
					if (objType == typeof(TimestampAttr)) 
				{
					throw new ApplicationException("Invalid parameter type");
				}
			}
		}

		/// <summary>
		/// Stops as soon as the pool is full, so later elements are not pooled. The caller's array
		/// still references every element.
		/// </summary>
		public static void FreeInstance( TimestampAttr[] freeCandidate ) 
		{
			if (freeCandidate == null) 
				return; 
			lock(freeArray)
			{
				for( int i = freeCandidate.GetLength(0) - 1 ; countFree < freeArray.Length && i >= 0 ; --i )
				{
					if (freeCandidate[i] != null)
						freeArray[countFree++] = freeCandidate[i];
				}
			}
		}

		/// <summary>
		/// The pool-full check is repeated in each loop, so pooling stops mid-row once 20 entries
		/// are held.
		/// </summary>
		private static void FreeInstance( TimestampAttr[,] freeCandidate ) 
		{
			if (freeCandidate == null) 
				return;
			lock(freeArray)
			{
				for( int i = freeCandidate.GetLength(0) - 1 ; countFree < freeArray.Length && i >= 0 ; --i )
				{
					for( int j = freeCandidate.GetLength(1) - 1 ; countFree < freeArray.Length && j >= 0 ; --j )
					{
						if (freeCandidate[i,j] != null)
							freeArray[countFree++] = freeCandidate[i,j];
					}
				}
			}

		}

		private static void FreeInstance( TimestampAttr[,,] freeCandidate ) 
		{
			if (freeCandidate == null) 
				return; 
			lock(freeArray)
			{
				for( int i = freeCandidate.GetLength(0) - 1 ; countFree < freeArray.Length && i >= 0 ; --i )
				{
					for( int j = freeCandidate.GetLength(1) - 1 ; countFree < freeArray.Length && j >= 0 ; --j )
					{
						for( int k = freeCandidate.GetLength(2) - 1 ; countFree < freeArray.Length && k >= 0 ; --k )
						{
							if (freeCandidate[i,j,k] != null)
								freeArray[countFree++] = freeCandidate[i,j,k];
						}
					}
				}
			}
		}

		public override void Reset() 
		{
			value = GetDefaultValue();
		}

		public override void SetTimestampAttr(TimestampAttr newValue) 
		{
			if (newValue == null) 
			{
				throw new ApplicationException("TimestampAttr.SetTimestampAttr() null parameter");
			}
			value = ValueOf(newValue.value);
		}

		public void Set(String newValue) 
		{
			value = ValueOf(newValue);
		}

		public override void SetString(String newValue) 
		{
			value = ValueOf(newValue);
		}

		public void SetDateTime(DateTime newValue) 
		{
			value = ValueOf(newValue);
		}

		
		public override String ToString() 
		{
			return ToString(value);
		}

		/// <summary>
		/// The default string returns MinValue directly. Otherwise the value is parsed exactly with
		/// the invariant culture. A string such as "00001300000000000000" passes ValueOf, because
		/// index 4 is '1', but has month 13, so ParseExact fails and MinValue is returned.
		/// </summary>
		public static DateTime ToDateTime(String value) 
		{
			if (value.Equals(DefaultValue)) 
			{
				return DateTime.MinValue;
			}
			DateTime intValue;
			intValue = new DateTime(); // initialize
			
			try 
			{
				intValue = DateTime.ParseExact(value, timestampFormat, DateTimeFormatInfo.InvariantInfo);
				return intValue;
			} 
			catch (FormatException) 
			{
				return DateTime.MinValue;
			}
		}
		
		public static String ToString(String value) 
		{
			return value;
		}
		
		
		/// <summary>
		/// Normalizes and checks a string. "12345678" is padded to "12345678000000000000" and is
		/// then rejected, because index 4 is '5'. Null throws instead of becoming the default.
		/// </summary>
		public static String ValueOf(String newValue) 
		{
			if (newValue == null) {
				throw new ApplicationException("TimestampAttr.ValueOf(string) null parameter");
			}
			// Shorter input gets trailing '0's and longer input keeps its first 20 characters, so
			// the later index checks always have 20 characters to read.
			if (newValue.Length < DefaultValue.Length) {
				newValue = newValue.PadRight(DefaultValue.Length, '0');
			} 
			else 
				if (newValue.Length > DefaultValue.Length) 
			{
				newValue = newValue.Substring(0, DefaultValue.Length);
			}
			for (int i = newValue.Length - 1; i >= 0; i--) {
				if (!Char.IsDigit(newValue[i])) {
					throw new ApplicationException("TimestampAttr.ValueOf(string) incorrectly formatted parameter");
				}
			}
			// Indices 4, 6, 8, 10 and 12 are the first digits of month, day, hour, minute and
			// second in timestampFormat. Only these leading digits are bounded, so values such as
			// month 19 or hour 29 still pass.
			if (newValue[4] > '1' || newValue[6] > '3' || newValue[8] > '2' || newValue[10] > '5' || newValue[12] > '5') {
				throw new ApplicationException("TimestampAttr.ValueOf(string) incorrectly formatted parameter");
			}
			
			return newValue;
		}

		/// <summary>
		/// MinValue becomes the default string, so it round-trips through ToDateTime. Other values
		/// are written with six fractional-second digits.
		/// </summary>
		public static String ValueOf(DateTime newValue) 
		{
			if (newValue == DateTime.MinValue) 
			{
				return GetDefaultValue();
			}
			try 
			{
				return newValue.ToString(timestampFormat, DateTimeFormatInfo.InvariantInfo);
			} 
			catch (FormatException) 
			{
				throw new ApplicationException("TimestampAttr.ValueOf(DateTime) error parsing DateTime");
			}
		}
	}
}
