/*
 * Wraps a value with a numeric type code plus missing-flag and dynamic-attribute arrays, and
 * recycles these wrappers through a small static pool. Callers get an instance from GetInstance,
 * which reuses a pooled object when one is free. They hand it back with FreeInstance, which clears
 * the fields and stores the object while there is room.
 */
namespace bravavia.gen.abrt.functions
{

	using System;
	using bravavia.gen.vwrt.types;

	/// <summary>
	/// Wrapper class used for passing PV's (and parms) to something that
	/// will unwrap the value and pass it to a function.
	/// </summary>

	[Serializable]
	public class PVDescriptor
	{

		/// <summary>
		/// Type codes run from 0 (unknown) to 13, and pvType holds one of them; nothing here checks
		/// that range.
		/// </summary>
		public const int PVTypeUnknown = 0;
		public const int PVTypeInt     = 1;
		public const int PVTypeShort   = 2;
		public const int PVTypeLong    = 3;
		public const int PVTypeDouble  = 4;
		public const int PVTypeFloat   = 5;
		public const int PVTypeDecimal = 6;
		public const int PVTypeBoolean = 7;
		public const int PVTypeString  = 8;
		public const int PVTypeChar    = 9;
		public const int PVTypeObject  = 10;
		public const int PVTypeDate    = 11;
		public const int PVTypeTime    = 12;
		public const int PVTypeTimestamp = 13;

        /// <summary>
        /// Shared free list used as a stack: countFree is the number of filled slots at its bottom,
        /// so at most 20 instances are kept.
        /// </summary>
        private static PVDescriptor[] freeArray = new PVDescriptor[20];
        private static int countFree = 0;

		private int pvType = PVTypeUnknown;
		private object pvObj;
		private char[] missObj;
		private DynamicAttr[] dynObj;

		/// <summary>
		/// Private, so new objects come only through GetInstance.
		/// </summary>
		private PVDescriptor(int newPVType, object newPVObj, char[] newMissObj, DynamicAttr[] newDynObj)
		{
			Reset(newPVType, newPVObj, newMissObj, newDynObj);
		}

        public static PVDescriptor GetInstance(int newPVType, object newPVObj, char[] newMissObj, DynamicAttr[] newDynObj) {
            // This test runs without the lock to avoid locking when the pool is empty. It is
            // repeated under the lock because another thread may empty the pool in between.
            if (countFree <= 0)
                return new PVDescriptor(newPVType, newPVObj, newMissObj, newDynObj);
            else {
                lock (freeArray) {
                    if (countFree <= 0)
                        return new PVDescriptor(newPVType, newPVObj, newMissObj, newDynObj);
                    else {
                        // Pops the top entry and nulls its slot, so the pool holds no second
                        // reference to an object now in use.
                        PVDescriptor obj = freeArray[--countFree];
                        freeArray[countFree] = null;
                        obj.Reset(newPVType, newPVObj, newMissObj, newDynObj);
                        return obj;
                    }
                }
            }
         }

		/// <summary>
		/// A later GetInstance may return this object, so the caller must stop using it after this
		/// call.
		/// </summary>
		public void FreeInstance()
		{
            this.pvType = PVDescriptor.PVTypeUnknown;
            this.pvObj = null;
            this.missObj = null;
            this.dynObj = null;
            lock (freeArray) {
                // When all 20 slots are full, the instance is simply not stored.
                if (countFree < freeArray.Length)
                    freeArray[countFree++] = this;
            }
        }	

		public void Reset(int newPVType, object newPVObj, char[] newMissObj, DynamicAttr[] newDynObj)
		{
			this.pvType = newPVType;
			this.pvObj = newPVObj;
			this.missObj = newMissObj;
			this.dynObj = newDynObj;
		}

		/// <summary>
		/// Does nothing for a null instance.
		/// </summary>
		public static void Reset(PVDescriptor obj, int newPVType, object newPVObj, char[] newMissObj, DynamicAttr[] newDynObj)
		{
			if (obj != null)
				obj.Reset(newPVType, newPVObj, newMissObj, newDynObj);
		}

		public override string ToString()
		{
            string newline = System.Environment.NewLine;
            string pvObjValue = "null";
            if (pvObj != null) pvObjValue = pvObj.ToString();
            string missObjValue = "null";
            // ToString on a char array gives its type name, not its characters, so the missing
            // flags' contents do not appear in the text.
            if (missObj != null) missObjValue = missObj.ToString();
            string dynObjValue = "null";
            if (dynObj != null) dynObjValue = dynObj.ToString();
            return "PVDescriptor: PV Type = " + pvType + newline + "              PV Object = " + pvObjValue + newline + "              Missing Flag Object = " + missObjValue +
                    newline + "              Dynamic Attribute Flag Object = " + dynObjValue + newline;
		}
        
		public int GetPVType()
		{
			return this.pvType;
		}

		public void SetPVType(int newType)
		{
			this.pvType = newType;
		}

		public object GetPV()
		{
			return this.pvObj;
		}

		public void SetPV(object newValue)
		{
			this.pvObj = newValue;
		}

		public char[] GetMissing()
		{
			return this.missObj;
		}

		public void SetMissing(char[] newValue)
		{
			this.missObj = newValue;
		}

		public DynamicAttr[] GetDynamicAttribute()
		{
			return this.dynObj;
		}

		public void SetDynamicAttribute(DynamicAttr[] newValue)
		{
			this.dynObj = newValue;
		}

	}
}
