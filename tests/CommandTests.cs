/*
 * Checks two shapes that clients rely on. A mixed command batch keeps every subclass and field
 * through the DataContractSerializer that carries ExecuteCommand's parameter. The
 * IFTCWrappersFacade service is described as a duplex contract whose callbacks are one-way.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel.Description;
using APSCommonUtils;
using APSCommonUtils.Interfaces;
using Xunit;

namespace APSCommonUtils.Tests
{
    public class CommandTests
    {
        [Fact]
        public void CommandBatchKeepsEachSubclassThroughTheSerializer()
        {
            // One command of each kind, with every field set to a value other than its default, so
            // a field lost in the round trip fails one of the asserts below.
            var batch = new List<APSCommand>
            {
                USBCommand.CreateCommand("APS1", APSCommandType.USB, USBOptions.WRITE, 0x21, new byte[] { 1, 2 }),
                SPICommand.CreateCommand("APS1", APSCommandType.SPI, SPIOptions.Burn, "image.bin", SpiUtils.FlashChip.FlashChip2, new byte[] { 9 }, new uint[] { 7 }),
                JTAGCommand.CreateCommand("APS1", APSCommandType.JTAG, JTAGOptions.UPDATE_FPGA_VERSION, "fpga.jed"),
                DelayCommand.CreateCommand("APS1", APSCommandType.DELAY, 250)
            };

            var serializer = new DataContractSerializer(typeof(List<APSCommand>));
            var stream = new MemoryStream();
            serializer.WriteObject(stream, batch);
            // Rewind after writing, or ReadObject would start at the end of the stream.
            stream.Position = 0;
            var back = (List<APSCommand>)serializer.ReadObject(stream);

            var usb = Assert.IsType<USBCommand>(back[0]);
            Assert.Equal(new byte[] { 1, 2 }, usb.args);
            Assert.Equal(USBOptions.WRITE, usb.USBOp);
            Assert.Equal(0x21, usb.USBOpCode);
            var spi = Assert.IsType<SPICommand>(back[1]);
            Assert.Equal(SPIOptions.Burn, spi.SpiOp);
            Assert.Equal("image.bin", spi.FileName);
            Assert.Equal(SpiUtils.FlashChip.FlashChip2, spi.FlashChip);
            Assert.Equal(new byte[] { 9 }, spi.Buffer);
            Assert.Equal(new uint[] { 7 }, spi.Args);
            var jtag = Assert.IsType<JTAGCommand>(back[2]);
            Assert.Equal("fpga.jed", jtag.FileName);
            Assert.Equal(250, Assert.IsType<DelayCommand>(back[3]).MsDelay);
            // Checks list order together with type: enum values join by name, so the four kinds
            // must come back in the order they were added.
            Assert.Equal("USB SPI JTAG DELAY", string.Join(" ", back.Select(c => c.CommandType)));
            Assert.All(back, c => Assert.Equal("APS1", c.APSId));
        }

        [Fact]
        public void ServiceContractIsADuplexContractWithOneWayCallbacks()
        {
            // ContractDescription.GetContract builds the WCF description from the interface's
            // contract attributes, so this test checks the attributes without opening a channel.
            var contract = ContractDescription.GetContract(typeof(IFTCWrappersFacade));

            Assert.Equal(typeof(IAPSServiceDuplexCallback), contract.CallbackContractType);
            Assert.NotNull(contract.Operations.Find("GetConnectedDevicesFullName"));
            Assert.NotNull(contract.Operations.Find("ExecuteCommand"));
            foreach (var name in new[] { "UpdateProgress_D", "UpdateSignals", "WriteLogToClient" })
            {
                // Find returns null for an unknown name, which would end this loop with an
                // exception. Passing the name as the message shows which callback is not one-way.
                Assert.True(contract.Operations.Find(name).IsOneWay, name);
            }
        }
    }
}
