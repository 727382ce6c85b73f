/*
 * Builds a four-command batch of the kind ExecuteCommand receives, sends it through a
 * DataContractSerializer round trip, and prints each command by its concrete type. It then gives a
 * DEVICE_INFO two chip serial numbers and checks a prefix against them. It looks up names in a
 * list of connected devices and prints the flash id mapped to a platform, taken from the first
 * argument or "Me9".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using APSCommonUtils.Interfaces;

namespace APSCommonUtils.Example
{
    /// <summary>
    /// What a client of the APS service does with the library: a command batch as ExecuteCommand
    /// carries it, a device's chips, the connected device names and the flash id of a platform.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            const string apsId = "APS-0001";
            var batch = new List<APSCommand>
            {
                USBCommand.CreateCommand(apsId, APSCommandType.USB, USBOptions.WRITE, 0, new byte[] { 0x01, 0x80 }),
                DelayCommand.CreateCommand(apsId, APSCommandType.DELAY, 100),
                SPICommand.CreateCommand(apsId, APSCommandType.SPI, SPIOptions.Burn, "bios.bin", SpiUtils.FlashChip.FlashChip1, null, null),
                JTAGCommand.CreateCommand(apsId, APSCommandType.JTAG, JTAGOptions.UPDATE_FPGA_VERSION, "fpga.jed")
            };

            // WCF carries ExecuteCommand's parameter through this serializer.
            var serializer = new DataContractSerializer(typeof(List<APSCommand>));
            // The serializer writes into and reads from memory, so the round trip needs no file.
            var stream = new MemoryStream();
            serializer.WriteObject(stream, batch);
            // WriteObject leaves the position at the end of the written data, so without this
            // rewind ReadObject would find nothing to read.
            stream.Position = 0;
            // Each element comes back as its own subclass, USBCommand, DelayCommand and so on, so
            // the type tests below pick out the subclass fields.
            foreach (var command in (List<APSCommand>)serializer.ReadObject(stream))
            {
                Console.Write("{0} {1} {2}: ", command.GetType().Name, command.CommandType, command.APSId);
                // BitConverter.ToString prints the bytes as dash-separated hex, so { 0x01, 0x80 }
                // shows as "01-80".
                if (command is USBCommand usb) Console.WriteLine("{0} args {1}", usb.USBOp, BitConverter.ToString(usb.args));
                if (command is DelayCommand delay) Console.WriteLine("{0} ms", delay.MsDelay);
                if (command is SPICommand spi) Console.WriteLine("{0} {1} on {2}", spi.SpiOp, spi.FileName, spi.FlashChip);
                if (command is JTAGCommand jtag) Console.WriteLine("{0} {1}", jtag.JTAGOp, jtag.FileName);
            }

            var device = new DEVICE_INFO { Alias = "bench" };
            // A GetChip call with a type the device does not yet hold adds a chip: DeviceTests
            // finds two chips after calls for USB and SPI.
            device.GetChip(ChipType.USB).SerialNumber = "FT4A21B0A";
            device.GetChip(ChipType.SPI).SerialNumber = "FT4A21B0B";
            // Matching is by prefix, so "FT4A21" matches both serial numbers set above, while
            // "FT9999" matches neither.
            Console.WriteLine("ContainsSerialNumber(FT4A21): {0}", device.ContainsSerialNumber("FT4A21"));
            Console.WriteLine("ContainsSerialNumber(FT9999): {0}", device.ContainsSerialNumber("FT9999"));

            // The trailing null character on the first name does not stop the match, because names
            // are compared only up to it.
            var connected = new[] { "APS Device A\0", "APS Device B" };
            Console.WriteLine("APSDeviceExists(APS Device A): {0}", connected.APSDeviceExists("APS Device A"));
            Console.WriteLine("APSDeviceExists(APS Device C): {0}", connected.APSDeviceExists("APS Device C"));

            var platform = args.Length > 0 ? args[0] : "Me9";
            // The X8 format pads the id to eight hex digits.
            Console.WriteLine("GetFlashId({0}): 0x{1:X8}", platform, SpiUtils.GetFlashId(platform));
            Console.WriteLine("FlashChipItemName: {0}", SpiUtils.FlashChipItemName);
        }
    }
}
