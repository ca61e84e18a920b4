/*
 * Holds the import data for EXAMPLE7: a used-row count Impgrp_MA and three parallel 10-element
 * arrays, one of which carries the 250-character text of each row. A static pool keeps up to 30
 * freed instances for reuse, and each is reset when handed out again. GetVDF and SetFromVDF
 * convert between these fields and a VDF cloned from a lazily built definition, covering only the
 * first Impgrp_MA rows.
 */
namespace lorrevex
{
    using System;
    using bravavia.gen.vwrt;
    using bravavia.gen.vwrt.types;
    using bravavia.gen.vwrt.vdf;
    using View = bravavia.gen.vwrt.vdf.VDF;

    /// <summary>An import view class of the EXAMPLE_5_SUBORDINATE_1 AB</summary>

    [Serializable]
    public class EXAMPLE7_IA : ViewBase, IImportView
    {
        
        /// <summary>
        /// Number of used group rows; GetVDF and SetFromVDF process only this many rows.
        /// </summary>
        private int _Impgrp_MA;
        /// <summary>
        /// Per-row flag; GetVDF writes 'Y' for every used row.
        /// </summary>
        private char[] _Impgrp_AC = new char[EXAMPLE7.Impgrp_MM_001];
        /// <summary>
        /// Per-row value that is copied and reset with the others but not exchanged through the
        /// VDF.
        /// </summary>
        private char[] _ImpwrkDatatypesFixedtext_AS = new char[EXAMPLE7.Impgrp_MM_001];
        private string[] _ImpwrkDatatypesFixedtext = new string[EXAMPLE7.Impgrp_MM_001];

        public int Impgrp_MA
        {
            get { return this._Impgrp_MA; }
            set { this._Impgrp_MA = value; }
        }

        public char[] Impgrp_AC
        {
            get { return this._Impgrp_AC; }
            set { this._Impgrp_AC = value; }
        }

        public char[] ImpwrkDatatypesFixedtext_AS
        {
            get { return this._ImpwrkDatatypesFixedtext_AS; }
            set { this._ImpwrkDatatypesFixedtext_AS = value; }
        }

        public string[] ImpwrkDatatypesFixedtext
        {
            get { return this._ImpwrkDatatypesFixedtext; }
            set { this._ImpwrkDatatypesFixedtext = value; }
        }

        #region Constructors / Clone / Free buffers

        private static View localVdf = null;
        /// <summary>
        /// Pool of freed instances, guarded by locking the array itself; countFree is the number of
        /// filled slots.
        /// </summary>
        private static EXAMPLE7_IA[] freeArray = new EXAMPLE7_IA[30];
        private static int countFree = 0;

        public EXAMPLE7_IA()
        {
            this.Reset();
        }

        /// <summary>
        /// The target arrays come from the field initializers, so Array.Copy fills them element by
        /// element; string elements are shared by reference.
        /// </summary>
        public EXAMPLE7_IA(EXAMPLE7_IA orig)
        {
            Impgrp_MA = orig.Impgrp_MA;
            Array.Copy(orig._Impgrp_AC, Impgrp_AC, Impgrp_AC.Length);
            Array.Copy(orig._ImpwrkDatatypesFixedtext_AS, ImpwrkDatatypesFixedtext_AS, ImpwrkDatatypesFixedtext_AS.Length);
            Array.Copy(orig._ImpwrkDatatypesFixedtext, ImpwrkDatatypesFixedtext, ImpwrkDatatypesFixedtext.Length);
          }

        public static EXAMPLE7_IA GetInstance()
        {
            // Checks the pool without the lock first. It checks again under the lock because
            // another thread may have taken the last instance in between.
            if (countFree == 0)
            {
                return new EXAMPLE7_IA();
            }

            lock(freeArray)
            {
                if (countFree == 0)
                {
                    return new EXAMPLE7_IA();
                }

                // Takes the most recently freed instance, clears its slot and resets it so the
                // caller sees blank rows.
                EXAMPLE7_IA data = freeArray[--countFree];
                freeArray[countFree] = null; // remove hard ref
                data.Reset();
                return data;
            }
        }

        public void FreeInstance()
        {
            lock(freeArray)
            {
                // When all 30 slots are taken, the instance is not pooled and is simply dropped.
                if (countFree < freeArray.Length)
                {
                    freeArray[countFree++] = this;
                }
            }
        }

         public override object Clone()
        {
            return new EXAMPLE7_IA(this);
        }

        public void Reset()
        {
            // Count 0 and every row set to a single blank.
            Impgrp_MA = 0;
            for (int i = 0; i < EXAMPLE7.Impgrp_MM_001; ++i)
            {
                Impgrp_AC[i] = ' ';
                ImpwrkDatatypesFixedtext_AS[i] = ' ';
                ImpwrkDatatypesFixedtext[i] = " ";
            }
        }

     #endregion

        #region View Definition
        /// <summary>Returns the profile of the view</summary>
        /// <returns></returns>
        public static View GetViewDefinition()
        {
            // The definition is built on the first call and reused afterwards. It has an int count
            // of 4 bytes, 10 one-character flags and 10 strings of 250 characters.
            if (localVdf == null)
            {
                VDFEntry[] viewDefinition = {
                    new VDFEntry(1, "Impgrp", "", "", "MA", 
                        VDFDataType.INT_4, 1, 0, 4, 0, null ),
                    new VDFEntry(2, "Impgrp", "", "", 
                        "AC", VDFDataType.CHAR,
                        10, 0, 1, 0, null ),
                    new VDFEntry(3, "Impgrp", "ImpwrkDatatypes", 
                        "Datatypes", "Fixedtext",
                        VDFDataType.FP_STRING,
                        10, 0, 250, 0, null )
                };
                
                localVdf=new View(viewDefinition);
            }
            
            try
            {
                // Hands out a clone, so callers can fill data values without changing the shared
                // definition.
                View vdf = (View)localVdf.Clone();
                vdf.InitViewData();
                return vdf;
            }
            catch (Exception clone)
            {
                throw new bravavia.gen.csu.exception.GenException(clone.GetType().Name + 
                    " caught, Clone is not supported in VDF");
            }
        }

        /// <summary>Returns a VDF representation of the view.</summary>
        /// <returns>The VDF form of the view.</returns>
        public View GetVDF()
        {
            View vdf = GetViewDefinition();
            vdf.Entries[0].DataValue.Data = _Impgrp_MA;
            
            // Only rows below Impgrp_MA are filled. With Impgrp_MA equal to 3, entries 0 to 2 are
            // set and CountUsed is 3.
            for (int i = 0; i < (int)_Impgrp_MA; i++)
            {
                    ((VDFEntryObject[])vdf.Entries[1].DataValue.Data)[i].Data = 'Y';
 
            }
            vdf.Entries[1].CountUsed = (short)_Impgrp_MA;
            
            for (int i = 0; i < (int)_Impgrp_MA; i++)
            {
                    ((VDFEntryObject[])vdf.Entries[2].DataValue.Data)[i].Data = _ImpwrkDatatypesFixedtext[i];
 
            }
            vdf.Entries[2].CountUsed = (short)_Impgrp_MA;

            return vdf;
        }

        /// <summary>Set the state of this view from a VDF.</summary>
        /// <param name="vdf">VDF to set the state from</param>
        public void SetFromVDF(View vdf)
        {
            // A null count falls back to a default value.
            if (vdf.Entries[0].DataValue.Data != null)
            {
                _Impgrp_MA = (int)vdf.Entries[0].DataValue.Data;
            }
            else
            {
                _Impgrp_MA = CharAttr.GetDefaultValue();
            } // if
            
            // Rows at and beyond the new count keep their previous contents.
            for (int i = 0; i < (int)_Impgrp_MA; ++i)
            {

                if (((VDFEntryObject[])vdf.Entries[1].DataValue.Data)[i].Data != null)
                {
                    _Impgrp_AC[i] = (char)((VDFEntryObject[])vdf.Entries[1].DataValue.Data)[i].Data;
                }
                else
                {
                    _Impgrp_AC[i] = CharAttr.GetDefaultValue();
                } // if
 
            }
            for (int i = 0; i < (int)_Impgrp_MA; ++i)
            {

                if (((VDFEntryObject[])vdf.Entries[2].DataValue.Data)[i].Data != null)
                {
                    _ImpwrkDatatypesFixedtext[i] = (string)((VDFEntryObject[])vdf.Entries[2].DataValue.Data)[i].Data;
                }
                else
                {
                    _ImpwrkDatatypesFixedtext[i] = FixedStringAttr.GetDefaultValue(250);
                } // if
 
            }
        }

        #endregion

        #region CopyFrom

        public void CopyFrom(IImportView orig)
        {
            // Throws InvalidCastException when given any other import view type.
            CopyFrom((EXAMPLE7_IA)orig);
        }

        public void CopyFrom(EXAMPLE7_IA orig)
        {
            Impgrp_MA = orig.Impgrp_MA;
            // Copies all 10 rows regardless of the count, so unused rows are carried over too.
            for (int i = 0; i < EXAMPLE7.Impgrp_MM_001; ++i)
            {
                Impgrp_AC[i] = orig.Impgrp_AC[i];
                ImpwrkDatatypesFixedtext_AS[i] = orig.ImpwrkDatatypesFixedtext_AS[i];
                ImpwrkDatatypesFixedtext[i] = orig.ImpwrkDatatypesFixedtext[i];
            }
        }
        #endregion


    }        
}
