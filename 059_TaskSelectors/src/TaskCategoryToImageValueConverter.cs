/*
 * Converts a task category into its icon, for WPF bindings and direct calls alike. It caches
 * bitmaps per category in a dictionary filled through TaskCategoryImagesCreator, and conversion
 * works one way only.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Imaging;

namespace TaskSelectors
{
     internal class TaskCategoryToImageValueConverter : System.Windows.Data.IValueConverter
     {
        static TaskCategoryToImageValueConverter() 
        {
        }


        /// <summary>
        /// Seeds the cache with the default UNDEFINED image.
        /// </summary>
        public TaskCategoryToImageValueConverter() : base()
        {
            m_images = new Dictionary<QTask.TaskCategories, BitmapImage>();
            TaskCategoryImagesCreator.AddBitmapImage( QTask.TaskCategories.UNDEFINED, m_images );

        }


        /// <summary>
        /// A null value returns null. A category not yet cached is loaded once and then served from
        /// the cache. A non-null value that is not a task category makes the cast throw.
        /// </summary>
        public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            BitmapImage bitmapImage;
            if ( value != null )
            {
                QTask.TaskCategories taskCategory = (QTask.TaskCategories)value;
                if ( !m_images.TryGetValue( taskCategory, out bitmapImage ) )
                {
                    TaskCategoryImagesCreator.AddBitmapImage( taskCategory, m_images );
                    m_images.TryGetValue( taskCategory, out bitmapImage );
                }
            }
            else
            {
                bitmapImage = null;
            }
 
            return bitmapImage;
        }


        public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
        {
            throw new NotSupportedException();
        }

        private static Dictionary<QTask.TaskCategories, BitmapImage> m_images;
     }
}
