/*
 * Turns a bolt's positioning method into settings on a BaseDrawAtt. Draw is the fixed entry point
 * and DoDraw is the hook each subclass overrides. Draw first hides arc centre points and shows
 * bolts. DoDraw then hides all axes and, in the subclasses, enables exactly one axis kind and
 * passes it the caller's numeric value, which is read as an offset or as an angle depending on the
 * subclass.
 */
using structure;

namespace PriveLia.Source
{
    /// <summary>
    /// Defines the position of a bolt
    /// </summary>
    public class CBoltLocalizationDefLine : IBoltLocalizationDefLine
    {
        /// <summary>
        /// constructor
        /// </summary>
        public CBoltLocalizationDefLine()
        {

        }

        #region IBoltLocalizationDefLine Members

        /// <summary>
        /// draw function called by graph rectangle
        /// </summary>
        /// <param name="drawingAttributes"></param>
        public void Draw(ref BaseDrawAtt drawingAttributes,double dOffset)
        {
            drawingAttributes.SetShowArcCenterPoints(false);
            drawingAttributes.SetShowBolts(true);
            
            // Runs after the common settings so that an override can undo them, as the arc-centre
            // subclass does by turning arc centre points back on.
            DoDraw(ref drawingAttributes, dOffset);
        }

        protected virtual void DoDraw(ref BaseDrawAtt drawingAttributes, double dOffset)
        {
            // Base behaviour, used for point-XY and unknown types: no reference axis is shown at
            // all and dOffset is ignored.
            drawingAttributes.SetShowAllAxis(false);
        }

        #endregion
    }
    /// <summary>
    /// Defines the position of a bolt
    /// </summary>
    public class CBoltHorOffSetVertAxis : CBoltLocalizationDefLine
    {
        /// <summary>
        /// constructor
        /// </summary>
        public CBoltHorOffSetVertAxis()
        {

        }
       
        protected override void DoDraw(ref BaseDrawAtt drawingAttributes, double dOffset)
        {
            // Every override clears all axes before enabling its own, so an axis left on by an
            // earlier bolt type does not stay visible.
            drawingAttributes.SetShowAllAxis(false);
            drawingAttributes.SetShowAxisHorOffsetVertAxisAtRoadRef(true);
            drawingAttributes.SetAxisHorOffsetVertAxisAtRoadRef(dOffset);
        }

       
    }

    /// <summary>
    /// Defines the position of a bolt
    /// </summary>
    public class CBoltOffSetNormAxis : CBoltLocalizationDefLine
    {
        /// <summary>
        /// constructor
        /// </summary>
        public CBoltOffSetNormAxis()
        {

        }

        protected override void DoDraw(ref BaseDrawAtt drawingAttributes, double dOffset)
        {
            drawingAttributes.SetShowAllAxis(false);
            drawingAttributes.SetShowAxisOffsetFromNormAxisAtRoadRef(true);
            drawingAttributes.SetAxisOffsetFromNormAxisAtRoadRef(dOffset);
        }

       
    }

    /// <summary>
    /// Defines the position of a bolt
    /// </summary>
    public class CBoltOffSymmAxis : CBoltLocalizationDefLine
    {
        /// <summary>
        /// constructor
        /// </summary>
        public CBoltOffSymmAxis()
        {

        }
       
        protected override void DoDraw(ref BaseDrawAtt drawingAttributes, double dOffset)
        {
            drawingAttributes.SetShowAllAxis(false);
            drawingAttributes.SetShowAxisOffsetFromSymmAxis(true);
            drawingAttributes.SetAxisOffsetFromSymmAxis(dOffset);
        }

       
    }

    /// <summary>
    /// Defines the position of a bolt
    /// </summary>
    public class CBoltAngleVertAxisRoadRef : CBoltLocalizationDefLine
    {
        /// <summary>
        /// constructor
        /// </summary>
        public CBoltAngleVertAxisRoadRef()
        {

        }

        /// <summary>
        /// Here the second argument of Draw is named dAngle; the value the other subclasses use as
        /// an offset is passed on as an angle.
        /// </summary>
        protected override void DoDraw(ref BaseDrawAtt drawingAttributes, double dAngle)
        {
            drawingAttributes.SetShowAllAxis(false);
            drawingAttributes.SetShowAxisAngleFromVertAxisAtRoadRef(true);
            drawingAttributes.SetAxisAngleFromVertAxisAtRoadRef(dAngle);
        }
    }


    public class CBoltAngleVertAxisArcCentrePoint : CBoltLocalizationDefLine
    {
        /// <summary>
        /// constructor
        /// </summary>
        public CBoltAngleVertAxisArcCentrePoint()
        {

        }
       
        /// <summary>
        /// This is the only variant that shows arc centre points, reversing the hide that Draw
        /// performed just before.
        /// </summary>
        protected override void DoDraw(ref BaseDrawAtt drawingAttributes, double dAngle)
        {
            drawingAttributes.SetShowAllAxis(false);
            drawingAttributes.SetShowArcCenterPoints(true);
            drawingAttributes.SetShowAxisAngleFromVertAxisAtArcCentrePoint(true);
            drawingAttributes.SetAxisAngleFromVertAxisAtArcCentrePoint(dAngle);
        }
    }

}
