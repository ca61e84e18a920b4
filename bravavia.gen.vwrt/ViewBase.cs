using System;
using System.Reflection;
using bravavia.gen.vwrt.vdf;
using bravavia.gen.csu.exception;

namespace bravavia.gen.vwrt
{
    /// <summary>
    /// Need a common class to hang properties off of...
    /// </summary>
    [Serializable]
    public abstract class ViewBase : ICloneable
    {
        protected ViewBase() { }

        /// <summary>
        /// Default to not implemented for sub-classes which don't need to do this (and we're not going
        /// to write a shallow copy all by ourself
        /// </summary>
        public virtual Object Clone()
        {
            // Subclasses that need copying must override this, because the base always throws.
            throw new GenException("Clone is not supported in ViewBase");
        }

        #region Convenince routines
        /// <summary>
        /// Uses reflection to traverse the Parameter View.
        /// </summary>
        /// <returns></returns>
        public override String ToString()
        {
            String crlf = Environment.NewLine;
            String returnValue = GetType().Name + ": ";

            // Lists only public instance properties, in the order reflection returns them.
            PropertyInfo[] properties = this.GetType().GetProperties();
            for (int i = 0; i < properties.Length; i++)
            {
                String propertyName = crlf + "   " + properties[i].Name;
                try
                {
                    object propertyValue = properties[i].GetValue(this, null);
                    returnValue += DumpData(propertyValue, propertyName);
                }
                catch (Exception e)
                {
                    // A throwing getter is reported only by exception type name, and the property
                    // name is dropped from the output.
                    returnValue += e.GetType().Name + " caught";
                }
            }
            returnValue += crlf;
            return returnValue;
        }

        /// <summary>
        /// Used to recursively dump property data
        /// </summary>
        /// <param name="data">data to be dumped</param>
        /// <param name="prefix">beginning of data label</param>
        private String DumpData(object data, string prefix)
        {
            String crlf = Environment.NewLine;
         
            if (data == null)
                return prefix + ": null";
            // Arrays are walked by their first dimension only; nested arrays recurse with labels
            // such as Items[0][1].
            if (data.GetType().IsArray)
            {
                String returnValue = "";
                for (int i = 0; i < ((Array)data).GetLength(0); i++)
                {
                    returnValue += DumpData(((Array)data).GetValue(i), prefix + "[" + i + "]");
                }
                return returnValue;
            }
            return prefix + ": \"" + data.ToString() + "\"";
        }

        #endregion // Convenince routines

    }
}
