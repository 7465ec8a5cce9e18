using System;
using System.Runtime.InteropServices;

namespace Cyvovo.Novapoint.Core
{
	/// <summary>
	/// The QuadriBaseLocationalAttribute class is the base object of all locational attributes related to QuadriModels.
	/// </summary>
	public abstract partial class QuadriBaseLocationalAttribute : QuadriBase
	{
		#region Delegates
		/// <summary>
		/// The callback gets the address of the native set pointer, so it can write a different set
		/// pointer back.
		/// </summary>
		internal unsafe delegate void EnsureLocationalAttributeCurrent(QuadriBaseLocationalAttribute sender, nvdb.LocationalAttributeSet** locationalAttributeSet);
		#endregion

		#region Data members
		// Quadri
		private protected EnsureLocationalAttributeCurrent m_EnsureLocationalAttributeCurrent;
		private QuadriLocationalAttributeType m_QuadriLocationalAttributeType;
		private int m_IndexInSet;
		#endregion //Data members

		#region Private functions
		// Finalize and dispose
		private void Quadri_LocationalAttribute()
		{
			// Skipped once disposed, so the owned type is never disposed twice.
			if (!this.IsDisposed())
			{
				// Resources, freed when the dispose is executed
				QuadriLocationalAttributeType quadriLocationalAttributeType = this.m_QuadriLocationalAttributeType;
				// The type object is created by this attribute's constructor and owned by it. It
				// is disposed here and then cleared.
				if (null != quadriLocationalAttributeType)
				{
					((IDisposable)quadriLocationalAttributeType).Dispose();
					this.m_QuadriLocationalAttributeType = null;
				}
				// Get rid of managed resources
				this.m_EnsureLocationalAttributeCurrent = null;
			}
		}
		#endregion

		#region Internal functions
		#endregion

		#region Public functions
		/// <summary>
		/// Get the LocationalAttributeType of this LocationalAttribute
		/// </summary>
		public QuadriLocationalAttributeType LocationalAttributeType
		{
			get
			{
				this.EnsureNotDisposed();
				return this.m_QuadriLocationalAttributeType;
			}
		}

		/// <summary>
		/// Get the ID of the LocationalAttributeType this LocationalAttribute is part of
		/// </summary>
		/// <returns>the ID</returns>
		public int GetId()
		{
			this.EnsureNotDisposed();
			// The type is cleared only during dispose. That is why the disposed check comes before
			// this dereference.
			return this.m_QuadriLocationalAttributeType.Id;
		}


		/// <summary>
		/// Get the attribute value
		/// </summary>
		public abstract object GetValue();
		/// <summary>
		/// Set the attribute value to the input value
		/// </summary>
		/// <param name="value"></param>
		public abstract void SetValue(object value);

		/// <summary>
		/// Check if this instance of QuadriLocationalAttribute matches with another one
		/// </summary>
		/// <param name="other">the other QuadriLocationalAttribute</param>
		/// <returns>true when they are like eachother</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public abstract bool Equals(QuadriBaseLocationalAttribute other);

		/// <summary>
		/// Check if the value for this locAtt is locked and if the value may be edited
		/// </summary>
		/// <returns>true if the value is locked otherwise false</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public abstract bool IsInLockSection();
		#endregion

		#region Overrides
		#endregion

		#region Internal constructor/destructor

		/// <summary>
		/// Create a new LocationalAttribute object
		/// </summary>
		/// <param name="quadriModel">the QuadriModel object that will own this new object</param>
		/// <param name="project">the project that will own this new object</param>
		/// <param name="locationalAttributeSet">the native locational attribute set</param>
		/// <param name="ensureLocationalAttributeCurrent">callback that keeps the native set current</param>
		internal unsafe QuadriBaseLocationalAttribute(QuadriModel quadriModel, QuadriProjectBase project, nvdb.LocationalAttributeSet* locationalAttributeSet, EnsureLocationalAttributeCurrent ensureLocationalAttributeCurrent)
			: base(quadriModel, project)
		{
			// Set variables
			this.m_EnsureLocationalAttributeCurrent = ensureLocationalAttributeCurrent;
			this.AttachNative(locationalAttributeSet);

			this.m_QuadriLocationalAttributeType = null;

			// isOk becomes true only after the type object is created. If the creation throws, the
			// base is disposed before the exception leaves the constructor, so a half-built object
			// does not keep base resources.
			bool isOk = false;
			try
			{
				this.m_QuadriLocationalAttributeType = new QuadriLocationalAttributeType(quadriModel, project, locationalAttributeSet);

				isOk = true;
			}
			finally
			{
				if (!isOk)
					base.Dispose(true);
			}
		}
		/// <summary>
		/// Release the resources held by this object
		/// </summary>
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Own cleanup runs inside try so that base.Dispose(true) still runs if it throws. The
			// finalizer path (false) skips the managed objects.
			if (disposing)
			{
				try
				{
					// Call free function
					this.Quadri_LocationalAttribute();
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
		public override string ToString()
		{
			// A null value gives an empty string.
			object value = GetValue();
			if (null != value)
				return value.ToString();
			return "";
		}
		#endregion
	}
}
