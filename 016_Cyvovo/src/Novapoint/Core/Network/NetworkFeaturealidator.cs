/*
 * Stores validation options, namely two flags, an unmanaged time-extent pointer and a growing list
 * of file paths, and sends both disposal paths through ReleaseResources.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Cyvovo.Core;

namespace Cyvovo.Novapoint.Core.Network
{
	public partial class NetworkFeaturealidator : IDisposable
	{
		private unsafe TimeExtent* m_TimeExtentFilter;

		private bool m_TreatErrorsAsWarnings = false;

		/// <summary>
		/// Defaults to true, so the property reads true until a caller sets it.
		/// </summary>
		private bool m_ValidateModifedObjOnly = true;

		/// <summary>
		/// Paths are appended in call order and duplicates are kept.
		/// </summary>
		private List<string> m_validationFiles = new List<string>();

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
		{
			// Both branches call ReleaseResources, so the flag does not change what is released.
			if (A_0)
			{
				ReleaseResources();
				return;
			}
			ReleaseResources();
		}

		public NetworkFeaturealidator()
		{
		}

		private void ReleaseResources()
		{
			tfz();
		}

		public bool TreatErrorsAsWarnings
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return m_TreatErrorsAsWarnings;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				m_TreatErrorsAsWarnings = value;
			}
		}

		public bool ValidateModifedObjOnly
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return m_ValidateModifedObjOnly;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				m_ValidateModifedObjOnly = value;
			}
		}

		public void AddValidationFile(string file)
		{
			m_validationFiles.Add(file);
		}

		public void AddValidationFiles(IEnumerable<string> files)
		{
			m_validationFiles.AddRange(files);
		}

		public void Dispose()
		{
			Dispose(true);
			// Stops the runtime from finalizing this object after explicit disposal.
			GC.SuppressFinalize(this);
		}
	}
}
