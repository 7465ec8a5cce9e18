/*
 * Wraps a solid spatial attribute, building a QuadriSolid from the stored face rings on first
 * access and caching it. SetValue always throws InvalidOperationException.
 */
using System;
using nvdb;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core.Selection;
using Cyvovo.Core.UI.Progress;

namespace Cyvovo.Novapoint.Core
{
    public class QuadriSolidAttribute : QuadriBaseSpatialAttribute
    {
        private QuadriSolid m_Solid;

        public override void SetValue(object value)
        {
            throw new InvalidOperationException();
        }

        /// <summary>
        /// The solid of the attribute: the engine keeps a solid as the rings of its faces, one part of one shell.
        /// </summary>
        public unsafe QuadriSolid Solid
        {
            get
            {
                EnsureNotDisposed();
                if (null == m_Solid)
                {
                    var shell = new System.Collections.Generic.List<double[][][]>();
                    // Each stored ring becomes a face with that one ring, so 6 stored rings give
                    // one shell of 6 single-ring faces.
                    foreach (double[][] face in NativeGeometry)
                    {
                        shell.Add(new[] { face });
                    }
                    var parts = new System.Collections.Generic.List<System.Collections.Generic.List<System.Collections.Generic.List<double[][][]>>>();
                    // With no rings no part is added, which gives a solid of zero parts rather
                    // than one empty shell.
                    if (shell.Count > 0)
                    {
                        parts.Add(new System.Collections.Generic.List<System.Collections.Generic.List<double[][][]>> { shell });
                    }
                    // A new pool holds the native part set built from parts, which is a list of
                    // parts, each a list of shells, each a list of faces.
                    nvdb.ObjectPool* objectPool = nvdb.ObjectPool.Create();
                    m_Solid = new QuadriSolid(Model, Project, objectPool, nvdb.ObjectPool.Allocate<nvdb.SolidPartSet>(objectPool, parts));
                }
                return m_Solid;
            }
        }

        unsafe internal QuadriSolidAttribute(QuadriModel quadriModel, QuadriProjectBase project, nvdb.SpatialAttributeSet* spatialAttributeSet, QuadriBaseSpatialAttribute.EnsureAttributeCurrent ensureAttributeCurrent)
            : base(quadriModel, project, spatialAttributeSet, ensureAttributeCurrent)
        {
        }
    }
}
