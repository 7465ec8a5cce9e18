/*
 * Prints a registration sheet for a stretch of tunnel. go asks for the chainage range, the two
 * face chainages and an extra-sheet flag through PrintRegSchemaForm, then shows a print dialog,
 * rounds and stores the values, and starts a PrintDocument. doc_PrintPage lays out each page in
 * millimetres of a 190 x 278 mm sheet, all multiplied by one scale factor. The first page holds
 * the plan drawing, legend, Q-value grid and two small face sections; an optional second page
 * shows only two large faces. Images come from the current reference line of the GlobalData
 * singleton, and doc_EndPrint clears the wait cursor that each page sets.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PriveLiaClassLibrary.Source;

namespace PriveLia.RockSupport
{
    

    public class RegistrationSchema
    {
        /// <summary>
        /// Selects the title text, the legend layout and whether the Q-value grid is drawn;
        /// eGeology is the default and covers every value other than eSupport.
        /// </summary>
        public enum RegistrationSchemaType
        {
            eGeology = 0,
            eSupport = 1
        }

        /// <summary>
        /// Chainages and face positions are set by go after rounding and read only while pages are
        /// printed.
        /// </summary>
        private double m_dFromChainage = 0;
        private double m_dToChainage = 0;
        private double m_dFace1 = 0;
        private double m_dFace2 = 0;
        private bool m_bAdditionalSheet = false;
        private RegistrationSchemaType m_type = RegistrationSchemaType.eGeology;
        /// <summary>
        /// Set to 2 before printing starts and decremented after the main page, so a value below 2
        /// means the optional second sheet is being drawn.
        /// </summary>
        private int m_PageCount = 0;
        private ObjectTypeSelector m_ObjectTypeSelector;
        /// <summary>
        /// Read only by DrawQValueGrid; the face sections use GlobalData's IsBlastDirectionInverted
        /// and the plan drawing uses the reference line's own setting.
        /// </summary>
        public bool IsBlastDirectionInverted = false;
         
        public ObjectTypeSelector ObjectTypeSelectorInstance  
        {
          get  
				  {
            return m_ObjectTypeSelector;
          }
          set  
				  {
            m_ObjectTypeSelector = value;
          }
				}

        /// <summary>
        /// Nothing is stored or printed unless both the form and the print dialog return OK, though
        /// m_type is already changed if either is cancelled.
        /// </summary>
        public void go(RegistrationSchemaType type, double dFrom, double dTo)
        {
            m_type = type;
            PrintRegSchemaForm f = new PrintRegSchemaForm(dFrom, dTo, ObjectTypeSelectorInstance);
            if (DialogResult.OK == f.ShowDialog())
            {

                // The static m_prSettings is handed to the dialog, so the printer chosen here is
                // the default for the next call in the same process.
                PrintDialog pd = new PrintDialog();
                pd.PrinterSettings = m_prSettings;
                pd.UseEXDialog = true;
                if (pd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Whole numbers keep no decimals and others are rounded to one, e.g. 1234.56
                    // becomes 1234.6 and 1200.0 stays 1200; the same rule is applied to all four
                    // values.
                    if (f.FromChainage == (int)f.FromChainage)
                    {
                        this.m_dFromChainage = Math.Round(f.FromChainage, 0);
                    }
                    else
                    {
                        this.m_dFromChainage = Math.Round(f.FromChainage, 1);
                    }

                    if (f.ToChainage == (int)f.ToChainage)
                    {
                        this.m_dToChainage = Math.Round(f.ToChainage, 0);
                    }
                    else
                    {
                        this.m_dToChainage = Math.Round(f.ToChainage, 1);
                    }

                    if (f.Face1 == (int)f.Face1)
                    {
                        this.m_dFace1 = Math.Round(f.Face1, 0);
                    }
                    else
                    {
                        this.m_dFace1 = Math.Round(f.Face1, 1);
                    }

                    if (f.Face2 == (int)f.Face2)
                    {
                        this.m_dFace2 = Math.Round(f.Face2, 0);
                    }
                    else
                    {
                        this.m_dFace2 = Math.Round(f.Face2, 1);
                    }




                    this.m_bAdditionalSheet = f.AdditionalSheet;

                    // Both handlers must be attached before Print, which raises PrintPage once per
                    // page and EndPrint at the end.
                    System.Drawing.Printing.PrintDocument pdoc = new System.Drawing.Printing.PrintDocument();
                    pdoc.PrinterSettings = pd.PrinterSettings;
                    pdoc.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(doc_PrintPage);
                    pdoc.EndPrint  += new System.Drawing.Printing.PrintEventHandler(doc_EndPrint);
                    // 2 makes the first PrintPage call draw the main layout rather than the
                    // face-only sheet.
                    m_PageCount = 2;
                    // A failure while printing is only written to debug output; the user sees no
                    // message.
                    try
                    {
                        pdoc.Print();  
                    }
                    catch (Exception e)
                    {
                        System.Diagnostics.Debug.WriteLine("Error =="+e.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Static, so all instances share one printer selection.
        /// </summary>
        private static System.Drawing.Printing.PrinterSettings m_prSettings = new System.Drawing.Printing.PrinterSettings();

        /// <summary>
        /// Draws one page. Every position is written in millimetres and multiplied by scale, except
        /// where a helper does the multiplying itself. With a two-page job, the first call draws
        /// the main layout and the second draws two large faces.
        /// </summary>
        private void doc_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // Set on every page and cleared only in doc_EndPrint.
            Application.UseWaitCursor = true;
            Pen cpPen = new Pen(Brushes.Black);

            float A4X = 190;     //the size of A4 in mm, used to scale the output
            float A4Y = 278;

            RectangleF rcl = e.PageSettings.PrintableArea;
            // Mono tells no printable area (an empty one would scale the sheet to nothing and
            // its text fonts to size 0): the page's bounds stand for it.
            if (rcl.IsEmpty)
                rcl = e.PageBounds;

            // One factor for both axes keeps the proportions, e.g. a 760 x 1100 area gives
            // min(4.0, 3.96) = 3.96, so the height fits exactly and the width has a margin.
            float scale = Math.Min(rcl.Width / A4X, rcl.Height / A4Y);
            float framex, framey, framew, frameh;
            PointF pts, pte;

           

            //per pag 2 registration schema header
            //-----------------------------------------------------

            RectangleF r;
            // The header box runs from 34 to 190 mm across and is 10 mm high; the title to its
            // left stays outside any frame.
            framex = 34 * scale;       //x start
            framey = 0;    //y start
            framew = 156 * scale;       //width
            frameh = 10 * scale;       //height
            e.Graphics.DrawRectangle(cpPen, framex, framey, framew, frameh);

            // A zero-width pen draws the thinnest line the device can show.
            cpPen.Width = 0;     //default
            pts = new PointF(76 * scale, 0);      //start position of the text
            pte = new PointF(76 * scale, 10 * scale);      //start position of the text
            e.Graphics.DrawLine(cpPen, pts, pte);

            // Dividers at 76, 101 and 151 mm split the header into tunnel, date, surveyor and
            // chainage fields, matching the label positions below.
            pts.X = pte.X = 101 * scale;
            e.Graphics.DrawLine(cpPen, pts, pte);

            pts.X = pte.X = 151 * scale;
            e.Graphics.DrawLine(cpPen, pts, pte);

            // The title is drawn at the page origin in 5 mm text; DrawText scales the point
            // itself.
            pts.X = 0; pts.Y = 0;  


            switch (m_type)
            {
                case RegistrationSchemaType.eSupport:
                    DrawText(e.Graphics, pts, 5, scale, Properties.Resource.strSchemaHeaderSupport);
                    break;

                default:
                    DrawText(e.Graphics, pts, 5, scale, Properties.Resource.strSchemaHeaderGeology);
                    break;
            }

            // Labels sit 1 mm inside each field; DrawHeader later writes the values at y = 6 mm in
            // the tunnel and chainage fields.
            pts.X = 36; DrawText(e.Graphics, pts, 2.5f, scale, Properties.Resource.strSchemaHeaderTunnel);
            pts.X = 77; DrawText(e.Graphics, pts, 2.5f, scale, Properties.Resource.strSchemaHeaderDate);
            pts.X = 102; DrawText(e.Graphics, pts, 2.5f, scale, Properties.Resource.strSchemaHeaderSurveyor); 
            pts.X = 152; DrawText(e.Graphics, pts, 2.5f, scale, Properties.Resource.strSchemaHeaderToFrom);
             
            cpPen.Width = 1;     //default

           //per page registration schema main
           //-------------------------------------------------------
            framex = 0;       //x start
            // Default frame of the main page: 190 x 156 mm starting below the header.
            framey = 12 * scale;    //y start
            framew = 190 * scale;       //width
            frameh = 156 * scale;       //height

            // Second sheet: one tall frame from 12 to 276 mm holding two faces, after which
            // printing stops.
            if (m_PageCount<2)
            {
                framey = 12 * scale;
                framew = 190 * scale;
                frameh = 264 * scale;

                r = new RectangleF(framex, framey, framew, frameh);
                e.Graphics.DrawRectangle(cpPen, (int)r.X, (int)r.Y, (int)r.Width, (int)r.Height);

                // The line across the middle of the frame separates the two faces.
                e.Graphics.DrawLine(cpPen, r.X, r.Y + r.Height / 2 + 2, r.X + r.Width, r.Y + r.Height / 2 + 10);

                // r now holds millimetres, not scaled units, because DrawTunnelFace multiplies by
                // scale itself.
                r.X = 2;
                r.Y = 30;
                r.Width = 160;
                r.Height = 110;
                
                // With an inverted blast direction the second face is drawn in the upper slot and
                // the first in the lower, and each image is mirrored.
                DrawTunnelFace(e.Graphics, r, scale,  m_globalData.IsBlastDirectionInverted ? m_dFace2 : m_dFace1, m_globalData.IsBlastDirectionInverted);

                r.Y = 150;
                DrawTunnelFace(e.Graphics, r, scale, m_globalData.IsBlastDirectionInverted ? m_dFace1 : m_dFace2, m_globalData.IsBlastDirectionInverted);
                
                //header
                pts = new PointF(36, 6);
                // The project file name without its extension goes in the tunnel field, and the
                // range goes in the chainage field, e.g. 1234.6 to 1300 is printed as "1235-1300"
                // because F0 drops the decimals.
                string strPageHeader = System.IO.Path.GetFileNameWithoutExtension(m_globalData.ProjectFilename);
                DrawHeader(e.Graphics, pts, scale, strPageHeader);
                strPageHeader = String.Format("{0:F0}-{1:F0}", m_dFromChainage, m_dToChainage);
                pts.X = 152;
                DrawHeader(e.Graphics, pts, scale, strPageHeader);

                e.HasMorePages = false;
                return;
            }

            // The main page asks for one more page only when the extra sheet was ticked in the
            // form.
            e.HasMorePages = m_bAdditionalSheet;
            e.Graphics.DrawRectangle(cpPen, framex, framey, framew, frameh);



            //Draw legend
            switch (m_type)
            {
                case RegistrationSchemaType.eSupport:
                    // The support legend is one full-width box from 170 to 218 mm; the geology
                    // legend is split into a 100 mm image box and an 88 mm table box.
                    framex = 0;       //x start
                    framey = (int)(170 * scale);    //y start
                    framew = (int)(190 * scale);       //width
                    frameh = (int)(48 * scale);       //height
                    e.Graphics.DrawRectangle(cpPen, framex, framey, framew, frameh);
                    break;

                default:
                    Font caFont;
                    try
                    {
                        caFont = new Font("Arial", 1.4f * scale, FontStyle.Bold);
                    }
                    catch (System.Exception ex)
                    {
                        caFont = new Font("System", 1.4f * scale);
                    }
                    
                    //left part 
                    framex = 0;       //x start
                    framey = 170 * scale;    //y start
                    framew = 100 * scale;       //width
                    frameh = 48 * scale;       //height
                    e.Graphics.DrawRectangle(cpPen, framex, framey, framew, frameh);

                    //right part
                    framex = 102 * scale;       //x start
                    framey = 170 * scale;    //y start
                    framew = 88 * scale;       //width
                    frameh = 48 * scale;       //height
                    e.Graphics.DrawRectangle(cpPen, framex, framey, framew, frameh);


                    pts = new PointF(115 * scale, 170 * scale);
                    pte = new PointF(115 * scale, 218 * scale);
                    e.Graphics.DrawLine(cpPen, pts, pte);

                    pts.X = 102 * scale;
                    pte.X = 190 * scale;
                    cpPen.Width = 0;

                    //draw horizontal lines
                    for (float i = 1; i < 8; i++)
                    {
                        pts.Y = pte.Y = (170 + i * 6) * scale;
                        e.Graphics.DrawLine(cpPen, pts, pte);
                    }

                    //draw texts
                    float dty = 172;
                    // Labels start 2 mm below each row top at x = 103 mm, inside the 13 mm label
                    // column left of the divider at 115 mm, and step down 6 mm per row in the same
                    // order as the values in DrawQValueGrid.
                    pts = new PointF(103, dty);
                    pte.X = pts.X * scale;
                    pte.Y = pts.Y * scale;
                    e.Graphics.DrawString(Properties.Resource.strSchemaQGridChainage, caFont, Brushes.Black, pte);
                    pte.Y = pte.Y + 6 * scale;
                    e.Graphics.DrawString("RQD", caFont, Brushes.Black, pte);
                    pte.Y = pte.Y + 6 * scale;
                    e.Graphics.DrawString("Jn", caFont, Brushes.Black, pte);
                    pte.Y = pte.Y + 6 * scale;
                    e.Graphics.DrawString("Jr", caFont, Brushes.Black, pte);
                    pte.Y = pte.Y + 6 * scale;
                    e.Graphics.DrawString("Ja", caFont, Brushes.Black, pte);
                    pte.Y = pte.Y + 6 * scale;
                    e.Graphics.DrawString("Jw", caFont, Brushes.Black, pte);
                    pte.Y = pte.Y + 6 * scale;
                    e.Graphics.DrawString("SRF", caFont, Brushes.Black, pte);
                    pte.Y = pte.Y + 6 * scale;
                    e.Graphics.DrawString("Q", caFont, Brushes.Black, pte);
                    

                    break;
            }


            if (m_type==RegistrationSchemaType.eSupport)
            {
                // The legend picture is inset 2 mm on every side of its box.
                r = new RectangleF(0, 170 * scale, 190 * scale, 48 * scale);
                r.Inflate(-2 * scale, -2 * scale);
                e.Graphics.DrawImage(Properties.Resource.LegendSupport, r);
            }
            else
            {
                r = new RectangleF(0, 170 * scale, 100 * scale, 48 * scale);
                r.Inflate(-2 * scale, -2 * scale);
                e.Graphics.DrawImage(Properties.Resource.LegendGeology, r);
            }
            

            //bottom part
            framex = 0;       //x start
            // The bottom box, from 220 to 278 mm, receives the two small face sections drawn at
            // the end.
            framey = 220 * scale;    //y start
            framew = 190 * scale;       //width
            frameh = 58 * scale;       //height
            e.Graphics.DrawRectangle(cpPen, framex, framey, framew, frameh);

            //header
            pts = new PointF(36, 6);
            // The header values are drawn again here because this path did not reach the earlier
            // header block.
            string strHeader = System.IO.Path.GetFileNameWithoutExtension(m_globalData.ProjectFilename);
            DrawHeader(e.Graphics, pts, scale, strHeader);
            strHeader = String.Format("{0:F0}-{1:F0}", m_dFromChainage, m_dToChainage);
            pts.X = 152;
            DrawHeader(e.Graphics, pts, scale, strHeader);


            //Draw plandrawing
            r = new RectangleF(0, 12, 190, 156);
            // Millimetres again, inset 2 mm inside the main frame; DrawPlanDrawing applies the
            // scale.
            r.Inflate(-2, -2);
            DrawPlanDrawing(e.Graphics, r, scale, m_dFromChainage , m_dToChainage);

            //draw Q value grid only for geology!!
            if (m_type == RegistrationSchemaType.eGeology)
            {
                // The grid fills the table box right of the label column, from 115 to 190 mm.
                r = new Rectangle(115, 170, 75, 48);
                DrawQValueGrid(e.Graphics, r, scale, m_dFromChainage, m_dToChainage);
            }

             // Two faces of 81 x 54 mm each, at x = 2 and x = 97 mm, using the same swap rule as
             // the second sheet.
             r = new RectangleF(0, 220, 85, 58);
             r.Inflate(-2, -2);
             DrawTunnelFace(e.Graphics, r, scale, m_globalData.IsBlastDirectionInverted ? m_dFace2 : m_dFace1, m_globalData.IsBlastDirectionInverted);

             r.X = 97;
             DrawTunnelFace(e.Graphics, r, scale, m_globalData.IsBlastDirectionInverted ? m_dFace1 : m_dFace2, m_globalData.IsBlastDirectionInverted);

             // Makes the next PrintPage call, if one is requested, take the second-sheet branch.
             m_PageCount--;

            
        }


        /// <summary>
        /// The last handler of a print job, so the wait cursor stays on for the whole job.
        /// </summary>
        private void doc_EndPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            Application.UseWaitCursor = false;
        }

        /// <summary>
        /// Fills the Q-value table with one column per interval between from and to, in millimetres
        /// scaled here. Rows run chainage, RQD, Jn, Jr, Ja, Jw, SRF and Q to match the legend
        /// labels.
        /// </summary>
        private void DrawQValueGrid(Graphics g, RectangleF rcl, float scale, double from, double to)
        {
            System.Collections.Generic.List<structure.QInterval> llst;
            llst = m_globalData.CurrRefLine.GetAllQValueIntervals(from, to);

            // With no intervals the table stays empty apart from the lines drawn by doc_PrintPage.
            if (llst.Count<1)
            {
                return;
            }

            String strQ;
            String str;
            double dQ;

             
            Pen cpPen = new Pen(Color.Black, 0);
            Brush caBrush = Brushes.Black;
            
            // Centre alignment places each string centred on its x position, so the column centre
            // is the point to pass.
            StringFormat caStringFormat = new StringFormat();
            caStringFormat.Alignment = StringAlignment.Center;
            caStringFormat.LineAlignment = StringAlignment.Near;

            Font caFont;
            Font caFontBold;
            // If an Arial font cannot be created, the "System" family is used at the same size.
            try
            {
                caFont = new Font("Arial", 1.4f * scale, FontStyle.Regular);
            }
            catch (System.Exception ex)
            {
                caFont = new Font("System", 1.4f * scale);
            }

            try
            {
                caFontBold = new Font("Arial", 1.4f * scale, FontStyle.Bold);
            }
            catch (System.Exception ex)
            {
                caFontBold = new Font("System", 1.4f * scale);
            }
                        

            //well place the rcl start position and the len of the table
            float framex = rcl.X;
            float framey = rcl.Y;
            float framew = rcl.Width;
            float frameh = rcl.Height;
           
            // The width is divided by count + 2, e.g. 75 mm and three intervals give 15 mm
            // columns; interval i fills framex + i*w to framex + (i+1)*w, and the last two widths
            // stay blank.
            framew /= (float) (llst.Count + 2 );//+2 for the headers


            PointF pts = new PointF(0, framey * scale);    //up line
            PointF pte;
            pte = new PointF(0, (framey + frameh) * scale);      //down line


            // Reversing the list puts the columns in the opposite chainage order when this
            // object's flag is set.
            if (IsBlastDirectionInverted)
            {
                System.Collections.Generic.List<structure.QInterval> lqvalue = new System.Collections.Generic.List<structure.QInterval>();

                for (int i = (llst.Count -1); i > -1; i--)
                {
                    lqvalue.Add(llst[i]);
                }

                llst = lqvalue;
            }

            for (int i=1; i<(llst.Count + 1); i++)
            {
                // Lines at i = 1..count close each interval column on its right, e.g. 130, 145 and
                // 160 mm for three intervals starting at 115 mm.
                pts.X = (framex + (float)(i)*framew ) * scale;   //column divider, +1 for the column header
                pte.X = (framex + (float)(i)*framew ) * scale;
                g.DrawLine(cpPen, pts, pte);
            }



            // Eight equal rows in device units, 6 mm each for the 48 mm table.
            float texty = frameh * scale / 8;          //8 datarows
              for (int i = 0; i < llst.Count; i++)
            {
               
                // An interval without Q parameters keeps its column but gets no text.
                if (llst[i].GetQParameter() == null)
                {
                    continue;
                }

                  // Centre of column i, e.g. 115 + 0.5 * 15 = 122.5 mm for the first of three.
                  pts.X = (framex + ((float)(i) + 0.5f) * framew) * scale;
                  pts.Y = (framey + 1.0f) * scale;

                  
                  
                  pte.X = pts.X;
                  pte.Y = (framey + 0.7f) * scale;

                  // The chainage heading is written as two lines, "from-" over "to", with the
                  // order swapped when inverted.
                  if (IsBlastDirectionInverted)
                  {
                      strQ = string.Format("{0}-\r\n{1 }", llst[i].GetToChainage(), llst[i].GetFromChainage());
                  }
                  else
                  {
                      strQ = string.Format("{0}-\r\n{1}", llst[i].GetFromChainage(), llst[i].GetToChainage());
                  }
                    
                    
                  g.DrawString(strQ, caFontBold, caBrush, pte, caStringFormat);

                  // The first value row starts one row below the heading; the +3 is in device
                  // units and is not scaled.
                  pts.Y = pts.Y + texty +3;   //fromvalue rows .. we must mode the rows a little up

                    //6 param
                    dQ = llst[i].GetQParameter().GetRQD();
                    // Zero or negative values print as "-".
                    str = dQ > 0 ? dQ.ToString() : "-";
                    g.DrawString(str, caFont, caBrush, pts, caStringFormat);
                    pts.Y = pts.Y + texty;
                    
                    dQ = llst[i].GetQParameter().GetJn();
                    str = dQ > 0 ? dQ.ToString() : "-";   
                    g.DrawString(str, caFont, caBrush, pts, caStringFormat);
                    pts.Y = pts.Y + texty;

                    dQ = llst[i].GetQParameter().GetJr();
                    str = dQ > 0 ? dQ.ToString() : "-"; 
                    g.DrawString(str, caFont, caBrush, pts, caStringFormat);
                    pts.Y = pts.Y + texty;
                    
                    dQ = llst[i].GetQParameter().GetJa();
                    str = dQ > 0 ? dQ.ToString() : "-";
                    g.DrawString(str, caFont, caBrush, pts, caStringFormat);
                    pts.Y = pts.Y + texty;
                    
                    dQ = llst[i].GetQParameter().GetJw();
                    str = dQ > 0 ? dQ.ToString() : "-";
                    g.DrawString(str, caFont, caBrush, pts, caStringFormat);
                    pts.Y = pts.Y + texty;
                    
                    dQ = llst[i].GetQParameter().GetSRF();
                    str = dQ > 0 ? dQ.ToString() : "-";
                    g.DrawString(str, caFont, caBrush, pts, caStringFormat);
                    pts.Y = pts.Y + texty;
                    
                    dQ = llst[i].GetQParameter().GetQ();
                    // When Q is positive, the Q row shows GetQAString from the parameters, not the
                    // number itself.
                    str = dQ > 0 ? llst[i].GetQParameter().GetQAString() : "-";
                    g.DrawString(str, caFontBold, caBrush, pts, caStringFormat);

            }

           
        }

        /// <summary>
        /// Taken once when the object is created; the reference line, project file name, chainage
        /// limits and drawing settings are all read from it.
        /// </summary>
        private PriveLiaClassLibrary.Source.GlobalData m_globalData = PriveLiaClassLibrary.Source.GlobalData.GetSingleton();


        /// <summary>
        /// Renders the cross section at one chainage into a box given in millimetres, then writes
        /// the chainage label rotated beside it.
        /// </summary>
        private void DrawTunnelFace(Graphics g, RectangleF rcl, float scale, double chainage, bool bMirror)
        {
            StringFormat cpStr = new StringFormat(StringFormatFlags.DirectionVertical);
            cpStr.LineAlignment = StringAlignment.Center;
            Brush caBrush = Brushes.Black;

            Font caFont;
            try
            {
                caFont = new Font("Arial", 2.5f * scale, FontStyle.Bold);
            }
            catch (System.Exception ex)
            {
                caFont = new Font("System", 2.5f * scale);
            }

             
            float framex = rcl.X * scale;
            float framey = rcl.Y * scale;
            float framew = rcl.Width * scale;
            float frameh = rcl.Height * scale;
             

            // Neutral view settings (no zoom, scroll or grid) and no blast drawing, so only the
            // perimeter and theoretical base are shown.
            structure.BaseDrawAtt cpBNP = new structure.BaseDrawAtt();
            cpBNP.SetShowGrid(false);
            cpBNP.SetScaling(1.0);
            cpBNP.SetZoomOrgX(0.0);
            cpBNP.SetZoomOrgY(0.0);
            cpBNP.SetZoomSizeFac(1.0);
            cpBNP.SetHorScroll(0.0, 0);
            cpBNP.SetVertScroll(0.0, 0);

            cpBNP.SetShowPerimeter(true);
            cpBNP.SetShowTheoreticalBase(true);
            cpBNP.SetShowSectPt(false);

            cpBNP.SetShowRoadProfile(false);
            cpBNP.SetShowInnerProfile(false);
            cpBNP.SetStyle((int)structure.CrossSectionStyle.STANDARDSTYLE);
            cpBNP.SetDrawingMode((int)structure.BaseRefLine.DrawingMode.eDrawNoBlast);

            // The image is created at the scaled box size, so it is drawn at 1:1 without
            // resampling; the single chainage is passed as both range ends.
            Image img = m_globalData.CurrRefLine.CreateImage(cpBNP, Size.Round( new SizeF(framew, frameh)) , chainage, chainage, bMirror, chainage, chainage);
            g.DrawImage(img, framex, framey, framew, frameh);

            // Under a 270° rotation, point (x', y') lands at (y', -x') on the page, so (-(y+h),
            // x+w) is the image's lower right corner.
            PointF pts = new PointF(-framey-frameh, framex + framew);
            string str = String.Format("{0}: {1}", Properties.Resource.strSchemaFaceChainage, chainage);
            g.RotateTransform(270);
            g.DrawString(str, caFont, caBrush, pts);

            // The extra 90° brings the total rotation to 360°, so later drawing on the shared
            // Graphics is not left rotated.
            g.RotateTransform(90);
        }

      /// <summary>
      /// Draws a value in bold 2.5 mm text at a point given in millimetres.
      /// </summary>
      private void DrawHeader(Graphics g, PointF pStart, float scale, string name)
      {
          Font caFont;
          try
          {
              caFont = new Font("Arial", 2.5f * scale, FontStyle.Bold);
          }
          catch (System.Exception ex)
          {
              caFont = new Font("System", 2.5f * scale);
          }

          Brush caBrush = Brushes.Black;

          PointF pts;
          pts = new PointF(pStart.X * scale, pStart.Y * scale);
          g.DrawString(name, caFont, caBrush, pts);
      }


        /// <summary>
        /// texth is the text height in millimetres, e.g. 5 for the title and 2.5 for field labels.
        /// </summary>
        private void DrawText(Graphics g, PointF pStart,float texth, float scale, String str)
        {
            Font caFont;
            try
            {
                caFont = new Font("Arial", texth * scale);
            }
            catch (System.Exception ex)
            {
                caFont = new Font("System", texth * scale);
            }
           
            Brush caBrush = Brushes.Black;

            PointF pts;
            pts = new PointF(pStart.X * scale, pStart.Y * scale);
            g.DrawString(str, caFont, caBrush, pts);
        }
        

        /// <summary>
        /// Renders the plan view for the chosen range into a box given in millimetres.
        /// </summary>
        private void DrawPlanDrawing(Graphics g, RectangleF rcl, float scale, double from, double to)
        {
            float framex, framey, framew, frameh;
            framex = rcl.X * scale;       //x start
            framey = rcl.Y * scale;    //y start
            framew = rcl.Width * scale;       //width
            frameh = rcl.Height * scale;       //height




            double dFrom = from;
            double dTo = to;




            structure.BaseDrawAtt cpBNP = new structure.BaseDrawAtt();

            // The grid colour is fixed, but whether the grid shows follows the current on-screen
            // drawing settings.
            System.Drawing.Color caGridColor = System.Drawing.Color.FromArgb(222, 222, 255);
            cpBNP.SetGridColor(caGridColor);
            cpBNP.SetShowGrid(m_globalData.CurrDrawAtt.GetShowGrid());
            cpBNP.SetScaling(1.0);
            cpBNP.SetZoomOrgX(0.0);
            cpBNP.SetZoomOrgY(0.0);
            cpBNP.SetZoomSizeFac(1.0);
            cpBNP.SetHorScroll(0.0, 0);
            cpBNP.SetVertScroll(0.0, 0);

            cpBNP.SetDrawingMode((int)structure.BaseRefLine.DrawingMode.ePlanDrawing);
            cpBNP.SetStyle((int)structure.CrossSectionStyle.GEOLOGICALPLANSTYLE);

            // Mirrors the range inside the project's global span, e.g. global 1000 to 2000 and
            // from 1200, to 1300 become 1800 and 1700; dFrom and dTo keep the unmirrored values
            // for CreateImage's last arguments.
            if (m_globalData.CurrRefLine.IsBlastDirectionInverted())
            {
                from = m_globalData.FromChainage + (m_globalData.ToChainage - from);
                to = m_globalData.FromChainage + (m_globalData.ToChainage - to);
             
            }

            // Min and max restore ascending order after the mirror.
            double minChainage = Math.Min(from, to);
            double maxChainage = Math.Max(from, to);

            // hide the geology circles while drawing
            bool bResetGeologyFilter = m_globalData.CurrRefLine.GetPlanDrawingGeologyFilter(structure.GeologyEntity.eGeologyCicle);
            // The filter is switched off only if it was on, and is switched back after the image
            // is made, so the user's setting outlives the print.
            if (bResetGeologyFilter)
            {
                m_globalData.CurrRefLine.SetPlanDrawingGeologyFilter(structure.GeologyEntity.eGeologyCicle, false);
            }


            // One chainage unit of padding on each side, e.g. 1700 to 1800 renders 1699 to 1801.
            Image img = m_globalData.CurrRefLine.CreateImage(cpBNP, Size.Round(new SizeF(framew, frameh)), minChainage-1.0, maxChainage + 1.0, false, dFrom, dTo);
            g.DrawImage(img, framex, framey, framew, frameh);

            // restore the previous setting
            if (bResetGeologyFilter == true)
            {
                m_globalData.CurrRefLine.SetPlanDrawingGeologyFilter(structure.GeologyEntity.eGeologyCicle, true);
            }
        }
    }
}
