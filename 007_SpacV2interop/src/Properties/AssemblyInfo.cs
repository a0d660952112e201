using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("SpacV2interop")]
[assembly: AssemblyDescription("COM access to an installed SPAC V2")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
[assembly: ComVisible(true)]
[assembly: Guid("5B0E7C44-2D1A-4F0B-9C35-7A1E6D2F8B90")]
