// Stands in for Divelements SandRibbon: the option values our ribbon, tool bar and status bar set.
using System;

namespace Divelements.SandRibbon
{
    /// <summary>The state a widget is drawn in.</summary>
    [Flags]
    public enum DrawState { Normal = 0, Hot = 1, Pressed = 2, Disabled = 4, Lit = 8, Raised = 16 }

    /// <summary>Where a label's text sits in its space.</summary>
    public enum Alignment { Left, Center, Right, MiddleCenter }

    /// <summary>Whether a button toggles its Checked state when clicked.</summary>
    public enum AutoToggleType { None, OnClick }

    /// <summary>How a button shows its drop-down part.</summary>
    public enum DropDownStyle { None, Standard, Microsoft, DropDown, Panel, SplitButtonPopup }

    /// <summary>How the items of a strip are placed along it.</summary>
    public enum ItemJustification { None, Near, Center, Far }

    /// <summary>The direction a strip lays out its items in.</summary>
    public enum LayoutDirection { Horizontal, Vertical }

    /// <summary>Why a widget's hot state changed.</summary>
    public enum HotStateChangeType { Mouse, Keyboard }

    /// <summary>How a label places its text against its image or content.</summary>
    public enum TextContentRelation { ImageBeforeText, ImageAboveText, TextAboveImage, TextBeforeContent }

    /// <summary>What can be resized in a popup.</summary>
    public enum PopupResizeType { None, Viewport }

    /// <summary>How a popup appears and disappears.</summary>
    public enum PopupAnimation { None, System, Fade, Slide }

    /// <summary>What happens to the selected tab when an editing context is shown.</summary>
    public enum EditingContextSelectionAction { None, SelectFirstTab }
}
