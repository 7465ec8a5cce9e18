/*
 * Hosts editing tabs for geology, support, documents, background images, leakage and the shift
 * log, and relays each page's change events outward as events raised by this control. The pages
 * are built and wired in OnCreateControl, not in the constructor, so every select, activate and
 * Diary call requires the control to have been created first. Outside code hands objects to the
 * matching page through the select methods and switches tabs through the Set...PageActive methods.
 * RemoveNonShiftLogTabs strips every page except the shift log.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace PriveLia.RockSupport
{
    /// <summary>
    /// Each page field is null until OnCreateControl runs, so calling a select method, a
    /// Set...PageActive method or Diary earlier dereferences null and throws.
    /// </summary>
    public class TabCtrl : TabControl
    {
        private Form m_ParentForm;
        private GeologyTabPage m_pageGeology;
        private SupportTabPage m_pageSupport;
        private DocumentTabPage m_pageDocument;
        private LeakageTabPage m_pageLeakage;
        private ShiftLogTabPage m_pageShiftLog;
        private BackgImgTabPage m_pageBackgImg;

        /// <summary>
        /// Gives code in this assembly direct access to the shift-log page, which is null before
        /// creation.
        /// </summary>
        internal ShiftLogTabPage PageShiftLog { get { return this.m_pageShiftLog; } }

        /// <summary>
        /// Outward events: the five plain ones carry a new empty EventArgs, while the three
        /// shift-log ones carry the page's own ShiftLogEventArgs.
        /// </summary>
        public event EventHandler SupportPropertyChanged;
        public event EventHandler GeologyPropertyChanged;
        public event EventHandler DocumentPropertyChanged;
        public event EventHandler BackgImgPropertyChanged;
        public event EventHandler LeakagePropertyChanged;
        public event EventHandler<ShiftLogEventArgs> ShiftLogPropertyChanged;
        public event EventHandler<ShiftLogEventArgs> ShiftLogSelectionChanged;
        public event EventHandler<ShiftLogEventArgs> ShiftLogDeletingItem;

        /// <summary>
        /// Only stores the form; no pages exist yet.
        /// </summary>
        public TabCtrl( GeologyEditingForm form )
            : base()
        {
            this.m_ParentForm = form;
        }

        /// <summary>
        /// Each On... method raises its event only when a handler is attached, with this TabCtrl as
        /// the sender.
        /// </summary>
        private void OnSupportPropertyChanged( EventArgs e )
        {
            if( this.SupportPropertyChanged != null )
            {
                SupportPropertyChanged( this, e );
            }
        }

        private void OnGeologyPropertyChanged( EventArgs e )
        {
            if( this.GeologyPropertyChanged != null )
            {
                GeologyPropertyChanged( this, e );
            }
        }

        private void OnDocumentPropertyChanged( EventArgs e )
        {
            if( this.DocumentPropertyChanged != null )
            {
                DocumentPropertyChanged( this, e );
            }
        }

        private void OnBackgImgPropertyChanged( EventArgs e )
        {
            if( this.BackgImgPropertyChanged != null )
            {
                BackgImgPropertyChanged( this, e );
            }
        }

        private void OnLeakagePropertyChanged( EventArgs e )
        {
            if( this.LeakagePropertyChanged != null )
            {
                LeakagePropertyChanged( this, e );
            }
        }

        private void OnShiftLogPropertyChanged( ShiftLogEventArgs e )
        {
            if( this.ShiftLogPropertyChanged != null )
            {
                ShiftLogPropertyChanged( this, e );
            }
        }

        private void OnShiftLogSelectionChanged( ShiftLogEventArgs e )
        {
            if( this.ShiftLogSelectionChanged != null )
            {
                ShiftLogSelectionChanged( this, e );
            }
        }

        private void OnShiftLogDeletingItem( ShiftLogEventArgs e )
        {
            if( this.ShiftLogDeletingItem != null )
            {
                ShiftLogDeletingItem( this, e );
            }
        }

        /// <summary>
        /// Page handlers drop the page's sender and arguments and re-raise through the matching
        /// On... method, so subscribers see TabCtrl as the source.
        /// </summary>
        private void m_pageSupport_SupportPropertyChanged( object sender, EventArgs e )
        {
            this.OnSupportPropertyChanged( new EventArgs() );
        }

        private void m_pageGeology_GeologyPropertyChanged( object sender, EventArgs e )
        {
            this.OnGeologyPropertyChanged( new EventArgs() );
        }

        private void m_pageDocument_DocumentPropertyChanged( object sender, EventArgs e )
        {
            this.OnDocumentPropertyChanged( new EventArgs() );
        }

        private void m_pageBackgImg_BackgImgPropertyChanged( object sender, EventArgs e )
        {
            this.OnBackgImgPropertyChanged( new EventArgs() );
        }

        private void m_pageLeakage_LeakagePropertyChanged( object sender, EventArgs e )
        {
            this.OnLeakagePropertyChanged( new EventArgs() );
        }

        /// <summary>
        /// Shift-log handlers pass the page's ShiftLogEventArgs through unchanged.
        /// </summary>
        private void m_pageShiftLog_PropertyChanged( object sender, ShiftLogEventArgs e )
        {
            this.OnShiftLogPropertyChanged( e );
        }

        private void m_pageShiftLog_SelectionChanged( object sender, ShiftLogEventArgs e )
        {
            this.OnShiftLogSelectionChanged( e );
        }

        private void m_pageShiftLog_DeletingItem( object sender, ShiftLogEventArgs e )
        {
            this.OnShiftLogSelectionChanged( e );
        }

        protected override void OnCreateControl()
        {
            // The base runs first; the pages are then created and added inside a suspended layout,
            // so all six additions are laid out together.
            base.OnCreateControl();

            this.SuspendLayout();

            // Each page's PropertyChanged is wired to its relay handler above; the shift-log page
            // also has SelectionChanged wired.
            this.m_pageGeology = new GeologyTabPage();
            this.m_pageGeology.PropertyChanged += new EventHandler( this.m_pageGeology_GeologyPropertyChanged );

            this.m_pageSupport = new SupportTabPage();
            this.m_pageSupport.PropertyChanged += new EventHandler( this.m_pageSupport_SupportPropertyChanged );

            this.m_pageDocument = new DocumentTabPage();
            this.m_pageDocument.PropertyChanged += new EventHandler( this.m_pageDocument_DocumentPropertyChanged );

            this.m_pageBackgImg = new BackgImgTabPage();
            this.m_pageBackgImg.PropertyChanged += new EventHandler( this.m_pageBackgImg_BackgImgPropertyChanged );

            this.m_pageLeakage = new LeakageTabPage();
            this.m_pageLeakage.PropertyChanged += new EventHandler( this.m_pageLeakage_LeakagePropertyChanged );

            this.m_pageShiftLog = new ShiftLogTabPage();
            this.m_pageShiftLog.PropertyChanged += new EventHandler<ShiftLogEventArgs>( this.m_pageShiftLog_PropertyChanged );
            this.m_pageShiftLog.SelectionChanged += new EventHandler<ShiftLogEventArgs>( this.m_pageShiftLog_SelectionChanged );

            // Add order fixes the tab order: Geology 0, Support 1, Document 2, BackgImg 3, Leakage
            // 4, ShiftLog 5.
            this.Controls.Add( this.m_pageGeology );
            this.Controls.Add( this.m_pageSupport );
            this.Controls.Add( this.m_pageDocument );
            this.Controls.Add( this.m_pageBackgImg );
            this.Controls.Add( this.m_pageLeakage );
            this.Controls.Add( this.m_pageShiftLog );

            this.ResumeLayout( false );

            // A page makes its caption and grid when its control is created, which Mono does only
            // for a page shown: each is created here, with the tab control, as the pages expect
            // (TabPage.Visible does nothing; Control.Visible shows the page for its creation).
            foreach (System.Windows.Forms.TabPage page in TabPages)
                if (!page.Created)
                {
                    ((Control)page).Visible = true;
                    page.CreateControl();
                    ((Control)page).Visible = false;
                }

            // With that order, index 1 opens the control on the Support page.
            SelectedIndex = 1;
        }

        /// <summary>
        /// Keeps the shift-log page in the tab control and only calls its ClearControls.
        /// </summary>
        public void RemoveShiftLogTab()
        {
            this.m_pageShiftLog.ClearControls();
        }

        /// <summary>
        /// Takes the other five pages out of Controls so that only the shift-log tab remains; the
        /// fields still hold the removed pages.
        /// </summary>
        public void RemoveNonShiftLogTabs()
        {
            this.Controls.Remove( this.m_pageSupport );
            this.Controls.Remove( this.m_pageBackgImg );
            this.Controls.Remove( this.m_pageDocument );
            this.Controls.Remove( this.m_pageGeology );
            this.Controls.Remove( this.m_pageLeakage );
        }

        /// <summary>
        /// Unlike the other select methods, this one also calls Select on the support page after
        /// passing the object on.
        /// </summary>
        public void selectSupportObject( Support obj )
        {
            this.m_pageSupport.selectObject( obj );
            this.m_pageSupport.Select();
        }

        public void selectSupportObjects( Support[] objs )
        {
            this.m_pageSupport.selectObjects( objs );
        }

        public void selectGeologyObject( GeologyRegistration obj )
        {
            this.m_pageGeology.selectObject( obj );
        }

        public void selectGeologyObjects( GeologyRegistration[] objs )
        {
            this.m_pageGeology.selectObjects( objs );
        }

        /// <summary>
        /// Q intervals go to the geology page, the same page that receives geology registrations.
        /// </summary>
        public void selectQIntervalObject( QInterval obj )
        {
            this.m_pageGeology.selectObject( obj );
        }

        public void selectQIntervalObjects( QInterval[] objs )
        {
            this.m_pageGeology.selectObjects( objs );
        }

        public void selectDocumentObject( DocumentRegistration obj )
        {
            this.m_pageDocument.selectObject( obj );
        }

        public void selectDocumentObjects( DocumentRegistration[] objs )
        {
            this.m_pageDocument.selectObjects( objs );
        }

        public void selectLeakageObject( Leakage obj )
        {
            this.m_pageLeakage.selectObject( obj );
        }

        public void selectLeakageObjects( Leakage[] objs )
        {
            this.m_pageLeakage.selectObjects( objs );
        }

        public void selectBackgroundImageObject( BackgroundImage obj )
        {
            this.m_pageBackgImg.selectObject( obj );
        }

        public void selectBackgroundImageObjects( BackgroundImage[] objs )
        {
            this.m_pageBackgImg.selectObjects( objs );
        }

        /// <summary>
        /// Write-only; forwards the diary to the shift-log page, which must already exist.
        /// </summary>
        public structure.Diary Diary
        {
            set { this.m_pageShiftLog.Diary = value; }
        }

        /// <summary>
        /// Each Set...PageActive method switches tabs by assigning one page field to SelectedTab.
        /// </summary>
        public void SetSupportPageActive()
        {
            this.SelectedTab = this.m_pageSupport;
        }

        public void SetGeolyPageActive()
        {
            this.SelectedTab = this.m_pageGeology;
        }

        public void SetDocumentPageActive()
        {
            this.SelectedTab = this.m_pageDocument;
        }

        public void SetLeakagePageActive()
        {
            this.SelectedTab = this.m_pageLeakage;
        }

        public void SetBackgroundImagePageActive()
        {
            this.SelectedTab = this.m_pageBackgImg;
        }

        public void SetShiftLogPageActive()
        {
            this.SelectedTab = this.m_pageShiftLog;
        }

        private void m_Parent_FormClosing( object sender, FormClosingEventArgs e )
        {
        }
    }
}
