using System;
using bravavia.gen.vwrt;
using bravavia.gen.vwrt.types;
using System.Reflection;

namespace bravavia.gen.abrt.trace
{

	/// <summary>
	///   PadView is a Pad entry that view information used in flow analysis
	///   If VtEntity, breakout specified index CX-entity if such exists
	///   Maps this structure to the structure used in gen VM when it sends
	///   pad information
	///   
	///   Attributes include:
	///     VIEWTYPE
	///        VsBASE 'B'
	///        VsView 'V'
	///        VsEntity 'E'
	///        VsPredicate 'P'
	///        VsGroup 'G'
	///        VsUnknown '?'
	///        VsEnd 'Z'
	///     DATA DOMAIN
	///        DOMAIN_NUMERIC 'N'
	///        DOMAIN_TEXT 'T'
	///        DOMAIN_DATE 'D'
	///        DOMAIN_TIME 'M'
	///        DOMAIN_TIME_STAMP 'Q'
	///        DOMAIN_VARCHAR 'V'
	///        DOMAIN_GRAPHIC 'G'
	///        DOMAIN_VARGRAPHIC 'U'
	///        DOMAIN_MIXED	'Z'
	///        DOMAIN_VARMIXED 'Y'
	///        DOMAIN_FIXED 'F'
	///        DOMAIN_OBJECT 'O'
	///        DOMAIN_NONE ' '
	/// </summary>
	public class PadView
	{
		public const char VtBase = 'B';
		public const char VtView = 'V';
		public const char VtEntity = 'E';
		public const char VtPredicate = 'P';
		public const char VtGroup = 'G';
		public const char VtUnknown = '?';
		public const char VtEnd = 'Z';

		public const char DtNumeric = 'N';
		public const char DtText = 'T';
		public const char DtDate = 'D';
		public const char DtTime = 'M';
		public const char DtTimestamp = 'Q';
		public const char DtVarchar = 'V';
		public const char DtGraphic = 'G';
		public const char DtVargraphic = 'U';
		public const char DtMixed = 'Z';
		public const char DtVarmixed = 'Y';
		public const char DtFixed = 'F';
		public const char DtObject = 'O';
		public const char DtNone = ' ';

		// numeric lengths above these are held as double or int respectively
		private const int MaxIntNumericLength = 9;
		/// <summary>
		/// Numeric lengths 5 to 9 are held as int, 10 and above as double, and 4 or less as Int16.
		/// Any precision above zero means double.
		/// </summary>
		private const int MaxShortNumericLength = 4;

		// A Pad line structure is formatted as:
		//   Object name        (length maximum :WIDTH_NAME: - 1024 )
		//   Length             (length maximum :WIDTH_ASN: - 9999)
		//   Precision          (maximum :WIDTH_ASN: - 9999)
		//   Cardinality        (maximum view cardinality is :CX_MAX_OCCURS: - 50000)
		//   Level              (maximum nested subview level is :CX_MAX_NEST_LEVEL: - 25)
		//   View Status        (maximum maximum view object status is 'O',
		//                            because :eVS_EMPTY: - 0, :eVS_UNINITILIZED: - 4)
		//   View Type          (one of 'V', 'E', 'G', 'P')
		//   Data Domain        (one of 'N', 'T', 'D', 'M', 'Q' 'V', 'G', 'U', 'Z', 'Y', 'F', 'O', or 'Z')
		private static int _CountFree;
		private String _Name;
		private IView _ParentView;
		private String _PropertyName;
		private int _Length;
		private int _Precision;
		private int _Cardinality;
		private Int16 _Level;
		private char _Viewtype;
		private char _Domain;

		private PadView(String newName, int newLength, int newPrecision, int newCardinality,
			Int16 newLevel, char newViewtype, char newDomain, IView newParentView, String newPropertyName)
		{
			Reset(newName, newLength, newPrecision, newCardinality,
				newLevel, newViewtype, newDomain, newParentView, newPropertyName);
		}

		public static PadView GetInstance(String newName, int newLength, int newPrecision, int newCardinality,
			Int16 newLevel, char newViewtype, char newDomain, IView newParentView = null, String newPropertyName = null)
		{
			// As in PadText, the unlocked count is only a fast path and is checked again under the
			// lock.
			if (_CountFree == 0)
			{
				return new PadView(newName, newLength, newPrecision, newCardinality,
					newLevel, newViewtype, newDomain, newParentView, newPropertyName);
			}
			else
			{
				PadView padView;
				lock (freeArray)
				{
					if (_CountFree <= 0)
					{
						return new PadView(newName, newLength, newPrecision, newCardinality,
							newLevel, newViewtype, newDomain, newParentView, newPropertyName);
					}
					padView = freeArray[--_CountFree];
					freeArray[_CountFree] = null;
					padView.Reset(newName, newLength, newPrecision, newCardinality,
						newLevel, newViewtype, newDomain, newParentView, newPropertyName);
					return padView;
				}
			}
		}

		public void FreeInstance()
		{
			lock (freeArray)
			{
				// Pool capacity is 20; extra freed instances are dropped. The parent view is still
				// held while the instance sits in the pool, until Reset replaces it.
				if (_CountFree < freeArray.Length)
					freeArray[_CountFree++] = this;
			}
		}

		public void Reset(String newName, int newLength, int newPrecision, int newCardinality,
			Int16 newLevel, char newViewtype, char newDomain, IView newParentView, String newPropertyName)
		{
			if (newName == null)
				_Name = "";
			else
				_Name = newName;
			if (newPropertyName == null)
				_PropertyName = "";
			else
				_PropertyName = newPropertyName;
			_ParentView = newParentView;
			_Length = newLength;
			_Precision = newPrecision;
			_Cardinality = newCardinality;
			_Level = newLevel;
			_Viewtype = newViewtype;
			_Domain = newDomain;
		}

		/// <summary>
		///   Get the data out of the CAB and return the value as a string
		/// </summary>
		/// <param name="index">sub entity index, zero if not arrayed</param>
		/// <returns>the string form of the data</returns>
		public String GetValue(int index)
		{
			// With no parent view there is nothing to read, so null comes back instead of an empty
			// string.
			if (_ParentView == null)
			{
				return null;
			}

			// 1. get the generated object off the attribute, it might be a list or just a single value
			Object tmpData = GetData();
			Object dataValue;
			// An array property holds one value per occurrence, picked by the flattened index;
			// anything else is treated as a single value and index is ignored.
			if (tmpData.GetType().IsArray)
			{
				Array dataArray = (Array)tmpData;
				int[] indices = CalculateIndices(dataArray, index);
				dataValue = dataArray.GetValue(indices);
			}
			else
			{
				dataValue = tmpData;
			}

			// 2. get the data out of the generated object
			if (GetViewtype() == VtGroup)
			{
				// Group entries are always read as int, whatever their domain.
				return IntAttr.ToString((int)dataValue);
			}
			switch (GetDomain())
			{
				case DtNumeric:
					// The cast must match the type the property really holds; for example a
					// length-7 numeric with precision 0 has to be stored as an int, or the
					// unboxing throws.
					if (GetPrecision() > 0)
						return DoubleAttr.ToString((double)dataValue);
					else if (GetLength() > MaxIntNumericLength)
						return DoubleAttr.ToString((double)dataValue);
					else if (GetLength() > MaxShortNumericLength)
						return IntAttr.ToString((int)dataValue);
					else
						return ShortAttr.ToString((Int16)dataValue);
				case DtGraphic:
				case DtText:
				case DtMixed:
					// Fixed-length text domains are formatted to the declared length;
					// variable-length domains are not.
					return FixedStringAttr.ToString((String)dataValue, GetLength());
				case DtVargraphic:
				case DtVarchar:
				case DtVarmixed:
					return StringAttr.ToString((String)dataValue);
				case DtTimestamp:
					return TimestampAttr.ToString((String)dataValue);
				case DtDate:
					return DateAttr.ToString((int)dataValue);
				case DtTime:
					return TimeAttr.ToString((int)dataValue);
				case DtFixed:
					return DecimalAttr.ToString((decimal)dataValue);
				default:
					// An unknown domain reads as an empty string.
					return "";
			}
		}

		/// <summary> 
		/// set the string data onto the data cab structure.
		/// </summary>
		/// <param name="value">the string to set</param>
		/// <param name="index">the sub entity index (if entity and not full view).</param>
		public void SetValue(String value, int index)
		{
			Object dataValue;

			// 1. get the data value
			if (GetViewtype() == VtGroup)
			{
				dataValue = IntAttr.ValueOf(value);
			}
			else
			{
				switch (GetDomain())
				{
					case DtNumeric:
						if (GetPrecision() > 0)
							dataValue = DoubleAttr.ValueOf(value);
						else if (GetLength() > MaxIntNumericLength)
							dataValue = DoubleAttr.ValueOf(value);
						else if (GetLength() > MaxShortNumericLength)
							dataValue = IntAttr.ValueOf(value);
						else
							dataValue = ShortAttr.ValueOf(value);
						break;
					case DtGraphic:
					case DtText:
					case DtMixed:
						dataValue = FixedStringAttr.ValueOf(value, GetLength());
						break;
					case DtVargraphic:
					case DtVarchar:
					case DtVarmixed:
						dataValue = StringAttr.ValueOf(value);
						break;
					case DtTimestamp:
						dataValue = TimestampAttr.ValueOf(value);
						break;
					case DtDate:
						dataValue = DateAttr.ValueOf(value);
						break;
					case DtTime:
						dataValue = TimeAttr.ValueOf(value);
						break;
					case DtFixed:
						dataValue = DecimalAttr.ValueOf(value);
						break;
					default:
						// An unknown domain writes null into the attribute.
						dataValue = null;
						break;
				}
			}

			// 2. get the current data object off the view
			Object tmpData = GetData();

			// 3. set the data value into the object
			if (tmpData.GetType().IsArray)
			{
				Array dataArray = (Array)tmpData;
				int[] indices = CalculateIndices(dataArray, index);
				// Array elements are set in place on the array the property returned; the property
				// setter is used only for non-array values.
				dataArray.SetValue(dataValue, indices);
			}
			else
			{
				SetData(dataValue);
			}
		}

		/// <summary>
		///   Returns an object reflecting the current state of the CAB attribute in the parent view.
		/// </summary>
		/// <returns>Object</returns>
		private Object GetData()
		{
			if (_ParentView == null)
			{
				return null;
			}
			// The property is read by name through reflection; it must be a public instance
			// property, or InvokeMember throws.
			return _ParentView.GetType().InvokeMember(_PropertyName,
				BindingFlags.Instance | BindingFlags.GetProperty | BindingFlags.Public,
				null,
				_ParentView,
				null);
		}

		/// <summary>
		///   Sets the data provided onto the CAB in the parent view.
		/// </summary>
		/// <param name="obj">data object to place into CAB.</param>
		private void SetData(Object obj)
		{
			if (_ParentView == null)
			{
				return;
			}
			_ParentView.GetType().InvokeMember(_PropertyName,
				BindingFlags.Instance | BindingFlags.SetProperty | BindingFlags.Public,
				null,
				_ParentView,
				new Object[] { obj });
		}

		/// <summary>
		/// Calculate the multi dimensional indices based upon the actual dimensions of the array
		/// and the flattened array index.  The last dimension is stepped first, carrying over into
		/// the preceding dimensions when it passes its upper bound.
		/// </summary>
		/// <param name="array">the Array from the CAB to get entries from</param>
		/// <param name="index">the flattened index into the array</param>
		/// <returns>the index for each dimension of the array</returns>
		private int[] CalculateIndices(Array array, int index)
		{
			// Starting from all zeros, the last index is advanced index times with carry. For
			// example, with bounds 2 by 3, index 4 gives [1,1]. Each dimension is assumed to start
			// at zero.
			int[] results = new int[array.Rank];	// we'll find the proper entry over a number of iterations
			for (int i = 1; i <= index; i++)	// loop index times
			{
				for (int j = results.Length - 1; j >= 0; j--)	// move from the last dimension towards the first
				{
					// When a dimension reaches its upper bound it goes back to zero and the carry
					// moves to the dimension before it.
					if (results[j] == (array.GetUpperBound(j)))
					{
						results[j] = 0;
					}
					else
					{
						results[j]++;
						break;
					}
				}
			}
			return results;
		}

		public override String ToString()
		{
			String returnString = System.Environment.NewLine;
			return "PadView:  Name = " + _Name + returnString +
				"          Length = " + _Length + returnString +
				"          Precision = " + _Precision + returnString +
				"          Cardinality = " + _Cardinality + returnString +
				"          Level = " + _Level + returnString +
				"          Viewtype = " + _Viewtype + returnString +
				"          Domain = " + _Domain + returnString +
				"          Property = " + _PropertyName + returnString;
		}

		public String GetName()
		{
			if (_Name == null) _Name = "";
			return _Name;
		}
		public void SetName(String newValue)
		{
			if (newValue == null)
			{
				_Name = "";
			}
			else
			{
				_Name = newValue;
			}
		}
		public IView GetParentView()
		{
			return _ParentView;
		}
		public void SetParentView(IView newValue)
		{
			_ParentView = newValue;
		}
		public String GetPropertyName()
		{
			return _PropertyName;
		}
		public void SetPropertyName(String newValue)
		{
			if (newValue == null)
			{
				_PropertyName = "";
			}
			else
			{
				_PropertyName = newValue;
			}
		}
		public int GetLength()
		{
			return _Length;
		}
		public void SetLength(int newValue)
		{
			_Length = newValue;
		}
		public int GetPrecision()
		{
			return _Precision;
		}
		public void SetPrecision(int newValue)
		{
			_Precision = newValue;
		}
		public int GetCardinality()
		{
			return _Cardinality;
		}
		public void SetCardinality(int newValue)
		{
			_Cardinality = newValue;
		}
		public short GetLevel()
		{
			return _Level;
		}
		public void SetLevel(short newValue)
		{
			_Level = newValue;
		}
		public char GetViewtype()
		{
			return _Viewtype;
		}
		public void SetViewtype(char newValue)
		{
			_Viewtype = newValue;
		}
		public char GetDomain()
		{
			return _Domain;
		}
		public void SetDomain(char newValue)
		{
			_Domain = newValue;
		}

		private static PadView[] freeArray = new PadView[20];
	}
}
