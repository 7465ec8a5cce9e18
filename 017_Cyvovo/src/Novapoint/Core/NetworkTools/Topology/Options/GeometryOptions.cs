/*
 * Holds one mutable set of geometry thresholds and on/off switches, each stored as a bool or a
 * double, so topology checks can read them from a single object. The constructor calls Reset, so a
 * new instance starts with the defaults written there rather than with zero values. Assign
 * overwrites every setting of this instance with those of another, so a caller can restore or
 * share a configuration without replacing the object it already holds. Most thresholds come as a
 * pair, a Has flag and a numeric limit, and each half is set on its own through its own property.
 */
namespace   Cyvovo.Novapoint.Core.NetworkTools.Topology.Options                        
{
    public class    GeometryOptions                                                       
    {
        /// <summary>
        /// Without this call every bool would start false and every double at 0, so HasSlopeLimit
        /// would be off and MinGeometricLength would be 0 instead of 1.8.
        /// </summary>
        public      GeometryOptions  ()                                                   
        {
            Reset ();                                                                     
        }

        /// <summary>
        /// Restores all 33 settings, 24 backing fields and 9 auto-properties, to fixed defaults, so
        /// it can be called at any time to discard changes. A setting added to the class must also
        /// be added here, or Reset would leave it at whatever value it last held.
        /// </summary>
        public      void    Reset ()                                                      
        {
            //Geometry
            m_HasMaxVerticalDeltaBetwObjects                = true;                                     
            m_MaxVerticalDeltaBetwObjects                   = 0.001;                                    
            m_HasSlopeLimit                                 = true;                                          
            m_SlopeLimit                                    = 30.0;                                     
            m_HasMinAngleInXYplan                           = true;                                          
            m_MinAngleInXYplan                              = 25.0;                                     
            // Limits get a value even when their flag is off. MinAngleInZplan becomes 25.0 while
            // HasMinAngleInZplan is false, so turning on the flag alone yields 25.0 without a
            // second assignment.
            m_HasMinAngleInZplan                            = false;                                          
            m_MinAngleInZplan                               = 25.0;                                     
            m_HasMinAngleBetwGeometry                       = false;                                          
            m_MinAngleBetwGeometry                          = 10.0;                                     
            m_AllCoordMustHaveZvalue                        = false;                                    
            m_CheckEndNodes                                 = true;                                     
            m_HasMinGeometricLength                         = true;                                          
            m_MinGeometricLength                            = 1.8;                                      
            m_HasMinDistanceSubseqCoord                     = true;                                          
            m_MinDistanceSubseqCoord                        = 0.5;                                      
            m_HasMinDistanceBetwObjects                     = true;                                          
            m_MinDistanceBetwObjects                        = 0.5;                                      
            m_HasBufferZone                                 = true;                                          
            // Integer literals such as 4, 1 and 15 are widened to double, so BufferZone reads back
            // as 4.0.
            m_BufferZone                                    = 4;                                        
            m_HasFullGeometryCheck                          = false;
            m_DuplicatedGeometryMeanDistanceThreshold       = 1;
            m_DuplicatedGeometryStandardDeviationThreshold  = 0.5;
            m_MaxSnapDistance                               = 15;
            // From here on the settings are auto-properties with no m_ field, so they are assigned
            // through the property name. They behave the same as the wrapped ones.
            HasSlopeVariation                               = false;
            SlopeVariationLimit                             = 10;

            // Angle variation along XY-Plane and Z-Plane
            HasMaxAngleVariationInXYPlane   = false;
            MaxAngleVariationInXYPlane      = 10;
            HasMaxAngleVariationInZPlane    = false;
            MaxAngleVariationInZPlane       = 10;

            // We validate the geometry against the intended area of interest unless explicitly stated
            // otherwise
            ValidateGeometryAgainstAreaOfInterest = true;
            // The order of these assignments does not matter, because no setter in the class has
            // side effects or depends on another setting.
            DuplicateNodeThreshold = 4.0;
            HasDuplicateNodeThreshold = true;
        }

        // Haven't bothered with using the MemberwiseClone () function for efficiency reason
        public  void     Assign    (GeometryOptions other)
        {
            // Reading other's private m_ fields directly is allowed because C# private access is
            // per class, not per instance.
            m_HasMaxVerticalDeltaBetwObjects                   = other.m_HasMaxVerticalDeltaBetwObjects;
            m_MaxVerticalDeltaBetwObjects                      = other.m_MaxVerticalDeltaBetwObjects;
            m_HasSlopeLimit                                    = other.m_HasSlopeLimit;
            m_SlopeLimit                                       = other.m_SlopeLimit;
            m_HasMinAngleInXYplan                              = other.m_HasMinAngleInXYplan;
            m_MinAngleInXYplan                                 = other.m_MinAngleInXYplan;
            m_HasMinAngleInZplan                               = other.m_HasMinAngleInZplan;
            m_MinAngleInZplan                                  = other.m_MinAngleInZplan;
            m_HasMinAngleBetwGeometry                          = other.m_HasMinAngleBetwGeometry;
            m_MinAngleBetwGeometry                             = other.m_MinAngleBetwGeometry;
            m_AllCoordMustHaveZvalue                           = other.m_AllCoordMustHaveZvalue;
            m_CheckEndNodes                                    = other.m_CheckEndNodes;
            // Here the limit is copied before its flag, the reverse of the order in Reset. Each
            // line copies one independent value, so the order has no effect.
            m_MinGeometricLength                               = other.m_MinGeometricLength;
            m_HasMinGeometricLength                            = other.m_HasMinGeometricLength;
            m_MinDistanceSubseqCoord                           = other.m_MinDistanceSubseqCoord;
            m_HasMinDistanceSubseqCoord                        = other.m_HasMinDistanceSubseqCoord;
            m_MinDistanceBetwObjects                           = other.m_MinDistanceBetwObjects;
            m_HasMinDistanceBetwObjects                        = other.m_HasMinDistanceBetwObjects;
            m_BufferZone                                       = other.m_BufferZone;
            m_HasBufferZone                                    = other.m_HasBufferZone;
            m_HasFullGeometryCheck                             = other.m_HasFullGeometryCheck;
            m_DuplicatedGeometryMeanDistanceThreshold          = other.m_DuplicatedGeometryMeanDistanceThreshold;                         
            m_DuplicatedGeometryStandardDeviationThreshold     = other.m_DuplicatedGeometryStandardDeviationThreshold;                            
            m_MaxSnapDistance                                  = other.m_MaxSnapDistance;
            HasSlopeVariation                                  = other.HasSlopeVariation;
            SlopeVariationLimit                                = other.SlopeVariationLimit;
            HasMaxAngleVariationInXYPlane                      = other.HasMaxAngleVariationInXYPlane;
            MaxAngleVariationInXYPlane                         = other.MaxAngleVariationInXYPlane;
            HasMaxAngleVariationInZPlane                       = other.HasMaxAngleVariationInZPlane;
            MaxAngleVariationInZPlane                          = other.MaxAngleVariationInZPlane;
            ValidateGeometryAgainstAreaOfInterest              = other.ValidateGeometryAgainstAreaOfInterest;
            HasDuplicateNodeThreshold                          = other.HasDuplicateNodeThreshold;
            DuplicateNodeThreshold                             = other.DuplicateNodeThreshold;
        }
        /// <summary>
        /// Each property from here wraps an m_ field with a plain get and set. None of them checks
        /// its range, so a negative, zero or NaN value is stored and returned as given.
        /// </summary>
        public  bool    HasMaxVerticalDeltaBetwObjects
        {
            get { return m_HasMaxVerticalDeltaBetwObjects;  }
            set { m_HasMaxVerticalDeltaBetwObjects  = value;    }
        }                                                       
        /// <summary>
        /// The default of 0.001 set by Reset is the smallest numeric default in the class.
        /// </summary>
        public  double  MaxVerticalDeltaBetwObjects
        {
            get { return m_MaxVerticalDeltaBetwObjects; }
            set { m_MaxVerticalDeltaBetwObjects = value;    }
        }                                                       
        public  bool    HasSlopeLimit
        {
            get { return m_HasSlopeLimit;   }
            set { m_HasSlopeLimit   = value;    }
        }                                       
        /// <summary>
        /// SlopeLimit (30.0, flag on) and SlopeVariationLimit (10.0, flag off) are separate
        /// settings, each with its own Has flag.
        /// </summary>
        public  double  SlopeLimit
        {
            get { return m_SlopeLimit;  }
            set { m_SlopeLimit  = value;    }
        }                                       

        /// <summary>
        /// This auto-property has no m_ field, yet Reset and Assign still handle it by name like
        /// the wrapped settings.
        /// </summary>
        public bool     HasSlopeVariation
        {
            get; 
            set;
        }
        public  double  SlopeVariationLimit 
        {
            get; set;
        }
        public  bool    HasMinAngleInXYplan
        {
            get { return m_HasMinAngleInXYplan; }
            set { m_HasMinAngleInXYplan = value;    }
        }                                           
        public  double  MinAngleInXYplan
        {
            get { return m_MinAngleInXYplan;    }
            set { m_MinAngleInXYplan    = value;    }
        }                                           
        public  bool    HasMinAngleInZplan
        {
            get { return m_HasMinAngleInZplan;  }
            set { m_HasMinAngleInZplan  = value;    }
        }                                           
        public  double  MinAngleInZplan
        {
            get { return m_MinAngleInZplan; }
            set { m_MinAngleInZplan = value;    }
        }                                           
        public  bool    HasMinAngleBetwGeometry
        {
            get { return m_HasMinAngleBetwGeometry;     }
            set { m_HasMinAngleBetwGeometry = value;    }
        }                                               
        public  double  MinAngleBetwGeometry
        {
            get { return m_MinAngleBetwGeometry;    }
            set { m_MinAngleBetwGeometry = value;   }
        }                                               
        /// <summary>
        /// AllCoordMustHaveZvalue and CheckEndNodes are plain switches with no numeric limit beside
        /// them. Their defaults are false and true.
        /// </summary>
        public  bool    AllCoordMustHaveZvalue
        {
            get { return m_AllCoordMustHaveZvalue;  }
            set { m_AllCoordMustHaveZvalue = value; }
        }                                           
        public  bool    CheckEndNodes
        {
            get { return m_CheckEndNodes;   }
            set { m_CheckEndNodes = value;  }
        }                                   
        /// <summary>
        /// Here the limit property comes before its flag, the reverse of the pairs above. Each half
        /// of a pair is still read and written on its own.
        /// </summary>
        public  double  MinGeometricLength
        {
            get { return m_MinGeometricLength;  }
            set { m_MinGeometricLength  = value;    }
        }                                           
        public  bool    HasMinGeometricLength
        {
            get { return m_HasMinGeometricLength;   }
            set { m_HasMinGeometricLength   = value;    }
        }                                               
        public  double  MinDistanceSubseqCoord
        {
            get { return m_MinDistanceSubseqCoord;  }
            set { m_MinDistanceSubseqCoord  = value;    }
        }                                               
        public  bool    HasMinDistanceSubseqCoord
        {
            get { return m_HasMinDistanceSubseqCoord;   }
            set { m_HasMinDistanceSubseqCoord   = value;    }
        }                                                   
        public  double  MinDistanceBetwObjects
        {
            get { return m_MinDistanceBetwObjects;  }
            set { m_MinDistanceBetwObjects  = value;    }
        }                                               
        public  bool    HasMinDistanceBetwObjects
        {
            get { return m_HasMinDistanceBetwObjects;   }
            set { m_HasMinDistanceBetwObjects   = value;    }
        }                                                   
        public  double  BufferZone
        {
            get { return m_BufferZone;  }
            set { m_BufferZone  = value;    }
        }                                   
        public  bool    HasBufferZone
        {
            get { return m_HasBufferZone;   }
            set { m_HasBufferZone   = value;    }
        }                                       
        /// <summary>
        /// HasFullGeometryCheck, false by default, has no matching numeric property. The two
        /// duplicated-geometry thresholds that follow it (1.0 and 0.5 after Reset) have no flags of
        /// their own.
        /// </summary>
        public  bool    HasFullGeometryCheck
        {
            get { return m_HasFullGeometryCheck;    }
            set { m_HasFullGeometryCheck    = value;    }
        }                                               
        public  double  DuplicatedGeometryMeanDistanceThreshold
        {
            get { return m_DuplicatedGeometryMeanDistanceThreshold;     }
            set { m_DuplicatedGeometryMeanDistanceThreshold = value;    }
        }                                                                 
        public  double  DuplicatedGeometryStandardDeviationThreshold
        {
            get { return m_DuplicatedGeometryStandardDeviationThreshold;    }
            set { m_DuplicatedGeometryStandardDeviationThreshold    = value;    }
        }                                                                           
        /// <summary>
        /// MaxSnapDistance defaults to 15.0 and, unlike the nearby limits, has no Has flag, so it
        /// always holds a value.
        /// </summary>
        public  double  MaxSnapDistance
        {
            get { return m_MaxSnapDistance; }
            set { m_MaxSnapDistance = value;    }
        }                                       

        /// <summary>
        /// The four angle-variation members default to off, with limits of 10.0 for both planes,
        /// all set in Reset rather than by initializers.
        /// </summary>
        public bool     HasMaxAngleVariationInXYPlane
        {
            get;
            set;
        }
        
        public double   MaxAngleVariationInXYPlane
        {
            get;
            set;
        }

        public bool     HasMaxAngleVariationInZPlane
        {
            get;
            set;
        }

        public double   MaxAngleVariationInZPlane
        {
            get;
            set;
        }
        /// <summary>
        /// Reset sets this to true, whereas an auto-property on its own would start false. A new
        /// instance therefore reads true.
        /// </summary>
        public bool     ValidateGeometryAgainstAreaOfInterest
        {
            get;
            set;
        }

        public bool     HasDuplicateNodeThreshold
        {
            get;
            set;
        }
        /// <summary>
        /// Reset sets this to 4.0 with HasDuplicateNodeThreshold true, so the pair is active by
        /// default.
        /// </summary>
        public double   DuplicateNodeThreshold
        {
            get;
            set ;
        }

        /// <summary>
        /// These backing fields are private, so they are written only by Reset, Assign and the
        /// setters above. They hold zero values only until the constructor's Reset call finishes.
        /// </summary>
        bool            m_HasMaxVerticalDeltaBetwObjects;
        double          m_MaxVerticalDeltaBetwObjects;
        bool            m_HasSlopeLimit;
        double          m_SlopeLimit;
        bool            m_HasMinAngleInXYplan;
        double          m_MinAngleInXYplan;
        bool            m_HasMinAngleInZplan;
        double          m_MinAngleInZplan;
        bool            m_HasMinAngleBetwGeometry;
        double          m_MinAngleBetwGeometry;
        bool            m_AllCoordMustHaveZvalue;
        bool            m_CheckEndNodes;
        bool            m_HasMinGeometricLength;
        double          m_MinGeometricLength;
        bool            m_HasMinDistanceSubseqCoord;
        double          m_MinDistanceSubseqCoord;
        bool            m_HasMinDistanceBetwObjects;
        double          m_MinDistanceBetwObjects;
        bool            m_HasBufferZone;
        double          m_BufferZone;
        bool            m_HasFullGeometryCheck;
        double          m_DuplicatedGeometryMeanDistanceThreshold;
        double          m_DuplicatedGeometryStandardDeviationThreshold;
        double          m_MaxSnapDistance;
    } //GeometryOptions
}     //namespace
