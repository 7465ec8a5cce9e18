/*
 * Creates Pdf3D Solid render handlers on demand and exposes one SolidDrawingAttrs default, made in
 * the constructor. Dispose(true) and Dispose(false) both release that default.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Cyvovo.Core.UI.ObjectRenderSystem;

namespace Cyvovo.Novapoint.Core.PresentAs.Pdf3D;

public class Pdf3DSolidRenderHandlerFactory : IRenderHandlerFactory, IDisposable
{
	/// <summary>
	/// The factory owns this object, and every caller of DefaultDrawingAttributes gets this same
	/// instance.
	/// </summary>
	protected Cyvovo.Novapoint.Core.UI.SolidDrawingAttrs m_defAttr;

	public virtual IRenderHandler CreateRenderHandler()
	{
		// Each call returns a new handler that the factory does not track.
		return new Pdf3DSolidRenderHandler();
	}

	public virtual string RenderHandlerType
	{
		get
		{
			return "Solid";
		}
	}

	public virtual string RenderHandlerDescription
	{
		get
		{
			return "Default Solid Render Handler for Pdf3D";
		}
	}

	public virtual DrawingAttributes DefaultDrawingAttributes
	{
		get
		{
			return m_defAttr;
		}
	}

	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		// Whatever the flag, the default attributes end up disposed.
		if (disposing)
		{
			DisposeDefaultAttributes();
			return;
		}
		ReleaseDefaultAttributes();
	}

	public Pdf3DSolidRenderHandlerFactory()
	{
		m_defAttr = new Cyvovo.Novapoint.Core.UI.SolidDrawingAttrs();
	}

	void ReleaseDefaultAttributes()
	{
		// The pattern test fails when the field is null or its value is not IDisposable, so
		// Dispose is then skipped without an exception.
		if ((object)m_defAttr is IDisposable disposable)
		{
			disposable.Dispose();
		}
	}

	void DisposeDefaultAttributes()
	{
		ReleaseDefaultAttributes();
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
