/*
 * A drop-down list control that offers a fixed set of resource-string choices, each tied to a
 * number, with the set picked by Mode from six. Mode must be set before the control loads: Load
 * fills m_dictValue and the list for that mode, measures each entry to grow m_MinWid, and sizes
 * the height to the entry count. CalcRequiredWidth measures the same mode's strings to report a
 * width that includes a vertical scroll bar. Value reads the number of the selected entry, and
 * list selection changes and clicks are re-raised as this control's own SelectedIndexChanged and
 * Click events.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PriveLia.RockSupport
{
    public partial class QValuePickerDropDown : UserControl
    {
        /// <summary>
        /// Re-raised from the inner list box with this control as sender; see
        /// listBox1_SelectedIndexChanged.
        /// </summary>
        public event EventHandler SelectedIndexChanged;

        /// <summary>
        /// Returns the number paired with the selected list entry, and falls back to the last value
        /// set when nothing is selected. Setting only stores that fallback and does not select any
        /// entry, so while an entry is selected a set has no effect on what is read back.
        /// </summary>
        public double Value
        {
            get
            {
                double val = m_value;
                // A null selection means no entry is chosen, which includes the time before Load
                // fills the list.
                if (listBox1.SelectedItem != null)
                {
                    // The cast holds because Load adds only MyKeyValuePair items to the list.
                    val = ((MyKeyValuePair)listBox1.SelectedItem).Value;
                }
                return val;
            }
            set { m_value = value; }
        }

        /// <summary>
        /// The widest text width measured so far, in whole pixels. It is 0 until Load or
        /// CalcRequiredWidth has run, and it excludes the scroll bar width that CalcRequiredWidth
        /// adds.
        /// </summary>
        public int MinimumWidth
        {
            get { return m_MinWid; }
        }
   
        #region Declarations
        /// <summary>
        /// The fallback returned by Value when the list has no selection; 0 unless set.
        /// </summary>
        private double m_value;
        /// <summary>
        /// This value only ever grows: every measurement is folded in with a maximum and nothing
        /// resets it, so a later call never reports less than an earlier one.
        /// </summary>
        private int m_MinWid;

        /// <summary>
        /// Selects which set of resource strings and numbers the control offers. CalcRequiredWidth
        /// and QValuePickerDropDown_Load each handle the same strings for each member.
        /// </summary>
        public enum eMode
        {
            eRQD,
            eJn,
            eJr,
            eJa,
            eJw,
            eSRF
        }
        /// <summary>
        /// Defaults to eRQD, the first member, when Mode is never set.
        /// </summary>
        private eMode m_eMode;

        /// <summary>
        /// Maps each display string to its number and is filled once per Load. Keys must be
        /// distinct, because Add throws ArgumentException when two resource strings in one set are
        /// equal.
        /// </summary>
        private Dictionary<string, double> m_dictValue;

        /// <summary>
        /// This property is write-only. It must be set before the control loads, because Load reads
        /// it once to fill the list. Changing it afterwards does not refill the list, though it
        /// does change which strings a later CalcRequiredWidth measures.
        /// </summary>
        public eMode Mode
        {
            set { m_eMode = value; }
        }
        #endregion
        

        public QValuePickerDropDown()
        {
            InitializeComponent();

            // Created here so it exists before Load adds to it.
            m_dictValue = new Dictionary<string, double>();
            
            // Forward the list's selection changes and clicks as this control's events; the
            // designer part wires neither.
            listBox1.SelectedIndexChanged += new System.EventHandler(listBox1_SelectedIndexChanged);
            listBox1.Click += new System.EventHandler(listBox1_Click);

            m_MinWid = 0;
        }

        /// <summary>
        /// Returns the width in pixels needed for the widest string of the current mode beside a
        /// vertical scroll bar. Each string is measured with the list's font, folded into m_MinWid
        /// by a maximum, and truncated to int. For example, with m_MinWid at 0 and strings
        /// measuring 88.4 and 143.7, m_MinWid becomes 88 and then 143, and with a 17-pixel scroll
        /// bar the result is 160. Because m_MinWid also holds Load's measurements, the result can
        /// reflect wider text measured earlier.
        /// </summary>
        public int CalcRequiredWidth()
        {
            Graphics dc;
            System.Drawing.Font font = listBox1.Font;
            // Measurements use a Graphics from the list box itself, so they match the font and
            // surface the list draws with.
            dc = listBox1.CreateGraphics();
            // Here the raw resource strings are measured, whereas Load measures each list entry's
            // ToString text.
            switch (m_eMode)
            {
                case eMode.eRQD:
                    // Each line keeps the larger of the running width and one string's measured
                    // width; the float result is truncated back to int.
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_RQD_A, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_RQD_A, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_RQD_B, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_RQD_C, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_RQD_D, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_RQD_E, font).Width);
                    break;

                case eMode.eJn:
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_JN_A, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_JN_B, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_JN_C, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_JN_D, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_JN_E, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_JN_F, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_JN_G, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_JN_H, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_JN_I, font).Width);
                    break;

                case eMode.eJr:
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_JR_A, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_JR_B, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_JR_C, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_JR_D, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_JR_E, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_JR_F, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_JR_G, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_JR_H, font).Width);
                    break;

                case eMode.eJa:
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_JA_A, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_JA_B, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_JA_C, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_JA_D, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_JA_E, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_JA_F, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_JA_G, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_JA_H, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_JA_J, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_JA_K, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_JA_L, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_JA_M, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_JA_N, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_JA_O, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_JA_P, font).Width);
                    break;

                case eMode.eJw:
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_JW_A, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_JW_B, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_JW_C, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_JW_D, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_JW_E, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_JW_F, font).Width);
                    break;

                case eMode.eSRF:
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_SRF_A, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_SRF_B, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_SRF_C, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_SRF_D, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_SRF_E, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_SRF_H, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_SRF_J, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_SRF_K, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_SRF_L, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_SRF_M, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_SRF_N, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_SRF_O, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_SRF_P, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_SRF_R, font).Width);
                    m_MinWid = (int)Math.Max((float)m_MinWid, dc.MeasureString(PriveLia.RockSupport.Properties.Resource.strQ_SRF_S, font).Width);
                    break;
            }
            // The scroll bar width is added only to the returned value; m_MinWid itself keeps the
            // text width.
            return m_MinWid + SystemInformation.VerticalScrollBarWidth;
        }

        /// <summary>
        /// Runs when the control first loads, so Mode must already be set. It fills m_dictValue
        /// with the current mode's strings and their numbers, adds one list entry per pair, and
        /// widens m_MinWid to the widest entry text. Nothing is cleared first, so this filling
        /// relies on Load running once per control.
        /// </summary>
        private void QValuePickerDropDown_Load(object sender, EventArgs e)
        {
            MyKeyValuePair elem;
            Graphics dc;
            SizeF MaxtextSize;
            System.Drawing.Font font;
            // A Mode value outside the enum's members matches no case and leaves the list empty.
            switch (m_eMode)
            {
                // Each number added here is what Value returns when its string is selected.
                // Several sets repeat a number under different strings, which is allowed because
                // only the keys must be unique.
                case eMode.eRQD:
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_RQD_A, 12.5);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_RQD_B, 37.5);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_RQD_C, 62.5);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_RQD_D, 82.5);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_RQD_E, 95);
                    break;

                case eMode.eJn:
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_JN_A, 0.75);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_JN_B, 2);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_JN_C, 3);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_JN_D, 4);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_JN_E, 6);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_JN_F, 9);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_JN_G, 12);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_JN_H, 15);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_JN_I, 20);
                    break;

                case eMode.eJr:
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_JR_A, 4);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_JR_B, 3);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_JR_C, 2);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_JR_D, 1.5);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_JR_E, 1.5);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_JR_F, 1);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_JR_G, 0.5);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_JR_H, 1);
                    break;

                case eMode.eJa:
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_JA_A, 0.75);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_JA_B, 1);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_JA_C, 2);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_JA_D, 3);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_JA_E, 4);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_JA_F, 4);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_JA_G, 6);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_JA_H, 8);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_JA_J, 10);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_JA_K, 6);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_JA_L, 8);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_JA_M, 10);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_JA_N, 10);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_JA_O, 13);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_JA_P, 16.5);
                    break;

                case eMode.eJw:
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_JW_A, 1);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_JW_B, 0.66);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_JW_C, 0.5);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_JW_D, 0.33);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_JW_E, 0.15);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_JW_F, 0.075);
                    break;

                // Some strings in this set share a number; for example, the ones added for B, O
                // and R all map to 7.5.
                case eMode.eSRF:
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_SRF_A, 10);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_SRF_B, 7.5);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_SRF_C, 5);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_SRF_D, 5);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_SRF_E, 2.5);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_SRF_H, 2.5);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_SRF_J, 1);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_SRF_K, 1.25);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_SRF_L, 27.5);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_SRF_M, 125);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_SRF_N, 300);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_SRF_O, 7.5);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_SRF_P, 15);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_SRF_R, 7.5);
                    m_dictValue.Add(PriveLia.RockSupport.Properties.Resource.strQ_SRF_S, 12.5);
                    break;
            }
            font = listBox1.Font;
            dc = listBox1.CreateGraphics();
            // One MyKeyValuePair wraps each dictionary pair. It is the object stored in the list,
            // and the Value getter casts the selection back to it.
            foreach (KeyValuePair<string, double> kvp in m_dictValue)
            {
                listBox1.Items.Add(elem = new MyKeyValuePair(kvp));
                // Measures the entry's displayed text with the list's font. A wider entry raises
                // m_MinWid, truncated to whole pixels, so 120.6 becomes 120.
                MaxtextSize = dc.MeasureString(elem.ToString(), font);
                if (m_MinWid < MaxtextSize.Width)
                {
                    m_MinWid = (int)MaxtextSize.Width;
                }
            }

            // The height leaves room for one row beyond the entries: with 5 entries and an
            // ItemHeight of 13 it is 6 * 13 = 78 pixels. With no entries the height is one row.
            this.Height = (listBox1.Items.Count + 1) * listBox1.ItemHeight;

        }

        /// <summary>
        /// Re-raises the list's selection change with this control as sender and the list's own
        /// EventArgs. Nothing happens when no handler is attached.
        /// </summary>
        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SelectedIndexChanged != null)
            {
                SelectedIndexChanged.Invoke(this, e);
            }
        }

        /// <summary>
        /// Forwards a list click through OnClick, so handlers of this control's Click see clicks
        /// made on the list.
        /// </summary>
        private void listBox1_Click(object sender, EventArgs e)
        {
            OnClick(e);
        }
    }
}
