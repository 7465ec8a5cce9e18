/*
 * Ties a corridor to one alignment and takes the model and project from that alignment. The
 * constructor is private, so Create is the only way in, and the alignment can be set only there.
 * Nested plain classes hold extent records: each carries feature, side, height and ordering
 * fields. Line extents add a start and end station, and point extents add a single station.
 */
using System;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core
{
    public class QuadriCorridor : QuadriBase
    {
        public static QuadriCorridor Create(QuadriAlignment alignment)
        {
            if (null == alignment)
            {
                // A null alignment is rejected before its Model and Project are read.
                throw new System.ArgumentNullException("alignment");
            }
            QuadriCorridor corridor = new QuadriCorridor(alignment.Model, alignment.Project);
            corridor.Alignment = alignment;
            return corridor;
        }


        public QuadriAlignment Alignment
        {
            get { return m_alignment; }
            private set { m_alignment = value; }
        }

        #region private
        private QuadriCorridor(QuadriModel model, QuadriProjectBase project): base(model, project) {}

        private QuadriAlignment m_alignment;
        #endregion private

      

        #region helper classes

        public class CorridorExtentBase
        {
            public int featureId;
            public QuadriSidePosition sidePosition;
            public QuadriHeightLevel heightLevel;
            public int measurement;
            public int horizontalOrder;
            public int verticalOrder;
            public double surfaceNumber;

        }

        public class CorridorLineExtent : CorridorExtentBase
        {            
            public double startStation;
            public double endStation;
        }

        public class CorridorPointExtent : CorridorExtentBase
        {
            public double station;
        }


        
        #endregion helper classes


    }

}
