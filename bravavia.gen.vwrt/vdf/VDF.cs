using System;
using System.Text;

namespace bravavia.gen.vwrt.vdf
{
    /// <summary>
    /// This is a wrapper class for a set of VDF entries that describe the data
    /// transferred from a server-side View to the client.
    /// </summary>
    public class VDF : ICloneable
    {
        #region Public Properties
        /// <summary>
        /// Get/set the entries in the VDF
        /// </summary>
        public VDFEntry[] Entries
        {
            get
            {
                return _Entries;
            }
            set
            {
                _Entries = value;
            }
        }
        #endregion // Public Properties

        #region Private member variables
        /// <summary>
        /// May be null; ToString, Clone and InitViewData all dereference it, so they need entries
        /// to have been set.
        /// </summary>
        private VDFEntry[] _Entries = null;
        #endregion // Private member variables

        #region Constructors
        /// <summary>
        /// Constructor that takes the entries of the VDF
        /// </summary>
        public VDF(VDFEntry[] entries)
        {
            this._Entries = entries;
        }

        #endregion // Constructors

        #region Convenince routines
        /// <summary>
        /// A convenience routine to facilitate debugging.
        /// </summary>
        /// <returns>The current string representation of this view</returns>
        public override String ToString()
        {
            // Entries are numbered from zero and each one is dumped through VDFEntry.ToString; a
            // null entry throws.
            System.Text.StringBuilder str = new System.Text.StringBuilder("   VDFEntries:");
            for (int i = 0; i < _Entries.Length; ++i)
            {
                str.Append(Environment.NewLine + "Entry #" + i + Environment.NewLine + this._Entries[i].ToString());
            }
            return str.ToString();
        }
        #endregion // Convenince routines

        #region ICloneable Members
        public object Clone()
        {
            VDFEntry[] newEntries = new VDFEntry[this._Entries.Length];

            for (int i = 0; i < newEntries.Length; i++)
            {
                // Each entry is cloned, but entry payloads stay shared as VDFEntry.Clone
                // describes.
                newEntries[i] = (VDFEntry)this._Entries[i].Clone();
            }

            return new VDF(newEntries);
        }
        #endregion // ICloneable Members

        /// <summary>
        /// Initializes the view data in a VDF instance so that the main view classes just fetch
        /// and populate these values when needed.  Primes arrays so they don't need to be created,
        /// and new instances of primitives are instantiated.
        /// </summary>
        public void InitViewData()
        {
            for (int i = 0; i <_Entries.Length; i++)
            {
                // DataOccurs decides the layout: more than 1 gets an array of empty wrappers, 0 or
                // 1 gets a single empty wrapper.
                int AuthorizationGroupCount = _Entries[i].DataOccurs;

                if (AuthorizationGroupCount > 1)
                {
                    // The array is sized to DataOccurs, which is what VDFEntry.ToString indexes
                    // against.
                    _Entries[i].DataValue = new VDFEntryObject(new VDFEntryObject[AuthorizationGroupCount]);
                    for (int j = 0; j < AuthorizationGroupCount; j++)
                    {
                        ((VDFEntryObject[])_Entries[i].DataValue.Data)[j] = new VDFEntryObject();
                    }
                }
                else
                {
                    // Any previous value is discarded, so calling this clears the data held by the
                    // view.
                    _Entries[i].DataValue = new VDFEntryObject();
                }
            }
        }
    }
}
