/*
 * Carries the properties of a multiline text entity for a read-only property view. Three nested
 * enums give the column, direction and line spacing choices readable labels through Description
 * attributes. The fields store contents, style, annotation, heights, spacing, defined width and
 * height, columns, frame and insertion position. Members with Orders 30 to 49 sit in the Text
 * category, and the position, with Orders 50 to 52, sits in Geometry, so it comes after all the
 * text settings. Each property only reads or writes its field, and nothing is derived or
 * validated.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Cyvovo.Novapoint.Core.UI.ODA
{
    public class MTextProperty : EntityProperty
    {
        /// <summary>
        /// The k-prefixed members carry explicit numbers, so a value cast from an integer keeps its
        /// meaning only while these numbers stay unchanged. Casting an unlisted number such as 3
        /// still compiles and runs, and gives a value with no Description.
        /// </summary>
        public enum ColumnType
        {
            [Description("None")]
            kNoColumns = 0,
            [Description("Static")]
            kStaticColumns = 1,
            [Description("Dynamic")]
            kDynamicColumns = 2
        }

        public enum DirectionType
        {
            [Description("Horizontal")]
            kHorizontal = 0,
            [Description("Vertical")]
            kVertical = 1,
            [Description("By style")]
            kByStyle = 2
        }

        public enum LineSpacingStyle
        {
            [Description("At least")]
            kAtLeast = 1,
            [Description("Exactly")]
            kExactly = 2
        }

        /// <summary>
        /// Contents and Style are strings that start as null, and the class does not replace null
        /// with an empty string.
        /// </summary>
        private string mContents;
        [ReadOnly(true), Display(Name = "Contents", Order = 30)]
        [Category("Text")]
        public string Contents
        {
            get { return mContents; }
            set { mContents = value; }
        }

        private string mStyle;
        [ReadOnly(true), Display(Name = "Style", Order = 31)]
        [Category("Text")]
        public string Style
        {
            get { return mStyle; }
            set { mStyle = value; }
        }

        private Boolean mAnnotative;
        [ReadOnly(true), Display(Name = "Annotative", Order = 32)]
        [Category("Text")]
        public Boolean Annotative
        {
            get { return mAnnotative; }
            set { mAnnotative = value; }
        }

        /// <summary>
        /// AnnotativeScale is stored whether or not Annotative is true; nothing here ties the scale
        /// to the flag.
        /// </summary>
        private Double mAnnotativeScale;
        [ReadOnly(true), Display(Name = "Annotative scale", Order = 33)]
        [Category("Text")]
        public Double AnnotativeScale
        {
            get { return mAnnotativeScale; }
            set { mAnnotativeScale = value; }
        }

        private TextAlignedType mTextAligned;
        [ReadOnly(true), Display(Name = "Justify", Order = 34)]
        [Category("Text")]
        public TextAlignedType TextAligned
        {
            get { return mTextAligned; }
            set { mTextAligned = value; }
        }

        private DirectionType mDirection;
        [ReadOnly(true), Display(Name = "Direction", Order = 35)]
        [Category("Text")]
        public DirectionType Direction
        {
            get { return mDirection; }
            set { mDirection = value; }
        }

        /// <summary>
        /// Text height, defined width and defined height each come as a paper value and a model
        /// value in separate fields. The class does not convert one into the other, so the caller
        /// supplies both.
        /// </summary>
        private double mPaperTextHeight;
        [ReadOnly(true), Display(Name = "Paper text height", Order = 36)]
        [Category("Text")]
        public double PaperTextHeight
        {
            get { return mPaperTextHeight; }
            set { mPaperTextHeight = value; }
        }
        
        private double mModelTextHeight;
        [ReadOnly(true), Display(Name = "Model text height", Order = 37)]
        [Category("Text")]
        public double ModelTextHeight
        {
            get { return mModelTextHeight; }
            set { mModelTextHeight = value; }
        }

        private Boolean mOrientation;
        [ReadOnly(true), Display(Name = "Match orientation to layout", Order = 38)]
        [Category("Text")]
        public Boolean Orientation
        {
            get { return mOrientation; }
            set { mOrientation = value; }
        }
        private Double mRotation;
        [ReadOnly(true), Display(Name = "Rotation", Order = 39)]
        [Category("Text")]
        public Double Rotation
        {
            get { return mRotation; }
            set { mRotation = value; }
        }
        
        /// <summary>
        /// LineSpaceFactor and LineSpaceDistance are independent stored numbers, and LineSpaceStyle
        /// is a third setting beside them. The class enforces no relation among the three.
        /// </summary>
        private double mLineSpaceFactor;
        [ReadOnly(true), Display(Name = "Line space factor", Order = 40)]
        [Category("Text")]
        public double LineSpaceFactor
        {
            get { return mLineSpaceFactor; }
            set { mLineSpaceFactor = value; }
        }

        private double mLineSpaceDistance;
        [ReadOnly(true), Display(Name = "Line space distance", Order = 41)]
        [Category("Text")]
        public double LineSpaceDistance
        {
            get { return mLineSpaceDistance; }
            set { mLineSpaceDistance = value; }
        }

        /// <summary>
        /// LineSpacingStyle starts its numbers at 1 and has no member for 0, so a new MTextProperty
        /// holds a LineSpaceStyle of 0, which matches neither At least nor Exactly until the setter
        /// is called.
        /// </summary>
        private LineSpacingStyle mLineSpaceStyle;
        [ReadOnly(true), Display(Name = "Line space style", Order = 42)]
        [Category("Text")]
        public LineSpacingStyle LineSpaceStyle
        {
            get { return mLineSpaceStyle; }
            set { mLineSpaceStyle = value; }
        }

        /// <summary>
        /// The property named BackgroundFillNo is labeled Background mask. The label comes from the
        /// Display attribute, so renaming the property does not change it.
        /// </summary>
        private Boolean mBackgroundFillNo;
        [ReadOnly(true), Display(Name = "Background mask", Order = 43)]
        [Category("Text")]
        public Boolean BackgroundFillNo
        {
            get { return mBackgroundFillNo; }
            set { mBackgroundFillNo = value; }
        }

        private double mPaperWidth;
        [ReadOnly(true), Display(Name = "Paper defined width", Order = 44)]
        [Category("Text")]
        public double PaperWidth
        {
            get { return mPaperWidth; }
            set { mPaperWidth = value; }
        }

        private double mModelWidth;
        [ReadOnly(true), Display(Name = "Model defined width", Order = 45)]
        [Category("Text")]
        public double ModelWidth
        {
            get { return mModelWidth; }
            set { mModelWidth = value; }
        }

        private double mPaperHeight;
        [ReadOnly(true), Display(Name = "Paper defined height", Order = 46)]
        [Category("Text")]
        public double PaperHeight
        {
            get { return mPaperHeight; }
            set { mPaperHeight = value; }
        }

        private double mModelHeight;
        [ReadOnly(true), Display(Name = "Model defined height", Order = 47)]
        [Category("Text")]
        public double ModelHeight
        {
            get { return mModelHeight; }
            set { mModelHeight = value; }
        }

        /// <summary>
        /// Columns records only the ColumnType choice; no column count or width is stored here.
        /// </summary>
        private ColumnType mColumns;
        [ReadOnly(true), Display(Name = "Columns", Order = 48)]
        [Category("Text")]
        public ColumnType Columns
        {
            get { return mColumns; }
            set { mColumns = value; }
        }

        /// <summary>
        /// The field is declared bool and the property Boolean, which are the same type, so no
        /// conversion is needed between them.
        /// </summary>
        private bool mFrame;
        [ReadOnly(true), Display(Name = "Text frame", Order = 49)]
        [Category("Text")]
        public Boolean Frame
        {
            get { return mFrame; }
            set { mFrame = value; }
        }

        /// <summary>
        /// The position fields move to the Geometry category but continue the Order numbers at 50,
        /// so they sort after Frame at 49.
        /// </summary>
        private Double mPositionX;
        [ReadOnly(true), Display(Name = "Position X", Order = 50)]
        [Category("Geometry")]
        public Double PositionX
        {
            get { return mPositionX; }
            set { mPositionX = value; }
        }

        private Double mPositionY;
        [ReadOnly(true), Display(Name = "Position Y", Order = 51)]
        [Category("Geometry")]
        public Double PositionY
        {
            get { return mPositionY; }
            set { mPositionY = value; }
        }
        private Double mPositionZ;
        [ReadOnly(true), Display(Name = "Position Z", Order = 52)]
        [Category("Geometry")]
        public Double PositionZ
        {
            get { return mPositionZ; }
            set { mPositionZ = value; }
        }
    }
}
