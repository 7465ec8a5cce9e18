/*
 * Holds the settings and native geometry lists for a volume calculation behind one shared
 * instance, pairing managed fields with pointers to native lists. Callers get the instance from
 * GetInstance, store settings through the Define and Set methods, and pass native mesh, feature-id
 * and polygon lists to SetValidInputs, GetEffectiveAreas and CropSurfacesAsEffectiveArea, which
 * forward them to Module1 routines. The stored input types and elevations decide in
 * SupportInputAgainstElevations which elevation routine runs, and DumpINIFile writes them with the
 * priorities and result builder to an .ini file. Dispose or DeleteInstance releases each non-null
 * native list and clears the shared instance, so the next GetInstance builds a new one.
 */
using System;
using System.Collections.Generic;

using Cyvovo.Core.Math.Geom;
using Cyvovo.Core.Math.Algo.IntersectionAlgo;
using Cyvovo.Novapoint.QuadriModel;

using Cyvovo.Novapoint.Core.IO.XmlDataGateway;
using Cyvovo.Novapoint.Core.IO.FeatureConverter;

using ICSharpCode.SharpZipLib.Zip;
using System.Configuration;
using System.IO;
using VDF = Cyvovo.Novapoint.Core.IO.VolumeDefinitionFileUtil;
using Cyvovo.Core;
using Cyvovo.Core.Exceptions;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity
{
    #region VolumeManager

    public unsafe partial class VolumeManager : IDisposable
    {
        /// <summary>
        /// Shared instance read and created by GetInstance; both DeleteInstance and the teardown
        /// set it back to null.
        /// </summary>
        static VolumeManager _volumeManager = null;


        QuadriModel _model;
        QuadriFeatureSet _validInputSurfaces;
        QuadriFeatureSet _validHighestSurfaces;
        QuadriFeatureSet _validLowestSurfaces;
        VolumeMethod _volumeMethod;
        ResultMethod _resultMethod;
        VolumeResult* _volumeResult;


        /// <summary>
        /// Conversion settings, written together by the five-argument DefineSetUpOption overload.
        /// </summary>
        bool _doUseConversion = false;
        string _conversionFile = null;
        bool _doCreateProxyIfCannotConvert = false;

        VolumeMethodBuilder _volumeMethodBuilder;
        ResultMethodBuilder _resultMethodBuilder;

        QuadriFeatureSet _validComparisonSurfaces;
        QuadriFeatureSet _validBaseSurfaces;
        QuadriFeatureSet _validBaseSubSurfaces;
        VolumeSetupOption* _volumeSetupOption;

        InputType _baseInputType;
        double _baseElevation;
        InputType _comparisonInputType;
        double _comparisonElevation;

        readonly List<int> _baseFeatureIdsPriority = new List<int>();
        readonly List<int> _comparisonFeatureIdsPriority = new List<int>();

        SurfacePriorities _baseSurfacePriorities;
        SurfacePriorities _comparisonSurfacePriorities;

        /// <summary>
        /// Marks the disposing path as done so a second Dispose() call skips the teardown.
        /// </summary>
        private bool _isDispost = false;

        /// <summary>
        /// Set together with _isToDumpDXFFile by SetToDumpDXFFile; the flag is never cleared in
        /// this class.
        /// </summary>
        string _filePath;
        bool _isToDumpDXFFile = false;

        string _taskName;

        /// <summary>
        /// Native lists of meshes with feature ids, one per surface role; SetValidInputs fills the
        /// base, comparison and sub-base ones, and the teardown frees each of them that is
        /// non-null.
        /// </summary>
        NativeLayout.MeshFeatureIdList* _validMeshAndFeatureIdOfInputSurfaces;
        NativeLayout.MeshFeatureIdList* _validMeshAndFeatureIdOfHighestSurfaces;
        NativeLayout.MeshFeatureIdList* _validMeshAndFeatureIdOfLowestSurfaces;
        NativeLayout.MeshFeatureIdList* _validMeshAndFeatureIdOfComparisonSurfaces;
        NativeLayout.MeshFeatureIdList* _validMeshAndFeatureIdOfBaseSurfaces;
        NativeLayout.MeshFeatureIdList* _validMeshAndFeatureIdOfBaseSubSurfaces;

        /// <summary>
        /// Outer boundaries and holes filled by SetValidInputs; VerifyAndKeepOuterBoundaries and
        /// VerifyAndKeepHoles check features against them.
        /// </summary>
        NativeLayout.PolygonList* _validOuterBoundaries;
        NativeLayout.PolygonList* _validHoles;

        NativeLayout.PolygonList* _effectiveAreas;
        NativeLayout.CroppedMeshPool* _croppedMeshesPool;

        /// <summary>
        /// TIN and grid mesh pools per surface role, each released by the teardown with the Module1
        /// routine matching its list type.
        /// </summary>
        NativeLayout.TinSurfaceList* _validTinInputMeshesPool;
        NativeLayout.TinSurfaceList* _validTinHigestMeshesPool;
        NativeLayout.TinSurfaceList* _validTinLowestMeshesPool;

        NativeLayout.MeshTriangleList* _validGridInputMeshesPool;
        NativeLayout.MeshTriangleList* _validGridHigestMeshesPool;
        NativeLayout.MeshTriangleList* _validGridLowestMeshesPool;

        NativeLayout.TinSurfaceList* _validTinComparisonMeshesPool;
        NativeLayout.MeshTriangleList* _validGridComparisonMeshesPool;

        NativeLayout.TinSurfaceList* _validTinBaseMeshesPool;
        NativeLayout.MeshTriangleList* _validGridBaseMeshesPool;

        NativeLayout.TinSurfaceList* _validTinBaseSubMeshesPool;
        NativeLayout.MeshTriangleList* _validGridBaseSubMeshesPool;

        NativeLayout.MeshTriangleList* _elevMeshesPool;

        internal static string QuadriDBOwner
        {
            get
            {
                // A missing or empty appSettings entry falls back to the default owner, so the
                // result is never null or empty unless that default is.
                string dbOwner = ConfigurationManager.AppSettings["QuadriDBOwner"];

                if (String.IsNullOrEmpty(dbOwner))
                    dbOwner = QuadriProjectCreateArgs.DefaultOwner;

                return dbOwner;
            }
        }

        internal static string QuadriDBProducer
        {
            get
            {
                // Same fallback rule as QuadriDBOwner, using the default producer.
                string dbProducer = ConfigurationManager.AppSettings["QuadriDBProducer"];

                if (String.IsNullOrEmpty(dbProducer))
                    dbProducer = QuadriProjectCreateArgs.DefaultProducer;

                return dbProducer;
            }
        }

        #region "destructor supporting"

        /// <summary>
        /// Runs the teardown through the disposing path and suppresses finalization, since the
        /// native lists are already released.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// On the disposing path the _isDispost flag guards against running the teardown twice; the
        /// non-disposing path runs it without checking the flag.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (!_isDispost)
                {
                    // The flag is set before the teardown starts, so a repeated Dispose() call
                    // returns at once even if the first teardown throws.
                    _isDispost = true;

                    ___this_destructor();

                }
            }
            else
            {
                ___this_destructor();
            }
        }

        /// <summary>
        /// Releases everything the instance holds: Clear runs first, then each native list is freed
        /// only when its pointer is non-null.
        /// </summary>
        void ___this_destructor()
        {
            Clear();

            // Each non-null list goes to the Module1 release routine for its list type, with a
            // count of 1.
            if (this._validMeshAndFeatureIdOfInputSurfaces != null) Module1.DisposeRwAndFree(_validMeshAndFeatureIdOfInputSurfaces, 1u);
            if (this._validMeshAndFeatureIdOfHighestSurfaces != null) Module1.DisposeRwAndFree(_validMeshAndFeatureIdOfHighestSurfaces, 1u);
            if (this._validMeshAndFeatureIdOfLowestSurfaces != null) Module1.DisposeRwAndFree(_validMeshAndFeatureIdOfLowestSurfaces, 1u);
            if (this._validMeshAndFeatureIdOfComparisonSurfaces != null) Module1.DisposeRwAndFree(_validMeshAndFeatureIdOfComparisonSurfaces, 1u);
            if (this._validMeshAndFeatureIdOfBaseSurfaces != null) Module1.DisposeRwAndFree(_validMeshAndFeatureIdOfBaseSurfaces, 1u);
            if (this._validMeshAndFeatureIdOfBaseSubSurfaces != null) Module1.DisposeRwAndFree(_validMeshAndFeatureIdOfBaseSubSurfaces, 1u);

            if (this._validOuterBoundaries != null) Module1.DisposeFtAndFree(_validOuterBoundaries, 1u);
            if (this._validHoles != null) Module1.DisposeFtAndFree(_validHoles, 1u);

            if (this._effectiveAreas != null) Module1.DisposeFtAndFree(_effectiveAreas, 1u);
            if (this._croppedMeshesPool != null) Module1.DisposeRxAndFree(_croppedMeshesPool, 1u);

            if (this._validTinInputMeshesPool != null) Module1.DisposeRyAndFree(_validTinInputMeshesPool, 1u);
            if (this._validTinHigestMeshesPool != null) Module1.DisposeRyAndFree(_validTinHigestMeshesPool, 1u);
            if (this._validTinLowestMeshesPool != null) Module1.DisposeRyAndFree(_validTinLowestMeshesPool, 1u);

            if (this._validGridInputMeshesPool != null) Module1.DisposeRzAndFree(_validGridInputMeshesPool, 1u);
            if (this._validGridHigestMeshesPool != null) Module1.DisposeRzAndFree(_validGridHigestMeshesPool, 1u);
            if (this._validGridLowestMeshesPool != null) Module1.DisposeRzAndFree(_validGridLowestMeshesPool, 1u);

            if (this._validTinComparisonMeshesPool != null) Module1.DisposeRyAndFree(_validTinComparisonMeshesPool, 1u);
            if (this._validGridComparisonMeshesPool != null) Module1.DisposeRzAndFree(_validGridComparisonMeshesPool, 1u);

            if (this._validTinBaseMeshesPool != null) Module1.DisposeRyAndFree(_validTinBaseMeshesPool, 1u);
            if (this._validGridBaseMeshesPool != null) Module1.DisposeRzAndFree(_validGridBaseMeshesPool, 1u);

            if (this._validTinBaseSubMeshesPool != null) Module1.DisposeRyAndFree(_validTinBaseSubMeshesPool, 1u);
            if (this._validGridBaseSubMeshesPool != null) Module1.DisposeRzAndFree(_validGridBaseSubMeshesPool, 1u);

            if (this._elevMeshesPool != null) Module1.DisposeRzAndFree(_elevMeshesPool, 1u);

            // Clears the shared instance whichever object is torn down, so GetInstance afterwards
            // creates a fresh manager.
            _volumeManager = null;
        }

        #endregion


        #region null test

        /// <summary>
        /// Lazily creates the shared instance on first call; later calls return the same object
        /// until DeleteInstance or a teardown clears it.
        /// </summary>
        public static VolumeManager GetInstance()
        {
            if (_volumeManager == null)
                _volumeManager = new VolumeManager();

            return _volumeManager;
        }

        /// <summary>
        /// Disposes the shared instance if there is one and always returns null, so callers can
        /// write variable = VolumeManager.DeleteInstance().
        /// </summary>
        public static VolumeManager DeleteInstance()
        {
            if (_volumeManager != null)
                _volumeManager.Dispose();

            _volumeManager = null;

            return _volumeManager;
        }

        #endregion

        #region Verifier the boundaries of the features

        /// <summary>
        /// Checks the given features against the stored outer boundaries and records a status per
        /// feature in the dictionary.
        /// </summary>
        public unsafe void VerifyAndKeepOuterBoundaries(ref Dictionary<QuadriFeatureItem, BoundariesStatus> boundaryAndStatus, QuadriFeatureSet featuresToGetBoundary)
        {
            VerifyAndKeepBoundaries(ref boundaryAndStatus, featuresToGetBoundary, _validOuterBoundaries);
        }

        /// <summary>
        /// Same check as VerifyAndKeepOuterBoundaries, but against the stored holes.
        /// </summary>
        public unsafe void VerifyAndKeepHoles(ref Dictionary<QuadriFeatureItem, BoundariesStatus> boundaryAndStatus, QuadriFeatureSet featuresToGetBoundary)
        {
            VerifyAndKeepBoundaries(ref boundaryAndStatus, featuresToGetBoundary, _validHoles);
        }

        #endregion

        #region Define setup options

        /// <summary>
        /// Stores only the two builders; the methods and conversion settings from the other
        /// overload are left as they are.
        /// </summary>
        public void DefineSetUpOption(VolumeMethodBuilder volumeMethodBuilder, ResultMethodBuilder resultMethodBuilder)
        {
            this._volumeMethodBuilder = volumeMethodBuilder;
            this._resultMethodBuilder = resultMethodBuilder;
        }

        /// <summary>
        /// Stores the volume and result methods and the conversion options; the builders from the
        /// other overload are left as they are.
        /// </summary>
        public void DefineSetUpOption(
            VolumeMethod volumeMethod
            , ResultMethod resultMethod
            , bool doUseConversion
            , string conversionFile
            , bool doCreateProxy)
        {
            this._volumeMethod = volumeMethod;
            this._resultMethod = resultMethod;
            this._doUseConversion = doUseConversion;
            this._conversionFile = conversionFile;
            this._doCreateProxyIfCannotConvert = doCreateProxy;
        }

        /// <summary>
        /// The types and elevations stored here choose the branch in SupportInputAgainstElevations
        /// and are written by DumpINIFile.
        /// </summary>
        public void DefineInputType(InputType baseInputType, double baseElevation, InputType comparisonType, double comparisonElevation)
        {
            this._baseInputType = baseInputType;
            this._baseElevation = baseElevation;
            this._comparisonInputType = comparisonType;
            this._comparisonElevation = comparisonElevation;
        }

        /// <summary>
        /// Priorities stored here are only read by DumpINIFile.
        /// </summary>
        public void DefinePriorities(SurfacePriorities basePriorities, SurfacePriorities comparisonPriorities)
        {
            this._baseSurfacePriorities = basePriorities;
            this._comparisonSurfacePriorities = comparisonPriorities;
        }

        #endregion

        #region Deleting the volume to release memory space

        public unsafe void DeleteVolumeParts()
        {
            // Passes the setup option to Module1 only when it is non-null; the field keeps its
            // value afterwards.
            if (this._volumeSetupOption != null) Module1.DeleteVolumeSetupOption(_volumeSetupOption);
        }

        #endregion


        #region Get  effective areas

        /// <summary>
        /// Reads and writes no field; all state is in the caller's pointers, which go unchanged to
        /// Module1.LinkMeshTriangleFeatures.
        /// </summary>
        public unsafe void GetEffectiveAreas(
            NativeLayout.PolygonList* effectiveAreas
            , NativeLayout.MeshFeatureIdList* bases
            , NativeLayout.MeshFeatureIdList* comparisons
            , NativeLayout.PolygonList* outerBoundaries
            , NativeLayout.PolygonList* holes
            , bool isBaseElevationType
            , bool isComparisonElevationType)
        {
            Module1.LinkMeshTriangleFeatures(effectiveAreas, bases, comparisons, outerBoundaries, holes, isBaseElevationType, isComparisonElevationType);
        }

        #endregion

        #region Crop surfaces as effective area

        /// <summary>
        /// Like GetEffectiveAreas, a direct forward of the caller's pointers to
        /// Module1.ApplyMeshTriangleFeatures with no instance state involved.
        /// </summary>
        public unsafe void CropSurfacesAsEffectiveArea(NativeLayout.MeshFeatureIdList* croppingBases, NativeLayout.MeshFeatureIdList* croppingComparisons, NativeLayout.MeshFeatureIdList* croppingSubBases, NativeLayout.PolygonList* effectiveAreas, NativeLayout.CroppedMeshPool* croppedMeshesPool)
        {
            Module1.ApplyMeshTriangleFeatures(croppingBases, croppingComparisons, croppingSubBases, effectiveAreas, croppedMeshesPool);
        }

        #endregion


        #region Setter methods

        public void SetTaskName(string taskName)
        {
            this._taskName = taskName;
        }

        /// <summary>
        /// Storing a path also turns dumping on; it cannot be turned off through this class.
        /// </summary>
        public void SetToDumpDXFFile(string filePath)
        {
            this._filePath = filePath;
            this._isToDumpDXFFile = true;
        }

        /// <summary>
        /// Fills the instance's own lists from the caller's lists, pairing each argument with the
        /// field for the same role.
        /// </summary>
        public unsafe void SetValidInputs(NativeLayout.MeshFeatureIdList* bases, NativeLayout.MeshFeatureIdList* comparisons, NativeLayout.MeshFeatureIdList* subSurfaces, NativeLayout.PolygonList* outerBoundaries, NativeLayout.PolygonList* holes)
        {
            Module1.FillListOfMeshAndFeatureId(this._validMeshAndFeatureIdOfBaseSurfaces, bases);
            Module1.FillListOfMeshAndFeatureId(this._validMeshAndFeatureIdOfComparisonSurfaces, comparisons);
            Module1.FillListOfMeshAndFeatureId(this._validMeshAndFeatureIdOfBaseSubSurfaces, subSurfaces);

            // These two lists are the ones that the VerifyAndKeep methods and the teardown later
            // use.
            Module1.FillListOfFeature(this._validOuterBoundaries, outerBoundaries);
            Module1.FillListOfFeature(this._validHoles, holes);
        }

        #endregion

        #region VolumeTool.ini

        void DumpINIFile(String filePath)
        {
            string directoryPath = null, iniFileName = null;
            directoryPath = Path.GetDirectoryName(filePath);
            // Builds the .ini path next to the given file, e.g. "C:\out\result.dxf" gives
            // "C:\out\result.ini".
            iniFileName = directoryPath + "\\" + Path.GetFileNameWithoutExtension(filePath) + ".ini";

            VolumeToolConfigurationWrapper volumeToolConfigurationArgs = null;

            volumeToolConfigurationArgs = new VolumeToolConfigurationWrapper();

            // Only the result builder is saved; the volume method builder and the conversion
            // settings are not written.
            volumeToolConfigurationArgs.ResultBuilder = _resultMethodBuilder;

            volumeToolConfigurationArgs.BaseInputType = this._baseInputType;
            volumeToolConfigurationArgs.ComparisonInputType = this._comparisonInputType;
            volumeToolConfigurationArgs.BaseElevation = this._baseElevation;
            volumeToolConfigurationArgs.ComparisonElevation = this._comparisonElevation;

            volumeToolConfigurationArgs.BasePriority = _baseSurfacePriorities;
            volumeToolConfigurationArgs.ComparisonPriority = _comparisonSurfacePriorities;

            volumeToolConfigurationArgs.Save(iniFileName);
        }

        #endregion

        #region MemorySpace Management

        /// <summary>
        /// Deletes each non-null entry of a TIN pool and then destroys the list itself.
        /// </summary>
        unsafe void DeleteTinsPool(NativeLayout.TinSurfaceList* tinsPool)
        {
            // Walks from the last index down to 0; with a count of 0 the loop starts at -1 and
            // does nothing, and a count of 3 visits 2, 1, 0.
            for (int i = (int)Module1.GetTinSurfaceCount(tinsPool) - 1; i >= 0; i--)
            {
                if (*(long*)Module1.GetTinSurfaceAt(tinsPool, (ulong) i) != 0L)
                {
                    // The slot is zeroed right after the delete, so the same entry cannot be
                    // deleted a second time.
                    Module1.@delete(*(long*)Module1.GetTinSurfaceAt(tinsPool, (ulong) i), 8ul);
                    *(long*)Module1.GetTinSurfaceAt(tinsPool, (ulong) i) = 0L;
                }
            }

            Module1.DestroyTinSurfaceList(tinsPool);
        }

        /// <summary>
        /// Picks which elevation routine to run from the two input types, but only when surface
        /// features are missing on at least one side.
        /// </summary>
        unsafe void SupportInputAgainstElevations()
        {
            // When both comparison and base surface sets exist and are non-empty, nothing is done
            // here.
            if (null != _validComparisonSurfaces && null != _validBaseSurfaces && _validComparisonSurfaces.Count>0 && _validBaseSurfaces.Count>0)
            { }
            else
            {
                // With both types None there is nothing to compare against, so the elevation pool
                // is left untouched.
                if (_comparisonInputType == InputType.None && _baseInputType == InputType.None)
                { }
                else
                {
                    // The pool is cleared before any branch below; a combination not matched below
                    // only clears it.
                    DeleteMeshesPool(_elevMeshesPool);

                    // Base Elevation with comparison None uses the base elevation, the mirrored
                    // case uses the comparison elevation, and two Elevation types use both.
                    if (_baseInputType == InputType.Elevation && _comparisonInputType == InputType.None)
                        this.OneInputAgainstElevation(this._baseElevation);
                    else if (_baseInputType == InputType.None && _comparisonInputType == InputType.Elevation)
                        this.OneInputAgainstElevation(this._comparisonElevation);
                    else if (_baseInputType == InputType.Elevation && _comparisonInputType == InputType.Elevation)
                        this.BothInputAgainstElevations();
                }
            }
        }

        #endregion

    }

    #endregion
}
