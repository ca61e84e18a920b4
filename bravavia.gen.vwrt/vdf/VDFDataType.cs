using System;

namespace bravavia.gen.vwrt.vdf
{
    /// <summary>
    /// An enumeration of the possible attributes data types.
    /// </summary>
    public enum VDFDataType
    {
        /// <summary>
        /// Each member's underlying value is the character code of a one-letter type tag; End is a
        /// space and is the default for new entries.
        /// </summary>
        Char = 'C',
        String = 'S',
        Long = 'L',
        Double = 'B',
        Short = 'I',
        Int = 'U',
        Date = 'D',
        Time = 'T',
        Timestamp = 'Q',
        Fixed = 'W',
        Skip = 'K',
        End = ' ',
        // Names the generated views use; the upper-case ones stand for the types above.
        CHAR = Char,
        STRING = String,
        LONG = Long,
        INT = Int,
        INT_4 = Long,
        MCHAR = 'M',
        FP_STRING = 'F',
        Packed = 'P',
        PSTD3 = Packed,
        DecimalLeading = 'N',
        DecimalLeadingHidden = 'H'
    }
}
