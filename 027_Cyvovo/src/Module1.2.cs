using System;

/// <summary>
/// The rest of Module1: the cached square roots its initialisers fill, and the id lists handed to the engine.
/// </summary>
internal partial class Module1
{
    private static double eie;
    private static double eic;
    private static double euy;
    private static double euw;
    private static double eyh;
    private static double eyf;

    /// <summary>
    /// The engine's id conversion set behind the feature id list at <paramref name="featureIdList"/>.
    /// </summary>
    internal static unsafe nvdb.FeatureIdConversionSet* ToFeatureIdConversionSet(IntPtr featureIdList)
    {
        return (nvdb.FeatureIdConversionSet*)featureIdList;
    }

    /// <summary>
    /// The engine's id conversion set behind the net element id list at <paramref name="netElementIdList"/>.
    /// </summary>
    internal static unsafe nvdb.NetElementIdConversionSet* ToNetElementIdConversionSet(IntPtr netElementIdList)
    {
        return (nvdb.NetElementIdConversionSet*)netElementIdList;
    }
}
