/*
 * Hands the Pdf3D render system a new ColorStripe handler on each request, plus one default
 * attributes object that is created with the factory and disposed with it.
 * DefaultDrawingAttributes returns that same instance every time.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Cyvovo.Core.UI.ObjectRenderSystem;

namespace Cyvovo.Novapoint.Core.PresentAs.Pdf3D;

public class Pdf3DColorStripeRenderHandlerFactory : IRenderHandlerFactory, IDisposable
{
	/// <summary>
	/// The field is protected, so a subclass may replace it. Dispose does not clear it, so after
	/// Dispose it still refers to the disposed object.
	/// </summary>
	protected Cyvovo.Novapoint.Core.UI.ColorStripeDrawingAttrs m_defAttr;

	/// <summary>
	/// The factory keeps no reference to the handlers it creates, so it never disposes them.
	/// </summary>
	public virtual IRenderHandler CreateRenderHandler()
	{
		return new Pdf3DColorStripeRenderHandler();
	}

	public virtual string RenderHandlerType
	{
		get
		{
			return "ColorStripe";
		}
	}

	public virtual string RenderHandlerDescription
	{
		get
		{
			return "Default ColorStripe Render Handler for Pdf3D";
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
		// Both branches end in ReleaseDefaultAttributes, so the attributes are disposed whether
		// disposing is true or false.
		if (disposing)
		{
			DisposeDefaultAttributes();
			return;
		}
		ReleaseDefaultAttributes();
	}

	public Pdf3DColorStripeRenderHandlerFactory()
	{
		m_defAttr = new Cyvovo.Novapoint.Core.UI.ColorStripeDrawingAttrs();
	}

	void ReleaseDefaultAttributes()
	{
		Cyvovo.Novapoint.Core.UI.ColorStripeDrawingAttrs defAttr = m_defAttr;
		// This null check covers a subclass that has set the protected field to null.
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
		// Dispose(true) has already released the attributes, so the runtime is told that no
		// finalizer run is needed.
		GC.SuppressFinalize(this);
	}
}
