/*
 * Supplies shared square-root constants, a project factory that fills the type registry before
 * creating the project, and an assembly-resolve handler that maps a requested name to a DLL under
 * the Binaries folder.
 */
using System;
using System.IO;
using System.Reflection;

internal static unsafe partial class TestModule
{
    internal static readonly double Sqrt2 = Math.Sqrt(2d);
    /// <summary>
    /// Static fields initialize in textual order, so this must stay below Sqrt2 or it would divide
    /// by zero.
    /// </summary>
    internal static readonly double InverseSqrt2 = 1d / Sqrt2;

    internal static nvdb.Project* createNonPersistentProject(QuadriModelBuilder.DataSetBuilder* dsb, QuadriModelBuilder.TypeRegistryBuilder* trb, NativeInterop.NativeString* producer, NativeInterop.NativeString* owner)
    {
        BuildTypeRegistry(trb, producer, owner);
        return createNonPersistentProject(dsb, producer, owner);
    }

    // Loads referenced assemblies from the "Binaries" folder below the deployment directory.
    internal static Assembly ResolveAssembly(object sender, ResolveEventArgs args)
    {
        var deploymentDir = Environment.GetEnvironmentVariable("BinariesDeployment", EnvironmentVariableTarget.Process);

        // Uses plain concatenation, unlike the Path.Combine below, so the variable's value must
        // end with a separator.
        if (args.Name.Contains("log4net"))
            return Assembly.LoadFile(string.Concat(deploymentDir, "Binaries\\log4net.dll"));

        string fileName;
        var commaIndex = args.Name.IndexOf(',');
        if (commaIndex > 0)
            fileName = string.Concat(args.Name.Substring(0, commaIndex), ".dll");
        else
            fileName = string.Concat(args.Name, ".dll");

        var path = Path.Combine(deploymentDir, "Binaries", fileName);
        if (File.Exists(path))
            return Assembly.LoadFile(path);

        // Null tells the runtime this handler could not resolve the assembly.
        return null;
    }
}
