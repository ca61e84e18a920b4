/*
 * Defines two helper types. DAQueue is a pooled result record holding a return code, a message and
 * two integer identifiers; it is handed out by GetInstance and returned with FreeInstance through
 * a static pool of 20. DAQueueObject holds a single value of one of several primitive, string or
 * date/time kinds, and a type tag decides which stored field the getters, CompareTo and Equals
 * read. DAQueueObject is not pooled: each GetInstance call allocates a new instance.
 */
using System;
using bravavia.gen.exits.common;


namespace bravavia.gen.abrt.cascade
{
    /// <summary>
    /// Result holder that Reset returns to RetcodeOk, an empty message and zero identifiers.
    /// </summary>
    public class DAQueue
    {
        private const int Max = 500;
        public const String RetcodeOk = "OK";
        public const String RetcodeNotfound = "Q1";
        public const String RetcodeParmlist = "Q4";

        /// <summary>
        /// Pool of up to 20 released instances; also the lock object for pool operations.
        /// </summary>
        private static DAQueue[] freeArray = new DAQueue[20];
        private static int countFree = 0;

        public String returnCode;
        public int entityID;
        public int relmmID;
        public String returnMessage;

        private DAQueue()
        {
            this.Reset();
        }

        /// <summary>
        /// Pops the most recently freed instance and resets it, or allocates a new one when none is
        /// stored. Example: with countFree at 1, slot 0 is returned and cleared and countFree
        /// becomes 0, so the next call allocates.
        /// </summary>
        public static DAQueue GetInstance()
        {
            if (countFree > 0)
            {
                lock (freeArray)
                {
                    if (countFree > 0)
                    {
                        DAQueue result = freeArray[--countFree];
                        freeArray[countFree] = null;
                        result.Reset();
                        return result;
                    }
                }
            }
            return new DAQueue();
        }

        /// <summary>
        /// Pushes this instance back without resetting it; when 20 are already stored it is not
        /// kept. The caller must stop using it afterwards.
        /// </summary>
        public void FreeInstance()
        {
            lock (freeArray)
            {
                if (countFree < freeArray.Length)
                {
                    freeArray[countFree++] = this;
                }
            }
        }

        public void Reset()
        {
            this.returnCode = RetcodeOk;
            this.returnMessage = "";
            this.entityID = 0;
            this.relmmID = 0;
        }

        public static void Reset(DAQueue obj)
        {
            if (obj != null)
            {
                obj.Reset();
            }
        }


        public override System.String ToString()
        {
            String eol = Environment.NewLine;
            return "DAQueue:   "
                 + "returnCode = " + this.returnCode + eol
                 + "           " + "returnMessage = " + this.returnMessage + eol
                 + "           " + "entityID = " + this.entityID + eol
                 + "           " + "relmmID = " + this.relmmID + eol ;
        }

        public String GetReturnCode() { return returnCode; }
        /// <summary>
        /// Null maps back to RetcodeOk rather than to an empty string.
        /// </summary>
        public void SetReturnCode(String newValue) { if (newValue == null) returnCode = DAQueue.RetcodeOk; else returnCode = newValue; }
        public int GetEntityID() { return entityID; }
        public void SetEntityID(int newValue) { entityID = newValue; }
        public int GetRelmmID() { return relmmID; }
        public void SetRelmmID(int newValue) { relmmID = newValue; }
        public String GetReturnMessage() { return returnMessage; }
        public void SetReturnMessage(String newValue) { if (newValue == null) returnMessage = ""; else returnMessage = newValue; }
    }


    /// <summary>
    /// Holds one value whose kind is recorded in type. Only the field matching the tag is
    /// meaningful; the other fields keep whatever was stored in them earlier.
    /// </summary>
    public class DAQueueObject
    {
        /// <summary>
        /// Tag values; CompareTo orders values of different kinds by these numbers, so changing
        /// them changes the sort order.
        /// </summary>
        private const int TypeNone = 0;
        private const int TypeString = 1;
        private const int TypeChar = 2;
        private const int TypeDecimal = 3;
        private const int TypeDouble = 4;
        private const int TypeFloat = 5;
        private const int TypeLong = 6;
        private const int TypeInt = 7;
        private const int TypeShort = 8;
        private const int TypeBoolean = 9;
        private const int TypeDate = 10;
        private const int TypeTime = 11;
        private const int TypeTimestamp = 12;

        private int type = TypeNone;
        private String valueString;
        private char valueChar;
        private decimal valueDecimal;
        private double valueDouble;
        private float valueFloat;
        private long valueLong;
        private int valueInt;
        private short valueShort;
        private bool valueBoolean;
        private DateTime valueDate;
        private DateTime valueTime;
        private DateTime valueTimestamp;

        /// <summary>
        /// Private; Reset sets the tag to TypeNone.
        /// </summary>
        private DAQueueObject()
        {
            this.Reset();
        }

        /// <summary>
        /// Orders first by kind, then by value. A null argument returns 1. For different kinds it
        /// returns obj.type minus this.type: comparing a string (1) with an int (7) gives 6. For
        /// the same kind it calls CompareExit.CompareTo on the matching field, except for booleans,
        /// where false sorts before true. Two TypeNone values compare equal.
        /// </summary>
        public int CompareTo(DAQueueObject obj)
        {
            if (obj == null) return 1;
            if (obj.type != this.type) return obj.type - this.type;
        
            switch (type)
            {
                case TypeChar: return CompareExit.CompareTo(this.valueChar, obj.valueChar);
                case TypeString: return CompareExit.CompareTo(this.valueString, obj.valueString);
                case TypeDecimal: return CompareExit.CompareTo(this.valueDecimal, obj.valueDecimal);
                case TypeDouble: return CompareExit.CompareTo(this.valueDouble, obj.valueDouble);
                case TypeFloat: return CompareExit.CompareTo(this.valueFloat, obj.valueFloat);
                case TypeLong: return CompareExit.CompareTo(this.valueLong, obj.valueLong);
                case TypeInt: return CompareExit.CompareTo(this.valueInt, obj.valueInt);
                case TypeShort: return CompareExit.CompareTo(this.valueShort, obj.valueShort);
                case TypeBoolean: if (this.valueBoolean == obj.valueBoolean) return 0; else if (!this.valueBoolean) return -1; else return 1;
                case TypeDate: return CompareExit.CompareTo(this.valueDate, obj.valueDate);
                case TypeTime: return CompareExit.CompareTo(this.valueTime, obj.valueTime);
                case TypeTimestamp: return CompareExit.CompareTo(this.valueTimestamp, obj.valueTimestamp);
                case TypeNone: return 0;
                }
            return 1;
        }
        /// <summary>
        /// True only when obj is non-null and CompareTo reports 0, so equality follows the same
        /// kind-then-value rule.
        /// </summary>
        public bool Equals(DAQueueObject obj)
        {
            if (obj != null && CompareTo(obj) == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Fills every slot with a new TypeNone instance, so no element is null.
        /// </summary>
        public static DAQueueObject[] GetArrayInstance(int size)
        {
            DAQueueObject[] newI = new DAQueueObject[size];
            for (int i = 0; i < size; i++) newI[i] = GetInstance();
            return newI;
        }
        /// <summary>
        /// Copies each element into a new instance through Set, so the result shares no instances
        /// with the input; a null array or a null element throws NullReferenceException.
        /// </summary>
        public static DAQueueObject[] GetArrayInstance(DAQueueObject[] newValue)
        {
            DAQueueObject[] newI = new DAQueueObject[newValue.Length];
            for (int i = 0; i < newValue.Length; i++) newI[i] = GetInstance(newValue[i]);
            return newI;
        }
        public static DAQueueObject GetInstance()
        {
            return new DAQueueObject();
        }
        public static DAQueueObject GetInstance(DAQueueObject newValue)
        {
            DAQueueObject newI = new DAQueueObject();
            newI.Set(newValue);
            return newI;
        }
        /// <summary>
        /// Clears only the tag; stored values remain, and GetDate, GetTime and GetTimestamp still
        /// return them.
        /// </summary>
        public void Reset()
        {
            this.type = TypeNone;
        }
        /// <summary>
        /// Copies the tag and every stored field, including leftover values from kinds set earlier.
        /// </summary>
        public void Set(DAQueueObject newValue)
        {
            this.type = newValue.type;
            this.valueString = newValue.valueString;
            this.valueChar = newValue.valueChar;
            this.valueDecimal = newValue.valueDecimal;
            this.valueDouble = newValue.valueDouble;
            this.valueFloat = newValue.valueFloat;
            this.valueLong = newValue.valueLong;
            this.valueInt = newValue.valueInt;
            this.valueShort = newValue.valueShort;
            this.valueBoolean = newValue.valueBoolean;
            this.valueDate = newValue.valueDate;
            this.valueTime = newValue.valueTime;
            this.valueTimestamp = newValue.valueTimestamp;
        }
        /// <summary>
        /// Each Set overload switches the tag to its own kind. The overload is chosen by the
        /// argument's compile-time type, so Set(5) stores an int and Set(5L) a long.
        /// </summary>
        public void Set(char newValue)
        {
            this.type = TypeChar;
            valueChar = newValue;
        }
        public void Set(String newValue)
        {
            this.type = TypeString;
            valueString = newValue;
        }
        public void Set(decimal newValue)
        {
            this.type = TypeDecimal;
            valueDecimal = newValue;
        }
        public void Set(double newValue)
        {
            this.type = TypeDouble;
            valueDouble = newValue;
        }
        public void Set(float newValue)
        {
            this.type = TypeFloat;
            valueFloat = newValue;
        }
        public void Set(long newValue)
        {
            this.type = TypeLong;
            valueLong = newValue;
        }
        public void Set(int newValue)
        {
            this.type = TypeInt;
            valueInt = newValue;
        }
        public void Set(short newValue)
        {
            this.type = TypeShort;
            valueShort = newValue;
        }
        public void Set(bool newValue)
        {
            this.type = TypeBoolean;
            valueBoolean = newValue;
        }
        /// <summary>
        /// Date, time and timestamp all take DateTime, so they need distinct method names instead
        /// of Set overloads.
        /// </summary>
        public void SetDate(DateTime newValue)
        {
            this.type = TypeDate;
            valueDate = newValue;
        }
        public void SetTime(DateTime newValue)
        {
            this.type = TypeTime;
            valueTime = newValue; 
        }
        public void SetTimestamp(DateTime newValue)
        {
            this.type = TypeTimestamp;
            valueTimestamp = newValue;
        }
        /// <summary>
        /// When the tag differs, the tagged getters return a neutral default: empty string, space,
        /// zero or false. A string stored as null is returned as null.
        /// </summary>
        public String GetString()
        {
            if (type != TypeString) return ""; else return valueString;
        }
        public char GetChar()
        {
            if (type != TypeChar) return ' '; else return valueChar;
        }
        public decimal GetDecimal()
        {
            if (type != TypeDecimal) return 0.0M; else return valueDecimal;
        }
        public double GetDouble()
        {
            if (type != TypeDouble) return 0.0; else return valueDouble;
        }
        public float GetFloat()
        {
            if (type != TypeFloat) return 0.0F; else return valueFloat;
        }
        public long GetLong()
        {
            if (type != TypeLong) return 0L; else return valueLong;
        }
        public int GetInt()
        {
            if (type != TypeInt) return 0; else return valueInt;
        }
        public short GetShort()
        {
            if (type != TypeShort) return 0; else return valueShort;
        }
        public bool GetBoolean()
        {
            if (type != TypeBoolean) return false; else return valueBoolean;
        }
        /// <summary>
        /// These three do not check the tag; each returns the last value given to its matching
        /// setter, or DateTime's default if there was none.
        /// </summary>
        public DateTime GetDate()
        {
            return valueDate ;
        }
        public DateTime GetTime()
        {
            return valueTime ;
        }
        public DateTime GetTimestamp()
        {
            return valueTimestamp ;
        }
    }
}
