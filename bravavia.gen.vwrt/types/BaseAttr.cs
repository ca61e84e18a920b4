using System;
using System.Text;

namespace bravavia.gen.vwrt.types
{
    /// <summary>
    /// This is the parent for all the user view instance wrapper classes.  The methods in this
    /// class are meant to be overridden by the child classes.  However, there are times when it is 
    /// useful to be able to deal with a generic attribute.  For example, if an attribute list iterator 
    /// is being used.  In these cases it is important for the Base Attribute to have an abstraction   
    /// class (interface) for all of the possible attribute types.  
    /// 
    /// The base class provides these methods.  They are named as follows:
    /// 
    /// setXXXAttr( Obj )     ie( setShortAttr( ShortAttr Obj )  ) - sets attribute of this type using that of the required type
    /// getWrapperAttr()    ie( getShortAttr()   ) - returns of its corresponding wrapper attribute type
    /// 
    /// set( Wrapper type)    - just a call to setXXXAttr(type)
    /// setNativeXXX( Native type ie( setShortAttr( short value ) ) - just a call to setXXXAttr(new XXXAttr(value) )
    /// getNativeXXX() ie getNativeShort()   -  just a call to getXXXAttr().getNativeXXX()
    /// 
    /// </summary>
    
    [ Serializable ]
    public abstract class BaseAttr : ICloneable
    {
        protected BaseAttr() { }
        public abstract Object Clone();

        // Base attributes do not provide method implementations
        public virtual void Reset()
        {
            // Every concrete attribute must override Reset(), because the static Reset helpers
            // call it for each table cell.
            throw new ApplicationException("Unsupported operation, BaseAttr Reset() method was called, internal error");
        }
        
        // Base attributes do not provide method implementations
        public override string ToString()
        {
            // Subclasses must override ToString(), because GetString, GetStringBuilder and
            // GetStringAttr all rely on it through GetString().
            throw new ApplicationException("Unsupported operation, BaseAttr ToString() method was called, internal error");
        }

        // Base attributes do not provide method implementations
        public virtual String GetString()
        {
            // The default text form is whatever the subclass's ToString() yields.
            return ToString();
        }

        // Base attributes do not provide method implementations
        public virtual void SetString( String newValue )
        {
            // A null argument is reported separately from the missing override, so callers can
            // tell a bad argument from an unsupported conversion.
            if (newValue == null) {
            throw new ApplicationException("BaseAttr.SetString() null parameter");
            }
            throw new ApplicationException("Unsupported operation, BaseAttr SetString() method was called, internal error");
        }

        // Base attributes do not provide method implementations
        public virtual StringBuilder GetStringBuilder()
        {
            return new StringBuilder(GetString());
        }

        // Base attributes do not provide method implementations
        public virtual void SetStringBuilder( StringBuilder newValue )
        {
            if (newValue == null) {
            throw new ApplicationException("BaseAttr.SetStringBuilder() null parameter");
            }
            // The builder's content is copied out as a string, so later changes to the builder do
            // not reach this attribute.
            SetString(newValue.ToString());
        }

        // Base attributes do not provide method implementations
        public virtual StringAttr GetStringAttr()
        {
            return StringAttr.GetInstance( GetString() );
        }

        // Base attributes do not provide method implementations
        public virtual void SetStringAttr( StringAttr newValue )
        {
            if (newValue == null) {
            throw new ApplicationException("BaseAttr.SetStringAttr() null parameter");
            }
            SetString( newValue.GetString());
        }

        // Base attributes do not provide method implementations
        public virtual void Set( StringAttr newValue )
        {
            if (newValue == null) {
            throw new ApplicationException("BaseAttr.Set(StringAttr) null parameter");
            }
            SetString(newValue.GetString());
        }

        // Base attributes do not provide method implementations
        public virtual FixedStringAttr GetFixedStringAttr( Int16 length )
        {
            return FixedStringAttr.GetInstance( GetString(), length );
        }

        // Base attributes do not provide method implementations
        public virtual void SetFixedStringAttr( FixedStringAttr newValue )
        {
            if (newValue == null) {
            throw new ApplicationException("BaseAttr.SetFixedStringAttr() null parameter");
            }
            SetString(newValue.GetString());
        }

        // Base attributes do not provide method implementations
        public virtual void Set( FixedStringAttr newValue )
        {
            if (newValue == null) {
            throw new ApplicationException("BaseAttr.Set(FixedStringAttr) null parameter");
            }
            SetString(newValue.GetString());
        }

        // Base attributes do not provide method implementations
        public virtual void SetNativeBoolean( bool newValue )
        {
            throw new ApplicationException("Unsupported operation, BaseAttr SetNativeBoolean() method was called, internal error");
        }

        // Base attributes do not provide method implementations
        public virtual bool GetNativeBoolean()
        {
            throw new ApplicationException("Unsupported operation, BaseAttr GetNativeBoolean() method was called, internal error");
        }

        // Base attributes do not provide method implementations
        public virtual BooleanAttr GetBooleanAttr()
        {
            return BooleanAttr.GetInstance( GetNativeBoolean() );
        }

        // Base attributes do not provide method implementations
        public virtual void SetBooleanAttr( BooleanAttr newValue )
        {
            if (newValue == null) {
            throw new ApplicationException("BaseAttr.SetBooleanAttr() null parameter");
            }
            SetNativeBoolean( newValue.GetNativeBoolean() );
        }

        // Base attributes do not provide method implementations
        public virtual void Set( BooleanAttr newValue )
        {
            if (newValue == null) {
            throw new ApplicationException("BaseAttr.Set(BooleanAttr) null parameter");
            }
            SetNativeBoolean( newValue.GetNativeBoolean() );
        }

        // Base attributes do not provide method implementations
        public virtual void SetNativeChar( Char newValue )
        {
            throw new ApplicationException("Unsupported operation, BaseAttr SetNativeChar() method was called, internal error");
        }

        // Base attributes do not provide method implementations
        public virtual Char GetNativeChar()
        {
            throw new ApplicationException("Unsupported operation, BaseAttr GetNativeChar() method was called, internal error");
        }

        // Base attributes do not provide method implementations
        public virtual CharAttr GetCharAttr()
        {
            return CharAttr.GetInstance( GetNativeChar() );
        }

        // Base attributes do not provide method implementations
        public virtual void SetCharAttr( CharAttr newValue )
        {
            if (newValue == null) {
            throw new ApplicationException("BaseAttr.SetCharAttr() null parameter");
            }
            SetNativeChar( newValue.GetNativeChar() );
        }

        // Base attributes do not provide method implementations
        public virtual void Set( CharAttr newValue )
        {
            if (newValue == null) {
            throw new ApplicationException("BaseAttr.Set(CharAttr) null parameter");
            }
            SetNativeChar( newValue.GetNativeChar() );
        }

        // Base attributes do not provide method implementations
        public virtual Object GetObject()
        {
            throw new ApplicationException("Unsupported operation, BaseAttr GetObject() method was called, internal error");
        }
        
        // Base attributes do not provide method implementations
        public virtual void SetObject( Object newValue )
        {
            throw new ApplicationException("Unsupported operation, BaseAttr SetObject() method was called, internal error");
        }
        
        // Base attributes do not provide method implementations
        public virtual ObjectAttr GetObjectAttr()
        {
            // The cast is needed because ObjectAttr.GetInstance is treated here as returning a
            // less specific type.
            return (ObjectAttr)ObjectAttr.GetInstance( GetObject() );
        }
        
        // Base attributes do not provide method implementations
        public virtual void SetObjectAttr( ObjectAttr newValue )
        {
            if (newValue == null) {
            throw new ApplicationException("BaseAttr.SetObjectAttr() null parameter");
            }
            SetObject( newValue.GetObject() );
        }
        
        // Base attributes do not provide method implementations
        public virtual void Set( ObjectAttr newValue )
        {
            if (newValue == null) {
            throw new ApplicationException("BaseAttr.Set(ObjectAttr) null parameter");
            }
            SetObject( newValue.GetObject() );
        }

        // Base attributes do not provide method implementations
        public virtual void SetNativeShort( Int16 newValue )
        {
            // Numeric setters widen step by step: short goes to int, int to long, long to the first
            // overridden of float, double or decimal, float to double, and double to decimal. A subclass only needs to override the first
            // setter in the chain that it can store. Every setter further down then reaches it.
            SetNativeInt( newValue );
        }

        // Base attributes do not provide method implementations
        public virtual Int16 GetNativeShort()
        {
            throw new ApplicationException("Unsupported operation, BaseAttr GetNativeShort() method was called, internal error");
        }

        // Base attributes do not provide method implementations
        public virtual ShortAttr GetShortAttr()
        {
            return ShortAttr.GetInstance( GetNativeShort() );
        }

        // Base attributes do not provide method implementations
        public virtual void SetShortAttr( ShortAttr newValue )
        {
            if (newValue == null) {
            throw new ApplicationException("BaseAttr.SetShortAttr() null parameter");
            }
            SetNativeShort( newValue.GetNativeShort() );
        }

        // Base attributes do not provide method implementations
        public virtual void Set( ShortAttr newValue )
        {
            if (newValue == null) {
            throw new ApplicationException("BaseAttr.Set(ShortAttr) null parameter");
            }
            SetNativeShort( newValue.GetNativeShort() );
        }

        // Base attributes do not provide method implementations
        public virtual void SetNativeInt( int newValue )
        {
            // Widening into the next setter keeps the value unchanged at this step.
            SetNativeLong( newValue );
        }

        // Base attributes do not provide method implementations
        public virtual int GetNativeInt()
        {
            throw new ApplicationException("Unsupported operation, BaseAttr GetNativeInt() method was called, internal error");
        }

        // Base attributes do not provide method implementations
        public virtual IntAttr GetIntAttr()
        {
            return IntAttr.GetInstance( GetNativeInt() );
        }

        // Base attributes do not provide method implementations
        public virtual void SetIntAttr( IntAttr newValue )
        {
            if (newValue == null) {
            throw new ApplicationException("BaseAttr.SetIntAttr() null parameter");
            }
            SetNativeInt( newValue.GetNativeInt() );
        }

        // Base attributes do not provide method implementations
        public virtual void Set( IntAttr newValue )
        {
            if (newValue == null) {
            throw new ApplicationException("BaseAttr.Set(IntAttr) null parameter");
            }
            SetNativeInt( newValue.GetNativeInt() );
        }

        // Base attributes do not provide method implementations
        public virtual void SetNativeLong( Int64 newValue )
        {
            // Long goes to the first of float, double or decimal that the subclass overrides, so a
            // double or decimal subclass does not receive a value rounded to float precision.
            if (OverridesSetter("SetNativeFloat", typeof(float)))
                SetNativeFloat( newValue );
            else if (OverridesSetter("SetNativeDouble", typeof(double)))
                SetNativeDouble( newValue );
            else
                SetDecimal( newValue );
        }

        private bool OverridesSetter( String name, Type paramType )
        {
            return GetType().GetMethod(name, new Type[] { paramType }).DeclaringType != typeof(BaseAttr);
        }

        // Base attributes do not provide method implementations
        public virtual Int64 GetNativeLong()
        {
            throw new ApplicationException("Unsupported operation, BaseAttr GetNativeLong() method was called, internal error");
        }

        // Base attributes do not provide method implementations
        public virtual LongAttr GetLongAttr()
        {
            return LongAttr.GetInstance( GetNativeLong() );
        }

        // Base attributes do not provide method implementations
        public virtual void SetLongAttr( LongAttr newValue )
        {
            if (newValue == null) {
            throw new ApplicationException("BaseAttr.SetLongAttr() null parameter");
            }
            SetNativeLong( newValue.GetNativeLong() );
        }

        // Base attributes do not provide method implementations
        public virtual void Set( LongAttr newValue )
        {
            if (newValue == null) {
            throw new ApplicationException("BaseAttr.Set(LongAttr) null parameter");
            }
            SetNativeLong( newValue.GetNativeLong() );
        }

        // Base attributes do not provide method implementations
        public virtual void SetNativeFloat( float newValue )
        {
            // The float is routed through its text form so that the double receives the short
            // decimal value rather than the binary expansion. For example, 0.1f becomes the double
            // 0.1 instead of 0.100000001490116. The text must parse under the current culture in
            // the same way it was formatted.
            SetNativeDouble( Double.Parse(newValue.ToString()) );
        }

        // Base attributes do not provide method implementations
        public virtual float GetNativeFloat()
        {
            throw new ApplicationException("Unsupported operation, BaseAttr GetNativeFloat() method was called, internal error");
        }

        // Base attributes do not provide method implementations
        public virtual FloatAttr GetFloatAttr()
        {
            return FloatAttr.GetInstance( GetNativeFloat() );
        }

        // Base attributes do not provide method implementations
        public virtual void SetFloatAttr( FloatAttr newValue )
        {
            if (newValue == null) {
            throw new ApplicationException("BaseAttr.SetFloatAttr() null parameter");
            }
            SetNativeFloat( newValue.GetNativeFloat() );
        }

        // Base attributes do not provide method implementations
        public virtual void Set( FloatAttr newValue )
        {
            if (newValue == null) {
            throw new ApplicationException("BaseAttr.Set(FloatAttr) null parameter");
            }
            SetNativeFloat( newValue.GetNativeFloat() );
        }

        // Base attributes do not provide method implementations
        public virtual void SetNativeDouble( double newValue )
        {
            // new Decimal(double) throws OverflowException for NaN, infinity, or magnitudes
            // outside the decimal range. It also rounds to about 15 significant digits.
            SetDecimal( new Decimal(newValue) );
        }

        // Base attributes do not provide method implementations
        public virtual double GetNativeDouble()
        {
            throw new ApplicationException("Unsupported operation, BaseAttr GetNativeDouble() method was called, internal error");
        }

        // Base attributes do not provide method implementations
        public virtual DoubleAttr GetDoubleAttr()
        {
            return DoubleAttr.GetInstance( GetNativeDouble() );
        }

        // Base attributes do not provide method implementations
        public virtual void SetDoubleAttr( DoubleAttr newValue )
        {
            if (newValue == null) {
            throw new ApplicationException("BaseAttr.SetDoubleAttr() null parameter");
            }
            SetNativeDouble( newValue.GetNativeDouble() );
        }

        // Base attributes do not provide method implementations
        public virtual void Set( DoubleAttr newValue )
        {
            if (newValue == null) {
            throw new ApplicationException("BaseAttr.Set(DoubleAttr) null parameter");
            }
            SetNativeDouble( newValue.GetNativeDouble() );
        }

        // Base attributes do not provide method implementations
        public virtual void SetDecimal( Decimal newValue )
        {
            // This is the end of the numeric setter chain. Subclasses that take numbers must
            // override this method or an earlier one, otherwise every numeric Set ends in this
            // exception.
            throw new ApplicationException("Unsupported operation, BaseAttr SetDecimal() method was called, internal error");
        }

        // Base attributes do not provide method implementations
        public virtual Decimal GetDecimal()
        {
            throw new ApplicationException("Unsupported operation, BaseAttr GetDecimal() method was called, internal error");
        }

        // Base attributes do not provide method implementations
        public virtual DecimalAttr GetDecimalAttr()
        {
            return DecimalAttr.GetInstance( GetDecimal() );
        }

        // Base attributes do not provide method implementations
        public virtual void SetDecimalAttr( DecimalAttr newValue )
        {
            if (newValue == null) {
            throw new ApplicationException("BaseAttr.SetDecimalAttr() null parameter");
            }
            SetDecimal( newValue.GetDecimal() );
        }

        // Base attributes do not provide method implementations
        public virtual void Set( DecimalAttr newValue )
        {
            if (newValue == null) {
            throw new ApplicationException("BaseAttr.Set(DecimalAttr) null parameter");
            }
            SetDecimal( newValue.GetDecimal() );
        }
        
        // Never instantiated
        public virtual DateAttr GetDateAttr()
        {
            throw new ApplicationException("Unsupported operation, BaseAttr GetDateAttr() method was called, internal error");
        }

        // Never instantiated
        public virtual void SetDateAttr( DateAttr newValue )
        {
            throw new ApplicationException("Unsupported operation, BaseAttr SetDateAttr() method was called, internal error");
        }

        // Never instantiated
        public virtual void Set( DateAttr newValue )
        {
            // The overload only forwards to SetDateAttr, so overriding SetDateAttr alone covers
            // both entry points.
            SetDateAttr( newValue );
        }
        
        // Never instantiated
        public virtual TimeAttr GetTimeAttr()
        {
            throw new ApplicationException("Unsupported operation, BaseAttr GetTimeAttr() method was called, internal error");
        }

        // Never instantiated
        public virtual void SetTimeAttr( TimeAttr newValue )
        {
            throw new ApplicationException("Unsupported operation, BaseAttr SetTimeAttr() method was called, internal error");
        }

        // Never instantiated
        public virtual void Set( TimeAttr newValue )
        {
            // The overload only forwards to SetTimeAttr, so overriding SetTimeAttr alone covers
            // both entry points.
            SetTimeAttr( newValue );
        }
        
        // Never instantiated
        public virtual TimestampAttr GetTimestampAttr()
        {
            throw new ApplicationException("Unsupported operation, BaseAttr GetTimestampAttr() method was called, internal error");
        }

        // Never instantiated
        public virtual void SetTimestampAttr( TimestampAttr newValue )
        {
            throw new ApplicationException("Unsupported operation, BaseAttr SetTimestampAttr() method was called, internal error");
        }

        // Never instantiated
        public virtual void Set( TimestampAttr newValue )
        {
            // The overload only forwards to SetTimestampAttr, so overriding SetTimestampAttr alone
            // covers both entry points.
            SetTimestampAttr( newValue );
        }
        
        /// <summary>
        /// Resets a single attribute or a whole table of them, with one to three dimensions. Null
        /// is ignored, and arrays of rank four or more are left untouched. A non-array object is
        /// only accepted when it is a BaseAttr, at any depth of derivation.
        /// </summary>
        public static void Reset(Object obj)
        {
            if (obj != null) {
                Type objType = obj.GetType();
                // Element types are not checked here, so an array whose elements are not BaseAttr
                // fails with InvalidCastException at the cast below.
                if (objType.IsArray) {
                    switch (objType.GetArrayRank()) {
                    case 3:
                        Reset((BaseAttr[,,])obj);
                        break;
                    case 2:
                        Reset((BaseAttr[,])obj);
                        break;
                    case 1:
                        Reset((BaseAttr[])obj);
                        break;
                    default:
                        break;
                    }
                } else {
                    if (!(obj is BaseAttr))
                      throw new ApplicationException("Invalid parameter type");
                    Reset((BaseAttr)obj);
                }
            }
        }
        
        /// <summary>
        /// Visits every cell, from the highest index down. Null cells are skipped by
        /// Reset(BaseAttr).
        /// </summary>
        private static void Reset(BaseAttr[,,] obj) {
            int i;
            int j;
            int k;
            if (obj != null) {
                for (i = obj.GetLength(0) - 1; !(i < 0); i--) {
                    for (j = obj.GetLength(1) - 1; !(j < 0); j--) {
                        for (k = obj.GetLength(2) - 1; !(k < 0); k--) {
                            Reset(obj[i, j, k]);
                        }
                    }
                }
            }
        }
        
        private static void Reset(BaseAttr[,] obj) {
            int i;
            int j;
            if (obj != null) {
                for (i = obj.GetLength(0) - 1; !(i < 0); i--) {
                    for (j = obj.GetLength(1) - 1; !(j < 0); j--) {
                        Reset(obj[i, j]);
                    }
                }
            }
        }

        /// <summary>
        /// Public so callers can reset a one-dimensional table directly. A null array is ignored.
        /// </summary>
        public static void Reset(BaseAttr[] obj) {
            int i;
            if (obj != null) {
                for (i = obj.GetLength(0) - 1; !(i < 0); i--) {
                    Reset(obj[i]);
                }
            }
        }

        /// <summary>
        /// Null-tolerant entry point that dispatches to the subclass's own Reset().
        /// </summary>
        public static void Reset(BaseAttr obj) {
            if (obj != null) {
                obj.Reset();
            }
        }
    }
}
