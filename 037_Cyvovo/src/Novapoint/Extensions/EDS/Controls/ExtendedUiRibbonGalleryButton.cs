/*
 * Ribbon gallery button that passes text and id to its base and adds a settable integer Index.
 */
using System;

using Cyvovo.Core.UI;

namespace Cyvovo.Novapoint.Extensions.EDS.Controls
{
    internal class ExtendedUiRibbonGalleryButton : UiRibbonGalleryButton
    {
        public ExtendedUiRibbonGalleryButton(String text, String id): base(text,id){}

        public int Index { get; set; }
    }
}
