using System;
using System.Runtime.Serialization;

namespace APSCommonUtils
{
    /// <summary>
    /// KnownType entries let the serializer carry subclasses through the base type in
    /// ExecuteCommand; a new command subclass needs its own entry here.
    /// </summary>
    [KnownType(typeof(USBCommand))]
    [KnownType(typeof(SPICommand))]
    [KnownType(typeof(DelayCommand))]
    [KnownType(typeof(JTAGCommand))]
    [Serializable]
    public class APSCommand
    {
        #region APSCommand members
        
        /// <summary>
        /// Command type USB / SPI / DELAY / JTAG
        /// </summary>
        public APSCommandType CommandType { get; set; }
      
        /// <summary>
        /// APS Device Identification String
        /// </summary>
        public string APSId { get; set; }
        #endregion
    }

    /// <summary>
    /// USB Command object sent to the service 
    /// </summary>
    [Serializable]
    public class USBCommand : APSCommand
    {
        #region USB Command members
        
        /// <summary>
        /// USB Operation can be read/write/read user area/write user area
        /// </summary>
        public USBOptions USBOp { get; set; }

        /// <summary>
        /// Byte arguments to the command 
        /// </summary>
        public byte[] args;

        /// <summary>
        /// USB op code , not used when op type is read/write
        /// </summary>
        public byte USBOpCode { get; set; }
        #endregion

        /// <summary>
        /// A public parameterless constructor is kept for serialization and object initializers.
        /// </summary>
        public USBCommand()
        {
            
        }

        /// <summary>
        /// Helper method to create a USB Command within the APSCommand hierarchy
        /// </summary>
        /// <param name="apsId">APS device identification string</param>
        /// <param name="commandType">Command type USB / SPI / DELAY / JTAG</param>
        /// <param name="usbOptions">Options read</param>
        /// <param name="usbOpCode">USB op code , not used when op type is read/write</param>
        /// <param name="inArgs">Byte arguments to the command </param>
        /// <returns></returns>
        public static USBCommand CreateCommand(string apsId, APSCommandType commandType, USBOptions usbOptions, byte usbOpCode, byte[] inArgs)
        {
            return new USBCommand { APSId = apsId, USBOp = usbOptions, USBOpCode = usbOpCode, args = inArgs, CommandType = commandType };
        }
    }

    /// <summary>
    /// SPI Command object sent to the service 
    /// </summary>
    [Serializable]
    public class SPICommand : APSCommand
    {

        #region SPI Command members

        /// <summary>
        /// Which of FileName, Buffer and Args are read depends on SpiOp; unused ones may stay null.
        /// </summary>
        public SPIOptions SpiOp { get; set; }
        public string FileName { get; set; }
        /// <summary>
        /// Selects the slave chip the operation targets; AllChips applies it to both.
        /// </summary>
        public SpiUtils.FlashChip FlashChip { get; set; }
        public byte[] Buffer;
        public uint[] Args;
        #endregion

        public SPICommand()
        {
        }

        public static SPICommand CreateCommand(string apsId, APSCommandType commandType, SPIOptions spiOptions, string fileName, SpiUtils.FlashChip flashChip, byte[] buffer, uint[] args)
        {
            return new SPICommand { APSId = apsId, CommandType = commandType, SpiOp = spiOptions, FileName = fileName, FlashChip = flashChip, Buffer = buffer, Args = args };
        }

    }

    /// <summary>
    /// JTAG Command object sent to the service
    /// </summary>
    [Serializable]
    public class JTAGCommand : APSCommand
    {

        #region JTAG Command members

        public JTAGOptions JTAGOp { get; set; }
        public string FileName { get; set; }
      
        #endregion

        public JTAGCommand()
        {
        }

        /// <summary>
        /// JTAG commands carry only a file name; UPDATE_FPGA_VERSION is the single defined
        /// operation.
        /// </summary>
        public static JTAGCommand CreateCommand(string apsId, APSCommandType commandType, JTAGOptions jtagOptions, string fileName)
        {
            return new JTAGCommand { APSId = apsId, CommandType = commandType, JTAGOp = jtagOptions, FileName = fileName };
        }

    }

    /// <summary>
    /// Delay Command object sent to the service to delay between commands
    /// </summary>
    [Serializable]
    public class DelayCommand : APSCommand
    {
        #region Delay Command members
        
        /// <summary>
        /// Delay in milliseconds 
        /// </summary>
        public int MsDelay { get; set; }

        #endregion

        public DelayCommand()
        {
        }

        /// <summary>
        /// MsDelay is in milliseconds and pauses the batch between its neighbouring commands.
        /// </summary>
        public static DelayCommand CreateCommand(string apsId, APSCommandType commandType, int msDelay)
        {
            return new DelayCommand { APSId = apsId, CommandType = commandType, MsDelay = msDelay };
        }

    }
}
