/*
 * Collects objects during a using block and, when disposed, calls Marshal.ReleaseComObject on each
 * non-null one, then empties the list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IXVEVO.ExternalDisplayControl.MediaFoundation
{
    /// <summary>
    /// Manages the scope of the supplied COM objects via the Using statement.
    /// Objects supplied to this class will be Marshal.ReleaseComObject called upon 
    /// exit of the Using statement it was called within. This class was specifically 
    /// developed for implementing the MFT interfaces without need to pass any 
    /// COM references back to calling code, including out parameters!!!
    /// </summary>
    public class ComReleaser : IDisposable
    {
        internal List<Object> items = new List<Object>();
        public void Add(object obj)
        {
            items.Add(obj);
        }
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releasing happens only when disposing is true. Each non-null item must be a COM object,
        /// since ReleaseComObject throws for other types. Clearing the list afterwards means a
        /// second Dispose releases nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (Object item in items)
                {
                    if (item != null)
                    {
                        Marshal.ReleaseComObject(item);
                    }

                    if (items?.Count == 0)
                    {
                        break;
                    }
                }
                items?.Clear();
            }
        }
    }
}
