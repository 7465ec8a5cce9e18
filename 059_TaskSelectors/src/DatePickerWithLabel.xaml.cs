/*
 * A WPF user control that pairs a label with a date and exposes four dependency properties so XAML
 * can bind to them: the label text, the chosen date, and the start and end of the displayed date
 * range. Each CLR property is a thin wrapper over GetValue and SetValue.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;

namespace TaskSelectors
{
    /// <summary>
    /// Date picker with a label
    /// </summary>
    public partial class DatePickerWithLabel : UserControl
    {
        #region Dependency properties
        /// <summary>
        /// The default label is an empty string, so an unset Label shows no text rather than null.
        /// </summary>
        public static readonly DependencyProperty LabelProperty = DependencyProperty.Register("Label", typeof(string), typeof(DatePickerWithLabel), new PropertyMetadata(""));
        // date value property, time isn't used 
        public static readonly DependencyProperty DateValueProperty = DependencyProperty.Register("DateValue",
            typeof(DateTime), typeof(DatePickerWithLabel), new PropertyMetadata(null));
        // display start date property
        public static readonly DependencyProperty DisplayStartDateValueProperty = DependencyProperty.Register("DisplayStartDateValue",
            typeof(DateTime), typeof(DatePickerWithLabel), new PropertyMetadata(null));
        // display end date value property
        public static readonly DependencyProperty DisplayEndDateValueProperty = DependencyProperty.Register("DisplayEndDateValue",
            typeof(DateTime), typeof(DatePickerWithLabel), new PropertyMetadata(null));
        #endregion

        #region Constructors
        public DatePickerWithLabel()
        {
            InitializeComponent();
        }
        #endregion

        #region Properties
        /// <summary>
        /// The wrappers must do nothing beyond GetValue and SetValue, because WPF bindings and XAML
        /// set the dependency property directly and skip these accessors; logic added here would
        /// not run in those cases.
        /// </summary>
        public String Label
        {
            get { return (String)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        public DateTime DateValue
        {
            get { return (DateTime)GetValue(DateValueProperty); }
            set { SetValue(DateValueProperty, value); }
        }

        public DateTime DisplayStartDateValue
        {
            get { return (DateTime)GetValue(DisplayStartDateValueProperty); }
            set { SetValue(DisplayStartDateValueProperty, value); }
        }

        public DateTime DisplayEndDateValue
        {
            get { return (DateTime)GetValue(DisplayEndDateValueProperty); }
            set { SetValue(DisplayEndDateValueProperty, value); }
        }
        #endregion
    }
}
