// Stands in for Divelements SandGrid: an element that can take the focus (a row or a group heading).
namespace Divelements.SandGrid
{
    /// <summary>A row or group heading: the keyboard focus moves between these in display order.</summary>
    public abstract class FocusableGridElement : GridElement
    {
        /// <summary>The element shown next in the direction, or null at the end.</summary>
        public FocusableGridElement GetNextElement(FocusAdvanceDirection direction)
        {
            var host = Host;
            if (host == null)
                return null;
            var step = direction == FocusAdvanceDirection.Next || direction == FocusAdvanceDirection.Forward ? 1 : -1;
            return host.GetAdjacentElement(this, step);
        }

        /// <summary>Moves the focus and selection to the element shown next in the direction.</summary>
        public void AdvanceFocus(FocusAdvanceDirection direction)
        {
            var next = GetNextElement(direction);
            var host = Host;
            if (next == null || host == null)
                return;
            host.SelectElement(next);
            host.ScrollElementIntoView(next);
        }
    }
}
