using System.Runtime.InteropServices;

namespace Cyvovo.Novapoint.Core
{
	/// <summary>
	/// A QuadriSolid holds information about a volume. A volume consists of surfaces with closed boundaries and a set of curves
	/// </summary>
	public class QuadriSolid : QuadriBaseSet
	{
		#region Data members
		private QuadriDesignCurve m_designCurve;
		private QuadriCurveSet m_curves;
		#endregion //Data members		

		#region Private functions
		// Finalize and dispose
		private void Quadri_Solid()
		{
		}
		#endregion

		#region Internal functions
		#endregion

		#region Public functions
		/// <summary>
		/// The kind of the solid: the engine keeps a solid as the surfaces that bound it.
		/// </summary>
		public QuadriSolidType GetSolidType()
		{
			EnsureNotDisposed();
			return QuadriSolidType.Surface;
		}

		/// <summary>The number of parts of the solid.</summary>
		public int GetSolidPartCount()
		{
			return Count;
		}

		/// <summary>The number of shells of a part.</summary>
		public unsafe int GetShellCount(int solidPartIndex)
		{
			EnsureNotDisposed();
			return ((System.Collections.IList)nvdb.NativeStore.Get<System.Collections.IList>(NativeSet)[solidPartIndex]).Count;
		}

		/// <summary>The surfaces of a shell of a part.</summary>
		public unsafe QuadriSurfaceSet GetSurfaceAt(int solidPartIndex, int shellIndex)
		{
			EnsureNotDisposed();
			var shells = (System.Collections.Generic.List<System.Collections.Generic.List<double[][][]>>)nvdb.NativeStore.Get<System.Collections.IList>(NativeSet)[solidPartIndex];
			return QuadriSurfaceSet.Create(Model, Project, shells[shellIndex].ToArray());
		}
		#endregion

		#region Properties
		#endregion

		#region Internal constructor/destructor
		// Constructor
		internal unsafe QuadriSolid(QuadriModel quadriModel, QuadriProjectBase project, nvdb.ObjectPool* objectPool, nvdb.SolidPartSet* solidPartSet)
			: base(quadriModel, project, objectPool, (nvdb.GenericSet*)solidPartSet)
		{
		}

		/// <summary>
		/// Reads back as the solid part set that the constructor passed in as a generic set. The
		/// disposed check comes first.
		/// </summary>
		internal unsafe nvdb.SolidPartSet* NativeSolidPartSet
		{
			get
			{
				EnsureNotDisposed();
				return (nvdb.SolidPartSet*)this.NativeSet;
			}
		}

		/// <summary>
		/// Release the resources held by this object
		/// </summary>
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Own cleanup runs inside try so that base.Dispose(true) still runs if it throws. The
			// finalizer path only calls the base.
			if (disposing)
			{
				try
				{
					this.Quadri_Solid();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
				base.Dispose(false);
		}
		#endregion

		#region Public constructor
		#endregion
	}
}
