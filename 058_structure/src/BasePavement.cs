/*
 * Wraps a pointer to a native pavement element and presents it to the reference-line editor
 * through IRefLineEditorObject. Start and end chainage, name and description are mapped onto
 * existing accessors. It also links a curb stone, sets the road connection surface and translates
 * the managed rotation type into the native one. The Native property lets callers replace the
 * wrapped pointer.
 */
using System;
using System.Runtime.InteropServices;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
	public partial class BasePavement : IRefLineEditorObject, IDisposable
	{
		protected bool m_disposed;

		protected bool m_bdeleteUnmanaged;

		protected unsafe CBasePavement* m_native;

		public unsafe BasePavement(CBasePavement* pav)
		{
			m_native = pav;
			m_bdeleteUnmanaged = false;
			m_disposed = false;
		}

		private void DisposeManaged()
		{
			WDispose(false);
		}

		public void WDispose()
		{
			WDispose(true);
			GC.SuppressFinalize(this);
		}

		public void DoNotFreeUnmanagedResources()
		{
			m_bdeleteUnmanaged = false;
		}

		public void FreeUnmanagedResources()
		{
			m_bdeleteUnmanaged = true;
		}

		/// <summary>
		/// A null curb clears the link with a null pointer; otherwise the pointer returned by the
		/// curb's GetNative is passed.
		/// </summary>
		public virtual unsafe void SetCurbStone(BaseCurbStone curb)
		{
			if (curb == null)
			{
				Module1.kqp(m_native, null);
			}
			else
			{
				Module1.kqp(m_native, curb.GetNative());
			}
		}

		public unsafe void SetRoadConnectionSurfaceNo(double roadSurfaceNo)
		{
			Module1.kqn(m_native, roadSurfaceNo);
		}

		/// <summary>
		/// AUTOMATIC and FIXVALUE both become the native FIXVALUE, and any unlisted value falls
		/// back to FIXVALUE_TUNNELROTATION. So after SetRotationType(TYPE_INCLINATION_AUTOMATIC),
		/// GetRotationType returns the int of the native FIXVALUE, not of AUTOMATIC.
		/// </summary>
		public unsafe void SetRotationType(PavementRotationTypes.PavementRotationType_e type)
		{
			switch (type)
			{
			case PavementRotationTypes.PavementRotationType_e.TYPE_INCLINATION_AUTOMATIC:
			case PavementRotationTypes.PavementRotationType_e.TYPE_INCLINATION_FIXVALUE:
				Module1.kqg(m_native, CBasePavement.RotationTypes.BASE_PAVEMENT_ROTATION_TYPE_INCLINATION_FIXVALUE);
				break;
			case PavementRotationTypes.PavementRotationType_e.TYPE_INCLINATION_TUNNELROTATION:
				Module1.kqg(m_native, CBasePavement.RotationTypes.BASE_PAVEMENT_ROTATION_TYPE_INCLINATION_FIXVALUE_TUNNELROTATION);
				break;
			case PavementRotationTypes.PavementRotationType_e.TYPE_INCLINATION_ROADSURFACEPOINTS:
				Module1.kqg(m_native, CBasePavement.RotationTypes.BASE_PAVEMENT_ROTATION_TYPE_INCLINATION_ROADSURFACEPOINTS);
				break;
			default:
				Module1.kqg(m_native, CBasePavement.RotationTypes.BASE_PAVEMENT_ROTATION_TYPE_INCLINATION_FIXVALUE_TUNNELROTATION);
				break;
			}
		}

		/// <summary>
		/// Returns the native enum as an int, which need not match the numbers of the managed
		/// PavementRotationType_e.
		/// </summary>
		public unsafe int GetRotationType()
		{
			return (int)Module1.kqh(m_native);
		}

		public unsafe void MonitorPolyLines()
		{
			Module1.kpq((CStructureElement*)m_native);
		}

		public unsafe CBasePavement* Native
		{
			get
			{
				return m_native;
			}
			// Only the pointer changes; the previous one is neither freed nor disposed here.
			set
			{
				m_native = value;
			}
		}

		public virtual int Type => 0;

		/// <summary>
		/// The element's number on its reference line, given by the line when it lists its elements.
		/// </summary>
		public unsafe long ID
		{
		    // Read as an int from the record's ID field and widened to long.
		    get { return CyvoVo.Novapoint.DomainSupport.Structure.NativeRecord.Get<int>(m_native, "ID"); }
		}

		public double StartChainage
		{
		    get { return GetFromChainage(); }
		    set { SetFromChainage(value); }
		}

		public double EndChainage
		{
		    get { return GetToChainage(); }
		    set { SetToChainage(value); }
		}

		public virtual string CrucialParameters
		{
		    // the base kinds signal and require nothing of the others: no crucial parameters.
		    get { return string.Empty; }
			set
			{
			}
		}

		public virtual string Description
		{
		    get { return GetElementDescription(); }
			// The setter discards the value, and the getter always reads GetElementDescription.
			set
			{
			}
		}

		public virtual string Name
		{
		    get { return GetName(); }
			// The setter discards the value, and the getter always reads GetName.
			set
			{
			}
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				DisposeManaged();
			}
		}

		public void Dispose()
		{
			Dispose(disposing: true);
			GC.SuppressFinalize(this);
		}
	}
}
