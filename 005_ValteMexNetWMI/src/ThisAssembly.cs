using System;
using System.CodeDom.Compiler;
using System.Reflection;

[GeneratedCode("Nerdbank.GitVersioning.Tasks", "3.5.119.9565")]
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
internal static class ThisAssembly
{
    /// <summary>
    /// The version of the assembly as specified in the AssemblyVersion attribute.
    /// </summary>
    internal const string AssemblyVersion = "2023.2.0.0";

    /// <summary>
    /// The informational version of the assembly as specified in the AssemblyInformationalVersion attribute.
    /// </summary>
    internal const string AssemblyInformationalVersion = "2023.2.1.2035+99d44514ee";

    /// <summary>
    /// The name of the assembly.
    /// </summary>
    internal const string AssemblyName = "ValteMex.Net.WMI";

    internal const string AssemblyFileVersion = "2023.2.1.2035";
    internal const string AssemblyConfiguration = "Release";
    internal const string AssemblyTitle = "ValteMex.Net.WMI";

    /// <summary>
    /// The commit id from which this version was built.
    /// </summary>
    internal const string GitCommitId = "99d44514eecf8384fe192f71f8997a4b8ebb8499";

    /// <summary>
    /// The commit date of the commit from which this version was built.
    /// </summary>
    internal static readonly DateTime GitCommitDate = new DateTime(638197397360000000, DateTimeKind.Utc);

    /// <summary>
    /// A value indicating whether this build represents a public release of the assembly.
    /// </summary>
    internal const bool IsPublicRelease = false;

    /// <summary>
    /// A value indicating whether this build represents a pre-release build.
    /// </summary>
    internal const bool IsPrerelease = false;
    internal const string RootNamespace = "ValteMex.Net.WMI";
}
