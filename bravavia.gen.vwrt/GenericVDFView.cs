using System;
using bravavia.gen.vwrt.vdf;

namespace bravavia.gen.vwrt
{
    /// <summary>
    /// This class represents a view that just reads and writes a VDF.
    /// </summary>
    public class GenericVDFView : ViewBase, IImportView, IExportView
    {
        /// <summary>
        /// May be null, either when constructed with null or after a failed clone in SetFromVDF.
        /// </summary>
        private VDF _View = null;

        public GenericVDFView(VDF newView)
        {
            _View = newView;
        }

        /// <summary>
        /// A method which gets the .NET GC to tidy up for us.
        ///
        /// Only here to support switch of Import and Export views in
        /// Batch.  Not used in Online.
        /// </summary>
        public void FreeInstance()
        {
        }

        /// <summary>
        /// Resets the view attribute to its defined value for non-parameter views.
        /// </summary>
        public void Reset()
        {
            // Reset reinitialises the shared VDF in place, clearing every entry value.
            if (_View != null)
            {
                _View.InitViewData();
            }
        }

        #region IImportView Members

        /// <summary>
        /// Copies the attribute value and the current state of the passed in IImportView into this
        /// instance.
        /// </summary>
        /// <param name="copyView">The view being copied</param>
        public void CopyFrom(IImportView copyView)
        {
            if(copyView != null)
            {
                // Both CopyFrom overloads take a clone of the source VDF, so later changes to the
                // source do not reach this view.
                SetFromVDF(copyView.GetVDF());
            }
        }

        /// <summary>
        /// Returns the view's current VDF.
        /// </summary>
        /// <returns>The view's current VDF</returns>
        public VDF GetVDF()
        {
            return _View;
        }

        /// <summary>
        /// Sets the view's current VDF from the parameter.
        /// </summary>
        /// <param name="vdf">The VDF that will be this view's current VDF.</param>
        public void SetFromVDF(VDF vdf)
        {
            if (vdf != null)
            {
                try
                {
                    // Any failure while cloning, such as null entries, leaves this view with no
                    // VDF at all rather than throwing. A null argument leaves the current VDF
                    // untouched.
                    this._View = (VDF)vdf.Clone();
                }
                catch (Exception)
                {
                    this._View = null;
                }
            }
        }

        #endregion

        #region IExportView Members

        /// <summary>
        /// Copies the attribute value and the current state of the passed in IExportView into this
        /// instance.
        /// </summary>
        /// <param name="copyView">The view being copied</param>
        public void CopyFrom(IExportView copyView)
        {
            if (copyView != null)
            {
                SetFromVDF(copyView.GetVDF());
            }
        }

        #endregion
        
 
        #region Convenince routines

        /// <summary>
        /// A convenience routine to facilitate debugging.
        /// </summary>
        /// <returns>The current string representation of this view</returns>
        public override string ToString()
        {
            // Prints "NULL" when no VDF is held.
            if (_View != null)
                return _View.ToString();
            else
                return "NULL";
        }
        #endregion // Convenince routines
    }
}
