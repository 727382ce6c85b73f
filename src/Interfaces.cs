/*
 * Defines the status returned by service calls and the callback a duplex service uses to push
 * progress, signal values and coloured log lines to its client. It also defines a device record
 * holding one chip entry per chip type. Serial lookups on that record match by prefix, and a
 * string-sequence extension compares device names only up to their first NUL character.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using APSCommonUtils.Interfaces;
using System.Drawing;

namespace APSCommonUtils
{
    [Serializable]
    public enum ServiceCommandStatus
    {
        SUCCESS, INVALID_COMMAND, EXECUTION_FAILURE, ERROR
    }
    namespace Interfaces
    {
        // callback interface
        public interface IAPSServiceDuplexCallback
        {
            /// <summary>
            /// One-way operations return at once, and the service does not wait for the client to
            /// handle them.
            /// </summary>
            [OperationContract(IsOneWay = true)]
            void UpdateProgress_D(int percentage);

            [OperationContract(IsOneWay = true)]
            void UpdateSignals(int signals);

            [OperationContract(IsOneWay = true)]
            void WriteLogToClient(string msg, Color color);
        }

        public enum ChipType { USB , SPI}

        public class CHIP_INFO
        {   
            public ChipType Type;
            public string Description;
            public UInt32 LocationID;
            public string SerialNumber;
        }
        
        public class DEVICE_INFO
        {  
            #region Fields

            public string Alias;
            public List<CHIP_INFO> ChipList = new List<CHIP_INFO>();

            #endregion
            #region Private Members

            static private log4net.ILog _logger = log4net.LogManager.GetLogger(typeof(DEVICE_INFO));

            #endregion
            #region Constructor

            /// <summary>
            /// Adds one entry for each ChipType value, so GetChip finds both a USB and an SPI entry
            /// unless ChipList is changed afterwards.
            /// </summary>
            public DEVICE_INFO()
            {
                foreach (ChipType ct in Enum.GetValues(typeof(ChipType)))
                {
                    ChipList.Add(new CHIP_INFO { Type = ct });
                }
            }

            #endregion
            #region Public Methods

            public CHIP_INFO GetChip(ChipType type)
            {
                return ChipList.Find(delegate(CHIP_INFO chip) { return (chip.Type == type); });
            }

            public bool ContainsSerialNumber(string serialNumber)
            {
                try
                {
                    // Prefix match over chips with a non-empty serial: a chip holding "AB12"
                    // matches "AB1". An empty argument matches any such chip, and a null one
                    // throws into the catch below.
                    return !(ChipList.FindIndex(chip => !string.IsNullOrEmpty(chip.SerialNumber) ? chip.SerialNumber.StartsWith(serialNumber):false) == -1);
                }
                catch (Exception e)
                {
                    _logger.Warn("Error in serial number",e);
                    return false;
                }
            }

            #endregion
        }


        public static class ListExtension
        {
            public static bool APSDeviceExists(this IEnumerable<string> deviceArray, string deviceName)
            {
                if(string.IsNullOrEmpty(deviceName))
                    return false;

                // Only the text before the first '\0' is compared on each side, so "DEV1\0extra"
                // matches "DEV1".
                if (deviceArray.Any(device => device.Split('\0')[0].Equals(deviceName.Split('\0')[0])))
                    return true;

                return false;
            }
          
        }
    }
}
