using System;

namespace bravavia.gen.vwrt
{
    /// <summary>
    /// Type ids of the view attribute types: each is the name of its *Attr class, as a
    /// window's ViewType gives it.
    /// </summary>
    public class VWRTTypeIDConstants
    {
        public const string BooleanAttr = "BooleanAttr";
        public const string CharAttr = "CharAttr";
        public const string DateAttr = "DateAttr";
        public const string DecimalAttr = "DecimalAttr";
        public const string DoubleAttr = "DoubleAttr";
        public const string FixedStringAttr = "FixedStringAttr";
        public const string FloatAttr = "FloatAttr";
        public const string IntAttr = "IntAttr";
        public const string LongAttr = "LongAttr";
        public const string ObjectAttr = "ObjectAttr";
        public const string ShortAttr = "ShortAttr";
        public const string StringAttr = "StringAttr";
        public const string TimeAttr = "TimeAttr";
        public const string TimestampAttr = "TimestampAttr";
    }
}
