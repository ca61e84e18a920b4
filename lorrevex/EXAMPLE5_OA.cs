using bravavia.gen.vwrt;
using bravavia.gen.vwrt.vdf;

namespace lorrevex {
	/// <summary>
	/// Export view for the data type sample, the output counterpart of EXAMPLE5_IA. Its seven
	/// attributes follow the same positional layout, so changes to one class usually need the same
	/// change in the other.
	/// </summary>
	[System.Serializable]
	public class EXAMPLE5_OA : ViewBase, IExportView, IView {
		/// <summary>
		/// Template built on first use and cloned for each caller; it must not be returned or
		/// modified itself.
		/// </summary>
		private static VDF localVdf = null;

		/// <summary>
		/// Pool of freed instances shared by all threads, with its own separate lock and a capacity
		/// of 30.
		/// </summary>
		private static EXAMPLE5_OA[] freeArray = new EXAMPLE5_OA[30];
		private static int countFree = 0;

		private char _ExpwrkDatatypesFixedtext_AS;
		private string _ExpwrkDatatypesFixedtext;
		private char _ExpwrkDatatypesVaryingtext_AS;
		private string _ExpwrkDatatypesVaryingtext;
		private char _ExpwrkDatatypesWholenumber_AS;
		private int _ExpwrkDatatypesWholenumber;
		private char _ExpwrkDatatypesDecimalnumber_AS;
		private double _ExpwrkDatatypesDecimalnumber;
		private char _ExpwrkDatatypesDate_AS;
		private int _ExpwrkDatatypesDate;
		private char _ExpwrkDatatypesTime_AS;
		private int _ExpwrkDatatypesTime;
		private char _ExpwrkDatatypesTimestamp_AS;
		private string _ExpwrkDatatypesTimestamp;

		public char ExpwrkDatatypesFixedtext_AS
		{
			get { return _ExpwrkDatatypesFixedtext_AS; }
			set { _ExpwrkDatatypesFixedtext_AS = value; }
		}

		public string ExpwrkDatatypesFixedtext
		{
			get { return _ExpwrkDatatypesFixedtext; }
			set { _ExpwrkDatatypesFixedtext = value; }
		}

		public char ExpwrkDatatypesVaryingtext_AS
		{
			get { return _ExpwrkDatatypesVaryingtext_AS; }
			set { _ExpwrkDatatypesVaryingtext_AS = value; }
		}

		public string ExpwrkDatatypesVaryingtext
		{
			get { return _ExpwrkDatatypesVaryingtext; }
			set { _ExpwrkDatatypesVaryingtext = value; }
		}

		public char ExpwrkDatatypesWholenumber_AS
		{
			get { return _ExpwrkDatatypesWholenumber_AS; }
			set { _ExpwrkDatatypesWholenumber_AS = value; }
		}

		public int ExpwrkDatatypesWholenumber
		{
			get { return _ExpwrkDatatypesWholenumber; }
			set { _ExpwrkDatatypesWholenumber = value; }
		}

		public char ExpwrkDatatypesDecimalnumber_AS
		{
			get { return _ExpwrkDatatypesDecimalnumber_AS; }
			set { _ExpwrkDatatypesDecimalnumber_AS = value; }
		}

		public double ExpwrkDatatypesDecimalnumber
		{
			get { return _ExpwrkDatatypesDecimalnumber; }
			set { _ExpwrkDatatypesDecimalnumber = value; }
		}

		public char ExpwrkDatatypesDate_AS
		{
			get { return _ExpwrkDatatypesDate_AS; }
			set { _ExpwrkDatatypesDate_AS = value; }
		}

		public int ExpwrkDatatypesDate
		{
			get { return _ExpwrkDatatypesDate; }
			set { _ExpwrkDatatypesDate = value; }
		}

		public char ExpwrkDatatypesTime_AS
		{
			get { return _ExpwrkDatatypesTime_AS; }
			set { _ExpwrkDatatypesTime_AS = value; }
		}

		public int ExpwrkDatatypesTime
		{
			get { return _ExpwrkDatatypesTime; }
			set { _ExpwrkDatatypesTime = value; }
		}

		public char ExpwrkDatatypesTimestamp_AS
		{
			get { return _ExpwrkDatatypesTimestamp_AS; }
			set { _ExpwrkDatatypesTimestamp_AS = value; }
		}

		public string ExpwrkDatatypesTimestamp
		{
			get { return _ExpwrkDatatypesTimestamp; }
			set { _ExpwrkDatatypesTimestamp = value; }
		}
		/// <summary>
		/// Creates an instance with all properties set to their defaults.
		/// </summary>
		public EXAMPLE5_OA()
		{
			// Reset sets the same defaults that pooled instances get when they are reused.
			Reset();
		}

		/// <summary>
		/// Creates a copy of the given instance.
		/// </summary>
		/// <param name="orig">ViewObject instance to be copied</param>
		public EXAMPLE5_OA(EXAMPLE5_OA orig)
		{
			// Field-by-field copy; the strings are immutable, so sharing the references is enough.
			ExpwrkDatatypesFixedtext_AS = orig.ExpwrkDatatypesFixedtext_AS;
			ExpwrkDatatypesFixedtext = orig.ExpwrkDatatypesFixedtext;
			ExpwrkDatatypesVaryingtext_AS = orig.ExpwrkDatatypesVaryingtext_AS;
			ExpwrkDatatypesVaryingtext = orig.ExpwrkDatatypesVaryingtext;
			ExpwrkDatatypesWholenumber_AS = orig.ExpwrkDatatypesWholenumber_AS;
			ExpwrkDatatypesWholenumber = orig.ExpwrkDatatypesWholenumber;
			ExpwrkDatatypesDecimalnumber_AS = orig.ExpwrkDatatypesDecimalnumber_AS;
			ExpwrkDatatypesDecimalnumber = orig.ExpwrkDatatypesDecimalnumber;
			ExpwrkDatatypesDate_AS = orig.ExpwrkDatatypesDate_AS;
			ExpwrkDatatypesDate = orig.ExpwrkDatatypesDate;
			ExpwrkDatatypesTime_AS = orig.ExpwrkDatatypesTime_AS;
			ExpwrkDatatypesTime = orig.ExpwrkDatatypesTime;
			ExpwrkDatatypesTimestamp_AS = orig.ExpwrkDatatypesTimestamp_AS;
			ExpwrkDatatypesTimestamp = orig.ExpwrkDatatypesTimestamp;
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
		public static EXAMPLE5_OA GetInstance()
		{
			// safety is always checked if the list has no instances
			if (countFree == 0)
			{
				// This check happens without the lock and may race with other threads; it is
				// repeated under the lock before any slot is taken.
				return new EXAMPLE5_OA();
			}
			lock (freeArray)
			{
				// do again since threaded updates may change things
				if (countFree == 0)
				{
					return new EXAMPLE5_OA();
				}
				// free the top item off the queue and assign it
				EXAMPLE5_OA listItem = freeArray[--countFree];
				// Clearing the slot removes the pool's hold on an instance that is now in use.
				freeArray[countFree] = null;
				// since old item, we must clear all data (e.g. avoid side effects).
				listItem.Reset();
				return listItem;
			} // lock(freeArray)
		} // public static EXAMPLE5_OA GetInstance()

		/// <summary>
		/// Returns this instance to the free list so it can be reused.
		/// Best practice is to free an instance when it is no longer needed.
		/// </summary>
		public void FreeInstance()
		{
			lock (freeArray)
			{
				// toss out if list is full
				if (countFree < freeArray.Length)
				{
					// Freeing the same instance twice lets it be handed out twice, and once the
					// pool is full, further instances are ignored.
					freeArray[countFree++] = this;
				}
			} // lock(freeArray)
		} // public void FreeInstance()

		public override object Clone()
		{
			return new EXAMPLE5_OA(this);
		}

		/// <summary>
		/// Clears all the class properties and variables.
		/// Called from the constructor and when getting a new
		/// instance from the free list for best practice to 
		/// purge old settings.
		/// </summary>
		public void Reset()
		{
			ExpwrkDatatypesFixedtext_AS = ' ';
			// A single space is the fixed text default; varying text defaults to an empty string.
			ExpwrkDatatypesFixedtext = " ";
			ExpwrkDatatypesVaryingtext_AS = ' ';
			ExpwrkDatatypesVaryingtext = "";
			ExpwrkDatatypesWholenumber_AS = ' ';
			ExpwrkDatatypesWholenumber = 0;
			ExpwrkDatatypesDecimalnumber_AS = ' ';
			ExpwrkDatatypesDecimalnumber = 0;
			ExpwrkDatatypesDate_AS = ' ';
			ExpwrkDatatypesDate = 0;
			ExpwrkDatatypesTime_AS = ' ';
			ExpwrkDatatypesTime = 0;
			ExpwrkDatatypesTimestamp_AS = ' ';
			// Twenty characters long, the same as the Timestamp length in the view definition.
			ExpwrkDatatypesTimestamp = "00000000000000000000";
		}

		/// <summary>
		/// Get a complete copy of the view definition for this Object.
		/// </summary>
		/// <returns>VDF object cloned from the static one</returns>
		public static VDF GetViewDefinition()
		{
			// The initialisation is unlocked; concurrent first calls may each build the template,
			// but they build equal ones.
			if (localVdf == null)
			{
				VDFEntry[] vdfArray =
				{
				new VDFEntry(1, "", "ExpwrkDatatypes", "Datatypes", "Fixedtext", VDFDataType.String, 1, 0, 250, 0, null),
				new VDFEntry(2, "", "ExpwrkDatatypes", "Datatypes", "Varyingtext", VDFDataType.String, 1, 0, 250, 0, null),
				new VDFEntry(3, "", "ExpwrkDatatypes", "Datatypes", "Wholenumber", VDFDataType.DecimalLeading, 1, 0, 8, 0, null),
				new VDFEntry(4, "", "ExpwrkDatatypes", "Datatypes", "Decimalnumber", VDFDataType.Packed, 1, 0, 5, 3, null),
				new VDFEntry(5, "", "ExpwrkDatatypes", "Datatypes", "Date", VDFDataType.DecimalLeadingHidden, 1, 0, 8, 0, null),
				new VDFEntry(6, "", "ExpwrkDatatypes", "Datatypes", "Time", VDFDataType.Time, 1, 0, 6, 0, null),
				new VDFEntry(7, "", "ExpwrkDatatypes", "Datatypes", "Timestamp", VDFDataType.Timestamp, 1, 0, 20, 0, null)
				};
				localVdf = new VDF(vdfArray);
			}
			try
			{
				VDF vdf = (VDF)localVdf.Clone();
				// The clone's data is reinitialised so GetVDF can fill it without touching the
				// shared template.
				vdf.InitViewData();
				return vdf;
			}
			catch (System.Exception e)
			{
				// Only the name of the exception type is kept in the GenException message.
				throw new bravavia.gen.csu.exception.GenException(e.GetType().Name
								+ " caught, Clone is not supported in VDF");
			}
		} // public static VDF GetViewDefinition()

		public void SetFromVDF(VDF vdf)
		{
			// Null data falls back to the runtime default for that attribute type. Data of a
			// different type makes the cast throw.
			if (vdf.Entries[0].DataValue.Data != null)
			{
				_ExpwrkDatatypesFixedtext = (string)vdf.Entries[0].DataValue.Data;
			}
			else
			{
				_ExpwrkDatatypesFixedtext = bravavia.gen.vwrt.types.FixedStringAttr.GetDefaultValue(250);
			}
			if (vdf.Entries[1].DataValue.Data != null)
			{
				_ExpwrkDatatypesVaryingtext = (string)vdf.Entries[1].DataValue.Data;
			}
			else
			{
				_ExpwrkDatatypesVaryingtext = bravavia.gen.vwrt.types.StringAttr.GetDefaultValue();
			}
			if (vdf.Entries[2].DataValue.Data != null)
			{
				_ExpwrkDatatypesWholenumber = (int)vdf.Entries[2].DataValue.Data;
			}
			else
			{
				_ExpwrkDatatypesWholenumber = bravavia.gen.vwrt.types.IntAttr.GetDefaultValue();
			}
			if (vdf.Entries[3].DataValue.Data != null)
			{
				_ExpwrkDatatypesDecimalnumber = (double)vdf.Entries[3].DataValue.Data;
			}
			else
			{
				_ExpwrkDatatypesDecimalnumber = bravavia.gen.vwrt.types.DoubleAttr.GetDefaultValue();
			}
			if (vdf.Entries[4].DataValue.Data != null)
			{
				_ExpwrkDatatypesDate = (int)vdf.Entries[4].DataValue.Data;
			}
			else
			{
				_ExpwrkDatatypesDate = bravavia.gen.vwrt.types.DateAttr.GetDefaultValue();
			}
			if (vdf.Entries[5].DataValue.Data != null)
			{
				_ExpwrkDatatypesTime = (int)vdf.Entries[5].DataValue.Data;
			}
			else
			{
				_ExpwrkDatatypesTime = bravavia.gen.vwrt.types.TimeAttr.GetDefaultValue();
			}
			if (vdf.Entries[6].DataValue.Data != null)
			{
				_ExpwrkDatatypesTimestamp = (string)vdf.Entries[6].DataValue.Data;
			}
			else
			{
				_ExpwrkDatatypesTimestamp = bravavia.gen.vwrt.types.TimestampAttr.GetDefaultValue();
			}
		}

		public VDF GetVDF()
		{
			VDF vdf = GetViewDefinition();
			// Entries are filled in definition order, so Entries[n] holds the attribute at
			// position n+1.
			vdf.Entries[0].DataValue.Data = _ExpwrkDatatypesFixedtext;
			vdf.Entries[1].DataValue.Data = _ExpwrkDatatypesVaryingtext;
			vdf.Entries[2].DataValue.Data = _ExpwrkDatatypesWholenumber;
			vdf.Entries[3].DataValue.Data = _ExpwrkDatatypesDecimalnumber;
			vdf.Entries[4].DataValue.Data = _ExpwrkDatatypesDate;
			vdf.Entries[5].DataValue.Data = _ExpwrkDatatypesTime;
			vdf.Entries[6].DataValue.Data = _ExpwrkDatatypesTimestamp;
			return vdf;
		}

		public void CopyFrom(IExportView orig)
		{
			// Any other IExportView type throws InvalidCastException at this cast.
			CopyFrom((EXAMPLE5_OA)orig);
		}

		public void CopyFrom(EXAMPLE5_OA orig)
		{
			ExpwrkDatatypesFixedtext_AS = orig.ExpwrkDatatypesFixedtext_AS;
			ExpwrkDatatypesFixedtext = orig.ExpwrkDatatypesFixedtext;
			ExpwrkDatatypesVaryingtext_AS = orig.ExpwrkDatatypesVaryingtext_AS;
			ExpwrkDatatypesVaryingtext = orig.ExpwrkDatatypesVaryingtext;
			ExpwrkDatatypesWholenumber_AS = orig.ExpwrkDatatypesWholenumber_AS;
			ExpwrkDatatypesWholenumber = orig.ExpwrkDatatypesWholenumber;
			ExpwrkDatatypesDecimalnumber_AS = orig.ExpwrkDatatypesDecimalnumber_AS;
			ExpwrkDatatypesDecimalnumber = orig.ExpwrkDatatypesDecimalnumber;
			ExpwrkDatatypesDate_AS = orig.ExpwrkDatatypesDate_AS;
			ExpwrkDatatypesDate = orig.ExpwrkDatatypesDate;
			ExpwrkDatatypesTime_AS = orig.ExpwrkDatatypesTime_AS;
			ExpwrkDatatypesTime = orig.ExpwrkDatatypesTime;
			ExpwrkDatatypesTimestamp_AS = orig.ExpwrkDatatypesTimestamp_AS;
			ExpwrkDatatypesTimestamp = orig.ExpwrkDatatypesTimestamp;
		}
	}// End of Class  EXAMPLE5_OA

	// End of File
}
