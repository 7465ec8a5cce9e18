using System;


namespace structure
{
    /// <summary>
    /// CLASS: Rectang
    /// Comments: Simple rectangle holding left, top, right and bottom coordinates
    /// </summary>
    public class Rectang : IDisposable
    {
        bool m_disposed;

        int m_left;
        int m_top;
        int m_right;
        int m_bottom;

        /// <summary>
        /// Nothing checks the arguments, so left may exceed right and top may exceed bottom.
        /// </summary>
        public Rectang(int left, int top, int right, int bottom)
        {
            m_left = left;
            m_right = right;
            m_top = top;
            m_bottom = bottom;
            m_disposed = false;
        }

        private void wrapped_Dispose()
        {
            WDispose(false);
        }

        /// <summary>
        /// WDispose takes care of both native object and wrapper destruction
        /// </summary>
        public void WDispose()
        {
            WDispose(true);

            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// There is no native object behind a Rectang, so disposing only sets the flag.
        /// </summary>
        private void WDispose(bool disposing)
        {
            m_disposed = true;
        }
    
        #region properties
        /// <summary>
        /// All four properties are read-only, so the rectangle never changes after construction,
        /// and the values stay readable even after disposal.
        /// </summary>
        public int Left
        {
            get { return m_left; }
        }

        public int Right
        {
            get { return m_right; }
        }

        public int Top
        {
            get { return m_top; }
        }
        
        public int Bottom
        {
            get { return m_bottom; }
        }
        #endregion

        #region standard_ND_operations
        // standard destroy procedure
        protected virtual void Dispose(bool disposing)
        {		
            if (disposing)
                wrapped_Dispose();
        }
                
        // standard dispose procedure
        public void Dispose()
        {
            // Dispose of resources held by this instance.
            Dispose(true);

            // Suppress finalization of this disposed instance.
            GC.SuppressFinalize(this);
        }
        #endregion
    }

}
