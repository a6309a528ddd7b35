// Stand-in detail: lets the RevitToolkit stand-in reach the session behind a UIControlledApplication
// (the real toolkit gets the host's UIApplication by its own means).
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("RevitToolkit")]
