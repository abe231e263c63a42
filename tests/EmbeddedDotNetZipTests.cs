using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace VpnDownloader.Tests
{
    public class EmbeddedDotNetZipTests
    {
        [Fact]
        public void ExeCarriesDotNetZipForAssemblyResolve()
        {
            // The exe must be copied beside the test binaries.
            var exe = Assembly.LoadFrom(Path.Combine(AppContext.BaseDirectory, "VpnDownloader.exe"));
            using (var resource = exe.GetManifestResourceStream("VpnDownloader.DotNetZip.dll"))
            {
                Assert.NotNull(resource);
                var assembly = new byte[resource.Length];
                resource.ReadExactly(assembly);
                // Loading the bytes proves the resource is a working assembly, not merely present.
                Assert.NotNull(Assembly.Load(assembly).GetType("Ionic.Zip.ZipFile"));
            }
        }
    }
}
