/*
 * Holds five descriptor values (a cardinality, a missing flag, a char array, an offset and a
 * PVDescriptor array) and recycles instances through a static pool of at most 20. Callers obtain
 * an object from GetInstance, which reuses a pooled one when one is available and fills it through
 * Reset, and return it with FreeInstance. All threads share the pool array and its count, and
 * every change to them is made while holding the lock on the array.
 */
using System;

namespace bravavia.gen.abrt.functions
{
	[Serializable()]
	public class RGVDescriptor
	{
		/// <summary>
		/// Stack of returned instances; slots at index countFree and above are null.
		/// </summary>
		private static RGVDescriptor[] freeArray = new RGVDescriptor[20];
		private static int countFree = 0;
		private int cardinality;
		private bool missingFlag;
		private char[] activeFlagObj;
		private int selectCharOffset;
		private PVDescriptor[] pvDescriptors;

		private RGVDescriptor(int newCard, bool newMissingFlag, char[] newActiveFlagObj, int newSelectCharOffset, PVDescriptor[] newPVDescriptors)
		{
			Reset(newCard, newMissingFlag, newActiveFlagObj, newSelectCharOffset, newPVDescriptors);
		}

		public static RGVDescriptor GetInstance(int newCard, bool newMissingFlag, char[] newActiveFlagObj, int newSelectCharOffset, PVDescriptor[] newPVDescriptors)
		{
			// This unlocked test skips the lock when the pool is empty. The count is tested again
			// under the lock because another thread may take the last entry in between.
			if (!(countFree > 0))
				return new RGVDescriptor(newCard, newMissingFlag, newActiveFlagObj, newSelectCharOffset, newPVDescriptors);
			lock (freeArray)
			{
				if (!(countFree > 0))
					return new RGVDescriptor(newCard, newMissingFlag, newActiveFlagObj, newSelectCharOffset, newPVDescriptors);
				// Takes the most recently freed instance and clears its slot so the pool no longer
				// refers to it.
				RGVDescriptor result = (RGVDescriptor)freeArray[--countFree];
				freeArray[countFree] = null;
				result.Reset(newCard, newMissingFlag, newActiveFlagObj, newSelectCharOffset, newPVDescriptors);
				return result;
			}
		}

		public void FreeInstance()
		{
			// The arrays are dropped so a pooled object keeps nothing alive. The instance must not
			// be used after this call, because GetInstance may hand it out again. When the pool is
			// full the instance is not stored. A second call on the same instance would put it in
			// the pool twice.
			activeFlagObj = null;
			pvDescriptors = null;

			lock (freeArray)
			{
				if (countFree < freeArray.Length)
					freeArray[countFree++] = this;
			}
		}

		public void Reset(int newCard, bool newMissingFlag, char[] newActiveFlagObj, int newSelectCharOffset, PVDescriptor[] newPVDescriptors)
		{
			cardinality = newCard;
			missingFlag = newMissingFlag;
			activeFlagObj = newActiveFlagObj;
			selectCharOffset = newSelectCharOffset;
			pvDescriptors = newPVDescriptors;
		}

		public static void Reset(RGVDescriptor obj, int newCard, bool newMissingFlag, char[] newActiveFlagObj, int newSelectCharOffset, PVDescriptor[] newPVDescriptors)
		{
			if(obj != null)
			    obj.Reset(newCard, newMissingFlag, newActiveFlagObj, newSelectCharOffset, newPVDescriptors);
		}

		public override String ToString()
		{
			String newline;
			String activeFlag, pvDesc;

			newline = Environment.NewLine;
			activeFlag = "null";
			if (activeFlagObj != null)
				activeFlag = activeFlagObj.ToString();
			pvDesc = "null";
			if (pvDescriptors != null)
				pvDesc = pvDescriptors.ToString();

			return ("RGVDescriptor: cardinality = " + cardinality + newline
				+ "               missingFlag = " + missingFlag + newline
				+ "               Active Flag Object = " + activeFlag + newline
				+ "               selectCharOffset = " + selectCharOffset + newline
				+ "               PVDescriptor Array = " + pvDesc + newline);
		}

		public int GetCardinality()
		{
			return cardinality;
		}
		public void SetCardinality(int newValue)
		{
			cardinality = newValue;
		}
		public bool GetMissingFlag()
		{
			return missingFlag;
		}
		public void SetMissingFlag(bool newValue)
		{
			missingFlag = newValue;
		}
		public char[] GetActiveFlagObject()
		{
			return activeFlagObj;
		}
		public void SetActiveFlagObject(char[] newValue)
		{
			activeFlagObj = newValue;
		}
		public int GetSelectCharOffset()
		{
			return selectCharOffset;
		}
		public void SetSelectCharOffset(int newValue)
		{
			selectCharOffset = newValue;
		}
		public PVDescriptor[] GetPVDescriptors()
		{
			return pvDescriptors;
		}
		public void SetPVDescriptors(PVDescriptor[] newValue)
		{
			pvDescriptors = newValue;
		}
	}
}
