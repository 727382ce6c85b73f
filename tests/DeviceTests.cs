/*
 * Checks that a device's chips match serial numbers by prefix, and that device names match only up
 * to a null character. Null input gives false in both checks, and so does an empty device name.
 */
using APSCommonUtils.Interfaces;
using Xunit;

namespace APSCommonUtils.Tests
{
    public class DeviceTests
    {
        [Fact]
        public void DeviceInfoMatchesChipSerialNumbersByPrefix()
        {
            var device = new DEVICE_INFO();
            device.GetChip(ChipType.USB).SerialNumber = "FT12345A";
            device.GetChip(ChipType.SPI).SerialNumber = "FT12345B";

            // The two GetChip calls with different chip types each added one chip.
            Assert.Equal(2, device.ChipList.Count);
            Assert.True(device.ContainsSerialNumber("FT12345B"));
            // "FT123" is a prefix of both serial numbers, so a partial serial number is enough for
            // a match.
            Assert.True(device.ContainsSerialNumber("FT123"));
            Assert.False(device.ContainsSerialNumber("FT99999"));
            Assert.False(device.ContainsSerialNumber(null));
        }

        [Fact]
        public void DeviceExistsComparesNamesUpToTheNullCharacter()
        {
            // Whatever follows the null character, even a control character, is ignored when names
            // are compared.
            var devices = new[] { "APS Device A\0\u0001junk", "APS Device B" };

            Assert.True(devices.APSDeviceExists("APS Device A"));
            Assert.False(devices.APSDeviceExists("APS Device C"));
            Assert.False(devices.APSDeviceExists(null));
            Assert.False(devices.APSDeviceExists(""));
        }
    }
}
