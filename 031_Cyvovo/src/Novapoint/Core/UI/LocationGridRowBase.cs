using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using log4net;
using Divelements.SandGrid;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core.UI
{
  /// <summary>
  /// A class that represent an individual location row.
  /// </summary>
  internal abstract class LocationGridRowBase : QueryGridRowBase
  {
    #region Public Constants

    /// <summary>
    /// Size of the image that displays the location shape.
    /// AfterCore IMAF must provide exactly this size of image in order for the vertical
    /// ruler visualization to display properly. Changing the size of image in this class
    /// will result in the visualization of the ruler not showing properly when zoomed in.
    /// As long as we need this weird hack, the image size will stay fixed at 
    /// this culprit value. The performance increase from not making 
    /// the image as big doesn't move the needle anyway...
    /// </summary>
    public const Int32 ShapeImageSize = 64;

    #endregion

    #region Public Constructor

    /// <summary>
    /// Constructs a new LocationGridRowBase.
    /// </summary>
    /// <param name="setup">The model query setup this row belongs to.</param>
    /// <param name="shape">The location shape this row represents.</param>
    protected LocationGridRowBase (ModelQuerySetup setup, QuadriLocationShapeBase shape) : 
      base(setup)
    {
      if (null == shape)
      {
        throw new ArgumentNullException("shape");
      }

      Shape = shape;
      // The row height is 4 pixels more than the 64-pixel shape image, so the picture fits inside
      // the row.
      Height = 68;
    }

    #endregion

    #region Base Class Overrides

    /// <summary>
    /// A value indicating what value should be displayed for this <paramref name="column"/>.
    /// </summary>
    /// <param name="column">Represents the column in which the value will be displayed.</param>
    /// <returns>Value from the enumerator list referring to the appropriate physical properties of the location.</returns>
    public override Object GetCellValue(GridColumn column)
    {
      Object value;

      if (column == GridSetup.ColumnShape)
      {
        // The shape column shows only the image from GetCellImage, so its text is empty.
        value = String.Empty;
      }
      else if (column == GridSetup.ColumnDescription)
      {
        value = Description;
      }
      else if (column == GridSetup.ColumnType)
      {
        value = TypeText;
      }
      else if (column == GridSetup.ColumnIndex)
      {
        value = Shape.Index;
      }
      else
      {
        value = base.GetCellValue (column);
      }
      return value;
    }

    /// <summary>
    /// Invalidates the shape image so that it is marked for update when the column redraws.
    /// </summary>
    public virtual void InvalidateShapeVisualization ()
    {
      m_ShapeImage = null;
      RedrawNeeded (GridSetup.ColumnShape);
    }

    /// <summary>
    /// This method is responsible for finding which <see cref="Image"/> to show in a 
    /// certain <paramref name="column"/>.
    /// </summary>
    /// <param name="column">
    /// Defines the column in which the <see cref="Image"/> to be used should be shown.
    /// </param>
    /// <returns>
    /// The <see cref="Image"/> that is to be shown in the indicated <paramref name="column"/>.
    /// </returns>
    protected override Image GetCellImage(GridColumn column)
    {
      if (column == GridSetup.ColumnShape)
      {
        // A location without geometry has no picture.
        if (null == Shape.Shape)
        {
          return null;
        }
        // A hot row draws a new picture every time, zoomed to the shape, and never caches it. Only
        // the unzoomed picture is cached until InvalidateShapeVisualization clears it.
        if (Hot)
        {
          return MakeShapeImage(true);
        }
        return m_ShapeImage ?? (m_ShapeImage = MakeShapeImage(false));
      }
      return base.GetCellImage(column);
    }

    #endregion

    #region Public Description and type text. To be overridden in derived classes.

    /// <summary>
    /// A value representing the Description in the corresponding attribute of a instance of this class.
    /// </summary>
    public abstract Object Description { get; }

    /// <summary>
    /// A value indicating the shape type of the location that this GridRow contains.
    /// </summary>
    public abstract String TypeText { get; }

    #endregion

    #region Protected Properties

    /// <summary>
    /// A property to access the <see cref="LocationGridSetup"/> connected to this <see cref="QueryGridRowBase"/>.
    /// </summary>
    public LocationGridSetup GridSetup
    {
      get { return (LocationGridSetup)Setup.GridSetup; }
    }

    /// <summary>
    /// Gets the <see cref="QuadriLocationShapeBase"/> representing the location on which this row is based.
    /// </summary>
    public QuadriLocationShapeBase Shape { get; }

    #endregion

    #region Private Methods

    /// <summary>
    /// Makes an image with the geometrical shape of this <see cref="Shape"/>.
    /// </summary>
    /// <param name="zoomed">Flag that indicates if the image should be zoomed (focused to the shape) or not.</param>
    /// <returns>The image representing this location object (block/section/constructionDirection) in a certain point of view that we can see in the quadri model</returns>
    private Image MakeShapeImage (Boolean zoomed)
    {
      var logger = LogManager.GetLogger(GetType());

      // Get bounding boxes ...
      var boundingBox3D = Setup.Model.BoundingBox;
      var boundingBox = Shape.Shape.GetBounds ();
      // Without either bounding box no picture is drawn, and the shape column stays empty.
      if (null == boundingBox3D || null == boundingBox)
      {
        return null;
      }

      // Compute the location of the model itself ...
      RectangleF rectangle = new RectangleF(
        (Single)boundingBox3D.MinPoint.X, 
        (Single)boundingBox3D.MinPoint.Y, 
        (Single)boundingBox3D.Size.X, 
        (Single)boundingBox3D.Size.Y
        );

      // If the drawing should not be zoomed, we display the surroundings 
      // of the location to provide the user some context ...
      if (zoomed == false)
      {
        // The unzoomed picture uses the union of the shape box and the model box, so the area is
        // drawn in the context of the whole model.
        boundingBox = new BoundingBox2D(
          System.Math.Min(boundingBox.MinPoint.X, boundingBox3D.MinPoint.X),
          System.Math.Min(boundingBox.MinPoint.Y, boundingBox3D.MinPoint.Y),
          System.Math.Max(boundingBox.MaxPoint.X, boundingBox3D.MaxPoint.X),
          System.Math.Max(boundingBox.MaxPoint.Y, boundingBox3D.MaxPoint.Y)
          );
      }

      // Create the image and graphics objects ...
      boundingBox.Size = boundingBox.Size * 1.04; // grow box a little in size so that we don't get black image.
      // The bitmap is always ShapeImageSize square and is never resized; its aspect is kept
      // through the single scale below.
      Bitmap bitmap = new Bitmap(ShapeImageSize, ShapeImageSize, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
      using (Graphics graphics = Graphics.FromImage(bitmap))
      {
        graphics.SmoothingMode = SmoothingMode.AntiAlias;

        // Scaling and translation transform for the geometry ...
        Single max = System.Math.Max((Single)boundingBox.Size.X, (Single)boundingBox.Size.Y);
        // The scale fits the longer side of the box to the image. Example: a 200 by 50 box gives
        // 64 / 200 = 0.32. Below 1e-08 the scale stays 1, so a point-like shape does not cause a
        // division by zero.
        Single scale = (max > 1e-08 ? ShapeImageSize / max : 1);
        // Y is negated so model north points up, since image Y grows downward.
        graphics.ScaleTransform(scale, -1 * scale);

        // Since we flipped with the ScaleTransform we have to add to Y and not subtract
        // to place the zero point in the top in order to center the geometry ...
        PointF translation = new PointF(
          (-1 * (Single)boundingBox.Center.X) + ((Single)ShapeImageSize / 2 / scale),
          (-1 * (Single)boundingBox.Center.Y) - ((Single)ShapeImageSize / 2 / scale)
          );
        // After scaling, this puts the box center at the image center. Example: with scale 0.32
        // the half image is 32 / 0.32 = 100 world units.
        graphics.TranslateTransform(translation.X, translation.Y);

        // Convert the geometry to drawing points ...
        List<PointF> points = new List<PointF>(Shape.Shape.Count);
        Shape.Shape.ForEach(point =>
        {
          points.Add(new PointF((Single)point.X, (Single)point.Y));
        });

        // Log the transforms for debugging ...
        logger.InfoFormat("Scale {0}",  scale);
        logger.InfoFormat("Translation {0}", translation);
        PointF[] originalPoints = points.ToArray();

        // Calculate the transformed points ...
        graphics.TransformPoints(CoordinateSpace.Page, CoordinateSpace.World, originalPoints);

        // Log the points for debugging ...
        foreach (PointF point in originalPoints)
        {
          logger.InfoFormat("Transformer point ({0})", point);
        }

        // Draw the location model's box and the geometry ...
        try
        {
          // A pen width of 0 draws one pixel wide whatever the scale transform is.
          using (Pen pen = new Pen(Color.DarkGray, 0))
          {
            pen.DashStyle = DashStyle.Dash;
            // The dashed rectangle is the model's own extent. When the picture is zoomed it can
            // fall partly or wholly outside the image.
            graphics.DrawRectangle(pen, rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
          }

          // Fill and draw the geometry polygon ...
          PointF[] pointArray = points.ToArray();
          graphics.FillPolygon(Brushes.SandyBrown, pointArray);
          using (Pen blackPen = new Pen(Color.Gray, 0))
          {
            graphics.DrawPolygon(blackPen, pointArray);
          }
        }
        catch (OutOfMemoryException)
        { }
      }

      return bitmap;
    }

    #endregion

    #region Private Data Members

    /// <summary>
    /// The cached, not zoomed shape image.
    /// </summary>
    private Image m_ShapeImage;

    #endregion
  }
}
