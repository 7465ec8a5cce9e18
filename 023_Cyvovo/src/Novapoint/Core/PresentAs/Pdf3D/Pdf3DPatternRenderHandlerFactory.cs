/*
 * Produces a fresh Pdf3D pattern render handler for each request, registered under the
 * "PatternStyle" key. It also owns a single PatternStyleDrawingAttrs default that is built in the
 * constructor and handed out by reference. Disposing the factory disposes that default.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Cyvovo.Core.UI.ObjectRenderSystem;

namespace Cyvovo.Novapoint.Core.PresentAs.Pdf3D;

public class Pdf3DPatternRenderHandlerFactory : IRenderHandlerFactory, IDisposable
{
	/// <summary>
	/// Every caller of DefaultDrawingAttributes shares this one instance, and Dispose leaves the
	/// field set.
	/// </summary>
	protected Cyvovo.Novapoint.Core.UI.PatternStyleDrawingAttrs m_defAttr;

	public virtual IRenderHandler CreateRenderHandler()
	{
		return new Pdf3DPatternRenderHandler();
	}

	public virtual string RenderHandlerType
	{
		get
		{
			// This type key differs from the ColorStripe, Solid and Text factories, so each
			// factory can be told apart by it.
			return "PatternStyle";
		}
	}

	public virtual string RenderHandlerDescription
	{
		get
		{
			return "Default Pattern Render Handler for Pdf3D";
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
		// Both paths release the same default attributes; the flag only decides which helper gets
		// there.
		if (disposing)
		{
			DisposeDefaultAttributes();
			return;
		}
		ReleaseDefaultAttributes();
	}

	public Pdf3DPatternRenderHandlerFactory()
	{
		m_defAttr = new Cyvovo.Novapoint.Core.UI.PatternStyleDrawingAttrs();
	}

	void ReleaseDefaultAttributes()
	{
		Cyvovo.Novapoint.Core.UI.PatternStyleDrawingAttrs defAttr = m_defAttr;
		// The local copy is tested for null first, since a subclass can null the protected field.
		if (defAttr != null)
		{
			((IDisposable)defAttr).Dispose();
		}
	}

	void DisposeDefaultAttributes()
	{
		ReleaseDefaultAttributes();
	}

	public void Dispose()
	{
		Dispose(true);
		// This call follows the disposal, so the runtime is told only after the attributes have
		// been released.
		GC.SuppressFinalize(this);
	}
}
