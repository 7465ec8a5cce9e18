/*
 * Hosts a task selector control in a dialog where the user picks one or more tasks, and persists
 * the dialog's size and list layout. The constructor sets the dialog language and may swap the
 * thread UI culture, which OnClosed later restores. It then loads persisted settings and sizes the
 * window. The caller passes start info through SetStartupInfo, which merges the saved settings in
 * before handing it to the control, and supplies the choices through SetTaskChoiceList. The
 * control's selection-count event enables or disables OK, and OK saves settings before closing
 * with a true result, while Refresh clicks are forwarded to the RefrechTaskChoiceList event so the
 * owner can supply a new list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media.Imaging;
using Microsoft.Win32;

namespace TaskSelectors
{
    /// <summary>
    /// Interaction logic for SingleTaskSelectorDialog.xaml
    /// </summary>
    public partial class SingleTaskSelectorDialog : Window
    {
        /// <summary>
        /// Empty or whitespace culture arguments fall back to the current thread cultures, and an
        /// empty settings path turns SaveUserSettings into a no-op.
        /// </summary>
        public SingleTaskSelectorDialog( string currentUICultureName = "", string currentCultureName = "", string userSettingsPathName = "" )
        {
            if ( !string.IsNullOrWhiteSpace( currentCultureName ) )
            {
                this.Language = XmlLanguage.GetLanguage( currentCultureName );
            }
            else
            {
                this.Language = XmlLanguage.GetLanguage( System.Threading.Thread.CurrentThread.CurrentCulture.Name );
            }

            // The old UI culture name is remembered only when a different one is requested, so an
            // empty or unchanged request leaves m_origUICultureName empty and OnClosed restores
            // nothing.
            if ( !string.IsNullOrWhiteSpace( currentUICultureName ) && !currentUICultureName.Equals( System.Threading.Thread.CurrentThread.CurrentUICulture.Name ) )
            {
                m_origUICultureName = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
                // This runs before InitializeComponent and the Title lookup so that both happen
                // under the requested UI culture.
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo( currentUICultureName );
            }

            m_userSettingsPathName = userSettingsPathName;
            m_userSettings         = SettingsByJSON<SingleTaskSelectorUserSettingsToPersist>.Load( m_userSettingsPathName );

            InitializeComponent();
            // SetDialogSize only grows the window, so saved sizes smaller than the XAML size have
            // no effect.
            SetDialogSize( m_userSettings.DialogHeight, m_userSettings.DialogWidth );
            Title = TaskSelectors.Properties.Resources.StrSelect_a_task;
            taskSelector.SelectionListCountChanged += new PropertyChangedEventHandler( TaskSelector_SelectionListCountChanged );
        }


        /// <summary>
        /// Persisted settings are merged into startInfo before the control sees it. An empty
        /// DialogTitle falls back to a localized title chosen by IsMultiSelect. The window icon
        /// comes from the current task's category through the converter, and the icon is left
        /// unchanged when no bitmap results.
        /// </summary>
        public void SetStartupInfo( SingleTaskSelectorStartInfo startInfo )
        {
            MergeStartInfoWithUserSettings( startInfo );
            taskSelector.SetStartupInfo( startInfo );

            if ( string.IsNullOrWhiteSpace( startInfo.DialogTitle ) )
            {
                Title = startInfo.IsMultiSelect ?
                    TaskSelectors.Properties.Resources.StrSelect_tasks:
                    TaskSelectors.Properties.Resources.StrSelect_a_task;
            }
            else
            {
                Title = startInfo.DialogTitle;
            }

            TaskCategoryToImageValueConverter taskCategoryToImageValueConverter = new TaskCategoryToImageValueConverter();
            BitmapImage bitmapImage = taskCategoryToImageValueConverter.Convert( startInfo.CurrentTask.TaskCategory, typeof( object ), null, System.Globalization.CultureInfo.InvariantCulture ) as BitmapImage;
            if ( bitmapImage != null )
            {
                this.Icon = bitmapImage;
            }
        }


        public void SetTaskChoiceList( List<QTask> taskChoiceList )
        {
            taskSelector.SetTaskChoiceList( taskChoiceList );
        }


        /// <summary>
        /// Reads through to the control on each access; the dialog keeps no copy of its own.
        /// </summary>
        public List<QTask> SelectedTasks { get{ return taskSelector.SelectedTasks;} }


        /// <summary>
        /// Settings are saved before DialogResult is set, because setting it closes a modal dialog;
        /// size and layout are persisted only through this handler.
        /// </summary>
        private void ButtonOK_Click( object sender, RoutedEventArgs e )
        {
            SaveUserSettings();
            this.DialogResult = true;
        }


        private void ButtonRefresh_Click( object sender, RoutedEventArgs e )
        {
            // With no subscriber, the click does nothing.
            if ( RefrechTaskChoiceList != null )
                RefrechTaskChoiceList.Invoke( this, new EventArgs() );
        }


        /// <summary>
        /// For example, one selected task with an empty GUID disables OK, two selected tasks enable
        /// it whatever their GUIDs, and zero selected tasks disable it.
        /// </summary>
        private void TaskSelector_SelectionListCountChanged( object sender, PropertyChangedEventArgs e )
        {
            SingleTaskSelectorControl taskSelector = sender as SingleTaskSelectorControl;
            if ( taskSelector != null )
            {
                if ( taskSelector.SelectedTasks.Count == 1 )
                {
                   // do not enable OK button when root task is selected
                   QTask task = taskSelector.SelectedTasks.ElementAt( 0 );
                   buttonOK.IsEnabled = task.GUID != string.Empty;
                }
                else
                {
                    buttonOK.IsEnabled = ( taskSelector.SelectedTasks.Count > 0 );
                }
            }
        }



        /// <summary>
        /// The persisted ListViewLayout and IsPathPartOfName override the start info whenever
        /// GroupByInfo was persisted. Grouping and sorting are taken from settings only where the
        /// caller left OrderBy as UNDEFINED.
        /// </summary>
        private void MergeStartInfoWithUserSettings( SingleTaskSelectorStartInfo startInfo )
        {
            if ( m_userSettings.GroupByInfo != null )
            {
                startInfo.TaksListViewLayout = m_userSettings.ListViewLayout;
                startInfo.IsPathPartOfName   = m_userSettings.IsPathPartOfName;           
            }

            if ( m_userSettings.GroupByInfo != null && 
                 startInfo.GroupByInfo.OrderBy == TaskParamType.UNDEFINED )
                {
                    startInfo.GroupByInfo = m_userSettings.GroupByInfo;
                }

                if ( m_userSettings.SortByInfo != null && 
                     startInfo.SortByInfo.OrderBy == TaskParamType.UNDEFINED )
                {
                    startInfo.SortByInfo = m_userSettings.SortByInfo;            
                }

                // If neither the caller nor the settings chose a sort, NAME is used, so the
                // control always receives a concrete sort order.
                if ( startInfo.SortByInfo.OrderBy == TaskParamType.UNDEFINED )
                {
                    startInfo.SortByInfo.OrderBy = TaskParamType.NAME;
                }

        }


        /// <summary>
        /// Height and Width are truncated to int. The control then writes its own layout fields
        /// into the same settings object before it is saved.
        /// </summary>
        private void SaveUserSettings()
        {
            if ( !string.IsNullOrWhiteSpace( m_userSettingsPathName ))
            {
                m_userSettings.DialogHeight = (int)this.Height;
                m_userSettings.DialogWidth  = (int)this.Width;
                taskSelector.GetUserSettingsToPersist( m_userSettings );
                m_userSettings.Save( m_userSettingsPathName );
            }
        }


        /// <summary>
        /// For example, a XAML height of 400 with a saved 300 stays at 400, while a saved 600 grows
        /// the window to 600.
        /// </summary>
        private void SetDialogSize( double height, double width )
        {
            if ( this.Height < height )
                this.Height = height;
            if ( this.Width < width )
                this.Width = width;
        }


        /// <summary>
        /// Restores the UI culture swapped in the constructor, skipping the restore when none was
        /// saved or when the thread already uses it.
        /// </summary>
        protected override void OnClosed( EventArgs e )
        {
            if ( !string.IsNullOrWhiteSpace( m_origUICultureName ) && !m_origUICultureName.Equals( System.Threading.Thread.CurrentThread.CurrentUICulture.Name ) )
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo( m_origUICultureName );
            }
 
            base.OnClosed( e );
        }

        
        public event EventHandler RefrechTaskChoiceList;
        /// <summary>
        /// Loaded in the constructor, then updated in place by SaveUserSettings and by the control
        /// before saving.
        /// </summary>
        private SingleTaskSelectorUserSettingsToPersist m_userSettings;
        private string                                   m_userSettingsPathName = string.Empty;
        /// <summary>
        /// Empty unless the constructor changed the thread UI culture.
        /// </summary>
        private string                                   m_origUICultureName    = string.Empty;

    }
}
