/*
 * Supplies new Pdf3D Text render handlers under the "Text" key and holds one shared
 * TextDrawingAttrs default for the factory's lifetime. Disposing the factory disposes that
 * default.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Cyvovo.Core.UI.ObjectRenderSystem;

namespace Cyvovo.Novapoint.Core.PresentAs.Pdf3D;

public class Pdf3DTextRenderHandlerFactory : IRenderHandlerFactory, IDisposable
{
	/// <summary>
	/// The field is created in the constructor, returned by reference, and not cleared by Dispose.
	/// </summary>
	protected Cyvovo.Novapoint.Core.UI.TextDrawingAttrs m_defAttr;

	public virtual IRenderHandler CreateRenderHandler()
	{
		// The handlers created here are not cached; each request gets its own.
		return new Pdf3DTextRenderHandler();
	}

	public virtual string RenderHandlerType
	{
		get
		{
			return "Text";
		}
	}

	public virtual string RenderHandlerDescription
	{
		get
		{
			return "Default Text Render Handler for Pdf3D";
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
		// Both branches reach ReleaseDefaultAttributes, so disposing true or false has the same
		// effect.
		if (disposing)
		{
			DisposeDefaultAttributes();
			return;
		}
		ReleaseDefaultAttributes();
	}

	public Pdf3DTextRenderHandlerFactory()
	{
		m_defAttr = new Cyvovo.Novapoint.Core.UI.TextDrawingAttrs();
	}

	void ReleaseDefaultAttributes()
	{
		// A null field, or one that does not implement IDisposable, simply skips the Dispose call.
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
