/*
 * Byte-backed enums that pick the kind of device command and the operation inside it, carried by
 * the command objects sent to the service.
 */
using System;

namespace APSCommonUtils
{
    [Serializable]
    public enum APSCommandType : byte
    {
        /// <summary>
        /// Members take implicit values from zero in listed order, so inserting one shifts the
        /// numbers after it.
        /// </summary>
        USB, SPI, JTAG, DELAY
    }

    [Serializable]
    public enum USBOptions : byte
    {
        READ, WRITE, READ_USER_AREA, WRITE_USER_AREA
    }

    [Serializable]
    public enum SPIOptions : byte
    {
        Erase, IsBlank, Verify, Burn, Dump, OptimizationBurn, WriteReadBytes
    }

    [Serializable]
    public enum JTAGOptions : byte
    {
        UPDATE_FPGA_VERSION
    }
}
