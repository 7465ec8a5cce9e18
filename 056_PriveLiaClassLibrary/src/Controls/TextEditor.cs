/*
 * A rich text editor control built from one RichTextBox and a tool strip. The constructor wires
 * each tool strip item to a handler that acts on the box's current selection: fonts, colour,
 * alignment, bullets, inserted numbers, clipboard, pictures and files. Content passes the text in
 * and out as RTF, while Text is the plain text. Text styles come from two parallel lists, names
 * and fonts, that LoadStyles turns into the style box's entries; a chosen entry's index picks the
 * font. Expanding moves the control onto its parent's parent and records the parent, dock and
 * bounds needed to put it back; UpdateExpandButton shows the caption and tip for the current
 * state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace PriveLiaClassLibrary.Controls
{
    /// <summary>
    /// A rich text box with a tool bar: text styles (each a named font), bold, italic, underline,
    /// colour, alignment, font, bullets and numbering, cut, copy and paste, pictures, opening and
    /// saving text files, and expanding the box over its parent. Content is the text as RTF.
    /// </summary>
    public class TextEditor : UserControl
    {
        /// <summary>
        /// Carries no arguments, so a handler reads Text or Content itself to see what changed.
        /// </summary>
        public delegate void TextIsChanged();

        /// <summary>
        /// Raised when the text changes.
        /// </summary>
        public event TextIsChanged CurrentText_Changed;

        private readonly ToolStrip m_ToolBar = new ToolStrip();
        private readonly ToolStripComboBox m_StyleBox = new ToolStripComboBox();
        private readonly ToolStripButton m_BoldButton = new ToolStripButton("B");
        private readonly ToolStripButton m_ItalicButton = new ToolStripButton("I");
        private readonly ToolStripButton m_UnderlineButton = new ToolStripButton("U");
        private readonly ToolStripButton m_ColorButton = new ToolStripButton("C");
        private readonly ToolStripButton m_LeftAlignButton = new ToolStripButton("|<");
        private readonly ToolStripButton m_CenterAlignButton = new ToolStripButton("|");
        private readonly ToolStripButton m_RightAlignButton = new ToolStripButton(">|");
        private readonly ToolStripButton m_FontButton = new ToolStripButton("F");
        private readonly ToolStripButton m_BulletButton = new ToolStripButton("*");
        private readonly ToolStripButton m_NumberedButton = new ToolStripButton("1.");
        private readonly ToolStripButton m_CutButton = new ToolStripButton("Cut");
        private readonly ToolStripButton m_CopyButton = new ToolStripButton("Copy");
        private readonly ToolStripButton m_PasteButton = new ToolStripButton("Paste");
        private readonly ToolStripButton m_ImageButton = new ToolStripButton("Image");
        private readonly ToolStripButton m_OpenButton = new ToolStripButton("Open");
        private readonly ToolStripButton m_SaveButton = new ToolStripButton("Save");
        private readonly ToolStripButton m_ExpandButton = new ToolStripButton("+");
        private readonly RichTextBox m_TextBox = new RichTextBox();
        /// <summary>
        /// Parallel to m_AvailableStyles: entry i names the font at index i, and LoadStyles falls
        /// back to the font's own name where this list is shorter.
        /// </summary>
        private List<string> m_FontStyleNames = new List<string>();
        private List<Font> m_AvailableStyles = new List<Font>();
        private string m_ExpandButtonText = "+";
        private string m_CollapseButtonText = "-";
        private string m_TipTextExpandButton;
        private string m_CollapsTipText;
        /// <summary>
        /// Recorded by SetExpanded when expanding and read back when collapsing, so a collapse
        /// restores the parent, docking and bounds the control had before.
        /// </summary>
        private Control m_CollapsedParent;
        private DockStyle m_CollapsedDock;
        private Rectangle m_CollapsedBounds;
        private bool m_Expanded;
        /// <summary>
        /// Counts the numbers inserted over the editor's whole life, not per list: it starts at 0,
        /// so the first click inserts "1. " and the third "3. ".
        /// </summary>
        private int m_Numbering;

        public TextEditor()
        {
            // DropDownList lets the user pick only listed entries, so SelectedIndex is always -1
            // or a valid index into the style list.
            m_StyleBox.DropDownStyle = ComboBoxStyle.DropDownList;
            // This also fires when LoadStyles or TheFollowingTextWillBeUsingNormalStyle set the
            // index, which applies that style to the current selection.
            m_StyleBox.SelectedIndexChanged += (sender, e) => ApplyStyle(m_StyleBox.SelectedIndex);
            m_BoldButton.Click += (sender, e) => ToggleFontStyle(FontStyle.Bold);
            m_ItalicButton.Click += (sender, e) => ToggleFontStyle(FontStyle.Italic);
            m_UnderlineButton.Click += (sender, e) => ToggleFontStyle(FontStyle.Underline);
            m_ColorButton.Click += ColorButton_Click;
            // Alignment and bullets apply to the paragraphs the selection touches, not only to the
            // selected characters.
            m_LeftAlignButton.Click += (sender, e) => m_TextBox.SelectionAlignment = HorizontalAlignment.Left;
            m_CenterAlignButton.Click += (sender, e) => m_TextBox.SelectionAlignment = HorizontalAlignment.Center;
            m_RightAlignButton.Click += (sender, e) => m_TextBox.SelectionAlignment = HorizontalAlignment.Right;
            m_FontButton.Click += FontButton_Click;
            m_BulletButton.Click += (sender, e) => m_TextBox.SelectionBullet = !m_TextBox.SelectionBullet;
            // Replaces any selected text with the next number, so a selection is overwritten
            // rather than numbered.
            m_NumberedButton.Click += (sender, e) => m_TextBox.SelectedText = (++m_Numbering).ToString() + ". ";
            m_CutButton.Click += (sender, e) => m_TextBox.Cut();
            m_CopyButton.Click += (sender, e) => m_TextBox.Copy();
            m_PasteButton.Click += (sender, e) => m_TextBox.Paste();
            m_ImageButton.Click += ImageButton_Click;
            m_OpenButton.Click += OpenButton_Click;
            m_SaveButton.Click += SaveButton_Click;
            m_ExpandButton.Click += (sender, e) => SetExpanded(!m_Expanded);
            m_ToolBar.Items.AddRange(new ToolStripItem[] { m_StyleBox, m_BoldButton, m_ItalicButton, m_UnderlineButton, m_ColorButton,
                m_LeftAlignButton, m_CenterAlignButton, m_RightAlignButton, m_FontButton, m_BulletButton, m_NumberedButton,
                m_CutButton, m_CopyButton, m_PasteButton, m_ImageButton, m_OpenButton, m_SaveButton, m_ExpandButton });
            m_TextBox.Dock = DockStyle.Fill;
            // Fires for every change, including those made through Content, Text, Open, Paste and
            // inserted pictures, not only for typing.
            m_TextBox.TextChanged += (sender, e) => CurrentText_Changed?.Invoke();
            // The text box is added before the tool bar, so it stays first in the collection.
            // Docking places the tool bar at the top first, and the Fill box takes the space that
            // is left.
            Controls.Add(m_TextBox);
            Controls.Add(m_ToolBar);
            m_ToolBar.Dock = DockStyle.Top;
        }

        /// <summary>
        /// These Allow properties only show or hide their tool strip items; the handlers stay
        /// wired.
        /// </summary>
        public bool AllowImageButton
        {
            get { return m_ImageButton.Visible; }
            set { m_ImageButton.Visible = value; }
        }

        public bool AllowOpen
        {
            get { return m_OpenButton.Visible; }
            set { m_OpenButton.Visible = value; }
        }

        public bool AllowSave
        {
            get { return m_SaveButton.Visible; }
            set { m_SaveButton.Visible = value; }
        }

        public bool AllowTextStyleSelection
        {
            get { return m_StyleBox.Visible; }
            set { m_StyleBox.Visible = value; }
        }

        /// <summary>
        /// The names of the text styles, in the order of AvailableStyles (the first is the normal style).
        /// </summary>
        public List<string> FontStyleNames
        {
            get { return m_FontStyleNames; }
            // Null becomes an empty list, so LoadStyles and ApplyStyle can loop over the list and
            // read its Count without checking for null.
            set { m_FontStyleNames = value ?? new List<string>(); }
        }

        /// <summary>
        /// The fonts of the text styles; the first is the normal style.
        /// </summary>
        public List<Font> AvailableStyles
        {
            get { return m_AvailableStyles; }
            set { m_AvailableStyles = value ?? new List<Font>(); }
        }

        public string BoldCharacter
        {
            get { return m_BoldButton.Text; }
            set { m_BoldButton.Text = value; }
        }

        public string ItalicCharacter
        {
            get { return m_ItalicButton.Text; }
            set { m_ItalicButton.Text = value; }
        }

        public string UnderlinedCharacter
        {
            get { return m_UnderlineButton.Text; }
            set { m_UnderlineButton.Text = value; }
        }

        public string ColorCharacter
        {
            get { return m_ColorButton.Text; }
            set { m_ColorButton.Text = value; }
        }

        public string ExpandButtonText
        {
            get { return m_ExpandButtonText; }
            // Refreshes the button at once, so a caption changed while the box is expanded appears
            // straight away.
            set { m_ExpandButtonText = value; UpdateExpandButton(); }
        }

        public string CollapseButtonText
        {
            get { return m_CollapseButtonText; }
            set { m_CollapseButtonText = value; UpdateExpandButton(); }
        }

        public string TipTextBoldButton { get { return m_BoldButton.ToolTipText; } set { m_BoldButton.ToolTipText = value; } }

        public string TipTextItalicButton { get { return m_ItalicButton.ToolTipText; } set { m_ItalicButton.ToolTipText = value; } }

        public string TipTextUnderlineButton { get { return m_UnderlineButton.ToolTipText; } set { m_UnderlineButton.ToolTipText = value; } }

        public string TipTextColorButton { get { return m_ColorButton.ToolTipText; } set { m_ColorButton.ToolTipText = value; } }

        public string TipTextLeftAlignButton { get { return m_LeftAlignButton.ToolTipText; } set { m_LeftAlignButton.ToolTipText = value; } }

        public string TipTextRightAlignButton { get { return m_RightAlignButton.ToolTipText; } set { m_RightAlignButton.ToolTipText = value; } }

        public string TipTextCenterAlignButton { get { return m_CenterAlignButton.ToolTipText; } set { m_CenterAlignButton.ToolTipText = value; } }

        public string TipTextFontButton { get { return m_FontButton.ToolTipText; } set { m_FontButton.ToolTipText = value; } }

        public string TipTextBulletButton { get { return m_BulletButton.ToolTipText; } set { m_BulletButton.ToolTipText = value; } }

        public string TipTextNumberedButton { get { return m_NumberedButton.ToolTipText; } set { m_NumberedButton.ToolTipText = value; } }

        public string TipTextCutButton { get { return m_CutButton.ToolTipText; } set { m_CutButton.ToolTipText = value; } }

        public string TipTextCopyButton { get { return m_CopyButton.ToolTipText; } set { m_CopyButton.ToolTipText = value; } }

        public string TipTextPasteButton { get { return m_PasteButton.ToolTipText; } set { m_PasteButton.ToolTipText = value; } }

        public string TipTextImageButton { get { return m_ImageButton.ToolTipText; } set { m_ImageButton.ToolTipText = value; } }

        /// <summary>
        /// The tip of the expand button while the box is not expanded.
        /// </summary>
        public string TipTextExpandButton
        {
            get { return m_TipTextExpandButton; }
            set { m_TipTextExpandButton = value; UpdateExpandButton(); }
        }

        /// <summary>
        /// The tip of the expand button while the box is expanded.
        /// </summary>
        public string TipTextCollapsButton
        {
            get { return m_CollapsTipText; }
            set { m_CollapsTipText = value; UpdateExpandButton(); }
        }

        /// <summary>
        /// A second name for TipTextCollapsButton; both read and write m_CollapsTipText.
        /// </summary>
        public string CollapsTipText
        {
            get { return TipTextCollapsButton; }
            set { TipTextCollapsButton = value; }
        }

        /// <summary>
        /// The text with its formatting, as RTF; plain text given is taken as it is.
        /// </summary>
        public string Content
        {
            // Returns RTF even when plain text was set; a caller that needs the words alone should
            // read Text.
            get { return m_TextBox.Rtf; }
            set
            {
                string content = value ?? "";
                // The check is ordinal and case-sensitive. For example, "{\rtf1\ansi ..." goes to
                // Rtf, while "Hello" or "" goes to Text. Null becomes "" and so clears the box.
                if (content.StartsWith(@"{\rtf", StringComparison.Ordinal))
                    m_TextBox.Rtf = content;
                else
                    m_TextBox.Text = content;
            }
        }

        /// <summary>
        /// The text without its formatting.
        /// </summary>
        public override string Text
        {
            get { return m_TextBox.Text; }
            set { m_TextBox.Text = value; }
        }

        /// <summary>
        /// Offers the text styles by name, the normal style chosen.
        /// </summary>
        public void LoadStyles()
        {
            m_StyleBox.Items.Clear();
            // For example, with three fonts and two names, the third entry shows the font's family
            // name. Names beyond the number of fonts are not shown.
            for (int i = 0; i < m_AvailableStyles.Count; i++)
                m_StyleBox.Items.Add(i < m_FontStyleNames.Count ? m_FontStyleNames[i] : m_AvailableStyles[i].Name);
            // Clear leaves the index at -1, so setting 0 here always raises SelectedIndexChanged
            // and applies the normal style to the selection.
            if (m_StyleBox.Items.Count > 0)
                m_StyleBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Text typed from here on has the normal style (e.g. after a heading's line ends).
        /// </summary>
        public void TheFollowingTextWillBeUsingNormalStyle()
        {
            if (m_StyleBox.Items.Count > 0)
                m_StyleBox.SelectedIndex = 0;
            // Called directly because setting the index when it is already 0 raises no event.
            // Without this call the normal style would not be applied again.
            ApplyStyle(0);
        }

        private void ApplyStyle(int index)
        {
            // Ignores -1 and any index outside the list, which covers an empty list or a list set
            // after LoadStyles with fewer fonts.
            if (index >= 0 && index < m_AvailableStyles.Count)
                m_TextBox.SelectionFont = m_AvailableStyles[index];
        }

        private void ToggleFontStyle(FontStyle style)
        {
            // SelectionFont is null when the selection spans several fonts; the box's font is used
            // instead, which gives the whole selection one font.
            Font font = m_TextBox.SelectionFont ?? m_TextBox.Font;
            // XOR flips only the bit asked for: Bold|Italic with Bold toggled becomes Italic, and
            // Italic becomes Bold|Italic.
            m_TextBox.SelectionFont = new Font(font, font.Style ^ style);
        }

        private void ColorButton_Click(object sender, EventArgs e)
        {
            // The dialog opens on the selection's current colour, and cancelling leaves the text
            // as it was.
            using (ColorDialog dialog = new ColorDialog { Color = m_TextBox.SelectionColor })
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    m_TextBox.SelectionColor = dialog.Color;
        }

        private void FontButton_Click(object sender, EventArgs e)
        {
            using (FontDialog dialog = new FontDialog { Font = m_TextBox.SelectionFont ?? m_TextBox.Font })
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    m_TextBox.SelectionFont = dialog.Font;
        }

        /// <summary>
        /// Puts a picture file in at the cursor (through the clipboard, as the rich text box takes it).
        /// </summary>
        private void ImageButton_Click(object sender, EventArgs e)
        {
            // Only the listed file extensions are offered; Image.FromFile reads whatever file is
            // chosen.
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "Images|*.bmp;*.gif;*.jpg;*.jpeg;*.png" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                using (Image picture = Image.FromFile(dialog.FileName))
                {
                    // This replaces whatever was on the user's clipboard, and the picture stays
                    // there after it is pasted.
                    Clipboard.SetImage(picture);
                    m_TextBox.Paste();
                }
            }
        }

        private void OpenButton_Click(object sender, EventArgs e)
        {
            // The text goes through Content, which treats the file as RTF only when it begins with
            // the RTF marker. A .txt file therefore loads as plain text.
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "Rich text|*.rtf|Text|*.txt" })
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    Content = File.ReadAllText(dialog.FileName);
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            // Always writes RTF from Content, even when the text was loaded from a plain text
            // file.
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = "Rich text|*.rtf" })
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    File.WriteAllText(dialog.FileName, Content);
        }

        /// <summary>
        /// An expanded box covers its parent's parent (e.g. the whole page instead of its panel);
        /// collapsing puts it back where it was.
        /// </summary>
        private void SetExpanded(bool expand)
        {
            // Does nothing when already in the asked state. Expanding also needs a parent's parent
            // to cover, so a top-level control or a direct child cannot expand.
            if (expand == m_Expanded || (expand && (Parent == null || Parent.Parent == null)))
                return;
            if (expand)
            {
                m_CollapsedParent = Parent;
                m_CollapsedDock = Dock;
                m_CollapsedBounds = Bounds;
                // Read before removal: once the control is removed, Parent is null and the target
                // could no longer be found.
                Control cover = Parent.Parent;
                Parent.Controls.Remove(this);
                cover.Controls.Add(this);
                Dock = DockStyle.Fill;
                // Puts the control above the cover's other children so it is drawn over them while
                // docked to fill.
                BringToFront();
            }
            else
            {
                // Here Parent is the cover from the expansion; the control goes back to the
                // recorded parent with its old dock and bounds.
                Parent.Controls.Remove(this);
                m_CollapsedParent.Controls.Add(this);
                Dock = m_CollapsedDock;
                Bounds = m_CollapsedBounds;
            }
            // Set only after the move succeeds, so UpdateExpandButton shows the state the control
            // is really in.
            m_Expanded = expand;
            UpdateExpandButton();
        }

        private void UpdateExpandButton()
        {
            // While expanded the button offers collapsing, and otherwise expanding; a tip that was
            // never set shows as empty.
            m_ExpandButton.Text = m_Expanded ? m_CollapseButtonText : m_ExpandButtonText;
            m_ExpandButton.ToolTipText = m_Expanded ? m_CollapsTipText : m_TipTextExpandButton;
        }
    }
}
