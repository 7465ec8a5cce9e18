/*
 * Holds the drawing attributes for labels. These are a list of per-text-field settings (size,
 * rotation, alignment, colors, background geometry, anchor, font), an optional arrow style and an
 * arrow connection point. Assign deep-copies the text-field list through
 * LabelTextFieldAttrs.Assign and clones the arrow style. The XML methods write and read one
 * LabelTextField element per field, each carrying only its anchor. Thumbnail and preview painting
 * do nothing here. The nested Label class pairs the display texts with their field settings for
 * one placed label, along with its location, size, rotation and arrow geometry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using Cyvovo.Core.Math;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Core.UI.Sketch;
using Cyvovo.Novapoint.Core.UI.CadStyles;

namespace Cyvovo.Novapoint.Core.UI
{
  public class LabelDrawingAttrs : DrawingAttrsBase
  {
    /// <summary>
    /// Settings for a single text field of a label. Only some of them take part in copying,
    /// resetting and XML persistence.
    /// </summary>
    public class LabelTextFieldAttrs
    {
      // Fields
      //
      double                           _width;
      double                           _height;
      double                           _rotationDegrees;

      IDrawTextPrimitive.HorizontalAlignment _horizontalAlignment;
      IDrawTextPrimitive.VerticalAlignment _verticalAlignment;
        
      Color                            _color;
      Color                            _backgroundColor;
      IGeometry                        _backgroundGeometry;

      Point2D                          _anchor;
      Font                             _font;

      // ------------------------------------------
      public virtual void Assign(LabelTextFieldAttrs source)
      {
        // Copies only the font, anchor, width, height and rotation. The alignments, colors and
        // background geometry keep their own values, and the Font object is shared rather than
        // duplicated.
        _font               = source._font;
        _anchor             = source._anchor;
        _width              = source._width;
        _height             = source._height;
        _rotationDegrees    = source._rotationDegrees;
      }

      // ------------------------------------------
      public virtual void Reset()
      {
        // Reset leaves the alignments, colors and background untouched. The constructor does not
        // call Reset, so a new instance has zero width, height and rotation until Reset runs.
        _font               = new Font("Arial", 10);
        _anchor             = new Point2D(0.0, 0.0);
        _width              = 50.0;
        _height             = 10.0;
        _rotationDegrees    = 0.0;
      }

      // ------------------------------------------
      public virtual void WriteToXML(XmlWriter xmlWriter)
      {
        // Only the anchor is saved; the other field settings are not written.
        xmlWriter.WriteStartElement("LabelTextField");
        {
          WritePoint2D(xmlWriter, "Anchor", _anchor);
        }
        xmlWriter.WriteEndElement();
      }

      // ------------------------------------------
      public virtual void ReadFromXML(XmlNode xmlNode)
      {
        foreach (XmlNode node in xmlNode.ChildNodes)
        {
          string nodeName = node.Name;
          // Any child other than Anchor is ignored. If there are several Anchor children, the last
          // one wins.
          if (0 == nodeName.CompareTo("Anchor"))
          {
            Point2D point2D = ReadPoint2D(node);
            _anchor = point2D;
          }
        }
      }

      // ------------------------------------------
      // ----------
      public double Width
      {
        get { return _width; }
        set { _width = value; }
      }

      
      // ------------------------------------------
      // ----------
      public double Height
      {
        get { return _height; }
        set { _height = value; }
      }

      // ------------------------------------------
      // ----------
      public double RotationDegrees
      {
        get { return _rotationDegrees; }
        set { _rotationDegrees = value; }
      }

      // ----------
      public IDrawTextPrimitive.HorizontalAlignment HorizontalAlignment
      {
        get { return _horizontalAlignment; }
        set { _horizontalAlignment = value; }
      }

      // ------------------------------------------
      // ----------
      public IDrawTextPrimitive.VerticalAlignment VerticalAlignment
      {
        get { return _verticalAlignment; }
        set { _verticalAlignment = value; }
      }

      // ------------------------------------------
      // ----------
      public Color Color
      {
        get { return _color; }
        set { _color = value; }
      }

      // ------------------------------------------
      // ----------
      public Color BackgroundColor
      {
        get { return _backgroundColor; }
        set { _backgroundColor = value; }
      }

      // ------------------------------------------
      // ----------
      public IGeometry BackgroundGeometry
      {
        get { return _backgroundGeometry; }
        set { _backgroundGeometry = value; }
      }

      // ------------------------------------------
      // ----------
      public Point2D Anchor
      {
        get { return _anchor; }
        set { _anchor = value; }
      }

      // ------------------------------------------
      // ----------
      public Font Font
      {
        get { return _font; }
        set { _font = value; }
      }

      // ------------------------------------------
      public LabelTextFieldAttrs()
      {
        // Uses a different font from Reset, and a field that is only constructed keeps this one.
        _font  = new Font("segoeui", 10.0f);
        _color = System.Drawing.Color.Black;
      }
    }


    //---------------------------------------------------------------
    // LabelTextField
    //---------------------------------------------------------------


    public abstract class IArrowStyle
    {
      /// <summary>
      /// The contract an arrow style must meet. It builds the arrow geometry between two points
      /// passed as boxed values, and supports copying, resetting, XML persistence and cloning.
      /// LabelDrawingAttrs.Assign relies on Clone to give each instance its own style object.
      /// </summary>
      public abstract IGeometry LabelArrowGeometry(ValueType arrowStartPoint, ValueType arrowEndPoint);
      public abstract void Assign(LabelTextFieldAttrs source);
      public abstract void Reset();
      public abstract void WriteToXML(XmlWriter xmlWriter);
      public abstract void ReadFromXML(XmlNode xmlNode);
      public abstract IArrowStyle Clone();

      public IArrowStyle()
      {
      }
    }

    // Fields
    //
    List<LabelTextFieldAttrs> _textFields;
    /// <summary>
    /// Held as a boxed value. Assign, Reset and the XML methods here do not touch it.
    /// </summary>
    ValueType                 _arrowConnectionPoint;
    IArrowStyle               _arrowStyle;

    // ===========================================================
    public LabelDrawingAttrs() 
    {
      Reset();
    }
        
    // ===========================================================
    public override void Assign(DrawingAttributes source)
    {
      AssignCommon(source);

      LabelDrawingAttrs drawingAttrs = source as LabelDrawingAttrs;
      if (null != drawingAttrs)
      {
        // Builds a new list of new field objects, so changing one instance's fields does not
        // affect the source. Each copy only carries what LabelTextFieldAttrs.Assign copies.
        this.TextFields = new List<LabelTextFieldAttrs>();
        foreach (LabelTextFieldAttrs tf in drawingAttrs.TextFields)
        {
          LabelTextFieldAttrs ltf = new LabelTextFieldAttrs();
          ltf.Assign(tf);
          this.TextFields.Add(ltf);
        }
        // When the source has no arrow style, the current one is kept rather than cleared.
        if (null != drawingAttrs.ArrowStyle)
        {
          ArrowStyle = drawingAttrs.ArrowStyle.Clone();
        }
      }
    }
     
    // ===========================================================
    public override void Reset()
    {
      ResetCommon();

      // Only the text fields are cleared; the arrow style and connection point stay as they were.
      TextFields = new List<LabelTextFieldAttrs>();
    }

    // ===========================================================
    public override void WriteToXML(XmlWriter xmlWriter)
    {
      WriteToXMLCommon(xmlWriter);

      // Each field writes itself as a LabelTextField element right after the common attributes.
      // The arrow style is not written here.
      foreach (LabelTextFieldAttrs textField in TextFields)
      {
        textField.WriteToXML(xmlWriter);
      }
    }

    // ===========================================================
    public override void ReadFromXML(XmlNode xmlNode)
    {
      ReadFromXMLCommon(xmlNode);

      foreach (XmlNode node in xmlNode.ChildNodes)
      {
        string nodeName = node.Name;
        // Fields are appended to the existing list instead of replacing it, so reading into an
        // instance that already has fields adds to them. Each new field is only constructed, not
        // reset, so apart from the anchor it has zero width, height and rotation.
        if (0 == nodeName.CompareTo("LabelTextField"))
        {
          LabelTextFieldAttrs labelTextField = new LabelTextFieldAttrs();
          labelTextField.ReadFromXML(node);
          TextFields.Add(labelTextField);
        }
      }
    }

    // ===========================================================
    public override void PaintThumbnail(Graphics graphics)
    {
    }

    // ===========================================================
    public override void PaintPreview(Graphics graphics)
    {
    }

    // ===========================================================
    public List<LabelTextFieldAttrs> TextFields
    {
      get { return _textFields; }
      set { _textFields = value; }
    }

    // ===========================================================
    public ValueType ArrowConnectionPoint
    {
      get { return _arrowConnectionPoint; }
      set { _arrowConnectionPoint = value; }
    }

    // ===========================================================
    public IArrowStyle ArrowStyle
    {
      get { return _arrowStyle; }
      set { _arrowStyle = value; }
    }

    // ===========================================================
    protected virtual unsafe void DrawVectorBackground(DrawStyle* drawStyle) 
    {
    }

    //  ===========================================================
    public class Label
    {
      private List<LabelDrawingAttrs.LabelTextFieldAttrs> _textFields;
      private List<string> _texts;
      private Point3D _location;
      private double _width;
      private double _height;
      private double _rotationDegrees;
      private IGeometry _arrowGeometry;

      // ------------------------------------------
      public Label()
      {
        _textFields = new List<LabelDrawingAttrs.LabelTextFieldAttrs>();
        _texts = new List<string>();
        _arrowGeometry = null;
      }

      // ------------------------------------------
      public List<LabelDrawingAttrs.LabelTextFieldAttrs> TextFields
      {
        get { return _textFields; }
        set { _textFields = value; }
      }
      // ------------------------------------------
      public List<string> Texts
      {
        get { return _texts; }
        set { _texts = value; }
      }

      // ------------------------------------------
      public Point3D Location
      {
        get { return _location; }
        set { _location = value; }
      }

      // ------------------------------------------
      // ----------
      public double Width
      {
        get { return _width; }
        set { _width = value; }
      }

      // ------------------------------------------
      // ----------
      public double Height
      {
        get { return _height; }
        set { _height = value; }
      }

      // ------------------------------------------
      // ----------
      public double RotationDegrees
      {
        get { return _rotationDegrees; }
        set { _rotationDegrees = value; }
      }

      // ------------------------------------------
      // ----------
      public IGeometry ArrowGeometry
      {
        get { return _arrowGeometry; }
        set { _arrowGeometry = value; }
      }

      // -----------------------------------------
      public int AddTextField(string text, LabelDrawingAttrs.LabelTextFieldAttrs tf)
      {
        // Adds to both lists together, so Texts[i] always goes with TextFields[i], and returns the
        // new index. The first call returns 0, the second 1. Replacing either list through its
        // setter bypasses this pairing.
        _textFields.Add(tf);
        _texts.Add(text);
        return (_texts.Count - 1);
      }
    }
  }
}
