using System;

namespace bravavia.gen.vwrt.vdf
{
    /// <summary>
    /// This is a typesafe class that just holds data
    /// This exists so we have stronger strong-typing
    /// whe working with VDF.
    /// </summary>
    public class VDFEntryObject
    {
        #region Private member variables
        /// <summary>
        /// Holds either a single value or, for entries with more than one occurrence, a
        /// VDFEntryObject[] array.
        /// </summary>
        private object _Data = null;
        #endregion // Private member variables

        #region Constructors
        /// <summary>
        /// A parameterless constructor
        /// </summary>
        public VDFEntryObject()
        {
        }

        /// <summary>
        /// A constructor that primes the data
        /// </summary>
        /// <param name="data">The data payload</param>
        public VDFEntryObject(Object data)
        {
            this.Data = data;
        }
        #endregion // Constructors

        #region Public Properties
        /// <summary>
        /// Gets/sets the data payload
        /// </summary>
        public object Data
        {
            get
            {
                return _Data;
            }
            set
            {
                _Data = value;
            }
        }
        #endregion // Public Properties

        #region Convenince routines
        /// <summary>
        /// Prints "NULL" for an empty payload so debug output never throws.
        /// </summary>
        public override string ToString()
        {
            if (_Data != null)
                return _Data.ToString();
            else
                return "NULL";
        }
        #endregion // Convenince routines
    }
}
