namespace Cyvovo.Core.UI.ObjectRenderSystem
{
/// <summary>
/// What a render traversal is passing when it hands an object to a render handler: the
/// feature itself, or one of the parts drawn for it (symbols, texts, patterns, alignments,
/// paths and face sets). Handlers draw only the kinds they are made for.
/// </summary>
public enum TraversalType
{
    FEATURE_TRAVERSAL,
    GELEMENT_BASE,
    SPECIAL_BASE,
    PATH_OBJECT,
    NON_PATH_OBJECT,
    Symbol,
    Text,
    PatternStyle,
    Alignment,
    flatFaceSet,
    flatTriangleSet
}
}
