/*
 * Holds the local data of one EXAMPLE6 run: a row count Grp_MA and three parallel ten-element
 * arrays, one entry for each group row. Views can be recycled through a static free list of up to
 * 30 that all threads share, guarded by a lock on that array. GetInstance hands out a reset pooled
 * view or a new one, and FreeInstance returns it to the list. Clone builds a separate copy through
 * the copy constructor.
 */
using System;

using bravavia.gen.vwrt;
using bravavia.gen.abrt;
using bravavia.gen.vwrt.types;
using bravavia.gen.abrt.dispatch;
using bravavia.gen.abrt.context;
using bravavia.gen.abrt.remote;
using bravavia.gen.abrt.trace;
using bravavia.gen.abrt.serialization;
using bravavia.gen.abrt.functions;
using bravavia.gen.abrt.attributemanager;

namespace lorrevex
{
    [Serializable]
    public class EXAMPLE6_LA : ViewBase, ILocalView
    {
        /// <summary>
        /// The free list is used as a stack: countFree is the number of stored views, and slots at
        /// index countFree and above are null.
        /// </summary>
        private static EXAMPLE6_LA[] freeArray =
           new EXAMPLE6_LA[30];
        private static int countFree = 0;
        private int _Grp_MA;
        /// <summary>
        /// Number of group rows in use, from 0 to 10; EXAMPLE6 reads rows 1 to Grp_MA at indexes 0
        /// to Grp_MA - 1.
        /// </summary>
        public int Grp_MA
        {
            get { return _Grp_MA; }
            set { this._Grp_MA = value; }
        }
        private char[] _Grp_AC = new char[10];
        public char[] Grp_AC
        {
            get { return _Grp_AC; }
            set { this._Grp_AC = value; }
        }
        private char[] _WrkDatatypesFixedtext_AS = new char[10];
        public char[] WrkDatatypesFixedtext_AS
        {
            get { return _WrkDatatypesFixedtext_AS; }
            set { this._WrkDatatypesFixedtext_AS = value; }
        }
        private String[] _WrkDatatypesFixedtext =
           new String[10];
        public String[] WrkDatatypesFixedtext
        {
            get { return _WrkDatatypesFixedtext; }
            set { this._WrkDatatypesFixedtext = value; }
        }

        public EXAMPLE6_LA()
        {
            Reset();
        }

        /// <summary>
        /// Elements are copied into this instance's own arrays, so replacing entries in the copy
        /// leaves the original unchanged.
        /// </summary>
        public EXAMPLE6_LA(EXAMPLE6_LA orig)
        {
            Grp_MA = orig.Grp_MA;
            Array.Copy(orig._Grp_AC, Grp_AC, Grp_AC.Length);
            Array.Copy(orig._WrkDatatypesFixedtext_AS,
               WrkDatatypesFixedtext_AS, WrkDatatypesFixedtext_AS.Length);
            Array.Copy(orig._WrkDatatypesFixedtext,
               WrkDatatypesFixedtext, WrkDatatypesFixedtext.Length);
        }

        public static EXAMPLE6_LA GetInstance()
        {
            // The unlocked check is only a shortcut; countFree is tested again under the lock
            // because another thread may have taken the last view in between.
            if (countFree == 0)
            {
                return new EXAMPLE6_LA();
            }
            lock (freeArray)
            {
                if (countFree == 0)
                {
                    return new EXAMPLE6_LA();
                }
                EXAMPLE6_LA view = freeArray[--countFree];
                freeArray[countFree] = null;
                view.Reset();
                return view;
            }
        }

        public void FreeInstance()
        {
            lock (freeArray)
            {
                // Once all 30 slots are full, the view is not kept and is left to the garbage
                // collector.
                if (countFree < freeArray.Length)
                {
                    freeArray[countFree++] = this;
                }
            }
        }

        public override object Clone()
        {
            return new EXAMPLE6_LA(this);
        }

        /// <summary>
        /// Restores the empty state: a count of 0 and a single blank in every slot of all three
        /// arrays.
        /// </summary>
        public void Reset()
        {
            Grp_MA = 0;
            for (int i = 0; i < 10; i++)
            {
                Grp_AC[i] = ' ';
                WrkDatatypesFixedtext_AS[i] = ' ';
                WrkDatatypesFixedtext[i] = " ";
            }
        }
    }
}
