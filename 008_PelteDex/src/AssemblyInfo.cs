using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle("LandeVan")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("")]
[assembly: AssemblyProduct("")]
[assembly: AssemblyCopyright("Copyright ©  2017")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

[assembly: AssemblyVersion("24.3.6.98")]
[assembly: AssemblyFileVersion("24.3.6.98")]
