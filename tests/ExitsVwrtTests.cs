/*
 * Checks the static helpers of the exit and value-type runtime: string comparison under
 * trailing-blank and length rules, case conversion, the yyyymmdd integer date type and the
 * fixed-length string pool. Each assertion calls a static method with literal inputs, so only the
 * FixedStringAttr pool carries state between calls.
 */
using System;
using bravavia.gen.exits.common;
using bravavia.gen.vwrt.types;
using Xunit;

namespace Tests
{
    public class ExitsVwrtTests
    {
        [Fact]
        public void CompareExitIgnoresTrailingBlanksAndCaseExitsMapNull()
        {
            // Trailing blanks are ignored, so "ABC  " equals "ABC"; uppercase sorts before
            // lowercase here.
            Assert.Equal(0, CompareExit.CompareTo("ABC  ", "ABC"));
            Assert.True(CompareExit.CompareTo("ABC", "abc") < 0);
            // With a length of 3 only the first three characters count, so the differing fourth
            // ones do not matter.
            Assert.Equal(0, CompareExit.CompareTo("ABCX", "ABCY", 3));
            // A null object sorts below any value, and boxed decimals compare by numeric value.
            Assert.True(CompareExit.CompareTo((object)null, (object)"A") < 0);
            Assert.True(CompareExit.CompareTo((object)2.5m, (object)1.5m) > 0);
            Assert.Equal("ABC", UpperCaseExit.UpperCase("abc"));
            Assert.Equal("", LowerCaseExit.LowerCase(null));
        }

        [Fact]
        public void DateAttrRoundTripsThroughTextAndDateTime()
        {
            // Dates are held as yyyymmdd integers, so "2024-12-31" becomes 20241231.
            int date = DateAttr.ValueOf("2024-12-31");
            Assert.Equal(20241231, date);
            Assert.Equal(new DateTime(2024, 12, 31), DateAttr.ToDateTime(date));
            Assert.Equal(date, DateAttr.ValueOf(DateAttr.ToDateTime(date)));
            // ToString pads to eight digits, so 101 gives "00000101".
            Assert.Equal("00000101", DateAttr.ToString(101));
            // Month 13 gives DateTime.MinValue instead of throwing, while unparsable text throws.
            Assert.Equal(DateTime.MinValue, DateAttr.ToDateTime(20241332));
            Assert.Throws<ApplicationException>(() => DateAttr.ValueOf("2024x231"));
        }

        [Fact]
        public void FixedStringAttrFromThePoolTakesTheLengthAskedFor()
        {
            // A length-5 instance goes back to the pool first, so GetInstance(3) must still give
            // three blanks even if it reuses that instance.
            FixedStringAttr.GetInstance(5).FreeInstance();
            Assert.Equal("   ", FixedStringAttr.GetInstance(3).ToString());
        }
    }
}
