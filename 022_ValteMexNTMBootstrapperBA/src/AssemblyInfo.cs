using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using ValteMex.NTM.BootstrapperBA;

// Names the class that the engine's host creates as this bundle's bootstrapper application.
[assembly: BootstrapperApplication(typeof(BootstrapperBa))]
