/*
 * Every comparison follows the IComparable sign convention: negative, zero or positive. Typed
 * overloads use the type's own CompareTo. The object overload puts nulls first, sends matching
 * built-in pairs to those typed overloads, and otherwise calls the first argument's
 * CompareTo(object) by reflection. Strings are compared ordinally after trailing spaces are
 * dropped, and the length overload cuts both strings before that.
 */
using System;
using bravavia.gen.csu.trace;
using System.Reflection;

namespace bravavia.gen.exits.common 
{
	public class CompareExit
    {
        public static int CompareTo(decimal parm1, decimal parm2)
        {
            return parm1.CompareTo(parm2);
        }

        public static int CompareTo(char parm1, char parm2)
        {
            return parm1.CompareTo(parm2);
        }

        /// <summary>
        /// Following Double.CompareTo, NaN equals NaN and sorts below every other value.
        /// </summary>
        public static int CompareTo(double parm1, double parm2)
        {
            return parm1.CompareTo(parm2);
        }

        public static int CompareTo(float parm1, float parm2)
        {
            return parm1.CompareTo(parm2);
        }

        public static int CompareTo(int parm1, int parm2)
        {
            return parm1.CompareTo(parm2);
        }

        public static int CompareTo(long parm1, long parm2)
        {
            return parm1.CompareTo(parm2);
        }

        /// <summary>
        /// Two nulls are equal and a null sorts below any value, so the type checks below only ever
        /// see non-null arguments.
        /// </summary>
        public static int CompareTo(object parm1, object parm2)
        {
            MethodInfo mi = null;
            if (parm1 == null && parm2 == null)
            {
                return 0;
            }
            if (parm1 == null && parm2 != null)
            {
                return -1;
            }
            if (parm1 != null && parm2 == null)
            {
                return 1;
            }
            // Each test needs both arguments to have the same type. An int paired with a long
            // matches none of them and goes on to reflection.
            if (parm1 is string && parm2 is string)
            {
                return CompareTo((string)parm1, (string)parm2);
            }

            if (parm1 is char && parm2 is char)
            {
                return CompareTo((char)parm1, (char)parm2);
            }

            if (parm1 is short && parm2 is short)
            {
                return CompareTo((short)parm1, (short)parm2);
            }

            if (parm1 is int && parm2 is int)
            {
                return CompareTo((int)parm1, (int)parm2);
            }

            if (parm1 is long && parm2 is long)
            {
                return CompareTo((long)parm1, (long)parm2);
            }

            if (parm1 is double && parm2 is double)
            {
                return CompareTo((double)parm1, (double)parm2);
            }

            if (parm1 is float && parm2 is float)
            {
                return CompareTo((float)parm1, (float)parm2);
            }

            if (parm1 is decimal && parm2 is decimal)
            {
                return CompareTo((decimal)parm1, (decimal)parm2);
            }

            // Looks up a public CompareTo that takes a single object on parm1's runtime type. A
            // type without one fails here with InvalidCastException.
            mi = parm1.GetType().GetMethod("CompareTo", new Type[] { typeof(object) });
            if (mi == null)
            {
                throw new InvalidCastException("Could not locate the CompareTo method for Int32 CompareTo(Object []) on Object: " + parm1.GetType().Name);
            }
            // The return type is checked by its simple name, so only an int result passes.
            if (mi.ReturnType.Name != "Int32")
            {
                throw new InvalidCastException("Invalid return type(" + mi.ReturnType.Name + ") on CompareTo method");
            }
            // Any failure of the call comes out as InvalidCastException carrying the inner
            // exception's text. This includes an exception thrown inside CompareTo, such as Int32
            // rejecting a long.
            try
            {
                MethodInfo tempMethodInfo = mi;
                object tempInstance = parm1;
                Object[] tempArgs = { parm2 };
                return ((int)(tempMethodInfo.Invoke(tempInstance, tempArgs)));
            }
            catch (Exception t)
            {
                throw new InvalidCastException("Could not invoke the CompareTo method: " + t.ToString());
            }
        }

        public static int CompareTo(short parm1, short parm2)
        {
            return parm1.CompareTo(parm2);
        }

        /// <summary>
        /// Trailing spaces are ignored, so "AB  " equals "AB", but leading spaces still count. The
        /// rest is a char-by-char ordinal comparison, not a culture-aware one.
        /// </summary>
        public static int CompareTo(string parm1, string parm2)
        {
            if (parm1 == null && parm2 == null)
            {
                return 0;
            }
            if (parm1 == null && parm2 != null)
            {
                return -1;
            }
            if (parm1 != null && parm2 == null)
            {
                return 1;
            }

            // Scans back to the last non-space character. An all-space string leaves i at -1 and
            // becomes empty.
            int i = parm1.Length - 1;
            while (i >= 0)
            {
                if (parm1[i] != ' ')
                {
                    break;
                }
                i--;
            }
            parm1 = parm1.Substring(0, i + 1);

            i = parm2.Length - 1;
            while (i >= 0)
            {
                if (parm2[i] != ' ')
                {
                    break;
                }
                i--;
            }
            parm2 = parm2.Substring(0, i + 1);

            return String.CompareOrdinal(parm1, parm2);
        }

        /// <summary>
        /// Cuts each string to length before the trimmed comparison: with length 3, "ABCX" and
        /// "ABCY" compare equal. A negative length makes Substring throw.
        /// </summary>
        public static int CompareTo(string parm1, string parm2, int length)
        {
            if (parm1 == null && parm2 == null)
            {
                return 0;
            }
            if (parm1 == null && parm2 != null)
            {
                return -1;
            }
            if (parm1 != null && parm2 == null)
            {
                return 1;
            }

            if (parm1.Length > length)
            {
                parm1 = parm1.Substring(0, length);
            }
            if (parm2.Length > length)
            {
                parm2 = parm2.Substring(0, length);
            }

            return CompareTo(parm1, parm2);
        }

        public static int CompareTo(System.DateTime parm1, System.DateTime parm2)
        {
            return parm1.CompareTo(parm2);
        }
    }
}
