/*
 * Holds user choices for a 3D PDF export: background color, whether the source is a 3D window,
 * output file name and an optional 2D boundary polygon. The color and the 3D flag can come from a
 * window, whose type name picks the settings source, or directly from a task tag. The boundary is
 * built from a copy of a line's points, and the render target hands it to the occlusion filter.
 */
using System;
using System.Runtime.InteropServices;
using Cyvovo.Core.Math;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core.UI.OSG;
namespace Cyvovo.Novapoint.Core.PresentAs.Pdf3D;
public class PresentAsPdf3DOptions
{
	private Polygon2D m_boundary;

	private bool m_is3dWindow;

	private global::System.Drawing.Color m_bgColor;

	private string m_saveFileName;

	public bool Is3dWindow
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			return m_is3dWindow;
		}
		[param: MarshalAs(UnmanagedType.U1)]
		set
		{
			m_is3dWindow = value;
		}
	}

	public global::System.Drawing.Color BgColor
	{
		get
		{
			return m_bgColor;
		}
		set
		{
			m_bgColor = value;
		}
	}

	public string SaveFileName
	{
		get
		{
			return m_saveFileName;
		}
		set
		{
			m_saveFileName = value;
		}
	}

	/// <summary>
	/// The boundary is left as it is.
	/// </summary>
	public void Reset()
	{
		m_bgColor = global::System.Drawing.Color.White;
		Is3dWindow = true;
		m_saveFileName = string.Empty;
	}

	public void SetBoundary(LineString2D line)
	{
		IDisposable disposable;
		// The old polygon is disposed when it supports IDisposable. A null line just clears the
		// boundary.
		if ((object)m_boundary != null)
		{
			disposable = m_boundary as IDisposable;
			disposable?.Dispose();
			m_boundary = null;
		}
		if ((object)line != null)
		{
			m_boundary = new Polygon2D();
			foreach (Point2D point in line)
			{
				// New points are built, so the stored boundary keeps its own point objects rather
				// than those of the line.
				Point2D copy = new Point2D(point.X, point.Y);
				m_boundary.Add(copy);
			}
		}
	}

	public Polygon2D GetBoundary()
	{
		return m_boundary;
	}

	public void SetBgColorFromWindow(GraphicalWindow wnd)
	{
		string name = wnd.GetType().Name;
		// "2D" is tested first, so a name containing both goes to plan settings. A name with
		// neither takes the control's BackColor and leaves Is3dWindow unchanged.
		if (name.IndexOf("2D") >= 0)
		{
			SetBgColorFromTaskTag("PLAN_PRESENTATION");
		}
		else if (name.IndexOf("3D") >= 0)
		{
			SetBgColorFromTaskTag("3D_PRESENTATION");
		}
		else
		{
			m_bgColor = ((global::System.Windows.Forms.Control)wnd).BackColor;
		}
	}

	public void SetBgColorFromTaskTag(string taskTag)
	{
		// Any other tag changes nothing.
		if ("PLAN_PRESENTATION" == taskTag)
		{
			m_bgColor = OSGPlanWindowSettings.Default.BackgroundColor;
			Is3dWindow = false;
		}
		else if ("3D_PRESENTATION" == taskTag)
		{
			m_bgColor = OsgWindow3DSettings.Default.BackgroundColor;
			Is3dWindow = true;
		}
	}
}
