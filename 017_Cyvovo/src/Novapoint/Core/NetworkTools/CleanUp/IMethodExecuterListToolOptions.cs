/*
 * Options contract exposing a settable list of MethodExecuter objects plus read-only
 * MethodExecuterFactory and FeatureQueryToolOptions values.
 */
using System.Collections.Generic;
using Cyvovo.Novapoint.Core.Tools;

namespace Cyvovo.Novapoint.Core.NetworkTools.CleanUp
{
    public interface IMethodExecuterListToolOptions
    {
        List<MethodExecuter> MethodExecuters { get; set; }
        MethodExecuterFactory Factory { get; }
        FeatureQueryToolOptions FeatureQueryOptions { get; }
    }
}
