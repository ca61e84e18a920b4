/*
 * Holds an import group of up to 10 rows: a used-row count, plus a flag, a marker and a text value
 * for each row. Views can be pooled through a shared free list of 30 slots guarded by a lock.
 * GetInstance reuses and resets a pooled view, and FreeInstance returns one to the pool. GetVDF
 * and SetFromVDF move the count and rows to and from a view definition that is built once and
 * cloned per call. Copying between views goes through the copy constructor, Clone or CopyFrom.
 */
namespace lorrevex {
   	using System;
	using bravavia.gen.vwrt;
	using bravavia.gen.csu.exception;
	using bravavia.gen.vwrt.types;
	using bravavia.gen.abrt;
	using bravavia.gen.abrt.view;
	using bravavia.gen.vwrt.vdf;

	/// <summary>
	/// Import View for A0001461 - EXAMPLE_5_SUBORDINATE_3.
	/// </summary>
	[Serializable]
	public class A0001461_IA : ViewBase, IImportView, IView {
		
		private static VDF localVdf = null;
	
		/// <summary>
		/// Number of rows in use; GetVDF and SetFromVDF touch only rows below this count.
		/// </summary>
		private int _Impgrp_MA;
		private char[] _Impgrp_AC = new char[10];
		private char[] _ImpwrkDatatypesFixedtext_AS = new char[10];
		private String[] _ImpwrkDatatypesFixedtext = new String[10];
		public int Impgrp_MA {
			get { return _Impgrp_MA;} 
			set { _Impgrp_MA = value;}
		}
		public Char[] Impgrp_AC {
			get { return _Impgrp_AC;} 
			set { _Impgrp_AC = value;}
		}
		public Char[] ImpwrkDatatypesFixedtext_AS {
			get { return _ImpwrkDatatypesFixedtext_AS;} 
			set { _ImpwrkDatatypesFixedtext_AS = value;}
		}
		public String[] ImpwrkDatatypesFixedtext {
			get { return _ImpwrkDatatypesFixedtext;} 
			set { _ImpwrkDatatypesFixedtext = value;}
		}
		/// <summary>
		/// A new view starts empty through Reset.
		/// </summary>
		public A0001461_IA() {
			Reset();
		}
		
		/// <summary>
		/// Copies element by element into this instance's own arrays, so later changes to orig's
		/// arrays do not show here.
		/// </summary>
		public A0001461_IA(A0001461_IA orig) {
			_Impgrp_MA = orig.Impgrp_MA;
			Array.Copy(orig._Impgrp_AC, _Impgrp_AC, _Impgrp_AC.Length);
			Array.Copy(orig._ImpwrkDatatypesFixedtext_AS, _ImpwrkDatatypesFixedtext_AS, _ImpwrkDatatypesFixedtext_AS.Length);
			Array.Copy(orig._ImpwrkDatatypesFixedtext, _ImpwrkDatatypesFixedtext, _ImpwrkDatatypesFixedtext.Length);
		}

		public static A0001461_IA GetInstance() {
			// The unlocked check avoids the lock when the pool is empty; the recheck under the
			// lock covers another thread taking the last pooled view in between.
			if  (countFree == 0)
				return new A0001461_IA();
			
			lock(freeArray) {
				// There must have been a change, so recheck at this point.
				if  (countFree == 0)
					return new A0001461_IA();
				
				A0001461_IA retView = freeArray[--countFree];
				freeArray[countFree] = null;
				// Pooled views are reset when handed out, not when returned, so a freed view keeps
				// its data until it is reused.
				retView.Reset();
				return retView;
			} // synchronized
			 
		} // method GetInstance
		
		public void FreeInstance() {
			lock(freeArray) {
				// Once 30 views are pooled, further freed views are not kept.
				if  (countFree < freeArray.Length)
					freeArray[countFree++] = this;
			} // synchronized
			 
		} // method FreeInstance
		
		public override Object Clone() {
			return new A0001461_IA(this);
		} // method Clone
		
		public void Reset() {
			_Impgrp_MA = 0;
			for(int i = 0; i < 10; ++i) {
				_Impgrp_AC[i] = ' ';
				_ImpwrkDatatypesFixedtext_AS[i] = ' ';
				_ImpwrkDatatypesFixedtext[i] = " ";
			} // end for 
			 
		} //end method Reset            
		
		private static A0001461_IA[] freeArray = new A0001461_IA[30];
		private static int countFree = 0;
		
		public new static VDF GetViewDefinition() {
			// The definition is built on first use and then kept; each caller receives its own
			// clone with its data initialised.
			if  (localVdf == null) {
				VDFEntry[] _localVdf = { new VDFEntry(1, "Impgrp", "", "", "MA",VDFDataType.LONG, 1, 0, 4, (short)0, null)
					, new VDFEntry(2, "Impgrp", "", "", "AC", VDFDataType.CHAR, 10, 0, 1, (short)0, null)
					, new VDFEntry(3, "Impgrp", "ImpwrkDatatypes", "Datatypes", "Fixedtext", VDFDataType.STRING, 10, 0, 250, (short)0, null)
				};
				localVdf = new VDF(_localVdf);
			} // end if
			 
			try {
				VDF retVdf = (VDF)localVdf.Clone();
				retVdf.InitViewData();
				return retVdf;
			} catch(Exception e) {
				// A failed clone is reported as a GenException that carries the name of the caught
				// exception type.
				throw new GenException(e.GetType().Name + " caught, Clone is not supported in VDF");
			}
			
		} // method GetViewDefinition
		
		public new VDF GetVDF() {
			VDF retVdf = GetViewDefinition();
			
			retVdf.Entries[0].DataValue.Data = _Impgrp_MA;
			// Every used row is flagged 'Y' whatever _Impgrp_AC holds; with 3 rows, entries 0 to 2
			// get 'Y' and CountUsed is 3. The marker array is not exported.
			for(int indiceImpgrp = 0; indiceImpgrp < _Impgrp_MA; ++indiceImpgrp) {
				(((VDFEntryObject[])retVdf.Entries[1].DataValue.Data)[indiceImpgrp]).Data = 'Y';
			} // end for 
			 
			retVdf.Entries[1].CountUsed = (short)_Impgrp_MA;
			for(int indiceImpgrp = 0; indiceImpgrp < _Impgrp_MA; ++indiceImpgrp) {
				(((VDFEntryObject[])retVdf.Entries[2].DataValue.Data)[indiceImpgrp]).Data = _ImpwrkDatatypesFixedtext[indiceImpgrp];
			} // end for 
			 
			retVdf.Entries[2].CountUsed = (short)_Impgrp_MA;
			return retVdf;
			
		} // method GetVDF
		
		public void SetFromVDF(VDF vdf) {
			// A null count falls back to the CharAttr default; rows at or past the count read here
			// are left unchanged.
			if  (vdf.Entries[0].DataValue.Data != null)
				_Impgrp_MA = (int)vdf.Entries[0].DataValue.Data;
			else
				_Impgrp_MA = CharAttr.GetDefaultValue();
			
			for(int indiceImpgrp = 0; indiceImpgrp < _Impgrp_MA; ++indiceImpgrp) {
				if  (((VDFEntryObject[])vdf.Entries[1].DataValue.Data)[indiceImpgrp].Data != null)
					_Impgrp_AC[indiceImpgrp] = (char)((VDFEntryObject[])vdf.Entries[1].DataValue.Data)[indiceImpgrp].Data;
				else
					_Impgrp_AC[indiceImpgrp] = CharAttr.GetDefaultValue();
				
			} // end for 
			 
			for(int indiceImpgrp = 0; indiceImpgrp < _Impgrp_MA; ++indiceImpgrp) {
				// A null text falls back to the default for a 250-length fixed string.
				if  (((VDFEntryObject[])vdf.Entries[2].DataValue.Data)[indiceImpgrp].Data != null)
					_ImpwrkDatatypesFixedtext[indiceImpgrp] = (String)((VDFEntryObject[])vdf.Entries[2].DataValue.Data)[indiceImpgrp].Data;
				else
					_ImpwrkDatatypesFixedtext[indiceImpgrp] = FixedStringAttr.GetDefaultValue(250);
				
			} // end for 
			 
		} // method SetFromVDF
		
		public void CopyFrom(IImportView orig) {
			// Any other IImportView type fails the cast with an InvalidCastException.
			CopyFrom((A0001461_IA)orig);
		} //end method CopyFrom
	   
		public void CopyFrom(A0001461_IA orig) {
			// Copies into the existing arrays instead of taking orig's array references, which is
			// what the property setters would do.
			_Impgrp_MA = orig.Impgrp_MA;
			for(int i = 0; i < 10; ++i) {
				_Impgrp_AC[i] = orig.Impgrp_AC[i];
				_ImpwrkDatatypesFixedtext_AS[i] = orig.ImpwrkDatatypesFixedtext_AS[i];
				_ImpwrkDatatypesFixedtext[i] = orig.ImpwrkDatatypesFixedtext[i];
			} // end for 
			 
		} //end method CopyFrom
	}
	
} //end package lorrevex
