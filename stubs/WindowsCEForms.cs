// Stand-in for Windows CE's Microsoft.WindowsCE.Forms (.NET Compact Framework). SystemAPI imports
// the namespace and uses nothing in it. An empty namespace is known only to the compilation that
// declares it, so NetAPI.csproj compiles this file with SystemAPI.
namespace Microsoft.WindowsCE.Forms
{
}
