using bravavia.gen.vwrt;
using bravavia.gen.vwrt.vdf;

namespace lorrevex {
	/// <summary>
	/// Import view for the data type sample: seven attributes, each paired with an _AS character
	/// that travels with it. The seven value fields line up by position with the seven entries of
	/// the view definition, so adding, removing or reordering a field means changing
	/// GetViewDefinition, GetVDF, SetFromVDF, Reset and both copy paths together.
	/// </summary>
	[System.Serializable]
	public class EXAMPLE5_IA : ViewBase, IImportView, IView {
		/// <summary>
		/// Shared template built once on first use and cloned for every caller, so it must never be
		/// handed out or changed directly.
		/// </summary>
		private static VDF localVdf = null;

		/// <summary>
		/// Pool of returned instances shared by all threads. It holds at most 30; further instances
		/// passed to FreeInstance are simply dropped and left to the garbage collector.
		/// </summary>
		private static EXAMPLE5_IA[] freeArray = new EXAMPLE5_IA[30];
		private static int countFree = 0;

		/// <summary>
		/// Each _AS field is a single character kept beside its value; the constructor and Reset
		/// set them all to a space.
		/// </summary>
		private char _ImpwrkDatatypesFixedtext_AS;
		private string _ImpwrkDatatypesFixedtext;
		private char _ImpwrkDatatypesVaryingtext_AS;
		private string _ImpwrkDatatypesVaryingtext;
		private char _ImpwrkDatatypesWholenumber_AS;
		private int _ImpwrkDatatypesWholenumber;
		private char _ImpwrkDatatypesDecimalnumber_AS;
		private double _ImpwrkDatatypesDecimalnumber;
		private char _ImpwrkDatatypesDate_AS;
		private int _ImpwrkDatatypesDate;
		private char _ImpwrkDatatypesTime_AS;
		private int _ImpwrkDatatypesTime;
		private char _ImpwrkDatatypesTimestamp_AS;
		private string _ImpwrkDatatypesTimestamp;

		public char ImpwrkDatatypesFixedtext_AS
		{
			get { return _ImpwrkDatatypesFixedtext_AS; }
			set { _ImpwrkDatatypesFixedtext_AS = value; }
		}

		public string ImpwrkDatatypesFixedtext
		{
			get { return _ImpwrkDatatypesFixedtext; }
			set { _ImpwrkDatatypesFixedtext = value; }
		}

		public char ImpwrkDatatypesVaryingtext_AS
		{
			get { return _ImpwrkDatatypesVaryingtext_AS; }
			set { _ImpwrkDatatypesVaryingtext_AS = value; }
		}

		public string ImpwrkDatatypesVaryingtext
		{
			get { return _ImpwrkDatatypesVaryingtext; }
			set { _ImpwrkDatatypesVaryingtext = value; }
		}

		public char ImpwrkDatatypesWholenumber_AS
		{
			get { return _ImpwrkDatatypesWholenumber_AS; }
			set { _ImpwrkDatatypesWholenumber_AS = value; }
		}

		public int ImpwrkDatatypesWholenumber
		{
			get { return _ImpwrkDatatypesWholenumber; }
			set { _ImpwrkDatatypesWholenumber = value; }
		}

		public char ImpwrkDatatypesDecimalnumber_AS
		{
			get { return _ImpwrkDatatypesDecimalnumber_AS; }
			set { _ImpwrkDatatypesDecimalnumber_AS = value; }
		}

		public double ImpwrkDatatypesDecimalnumber
		{
			get { return _ImpwrkDatatypesDecimalnumber; }
			set { _ImpwrkDatatypesDecimalnumber = value; }
		}

		public char ImpwrkDatatypesDate_AS
		{
			get { return _ImpwrkDatatypesDate_AS; }
			set { _ImpwrkDatatypesDate_AS = value; }
		}

		public int ImpwrkDatatypesDate
		{
			get { return _ImpwrkDatatypesDate; }
			set { _ImpwrkDatatypesDate = value; }
		}

		public char ImpwrkDatatypesTime_AS
		{
			get { return _ImpwrkDatatypesTime_AS; }
			set { _ImpwrkDatatypesTime_AS = value; }
		}

		public int ImpwrkDatatypesTime
		{
			get { return _ImpwrkDatatypesTime; }
			set { _ImpwrkDatatypesTime = value; }
		}

		public char ImpwrkDatatypesTimestamp_AS
		{
			get { return _ImpwrkDatatypesTimestamp_AS; }
			set { _ImpwrkDatatypesTimestamp_AS = value; }
		}

		public string ImpwrkDatatypesTimestamp
		{
			get { return _ImpwrkDatatypesTimestamp; }
			set { _ImpwrkDatatypesTimestamp = value; }
		}
		/// <summary>
		/// Creates an instance with all properties set to their defaults.
		/// </summary>
		public EXAMPLE5_IA()
		{
			// Going through Reset keeps the defaults of a new instance identical to those of a
			// pooled one.
			Reset();
		}

		/// <summary>
		/// Creates a copy of the given instance.
		/// </summary>
		/// <param name="orig">ViewObject instance to be copied</param>
		public EXAMPLE5_IA(EXAMPLE5_IA orig)
		{
			// Strings are immutable, so copying the references still gives an independent copy.
			ImpwrkDatatypesFixedtext_AS = orig.ImpwrkDatatypesFixedtext_AS;
			ImpwrkDatatypesFixedtext = orig.ImpwrkDatatypesFixedtext;
			ImpwrkDatatypesVaryingtext_AS = orig.ImpwrkDatatypesVaryingtext_AS;
			ImpwrkDatatypesVaryingtext = orig.ImpwrkDatatypesVaryingtext;
			ImpwrkDatatypesWholenumber_AS = orig.ImpwrkDatatypesWholenumber_AS;
			ImpwrkDatatypesWholenumber = orig.ImpwrkDatatypesWholenumber;
			ImpwrkDatatypesDecimalnumber_AS = orig.ImpwrkDatatypesDecimalnumber_AS;
			ImpwrkDatatypesDecimalnumber = orig.ImpwrkDatatypesDecimalnumber;
			ImpwrkDatatypesDate_AS = orig.ImpwrkDatatypesDate_AS;
			ImpwrkDatatypesDate = orig.ImpwrkDatatypesDate;
			ImpwrkDatatypesTime_AS = orig.ImpwrkDatatypesTime_AS;
			ImpwrkDatatypesTime = orig.ImpwrkDatatypesTime;
			ImpwrkDatatypesTimestamp_AS = orig.ImpwrkDatatypesTimestamp_AS;
			ImpwrkDatatypesTimestamp = orig.ImpwrkDatatypesTimestamp;
		}

		/// <summary>
		/// Creates the next zero Instance.
		/// A performance improvement is made by using the
		/// free list first and only when empty will it instantiate
		/// a new instance.
		/// Used in lieu of new commands.
		/// When the instance leaves scope or otherwise is not referenced anymore, 
		/// it is best practice to call FreeInstance to re-add it to the list.
		/// </summary>
		/// <returns>new/reused ViewObject instance</returns>
		public static EXAMPLE5_IA GetInstance()
		{
			// safety is always checked if the list has no instances
			if (countFree == 0)
			{
				// This read happens outside the lock, so it may see a stale count; that only costs
				// a needless allocation, because the count is tested again under the lock.
				return new EXAMPLE5_IA();
			}
			lock (freeArray)
			{
				// do again since threaded updates may change things
				if (countFree == 0)
				{
					return new EXAMPLE5_IA();
				}
				// free the top item off the queue and assign it
				EXAMPLE5_IA listItem = freeArray[--countFree];
				// Clearing the slot stops the pool from keeping a reference to an instance it has
				// already given out.
				freeArray[countFree] = null;
				// since old item, we must clear all data (e.g. avoid side effects).
				listItem.Reset();
				return listItem;
			} // lock(freeArray)
		} // public static EXAMPLE5_IA GetInstance()

		/// <summary>
		/// Returns this instance to the free list so it can be reused.
		/// Best practice is to free an instance when it is no longer needed.
		/// </summary>
		public void FreeInstance()
		{
			// An instance freed twice is pushed twice and could later be handed to two callers at
			// once, so call this only once per GetInstance.
			lock (freeArray)
			{
				// toss out if list is full
				if (countFree < freeArray.Length)
				{
					freeArray[countFree++] = this;
				}
			} // lock(freeArray)
		} // public void FreeInstance()

		/// <summary>
		/// Returns a field-by-field copy made with the copy constructor, not a pooled instance.
		/// </summary>
		public override object Clone()
		{
			return new EXAMPLE5_IA(this);
		}

		/// <summary>
		/// Clears all the class properties and variables.
		/// Called from the constructor and when getting a new
		/// instance from the free list for best practice to 
		/// purge old settings.
		/// </summary>
		public void Reset()
		{
			ImpwrkDatatypesFixedtext_AS = ' ';
			// Fixed text starts as one space and varying text starts empty, so the two defaults
			// differ on purpose.
			ImpwrkDatatypesFixedtext = " ";
			ImpwrkDatatypesVaryingtext_AS = ' ';
			ImpwrkDatatypesVaryingtext = "";
			ImpwrkDatatypesWholenumber_AS = ' ';
			ImpwrkDatatypesWholenumber = 0;
			ImpwrkDatatypesDecimalnumber_AS = ' ';
			ImpwrkDatatypesDecimalnumber = 0;
			ImpwrkDatatypesDate_AS = ' ';
			ImpwrkDatatypesDate = 0;
			ImpwrkDatatypesTime_AS = ' ';
			ImpwrkDatatypesTime = 0;
			ImpwrkDatatypesTimestamp_AS = ' ';
			// Twenty zero characters, matching the length of 20 given for the Timestamp entry in
			// the view definition.
			ImpwrkDatatypesTimestamp = "00000000000000000000";
		}

		/// <summary>
		/// Get a complete copy of the view definition for this Object.
		/// </summary>
		/// <returns>VDF object cloned from the static one</returns>
		public static VDF GetViewDefinition()
		{
			// The null test and the assignment are not locked. Two threads may each build the
			// template, and the last assignment wins; both results are equal.
			if (localVdf == null)
			{
				// The arguments give position, names, runtime type, then length and decimal
				// places. For example, Decimalnumber is Packed with length 5 and 3 decimals, and
				// Timestamp has length 20.
				VDFEntry[] vdfArray =
				{
				new VDFEntry(1, "", "ImpwrkDatatypes", "Datatypes", "Fixedtext", VDFDataType.String, 1, 0, 250, 0, null),
				new VDFEntry(2, "", "ImpwrkDatatypes", "Datatypes", "Varyingtext", VDFDataType.String, 1, 0, 250, 0, null),
				new VDFEntry(3, "", "ImpwrkDatatypes", "Datatypes", "Wholenumber", VDFDataType.DecimalLeading, 1, 0, 8, 0, null),
				new VDFEntry(4, "", "ImpwrkDatatypes", "Datatypes", "Decimalnumber", VDFDataType.Packed, 1, 0, 5, 3, null),
				new VDFEntry(5, "", "ImpwrkDatatypes", "Datatypes", "Date", VDFDataType.DecimalLeadingHidden, 1, 0, 8, 0, null),
				new VDFEntry(6, "", "ImpwrkDatatypes", "Datatypes", "Time", VDFDataType.Time, 1, 0, 6, 0, null),
				new VDFEntry(7, "", "ImpwrkDatatypes", "Datatypes", "Timestamp", VDFDataType.Timestamp, 1, 0, 20, 0, null)
				};
				localVdf = new VDF(vdfArray);
			}
			try
			{
				VDF vdf = (VDF)localVdf.Clone();
				// Every caller gets a clone with freshly initialised data, so writes in GetVDF
				// never reach the shared template.
				vdf.InitViewData();
				return vdf;
			}
			catch (System.Exception e)
			{
				// Any failure in Clone or InitViewData is turned into a GenException that carries
				// only the exception type name.
				throw new bravavia.gen.csu.exception.GenException(e.GetType().Name
								+ " caught, Clone is not supported in VDF");
			}
		} // public static VDF GetViewDefinition()

		public VDF GetVDF()
		{
			VDF vdf = GetViewDefinition();
			// The index is one less than the entry's position number in the definition: Entries[0]
			// is position 1.
			vdf.Entries[0].DataValue.Data = _ImpwrkDatatypesFixedtext;
			vdf.Entries[1].DataValue.Data = _ImpwrkDatatypesVaryingtext;
			vdf.Entries[2].DataValue.Data = _ImpwrkDatatypesWholenumber;
			vdf.Entries[3].DataValue.Data = _ImpwrkDatatypesDecimalnumber;
			vdf.Entries[4].DataValue.Data = _ImpwrkDatatypesDate;
			vdf.Entries[5].DataValue.Data = _ImpwrkDatatypesTime;
			vdf.Entries[6].DataValue.Data = _ImpwrkDatatypesTimestamp;
			return vdf;
		}

		public void SetFromVDF(VDF vdf)
		{
			// A null entry falls back to the runtime default for that attribute type. A value of
			// the wrong type is not converted, and the cast throws InvalidCastException.
			if (vdf.Entries[0].DataValue.Data != null)
			{
				_ImpwrkDatatypesFixedtext = (string)vdf.Entries[0].DataValue.Data;
			}
			else
			{
				// The default is requested for length 250, the same length used for Fixedtext in
				// the view definition.
				_ImpwrkDatatypesFixedtext = bravavia.gen.vwrt.types.FixedStringAttr.GetDefaultValue(250);
			}
			if (vdf.Entries[1].DataValue.Data != null)
			{
				_ImpwrkDatatypesVaryingtext = (string)vdf.Entries[1].DataValue.Data;
			}
			else
			{
				_ImpwrkDatatypesVaryingtext = bravavia.gen.vwrt.types.StringAttr.GetDefaultValue();
			}
			if (vdf.Entries[2].DataValue.Data != null)
			{
				_ImpwrkDatatypesWholenumber = (int)vdf.Entries[2].DataValue.Data;
			}
			else
			{
				_ImpwrkDatatypesWholenumber = bravavia.gen.vwrt.types.IntAttr.GetDefaultValue();
			}
			if (vdf.Entries[3].DataValue.Data != null)
			{
				_ImpwrkDatatypesDecimalnumber = (double)vdf.Entries[3].DataValue.Data;
			}
			else
			{
				_ImpwrkDatatypesDecimalnumber = bravavia.gen.vwrt.types.DoubleAttr.GetDefaultValue();
			}
			if (vdf.Entries[4].DataValue.Data != null)
			{
				_ImpwrkDatatypesDate = (int)vdf.Entries[4].DataValue.Data;
			}
			else
			{
				_ImpwrkDatatypesDate = bravavia.gen.vwrt.types.DateAttr.GetDefaultValue();
			}
			if (vdf.Entries[5].DataValue.Data != null)
			{
				_ImpwrkDatatypesTime = (int)vdf.Entries[5].DataValue.Data;
			}
			else
			{
				_ImpwrkDatatypesTime = bravavia.gen.vwrt.types.TimeAttr.GetDefaultValue();
			}
			if (vdf.Entries[6].DataValue.Data != null)
			{
				_ImpwrkDatatypesTimestamp = (string)vdf.Entries[6].DataValue.Data;
			}
			else
			{
				_ImpwrkDatatypesTimestamp = bravavia.gen.vwrt.types.TimestampAttr.GetDefaultValue();
			}
		}

		public void CopyFrom(IImportView orig)
		{
			// Throws InvalidCastException if orig is any other view type; a null orig gives a
			// NullReferenceException in the typed overload.
			CopyFrom((EXAMPLE5_IA)orig);
		}

		public void CopyFrom(EXAMPLE5_IA orig)
		{
			// Copies all fields, _AS characters included, in place, and keeps this object's
			// identity, so references already held to it stay valid.
			ImpwrkDatatypesFixedtext_AS = orig.ImpwrkDatatypesFixedtext_AS;
			ImpwrkDatatypesFixedtext = orig.ImpwrkDatatypesFixedtext;
			ImpwrkDatatypesVaryingtext_AS = orig.ImpwrkDatatypesVaryingtext_AS;
			ImpwrkDatatypesVaryingtext = orig.ImpwrkDatatypesVaryingtext;
			ImpwrkDatatypesWholenumber_AS = orig.ImpwrkDatatypesWholenumber_AS;
			ImpwrkDatatypesWholenumber = orig.ImpwrkDatatypesWholenumber;
			ImpwrkDatatypesDecimalnumber_AS = orig.ImpwrkDatatypesDecimalnumber_AS;
			ImpwrkDatatypesDecimalnumber = orig.ImpwrkDatatypesDecimalnumber;
			ImpwrkDatatypesDate_AS = orig.ImpwrkDatatypesDate_AS;
			ImpwrkDatatypesDate = orig.ImpwrkDatatypesDate;
			ImpwrkDatatypesTime_AS = orig.ImpwrkDatatypesTime_AS;
			ImpwrkDatatypesTime = orig.ImpwrkDatatypesTime;
			ImpwrkDatatypesTimestamp_AS = orig.ImpwrkDatatypesTimestamp_AS;
			ImpwrkDatatypesTimestamp = orig.ImpwrkDatatypesTimestamp;
		}
	}// End of Class  EXAMPLE5_IA

	// End of File
}
