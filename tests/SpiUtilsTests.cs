/*
 * Checks that GetFlashId reads the platform-to-flash mapping from FlashChipsMappingFile.xml beside
 * the assembly. The test moves the shipped file aside, checks the failure when the file is
 * missing, writes a one-entry mapping, and restores the original in finally.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Xunit;

namespace APSCommonUtils.Tests
{
    public class SpiUtilsTests
    {
        [Fact]
        public void FlashIdComesFromTheMappingFileBesideTheAssembly()
        {
            var path = Path.Combine(Path.GetDirectoryName(typeof(SpiUtils).Assembly.Location), "FlashChipsMappingFile.xml");
            var shipped = path + ".shipped";
            File.Move(path, shipped);
            try
            {
                // A missing mapping file comes out as an ArgumentNullException that holds the
                // FileNotFoundException as its inner exception.
                var missing = Assert.Throws<ArgumentNullException>(() => SpiUtils.GetFlashId("Me9"));
                Assert.IsType<FileNotFoundException>(missing.InnerException);

                var mapping = new MappingCollection { new PlatformToFlashMap { PlatformVersion = "Me9", FlashId = 0x00EF4018 } };
                using (var stream = File.Create(path))
                {
                    new XmlSerializer(typeof(MappingCollection)).Serialize(stream, mapping);
                }

                Assert.Equal(0x00EF4018u, SpiUtils.GetFlashId("Me9"));
                // A platform that is not in the mapping gives ZERO_CHIP_ID rather than an
                // exception.
                Assert.Equal(SpiUtils.ZERO_CHIP_ID, SpiUtils.GetFlashId("Me12"));
            }
            finally
            {
                // File.Delete does not throw when the file is absent, so the restore still runs if
                // the test failed before writing its own mapping.
                File.Delete(path);
                File.Move(shipped, path);
            }
        }
    }
}
