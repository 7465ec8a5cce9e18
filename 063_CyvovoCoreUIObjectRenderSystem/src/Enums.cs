/*
 * Defines the kinds of drawing area and the string constants used as element and attribute names
 * when drawing rules are read from or written to XML.
 */
using System;

namespace Cyvovo.Core.UI.ObjectRenderSystem
{
/// <summary>
/// The values are set explicitly to 0 and 1, so they stay fixed even if members are reordered.
/// </summary>
public enum DrawingAreaType
{
    Window = 0,
    Bitmap = 1
}

public static class DrawingRuleXmlTags
{
    public const string NAMESPACE_DRAWINGRULETREE = "Cyvovo.Core.UI.ObjectRenderSystem";
    public const string TAG_RENDERHANDLER = "RenderHandler";
    public const string TAG_COLOR = "Color";
    public const string TAG_GEOMETRYTOUSE = "GeometryToUse";
    public const string TAG_PATTERN = "Pattern";
    /// <summary>
    /// This text must match the private TAG_SPATIALATTRIBUTESTOUSE constant in
    /// SpatialAttributesToUse, so change both together.
    /// </summary>
    public const string TAG_SPATIALATTRIBUTESTOUSE = "SpatialAttributesToUse";
    public const string TAG_MATERIAL = "Material";

    public const string TAG_ATTRIBUTE_CLASSID = "ClassID";
    public const string TAG_ATTRIBUTE_DRAWORDER = "DrawOrder";
    public const string TAG_ATTRIBUTE_TARGET = "Target";
    public const string TAG_ATTRIBUTE_SYSTEMNODE = "SystemNode";
    public const string TAG_ATTRIBUTE_ENABLED = "Enabled";
    public const string TAG_ATTRIBUTE_TYPE = "Type";
    /// <summary>
    /// R, G, B and A are the attribute names for the four colour components.
    /// </summary>
    public const string TAG_ATTRIBUTE_R = "R";
    public const string TAG_ATTRIBUTE_G = "G";
    public const string TAG_ATTRIBUTE_B = "B";
    public const string TAG_ATTRIBUTE_A = "A";
    public const string TAG_ATTRIBUTE_NODE_COLOR = "NodeColor";
}

}
