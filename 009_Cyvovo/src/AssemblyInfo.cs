using System.Reflection;

// During development:
// When deploying the solution to other customers update the version number to,
// 19.1.* and only the major and minor version should go up. The revision and build number is
// set by the framework during build time (development) and this ensures that the projects always
// has a version number larger than its precursor during development
//
[assembly: AssemblyVersion("22.0.*")]

// This attribute is used to warn 3rd party developers about
// assembly changes i.e. other assignies needs to update their Reference(s) to this assembly
// when deploying a new version of this project assembly, if needed
//
[assembly: AssemblyInformationalVersion("23.1.2")]

// Default informations
[assembly: AssemblyDescription("Contains all of the components needed for the Conversion File User Interface.")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]
[assembly: AssemblyProduct("Novapoint")]
