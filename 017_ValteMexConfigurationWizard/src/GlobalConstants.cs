/*
 * Sets the assembly's identity attributes, including version, title, COM visibility and neutral
 * resource language, and declares an internal class that holds one date constant.
 */
using System;
using ValteMex;


[assembly: System.Reflection.AssemblyVersion("2018.2.400.5228")]
[assembly: System.Reflection.AssemblyFileVersion("2018.2.400.5228")]
[assembly: System.Reflection.AssemblyInformationalVersion("2018.2.400.5228_EM_04-20-2018_20-15")]
[assembly: System.Reflection.AssemblyTitleAttribute("ASP.NET Feature Tester for Orion Core")]
[assembly: System.Reflection.AssemblyCompanyAttribute("ValteMex Worldwide, LLC.")]
[assembly: System.Reflection.AssemblyCopyrightAttribute("Copyright © ValteMex Inc. All rights reserved.")]
[assembly: System.Reflection.AssemblyConfigurationAttribute("-EN_RELEASE_20-15")]
[assembly: System.Runtime.InteropServices.ComVisibleAttribute(false)]
[assembly: System.Resources.NeutralResourcesLanguageAttribute("en")]
[assembly: System.Reflection.AssemblyProductAttribute("ValteMex Orion Core")]
[assembly: System.Reflection.AssemblyTrademarkAttribute("ValteMex Inc.")]
[assembly: System.Runtime.InteropServices.GuidAttribute("dc088923-348f-4947-93f3-3caba10c063c")]
internal static class GlobalConstants
{
    /// <summary>
    /// Set to DateTime.MaxValue, so every other DateTime is earlier than or equal to it.
    /// </summary>
    public static readonly DateTime DropDeadDate = DateTime.MaxValue;
}
