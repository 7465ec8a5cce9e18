/*
 * Defines a settable cancellation flag. Two CancelRendering objects are equal when their
 * IsCanceled values match, and the default subclass keeps the flag in a plain field.
 */
namespace Cyvovo.Core.UI.ObjectRenderSystem
{
  public abstract class CancelRendering {
    public abstract bool IsCanceled {
      get;
      set;
    }
    public override bool Equals(object obj) {
      CancelRendering c = obj as CancelRendering;
      return c != null && IsCanceled == c.IsCanceled;
    }
    public override int GetHashCode() {
      return base.GetHashCode();
    }
  }


  public class DefaultCancelRenderingImpl : CancelRendering {
    private bool m_IsCanceled;
    public override bool IsCanceled {
      get { return m_IsCanceled; }
      set { m_IsCanceled = value; }
    }
  }
}
