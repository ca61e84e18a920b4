using System;

namespace bravavia.gen.vwrt.vdf
{
    /// <summary>
    /// An entry in the VDF (ViewDescriptorData) for an import or export view.
    /// </summary>
    public class VDFEntry : ICloneable
    {
        #region Private member variables
        /// <summary>
        /// From the client-side parameter view model LS_VDF
        /// </summary>
        private String _AttributeName = null;

        /// <summary>
        /// From the client-side parameter view model LS_VDF
        /// </summary>
        private short _CountUsed = 0;

        /// <summary>
        /// From the client-side parameter view model LS_VDF
        /// </summary>
        private short _DataDecimals = 0;

        /// <summary>
        /// From the client-side parameter view model LS_VDF
        /// </summary>
        private Int32 _DataLength = 0;

        /// <summary>
        /// From the client-side parameter view model LS_VDF
        /// </summary>
        private short _DataOccurs = 0;

        /// <summary>
        /// From the client-side parameter view model LS_VDF
        /// </summary>
        private VDFDataType _DataType = VDFDataType.End;

        /// <summary>
        /// From the client-side parameter view model LS_VDF
        /// </summary>
        private VDFEntryObject _DataValue = null;

        /// <summary>
        /// From the client-side parameter view model LS_VDF
        /// </summary>
        private String _EntityName = null;

        /// <summary>
        /// From the client-side parameter view model LS_VDF
        /// </summary>
        private String _EntityViewName = null;

        /// <summary>
        /// From the client-side parameter view model LS_VDF
        /// </summary>
        private String _GroupViewName = null;

        /// <summary>
        /// From the client-side parameter view model LS_VDF
        /// </summary>
        private Int32 _ObjectId = 0;
        #endregion // Private member variables

        #region Constructors
        /// <summary>
        /// Constructor that sets every field of the entry
        /// </summary>
        public VDFEntry(int objectId,
                        String groupViewName,
                        String entityViewName,
                        String entityName,
                        String attributeName,
                        VDFDataType dataType,
                        short dataOccurs,
                        short countUsed,
                        int dataLength,
                        short dataDecimals,
                        VDFEntryObject dataValue)
        {
            // Every field is stored as given; no value is checked, and dataValue may be null.
            this.ObjectId = objectId;
            this.GroupViewName = groupViewName;
            this.EntityViewName = entityViewName;
            this.EntityName = entityName;
            this.AttributeName = attributeName;
            this.DataType = dataType;
            this.DataOccurs = dataOccurs;
            this.CountUsed = countUsed;
            this.DataLength = dataLength;
            this.DataDecimals = dataDecimals;
            this.DataValue = dataValue;
        }
        #endregion // Constructors

        #region Public Properties
        /// <summary>
        /// From the client-side parameter view model LS_VDF
        /// </summary>
        public String AttributeName
        {
            get
            {
                return _AttributeName;
            }
            set
            {
                _AttributeName = value;
            }
        }

        /// <summary>
        /// From the client-side parameter view model LS_VDF
        /// </summary>
        public short CountUsed
        {
            get
            {
                return _CountUsed;
            }
            set
            {
                _CountUsed = value;
            }
        }

        /// <summary>
        /// From the client-side parameter view model LS_VDF
        /// </summary>
        public short DataDecimals
        {
            get
            {
                return _DataDecimals;
            }
            set
            {
                _DataDecimals = value;
            }
        }

        /// <summary>
        /// From the client-side parameter view model LS_VDF
        /// </summary>
        public Int32 DataLength
        {
            get
            {
                return _DataLength;
            }
            set
            {
                _DataLength = value;
            }
        }

        /// <summary>
        /// From the client-side parameter view model LS_VDF
        /// </summary>
        public short DataOccurs
        {
            get
            {
                return _DataOccurs;
            }
            set
            {
                _DataOccurs = value;
            }
        }

        /// <summary>
        /// From the client-side parameter view model LS_VDF
        /// </summary>
        public VDFDataType DataType
        {
            get
            {
                return _DataType;
            }
            set
            {
                _DataType = value;
            }
        }

        /// <summary>
        /// From the client-side parameter view model LS_VDF
        /// </summary>
        public VDFEntryObject DataValue
        {
            get
            {
                return _DataValue;
            }
            set
            {
                _DataValue = value;
            }
        }

        /// <summary>
        /// From the client-side parameter view model LS_VDF
        /// </summary>
        public String EntityName
        {
            get
            {
                return _EntityName;
            }
            set
            {
                _EntityName = value;
            }
        }

        /// <summary>
        /// From the client-side parameter view model LS_VDF
        /// </summary>
        public String EntityViewName
        {
            get
            {
                return _EntityViewName;
            }
            set
            {
                _EntityViewName = value;
            }
        }

        /// <summary>
        /// From the client-side parameter view model LS_VDF
        /// </summary>
        public String GroupViewName
        {
            get
            {
                return _GroupViewName;
            }
            set
            {
                _GroupViewName = value;
            }
        }

        /// <summary>
        /// From the client-side parameter view model LS_VDF
        /// </summary>
        public int ObjectId
        {
            get
            {
                return _ObjectId;
            }
            set
            {
                _ObjectId = value;
            }
        }
        #endregion // Public Properties

        #region Convenince routines
        /// <summary>
        /// A convenience routine to facilitate debugging.  Call this from
        /// anywhere in your code to dump what's in the current VDFEntry.
        /// </summary>
        /// <returns>The current string representation of a VdfEntry</returns>
        public override String ToString()
        {
            String returnValue = "VDFEntry:" + Environment.NewLine +
                                "  ObjectId: " + _ObjectId + Environment.NewLine +
                                "  GroupViewName: " + _GroupViewName + Environment.NewLine +
                                "  EntityViewName: " + _EntityViewName + Environment.NewLine +
                                "  EntityName: " + _EntityName + Environment.NewLine +
                                "  AttributeName: " + _AttributeName + Environment.NewLine +
                                "  DataType: " + _DataType + Environment.NewLine +
                                "  DataLength: " + _DataLength + Environment.NewLine +
                                "  DataOccurs: " + _DataOccurs + Environment.NewLine +
                                "  CountUsed: " + _CountUsed + Environment.NewLine +
                                "  DataDecimals: " + _DataDecimals;
            
            // When DataOccurs is above 1, Data must be a VDFEntryObject[] holding at least
            // DataOccurs elements, or the cast and indexing below throw.
            if (_DataOccurs > 1)
            {
                if (DataValue != null && DataValue.Data != null)
                {
                    returnValue += Environment.NewLine + "  DataValue: ARRAY";
                    for (int i = 0; i < _DataOccurs; i++)
                    {
                        // Each element is printed through VDFEntryObject.ToString, and a null slot
                        // is printed as NULL.
                        if (((VDFEntryObject[])_DataValue.Data)[i] != null)
                            returnValue += Environment.NewLine + "       [" + i + "]: " + ((VDFEntryObject[])_DataValue.Data)[i];
                        else
                            returnValue += Environment.NewLine + "       [" + i + "]: " + "NULL";
                    }
                }
                else
                    returnValue += Environment.NewLine + "  DataValue: NULL ARRAY";
            }
            else
            {
                // A single-occurrence entry prints its wrapper, which itself prints "NULL" when
                // its payload is null.
                if (DataValue != null)
                    returnValue += Environment.NewLine + "  DataValue: " + DataValue;
                else
                    returnValue += Environment.NewLine + "  DataValue: NULL";
            }

            return returnValue;
        }

        #endregion // Convenince routines

        #region ICloneable Members
        /// <summary>
        /// The clone gets a new wrapper but shares the same Data reference, so an occurrence array
        /// or a mutable payload stays shared between original and copy.
        /// </summary>
        public virtual object Clone()
        {
            VDFEntryObject newVdfEntryObject = null;

            if (_DataValue != null)
            {
                // Only the wrapper is renewed here; the payload itself is carried over by
                // reference.
                newVdfEntryObject = new VDFEntryObject(_DataValue.Data);
            }

            VDFEntry newVdfEntry = new VDFEntry(
                                            this._ObjectId,
                                            this._GroupViewName,
                                            this._EntityViewName,
                                            this._EntityName,
                                            this._AttributeName,
                                            this._DataType,
                                            this._DataOccurs,
                                            this._CountUsed,
                                            this._DataLength,
                                            this._DataDecimals,
                                            newVdfEntryObject
                                            );

            return newVdfEntry;
        }
        #endregion // ICloneable Members
    }
}
