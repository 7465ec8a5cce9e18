/*
 * Loads bitmap images embedded under the Resources folder of the running assembly. Failure is
 * reported through a bool and a static last-error message instead of an exception.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace TaskSelectors.Utils
{
    class ImageUtil
    {
        static private string m_lastErrorMessage = string.Empty;
        
        /// <param name="bitmapImage">Out image</param>
        /// <param name="imageFileName">Name of image file</param>
        public static bool TryGetBitmapImage(out BitmapImage bitmapImage, string imageFileName)
        {
            // Cleared on every call, so the message only describes the most recent attempt. The
            // field is static and is shared by all callers.
            m_lastErrorMessage = string.Empty;
            bool ok = true;
            try
            {
                // The assembly name is read at run time, so the pack URI always points into the
                // assembly that contains this code.
                bitmapImage = new BitmapImage(new Uri("pack://application:,,,/" + Assembly.GetExecutingAssembly().GetName().Name + ";component/Resources/" + imageFileName, UriKind.Absolute));
                
            }
            catch (Exception e)
            {
                bitmapImage = null;
                ok = false;
                m_lastErrorMessage = e.Message;
            }
            return ok;
        }

        public static string GetLastErrorMessage()
        {
            return m_lastErrorMessage;
        }
    }
}
