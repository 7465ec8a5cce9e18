/*
 * Supplies localized message text for the GML import and export code, looked up by key from
 * resources embedded in the executing assembly. One resource manager, created on first use, and
 * one settable culture are held in static fields and shared by every lookup. Each message property
 * passes a key equal to its own name to Strings, which asks the manager for text in Culture. If
 * the lookup throws, Strings returns the key instead. Nothing caches the resulting text, so
 * setting Culture changes the language of every property read that follows.
 */
namespace Cyvovo.Novapoint.ImportExport.GML
{
    using System;
    using System.Globalization;
    using System.Reflection;
    using System.Resources;

    /// <summary>
    /// All members are static, so the class acts only as a shared lookup point. Its fields are
    /// protected, so a derived class can read or replace the shared manager and culture.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Null until ResourceManager is first read. From then on it holds the one manager that
        /// every lookup uses, unless a derived class reassigns it.
        /// </summary>
        protected static ResourceManager m_manager = null;
        /// <summary>
        /// Null means ResourceManager.GetString resolves each lookup against the calling thread's
        /// current UI culture. The text then follows that culture at call time rather than a fixed
        /// one.
        /// </summary>
        protected static CultureInfo m_resourceCulture = null;

        /// <summary>
        /// Lazily creates the manager and returns the stored instance on every later read. Strings
        /// reaches the manager only through this property, so the first message request is what
        /// triggers creation.
        /// </summary>
        internal static ResourceManager ResourceManager
        {
            get
            {
                // Deferring creation means no manager is built until a message is actually
                // requested. Later reads skip this branch and reuse the stored manager.
                if (m_manager == null)
                {
                    // The base name has to match the qualified name of the resources embedded in
                    // this same assembly. A mismatch does not fail here. It shows up later as an
                    // exception inside GetString, which Strings turns into the bare key.
                    m_manager = new ResourceManager("Cyvovo.Novapoint.ImportExport.GML.Resources", Assembly.GetExecutingAssembly());
                }

                return m_manager;
            }
        }

        /// <summary>
        /// Chooses the language for all later lookups. Because the backing field is static, one
        /// assignment affects every caller in the process, not just the one that set it.
        /// </summary>
        internal static CultureInfo Culture
        {
            get { return m_resourceCulture; }
            // Assigning null restores the default of following the thread's current UI culture.
            // Assigning a specific culture pins every message to that culture and its parent
            // fallbacks.
            set { m_resourceCulture = value; }
        }

        /// <summary>
        /// Single lookup path shared by every message property. The key is the entry name in the
        /// resource file, and the result is the localized text, the key itself, or null, depending
        /// on how the lookup ends.
        /// </summary>
        internal static string Strings(string index)
        {
            try
            {
                // With Culture set to nb-NO, the manager first tries nb-NO resources, then nb,
                // then the neutral resources. It returns the first entry found under this key. A
                // key missing from every resource set that was found returns null here without
                // throwing, so it never reaches the catch below.
                return ResourceManager.GetString(index, Culture);
            }
            catch (Exception)
            {
                // Any exception is swallowed and the key is returned in its place. One example is
                // MissingManifestResourceException, raised when no resource set exists for the
                // culture chain. Strings("TheFileWasEmpty") then yields "TheFileWasEmpty", so a
                // message is still available to show instead of the exception spreading.
                return index;
            }
        }

        /// <summary>
        /// Each message property below repeats the same pattern. The getter passes a literal key
        /// identical to the property name to Strings. The text is looked up again on every read, so
        /// it reflects the Culture in effect at that moment.
        /// </summary>
        internal static string NotValidGMLFormat
        {
            get { return Strings("NotValidGMLFormat"); }
        }

        internal static string Arc3DNotsupported
        {
            get { return Strings("Arc3DNotsupported"); }
        }
        
        internal static string FaultInFeatureCatalogueGeneratedFromSchema
        {
            get { return Strings("FaultInFeatureCatalogueGeneratedFromSchema"); }
        }

        internal static string ErrorNovapointDoNotSupportCompositeMultiSurface
        {
            get { return Strings("ErrorNovapointDoNotSupportCompositeMultiSurface"); }
        }

        internal static string CompositeGeometryOfMultiSurfaceCurveIsNotYetSupportedInNCORE
        {
            get { return Strings("CompositeGeometryOfMultiSurfaceCurveIsNotYetSupportedInNCORE"); }
        }
        
        internal static string ArcByCenterPointDoNotHaveRadius
        {
            get { return Strings("ArcByCenterPointDoNotHaveRadius"); }
        }

        internal static string LineRequiresTwoPoints
        {
            get { return Strings("LineRequiresTwoPoints"); }
        }

        internal static string GeometryValidationErrorLastPointOfPreviousSegmentDidNotMatchFirstOfPresentSegment
        {
            get { return Strings("GeometryValidationErrorLastPointOfPreviousSegmentDidNotMatchFirstOfPresentSegment"); }
        }

        internal static string DidNotManageToComputeCurvePleaseCheckShemaReading
        {
            get { return Strings("DidNotManageToComputeCurvePleaseCheckShemaReading"); }
        }

        /// <summary>
        /// The key literal has to equal the resource entry name character for character. If it
        /// differs but the resource set still loads, the property returns null rather than the key.
        /// </summary>
        internal static string TheFileWasEmpty
        {
            get { return Strings("TheFileWasEmpty"); }
        }

        internal static string InternalSolidsAreNotSupported
        {
            get { return Strings("InternalSolidsAreNotSupported"); }
        }

        internal static string UnknownSolidIdentifier
        {
            get { return Strings("UnknownSolidIdentifier"); }
        }

        internal static string UnknownSolidExteriorIdentifier
        {
            get { return Strings("UnknownSolidExteriorIdentifier"); }
        }

        internal static string MissingSurfaceMemberType
        {
            get { return Strings("MissingSurfaceMemberType"); }
        }

        internal static string MissingCurveMemberType
        {
            get { return Strings("MissingCurveMemberType"); }
        }

        internal static string MissingCurveTypeData
        {
            get { return Strings("MissingCurveTypeData"); }
        }

        internal static string MissingCurveSegmentTypeData
        {
            get { return Strings("MissingCurveSegmentTypeData"); }
        }

        internal static string MissingRingType
        {
            get { return Strings("MissingRingType"); }
        }

        internal static string MissingMultiCurveType
        {
            get { return Strings("MissingMultiCurveType"); }
        }

        internal static string MissingTriangulatedSurface
        {
            get { return Strings("MissingTriangulatedSurface"); }
        }

        internal static string MissingTriangulatedPaches
        {
            get { return Strings("MissingTriangulatedPaches"); }
        }

        internal static string NotYetImplementedOrientableSurfaceRefrence
        {
            get { return Strings("NotYetImplementedOrientableSurfaceRefrence"); }
        }

        internal static string NotYetImplementedOrientableSurfaceType
        {
            get { return Strings("NotYetImplementedOrientableSurfaceType"); }
        }

        /// <summary>
        /// Several related properties share a common key prefix and differ only at the end. Each
        /// suffix is a separate resource entry, so adding a case means adding both the property and
        /// a matching entry.
        /// </summary>
        internal static string VerticalAligmentDidNotComputeDueToMissingRequiredValueStartDistAlong
        {
            get { return Strings("VerticalAligmentDidNotComputeDueToMissingRequiredValueStartDistAlong"); }
        }
        
        internal static string VerticalAligmentDidNotComputeDueToMissingRequiredValueStartHeight
        {
            get { return Strings("VerticalAligmentDidNotComputeDueToMissingRequiredValueStartHeight"); }
        }
        
        internal static string VerticalAligmentDidNotComputeDueToMissingRequiredValueStartGradient
        {
            get { return Strings("VerticalAligmentDidNotComputeDueToMissingRequiredValueStartGradient"); }
        }
        
        internal static string VerticalAligmentDidNotComputeDueToMissingRequiredValueHorizontalLength
        {
            get { return Strings("VerticalAligmentDidNotComputeDueToMissingRequiredValueHorizontalLength"); }
        }

        internal static string MissingVertAligmentType
        {
            get { return Strings("MissingVertAligmentType"); }
        }

        internal static string MissingPolygonType
        {
            get { return Strings("MissingPolygonType"); }
        }

        internal static string TangentValidationFailed
        {
            get { return Strings("TangentValidationFailed"); }
        }

        internal static string MissingHorAlignmentCurve
        {
            get { return Strings("MissingHorAlignmentCurve"); }
        }

        internal static string EmptyHorDesignCurveSegment
        {
            get { return Strings("EmptyHorDesignCurveSegment"); }
        }

        internal static string DidNotWriteHorizontalDesignCurve
        {
            get { return Strings("DidNotWriteHorizontalDesignCurve"); }
        }

        internal static string ClothoidIsNotYetImplemented
        {
            get { return Strings("ClothoidIsNotYetImplemented"); }
        }

        /// <summary>
        /// The text comes back exactly as stored. No formatting or placeholder substitution happens
        /// here, so any count or value in the message must already be in the resource text or be
        /// added by the caller.
        /// </summary>
        internal static string NumberOfArcShouldBe1
        {
            get { return Strings("NumberOfArcShouldBe1"); }
        }

        internal static string DidNotManageToParseCurve
        {
            get { return Strings("DidNotManageToParseCurve"); }
        }

        internal static string DidNotManageToParsePoint
        {
            get { return Strings("DidNotManageToParsePoint"); }
        }

        internal static string DidNotManageToParseSurface
        {
            get { return Strings("DidNotManageToParseSurface"); }
        }

        internal static string MultiSolidIsNotHandled
        {
            get { return Strings("MultiSolidIsNotHandled"); }
        }

        internal static string DidNotManageToParseSolid
        {
            get { return Strings("DidNotManageToParseSolid"); }
        }

        internal static string MissingAlignment2DHorizontal
        {
            get { return Strings("MissingAlignment2DHorizontal"); }
        }

        internal static string MissingAlignment2DHorSegment
        {
            get { return Strings("MissingAlignment2DHorSegment"); }
        }

        internal static string FeatureDoNotContainLineExtentConnectionToNetElementSet
        {
            get { return Strings("FeatureDoNotContainLineExtentConnectionToNetElementSet"); }
        }

        internal static string MissingAligmentVert
        {
            get { return Strings("MissingAligmentVert"); }
        }

        internal static string Aligments
        {
            get { return Strings("Aligments"); }
        }

        internal static string MissingRequiredAttribute
        {
            get { return Strings("MissingRequiredAttribute"); }
        }
        
        internal static string ParabolaIsMissingRequiredStartPoint
        {
            get { return Strings("ParabolaIsMissingRequiredStartPoint"); }
        }
        
        internal static string TheSolidHadNoSurfaces
        {
            get { return Strings("TheSolidHadNoSurfaces"); }
        }
        
        /// <summary>
        /// The property name is passed unchanged as the key, so renaming the property without
        /// renaming the resource entry breaks the lookup. It returns null, or the key if the
        /// resources cannot be loaded at all.
        /// </summary>
        internal static string TheWasIdenticalCoodinatesWhichCausedSolidValidationToFail
        {
            get { return Strings("TheWasIdenticalCoodinatesWhichCausedSolidValidationToFail"); }
        }
        
        internal static string TheSolidWasNotConnected
        {
            get { return Strings("TheSolidWasNotConnected"); }
        }
        
        internal static string TheSolidWasNotClosed
        {
            get { return Strings("TheSolidWasNotClosed"); }
        }
        
        internal static string TheSolidHasNoVolumn
        {
            get { return Strings("TheSolidHasNoVolumn"); }
        }
        
        internal static string TheSolidIsPlanar
        {
            get { return Strings("TheSolidIsPlanar"); }
        }
        
        internal static string ParabolaIsMissingRequiredEndPoint
        {
            get { return Strings("ParabolaIsMissingRequiredEndPoint"); }
        }

        internal static string VerticalLineSegmentMissingPoints
        {
            get { return Strings("VerticalLineSegmentMissingPoints"); }
        }

        internal static string HorizontalLineSegmentMissingCurve
        {
            get { return Strings("HorizontalLineSegmentMissingCurve"); }
        }

        internal static string HorizontalLineSegmentMissingFirstPoint
        {
            get { return Strings("HorizontalLineSegmentMissingFirstPoint"); }
        }

        internal static string HorizontalLineSegmentMissingLastPoint
        {
            get { return Strings("HorizontalLineSegmentMissingLastPoint"); }
        }

        internal static string VerticalArcComputationFailed
        {
            get { return Strings("VerticalArcComputationFailed"); }
        }

        internal static string MissingCurveSegmentType
        {
            get { return Strings("MissingCurveSegmentType"); }
        }

        internal static string DidNotManageToReadTheCoordinates
        {
            get { return Strings("DidNotManageToReadTheCoordinates"); }
        }

        internal static string InputDoNotSuitWithSchema
        {
            get { return Strings("InputDoNotSuitWithSchema"); }
        }
        
        /// <summary>
        /// This returns only the stored text for its key. Strings does no joining, spacing or
        /// punctuation, so combining it with other messages is left entirely to the caller.
        /// </summary>
        internal static string InputPath
        {
            get { return Strings("InputPath"); }
        }

        /// <summary>
        /// The key starts with an underscore and is passed as is. The resource entry must therefore
        /// carry the same leading underscore for the lookup to find it.
        /// </summary>
        internal static string _isWrong
        {
            get { return Strings("_isWrong"); }
        }

        internal static string UnknownTagForPointsOccuredTheTagWas
        {
            get { return Strings("UnknownTagForPointsOccuredTheTagWas"); }
        }

        internal static string UnhandledTagOcurredAtBoundedBy
        {
            get { return Strings("UnhandledTagOcurredAtBoundedBy"); }
        }

        internal static string MissingDimensionAttribute
        {
            get { return Strings("MissingDimensionAttribute"); }
        }

        internal static string ThereAreFeaturesWithIdenticalNamesInTheFeatureCatalogue
        {
            get { return Strings("ThereAreFeaturesWithIdenticalNamesInTheFeatureCatalogue"); }
        }

        internal static string NotYetImplementedGeometryType
        {
            get { return Strings("NotYetImplementedGeometryType"); }
        }

        internal static string FaultInAttributeReading
        {
            get { return Strings("FaultInAttributeReading"); }
        }

        internal static string NotYetImplementedFeatureType
        {
            get { return Strings("NotYetImplementedFeatureType"); }
        }

        internal static string NotYetImplementedFeatureGroupType
        {
            get { return Strings("NotYetImplementedFeatureGroupType"); }
        }

        internal static string TheUnitAttributeDidNotHaveAValidIdentificator
        {
            get { return Strings("TheUnitAttributeDidNotHaveAValidIdentificator"); }
        }

        internal static string ArcByCenterPointRadiusEqualZero
        {
            get { return Strings("ArcByCenterPointRadiusEqualZero"); }
        }

        internal static string ArcByCenterPointDoNotHaveStartAngle
        {
            get { return Strings("ArcByCenterPointDoNotHaveStartAngle"); }
        }

        internal static string ArcByCenterPointDoNotHaveEndAngle
        {
            get { return Strings("ArcByCenterPointDoNotHaveEndAngle"); }
        }

        internal static string ArcByCenterPointDoNotHaveRefPoint
        {
            get { return Strings("ArcByCenterPointDoNotHaveRefPoint"); }
        }

        /// <summary>
        /// Like every property here, this does its lookup anew on each read. Reading it in a loop
        /// repeats the resource lookup each time, since nothing stores the result.
        /// </summary>
        internal static string NoPointsWasFound
        {
            get { return Strings("NoPointsWasFound"); }
        }

        internal static string ParsedCurveIdIsNotYetImplemented
        {
            get { return Strings("ParsedCurveIdIsNotYetImplemented"); }
        }

        internal static string ParsedSurfaceIdIsNotYetImplemented
        {
            get { return Strings("ParsedSurfaceIdIsNotYetImplemented"); }
        }

        internal static string ArcRequiresThreePointsForComputing
        {
            get { return Strings("ArcRequiresThreePointsForComputing"); }
        }

        internal static string ErrorMissingScaleFactor
        {
            get { return Strings("ErrorMissingScaleFactor"); }
        }

        internal static string ErrorMissingRefLocation
        {
            get { return Strings("ErrorMissingRefLocation"); }
        }

        internal static string ErrorBothStartAndEndCurvatureIsDescribedAsInf
        {
            get { return Strings("ErrorBothStartAndEndCurvatureIsDescribedAsInf"); }
        }

        /// <summary>
        /// The two properties that begin with the same prefix are independent entries. The shorter
        /// key is not a fallback for the longer one, and each resolves only its own name.
        /// </summary>
        internal static string HrefPointerFunctionalityFailed
        {
            get { return Strings("HrefPointerFunctionalityFailed"); }
        }

        internal static string HrefPointerFunctionalityFailedDueToNotSupportedGeometryTypes
        {
            get { return Strings("HrefPointerFunctionalityFailedDueToNotSupportedGeometryTypes"); }
        }

        internal static string ErrorTransisionSegmentWasNotASupportedFormat
        {
            get { return Strings("ErrorTransisionSegmentWasNotASupportedFormat"); }
        }

        internal static string ErrorSlopeIsOutsideValidScale
        {
            get { return Strings("ErrorSlopeIsOutsideValidScale"); }
        }

        internal static string ErrorMissingRequiredCurveSegmentsValues
        {
            get { return Strings("ErrorMissingRequiredCurveSegmentsValues"); }
        }

        internal static string ErrorParabolaIsNotYetImplemented
        {
            get { return Strings("ErrorParabolaIsNotYetImplemented"); }
        }

        internal static string ErrorFileContainedANonRecognizedValueForConvex
        {
            get { return Strings("ErrorFileContainedANonRecognizedValueForConvex"); }
        }

        internal static string ErrorClothoidRefPosIsOneCoordinateOnly
        {
            get { return Strings("ErrorClothoidRefPosIsOneCoordinateOnly"); }
        }

        internal static string ErrorRefDirectionHasTWoCoordinatesOnly
        {
            get { return Strings("ErrorRefDirectionHasTWoCoordinatesOnly"); }
        }

        internal static string ErrorMissingStartCurvature
        {
            get { return Strings("ErrorMissingStartCurvature"); }
        }

        internal static string ErrorMissingStartParameter
        {
            get { return Strings("ErrorMissingStartParameter"); }
        }

        internal static string ErrorMissingEndParameter
        {
            get { return Strings("ErrorMissingEndParameter"); }
        }

        internal static string ErrorMissingEndCurvature
        {
            get { return Strings("ErrorMissingEndCurvature"); }
        }

        internal static string MaybeCorruptedFile
        {
            get { return Strings("MaybeCorruptedFile"); }
        }

        internal static string InvalidSchemaURI
        {
            get { return Strings("InvalidSchemaURI"); }
        }

        /// <summary>
        /// This is an ordinary keyed message with no special fallback role. If the lookup throws,
        /// Strings returns the key "UnknownError" itself, the same as for every other key.
        /// </summary>
        internal static string UnknownError
        {
            get { return Strings("UnknownError"); }
        }

        internal static string CoordinateOperationFailed
        {
            get { return Strings("CoordinateOperationFailed"); }
        }

        internal static string CoordinateOpterationIsNotSupported
        {
            get { return Strings("CoordinateOpterationIsNotSupported"); }
        }

        internal static string CoordinateOpterationsAdapterPluginInstanceFunctionIsNotProperlyDefined
        {
            get { return Strings("CoordinateOpterationsAdapterPluginInstanceFunctionIsNotProperlyDefined"); }
        }

        internal static string CoordinateOpterationsAdapterFailsToInitialize
        {
            get { return Strings("CoordinateOpterationsAdapterFailsToInitialize"); }
        }

        internal static string CoordinateOpterationsAdapterFailsToLoad
        {
            get { return Strings("CoordinateOpterationsAdapterFailsToLoad"); }
        }

        internal static string CoordinateCantBeReprojected
        {
            get { return Strings("CoordinateCantBeReprojected"); }
        }

        internal static string AttemptingToInstantiateAnAbstractFeature
        {
            get { return Strings("AttemptingToInstantiateAnAbstractFeature"); }
        }

        internal static string UnknownCRSDeclaration
        {
            get { return Strings("UnknownCRSDeclaration"); }
        }

        internal static string GeometryTagNotCompatibleWithGeometryType
        {
            get { return Strings("GeometryTagNotCompatibleWithGeometryType"); }
        }

        /// <summary>
        /// This is the last of the message properties. A new message needs a property here whose
        /// key literal matches an entry added to the embedded resources under the same base name
        /// used when the manager is created.
        /// </summary>
        internal static string NotYetImplementedShellSurfaceType
        {
            get { return Strings("NotYetImplementedShellSurfaceType"); }
        }
    }
}
