/*
 * Static helpers that measure a feature item's volume, area and length and build TIN surfaces from
 * it. The measuring and surface methods call Waiting, then Lock inside a try, read the item's
 * spatial attributes, and release with Unlock in finally, so the monitor is let go even when a
 * measurement throws. Each quantity is a sum over attributes whose exact runtime type is one of
 * the listed attribute classes; derived classes and other attribute kinds add nothing. When a
 * feature carries solids but no surface attribute, its top surface is rebuilt from the corridor
 * solid and measured instead.
 */
using Cyvovo.Novapoint.Core;
using nvdb;
using Quadri.DocumentServiceWrapper;
using System.Runtime.CompilerServices;
using System.Threading;
using Cyvovo.Core.Math;
using Cyvovo.Novapoint.Core.Modeler.TinSurfaceService;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
    partial class GeometryInThread
    {
        //Get TIN surface with handling the thread
        public static unsafe ITinSurface* GetTinSurface(QuadriFeatureItem featureItem)
        {
            // make sure it is not in use
            GeometryInThread.Waiting(featureItem);

            ITinSurface* pResult = null;
            try
            {
                // Monitor is re-entrant, so a thread that already holds the item may lock it
                // again; each Lock must be matched by one Unlock.
                Lock(featureItem);

                FeatureSet* featureSetPtr = Module1.PointerToFeatureSet(featureItem.EnsureFeatureSetPtr());
                pResult = Module1.CreateTinSurfaceFromFeatures(featureSetPtr, TinSurfaceService.TinSurfaceService.TinSurfaceType.TopSurface);
                // The corridor solid's top surface is used only when the feature set yields no
                // surface.
                if (pResult == null)
                {
                    pResult = RestoreTinSurfaceFromCorridorSolid(featureItem, true);
                }

            }
            finally
            {
                Unlock(featureItem);
            }

            return pResult;
        }

        //Retrieve a surface (TIN) from a corridor solid. The flag isTopSurface = true will order to retreive the top surface on the corridor solid. 
        //Otherwise, we will have the bottomm surface on the corridor solid.
        public static unsafe ITinSurface* GetTinSurfaceFromCorridorSolid(QuadriFeatureItem featureItem, bool isTopSurface)
        {
            // make sure it is not in use
            GeometryInThread.Waiting(featureItem);

            ITinSurface* pResult = null;
            try
            {
                Lock(featureItem);

                // Same locking pattern as GetTinSurface, but with no attempt to build from the
                // feature set first.
                pResult = RestoreTinSurfaceFromCorridorSolid(featureItem, isTopSurface);

            }
            finally
            {
                Unlock(featureItem);
            }

            return pResult;
        }

        public static unsafe CorridorSolid* GetCorridorSolid(CorridorSolid* result, QuadriFeatureItem featureItem, bool includedWallSurface)
        {
            // Delegates to the four-argument overload, which fills the caller-supplied result; the
            // same pointer is returned so the call can be used inline.
            GetCorridorSolid(result, featureItem, 0, includedWallSurface);
            return result;
        }

        // Get Corridor solid by FeatureItem with handling with thread
        public static unsafe CorridorSolid* GetCorridorSolid(CorridorSolid* result, QuadriFeatureItem featureItem)
        {
            // Same as the overload above with the wall-surface flag fixed to false.
            GetCorridorSolid(result, featureItem, 0, false);
            return result;
        }

        // Get REF plane Z 
        public static double GetRefPlaneZ(QuadriFeatureItem featureItem)
        {
            double zMidRef = 0;
            return zMidRef;
        }

        // Get volume from FeatureItem
        public static double GetVolume(QuadriFeatureItem featureItem)
        {
            GeometryInThread.Waiting(featureItem);

            double volume = 0;
            try
            {
                Lock(featureItem);

                for (int i = 0; i < featureItem.SpatialAttributes.Count; i++)
                {
                    QuadriBaseSpatialAttribute attribute = featureItem.SpatialAttributes.GetAttributeAt(i);
                    System.Type type = attribute.GetType();
                    // Adds Volume only from attributes whose type is exactly QuadriSolidAttribute
                    // and that report CanStoreVolumeValue; a feature with no such attribute gives
                    // 0.
                    if (type == (typeof(QuadriSolidAttribute)))
                    {
                        QuadriSolidAttribute solidAttribute = attribute as QuadriSolidAttribute;
                        if (solidAttribute.CanStoreVolumeValue())
                            volume = volume + solidAttribute.Volume;
                    }

                }
            }
            finally
            {
                Unlock(featureItem);
            }

            return volume;
        }

        protected static double GetArea(QuadriSurfacePatchSet surfacePatches, bool is3D)
        {
            double tmpArea = 0;
            // Sums every patch using the sloped area or the plan area per is3D; an empty set gives
            // 0.
            for (int j = 0; j < surfacePatches.Count; j++)
            {
                QuadriSurfacePatch patch = surfacePatches.GetSurfacePatchAt(j);

                double patchArea = 0;
                if (is3D)
                    patchArea = patch.ComputeArea();
                else
                    patchArea = patch.ComputeArea2D();

                tmpArea = tmpArea + patchArea;
            }

            return tmpArea;
        }

        protected static double GetArea(QuadriSurfaceSet surfaces, bool is3D)
        {
            double area = 0;
            for (int i = 0; i < surfaces.Count; i++)
            {
                QuadriSurface surface = surfaces.GetSurfaceAt(i);

                double tmpArea = 0;
                if (is3D)
                    tmpArea = surface.ComputeArea();
                else
                    tmpArea = surface.ComputeArea2D();


                // Outer boundaries add and every other surface type subtracts, so an outer
                // boundary of 100 with a hole of 15 gives 85, in any order.
                if (surface.GetSurfaceType() == QuadriSurfaceType.QSURFACE_OUTER_BOUNDARY)
                    area = area + tmpArea;
                else
                    area = area - tmpArea;
            }

            return area;
        }

        // Get Area from FeatureItem
        public static unsafe double GetArea(QuadriFeatureItem featureItem, bool is3D)
        {
            double area = 0;

            GeometryInThread.Waiting(featureItem);
            try
            {
                Lock(featureItem);

                // Computed once before the loop: solid attributes add area only when the feature
                // has no 2D or 3D surface attribute, so a feature with any surface attribute gets
                // nothing from its solids.
                bool bHasSurface = HasSurface(featureItem);

                for (int i = 0; i < featureItem.SpatialAttributes.Count; i++)
                {
                    QuadriBaseSpatialAttribute attribute = featureItem.SpatialAttributes.GetAttributeAt(i);
                    System.Type type = attribute.GetType();
                    if (type == (typeof(QuadriSurface2DAttribute)))
                    {
                        QuadriSurface2DAttribute surfaceAttribute = attribute as QuadriSurface2DAttribute;
                        // Patches take precedence; surfaces are measured only when the attribute
                        // has no patches, so one attribute never contributes both.
                        if (surfaceAttribute.Patches.Count > 0)
                            area = area + GetArea(surfaceAttribute.Patches, is3D);
                        else
                            area = area + GetArea(surfaceAttribute.Surfaces, is3D);
                    }
                    else
                    if (type == (typeof(QuadriSurface3DAttribute)))
                    {
                        QuadriSurface3DAttribute surfaceAttribute = attribute as QuadriSurface3DAttribute;
                        if (surfaceAttribute.Patches.Count > 0)
                            area = area + GetArea(surfaceAttribute.Patches, is3D);
                        else
                            area = area + GetArea(surfaceAttribute.Surfaces, is3D);
                    }
                    else
                    if (type == typeof(QuadriSolidAttribute) && (!bHasSurface))
                    {
                        //Restore surface from solid
                        ITinSurface* pTinSurface = RestoreTinSurfaceFromCorridorSolid(featureItem, true);
                        // The restore works on the whole feature, not on this attribute, so its
                        // top surface is rebuilt and added once for each solid attribute found.
                        if (is3D)
                            area = area + ModuleCommon.Interop.Interop_GetSurfaceArea3D(pTinSurface);
                        else
                            area = area + ModuleCommon.Interop.Interop_GetSurfaceArea(pTinSurface);
                        // The restored surface is freed here right after it is measured.
                        ITinSurface.Free(pTinSurface);
                    }
                }
            }
            finally
            {
                Unlock(featureItem);
            }

            return area;
        }

        protected static double GetLength(QuadriDesignCurve designCurve, bool is3D)
        {
            double length = 0;
            if (!is3D)
                length = designCurve.Get2DLength();
            else
                length = designCurve.Get3DLength();

            return length;
        }

        protected static double GetLength(QuadriCurveSet curves, bool is3D)
        {
            double length = 0;
            if (!is3D)
                length = curves.Get2DLength();
            else
            {
                // Get3DLength returns a nullable value; null counts as a length of 0.
                double? result = curves.Get3DLength();
                if (result != null)
                    length = result.Value;
                else
                    length = 0;
            }

            return length;
        }

        // Get Length from FeatureItem
        public static double GetLength(QuadriFeatureItem featureItem, bool is3D)
        {
            double length = 0;

            GeometryInThread.Waiting(featureItem);
            try
            {
                Lock(featureItem);

                // Only the four curve attribute types add length; surfaces, solids and any other
                // attribute contribute nothing.
                for (int i = 0; i < featureItem.SpatialAttributes.Count; i++)
                {
                    QuadriBaseSpatialAttribute attribute = featureItem.SpatialAttributes.GetAttributeAt(i);
                    System.Type type = attribute.GetType();
                    if (type == (typeof(QuadriCurve2DAttribute)))
                    {
                        QuadriCurve2DAttribute curveAttribute = attribute as QuadriCurve2DAttribute;
                        length = length + GetLength(curveAttribute.Curves, is3D);
                    }
                    else if (type == (typeof(QuadriCurve3DAttribute)))
                    {
                        QuadriCurve3DAttribute curveAttribute = attribute as QuadriCurve3DAttribute;
                        length = length + GetLength(curveAttribute.Curves, is3D);
                    }
                    else if (type == (typeof(QuadriDesignCurve2DAttribute)))
                    {
                        QuadriDesignCurve2DAttribute curveAttribute = attribute as QuadriDesignCurve2DAttribute;
                        length = length + GetLength(curveAttribute.DesignCurve, is3D);
                    }
                    else if (type == (typeof(QuadriDesignCurve3DAttribute)))
                    {
                        QuadriDesignCurve3DAttribute curveAttribute = attribute as QuadriDesignCurve3DAttribute;
                        length = length + GetLength(curveAttribute.DesignCurve, is3D);
                    }
                }
            }
            finally
            {
                Unlock(featureItem);
            }

            return length;
        }

        public static bool HasSurface(QuadriFeatureItem featureItem)
        {
            // Takes no lock itself; GetArea calls it while already holding the item's lock.
            for (int i = 0; i < featureItem.SpatialAttributes.Count; i++)
            {
                QuadriBaseSpatialAttribute attribute = featureItem.SpatialAttributes.GetAttributeAt(i);
                System.Type type = attribute.GetType();
                // Returns at the first 2D or 3D surface attribute, matched by exact type as
                // elsewhere.
                if (type == (typeof(QuadriSurface2DAttribute)))
                {
                    return true;
                }
                else if (type == (typeof(QuadriSurface3DAttribute)))
                {
                    return true;
                }
            }

            return false;
        }

        protected static double FindRefPlaneZ(QuadriFeatureItem featureItem)
        {
            BoundingBox3D bbox3D = featureItem.BoundingBox;
            // Midpoint of the bounding box in Z, e.g. MinPoint.Z 10 and MaxPoint.Z 30 give 20.
            double zMidRef = (bbox3D.MaxPoint.Z + bbox3D.MinPoint.Z) / 2;
            return zMidRef;
        }

        protected static bool IsCurve(SpatialType type)
        {
            // Only the two plain curve types match; every other SpatialType, design curves
            // included, gives false.
            switch (type)
            {
                case SpatialType.Curve:
                case SpatialType.Curve3D:
                    return true;
            }

            return false;
        }

        protected static bool IsDesignCurve(SpatialType type)
        {
            // Only the two design-curve types match; every other SpatialType gives false.
            switch (type)
            {
                case SpatialType.DesignCurve2D:
                case SpatialType.DesignCurve3D:
                    return true;
            }

            return false;
        }

        protected static void Waiting(QuadriBase featureItem)
        {
            // IsEntered is true only when the calling thread already holds the item's lock; Wait
            // then releases it and blocks until another thread pulses the item and the lock is
            // reacquired. A thread not holding the lock passes straight through, and contention
            // with other threads is left to Lock.
            if (Monitor.IsEntered(featureItem))
                Monitor.Wait(featureItem);
        }

        protected static void Lock(QuadriBase featureItem)
        {
            // Blocks until the item's monitor is free; the same thread may enter again.
            Monitor.Enter(featureItem);
        }

        protected static void Unlock(QuadriBase featureItem)
        {
            // Throws SynchronizationLockException if the calling thread does not hold the lock, so
            // every call must pair with an earlier Lock.
            Monitor.Exit(featureItem);
        }
    }
}
