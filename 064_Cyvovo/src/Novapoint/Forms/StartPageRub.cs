namespace Cyvovo.Novapoint.Forms
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using log4net;
    using Cyvovo.Core.Application;
    using Cyvovo.Novapoint.Core.Toolkits;
    using Cyvovo.Novapoint.Properties;

    public class StartPageRub : UserControl
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IDocumentInformation m_DocumentInformation;

        private IContainer components;
        private CustomLabel RUB_FILENAME;
        private CustomLabel RUB_DATE;
        private CustomLabel RUB_NAME;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        private Button RUB_THUMB;
        private ToolTip RUB_FILENAME_TOOLTIP;

        public event EventHandler<RubEventArgs> PathClicked;

        public StartPageRub(IDocumentInformation di)
        {

            // InitializeComponent must run first because it creates the labels used below. di must
            // not be null.
            this.InitializeComponent();
            this.m_DocumentInformation = di;
            RUB_NAME.Visible = true;
            RUB_NAME.Tag = di.Path;
            RUB_FILENAME.Visible = true;
            RUB_DATE.Visible = true;
            RUB_THUMB.Visible = true;
            RUB_NAME.Text = di.Title;
            RUB_FILENAME.Text = PathShortener(di.Path, RUB_FILENAME.Font, RUB_FILENAME.Size.Width);
            RUB_FILENAME_TOOLTIP.SetToolTip(RUB_FILENAME, di.Path);
            RUB_DATE.Text = string.Format(Resources.StartPageLastModified, di.LastAccess.ToLongDateString(), di.LastAccess.ToLongTimeString());
            RUB_THUMB.Image = GetThumbnailBitmap(FileHandlingPolicies.GetBinderThumbnailFilename(di.Path));
            RUB_THUMB.Tag = di.Path;
        }

        private static string PathShortener(string path, Font font, int size)
        {
            try
            {
                // Only paths wider than the label are shortened. The result is not measured again,
                // so it may still be too wide.
                if (TextRenderer.MeasureText(path, font).Width > size)
                {
                    // Keeps the root (a drive such as "C:" or a leading "\"), the first two
                    // folders and the last two segments. For example, "C:\a\b\c\d\e\f.txt" becomes
                    // "C:\a\b\...\e\f.txt".
                    const string SHORTENED_PATH_REGEX = @"^(\w+:|\\)(\\[^\\]+\\[^\\]+\\).*(\\[^\\]+\\[^\\]+)$";
                    const string SHORTENED_PATH_REPLACE = "$1$2...$3";

                    // Paths with too few segments do not match and are shown in full.
                    if (Regex.IsMatch(path, SHORTENED_PATH_REGEX))
                    {
                        return Regex.Replace(path, SHORTENED_PATH_REGEX, SHORTENED_PATH_REPLACE);
                    }
                }
            }
            catch (Exception ex)
            {
                m_Log.Warn("Exception in PathShortener", ex);
            }

            // Also reached after an exception, so the full path is shown.
            return path;
        }

        private Bitmap GetThumbnailBitmap(string filename)
        {
            // This default is used when the file is missing or cannot be loaded.
            Bitmap retVal = Resources.StartpageThumbnail;
            if (File.Exists(filename))
            {
                try
                {
                    // Copying into a new Bitmap lets the file handle close when the loaded image
                    // is disposed.
                    using (Image img = Image.FromFile(filename))
                    {
                        retVal = new Bitmap(img);
                    }
                }
                catch (Exception ex)
                {
                    m_Log.Error("Failed to load thumbnail image '" + filename + "'. Using default.", ex);
                }
            }

            return retVal;
        }

        private void RUB1_NAME_Click(object sender, EventArgs e)
        {
            string path = this.m_DocumentInformation.Path;
            // A null path raises no event. The name, thumbnail and filename clicks all report the
            // same path.
            if (path != null)
            {
                OnPathClicked(path);
            }
        }

        protected virtual void OnPathClicked(string path)
        {
            PathClicked?.Invoke(this, new RubEventArgs(path));
        }

        private void RUB1_THUMB_Click(object sender, EventArgs e)
        {
            string path = this.m_DocumentInformation.Path;
            if (path != null)
            {
                OnPathClicked(path);
            }
        }

        private void RUB1_FILENAME_Click(object sender, EventArgs e)
        {
            string path = this.m_DocumentInformation.Path;
            if (path != null)
            {
                OnPathClicked(path);
            }
        }

        internal void SetEnabledControls(bool value)
        {
            this.RUB_THUMB.Enabled = value;
            this.RUB_NAME.Enabled = value;
            this.RUB_FILENAME.Enabled = value;
            this.RUB_DATE.Enabled = value;
        }

        private void StartPageRub_SizeChanged(object sender, EventArgs e)
        {
            // Setting Size in InitializeComponent can raise this before the constructor assigns
            // the field.
            if (this.m_DocumentInformation != null)
            {
                RUB_FILENAME.Text = PathShortener(this.m_DocumentInformation.Path, RUB_FILENAME.Font, RUB_FILENAME.Size.Width);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.RUB_THUMB = new Button();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.RUB_NAME = new CustomLabel();
            this.RUB_DATE = new CustomLabel();
            this.RUB_FILENAME = new CustomLabel();
            this.RUB_FILENAME_TOOLTIP = new ToolTip(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            //
            // tableLayoutPanel1
            //
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.RUB_THUMB, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 1, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.MinimumSize = new Size(462, 148);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.Size = new Size(600, 148);
            this.tableLayoutPanel1.TabIndex = 6;
            //
            // RUB_THUMB
            //
            this.RUB_THUMB.Anchor = AnchorStyles.Top;
            this.RUB_THUMB.BackColor = Color.Transparent;
            this.RUB_THUMB.Cursor = Cursors.Hand;
            this.RUB_THUMB.FlatAppearance.BorderSize = 0;
            this.RUB_THUMB.ImeMode = ImeMode.NoControl;
            this.RUB_THUMB.Location = new Point(0, 10);
            this.RUB_THUMB.Margin = new Padding(0, 10, 10, 10);
            this.RUB_THUMB.Name = "RUB_THUMB";
            this.RUB_THUMB.Padding = new Padding(3);
            this.RUB_THUMB.Size = new Size(173, 130);
            this.RUB_THUMB.TabIndex = 7;
            this.RUB_THUMB.UseVisualStyleBackColor = false;
            this.RUB_THUMB.Click += new EventHandler(this.RUB1_THUMB_Click);
            //
            // tableLayoutPanel2
            //
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.RUB_NAME, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.RUB_DATE, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.RUB_FILENAME, 0, 1);
            this.tableLayoutPanel2.Dock = DockStyle.Fill;
            this.tableLayoutPanel2.Location = new Point(186, 3);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 3;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new Size(411, 144);
            this.tableLayoutPanel2.TabIndex = 0;
            //
            // RUB_NAME
            //
            this.RUB_NAME.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.RUB_NAME.AutoEllipsis = true;
            this.RUB_NAME.BackColor = Color.Transparent;
            this.RUB_NAME.Cursor = Cursors.Hand;
            this.RUB_NAME.Font = new Font("Segoe UI Light", 14F);
            this.RUB_NAME.ForeColor = Color.FromArgb(224, 224, 224);
            this.RUB_NAME.ImeMode = ImeMode.NoControl;
            this.RUB_NAME.Location = new Point(0, 3);
            this.RUB_NAME.Margin = new Padding(0, 3, 3, 3);
            this.RUB_NAME.Name = "RUB_NAME";
            this.RUB_NAME.PathEllipsis = false;
            this.RUB_NAME.Size = new Size(408, 25);
            this.RUB_NAME.TabIndex = 5;
            this.RUB_NAME.Text = "Blank 1";
            this.RUB_NAME.WordBreak = false;
            this.RUB_NAME.Click += new EventHandler(this.RUB1_NAME_Click);
            //
            // RUB_DATE
            //
            this.RUB_DATE.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.RUB_DATE.BackColor = Color.Transparent;
            this.RUB_DATE.Cursor = Cursors.Default;
            this.RUB_DATE.Font = new Font("Segoe UI", 9F);
            this.RUB_DATE.ForeColor = Color.FromArgb(224, 224, 224);
            this.RUB_DATE.ImeMode = ImeMode.NoControl;
            this.RUB_DATE.Location = new Point(5, 55);
            this.RUB_DATE.Margin = new Padding(5, 3, 3, 3);
            this.RUB_DATE.Name = "RUB_DATE";
            this.RUB_DATE.PathEllipsis = false;
            this.RUB_DATE.Size = new Size(403, 86);
            this.RUB_DATE.TabIndex = 4;
            this.RUB_DATE.Text = "12 june 2010 23:06";
            this.RUB_DATE.WordBreak = false;
            //
            // RUB_FILENAME
            //
            this.RUB_FILENAME.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.RUB_FILENAME.BackColor = Color.Transparent;
            this.RUB_FILENAME.Font = new Font("Segoe UI", 9F);
            this.RUB_FILENAME.ForeColor = Color.FromArgb(224, 224, 224);
            this.RUB_FILENAME.ImeMode = ImeMode.NoControl;
            this.RUB_FILENAME.Location = new Point(5, 34);
            this.RUB_FILENAME.Margin = new Padding(5, 3, 3, 3);
            this.RUB_FILENAME.Name = "RUB_FILENAME";
            this.RUB_FILENAME.PathEllipsis = true;
            this.RUB_FILENAME.Size = new Size(403, 15);
            this.RUB_FILENAME.TabIndex = 3;
            this.RUB_FILENAME.Text = "D:\\SVN\\DCM\\trunk\\src\\cyvovo\\Novapoint\\Novapoint\\Novapoint.cs";
            this.RUB_FILENAME.WordBreak = false;
            this.RUB_FILENAME.Click += new EventHandler(this.RUB1_FILENAME_Click);
            //
            // StartPageRub
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.BackColor = Color.FromArgb(78, 78, 78);
            this.Controls.Add(this.tableLayoutPanel1);
            this.MinimumSize = new Size(600, 148);
            this.Name = "StartPageRub";
            this.Size = new Size(600, 148);
            this.SizeChanged += new EventHandler(this.StartPageRub_SizeChanged);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
