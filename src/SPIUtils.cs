/*
 * Maps platform version strings to flash chip ids read from an XML file beside the executing
 * assembly, and holds SPI constants and the flash chip enum. The static collection starts empty.
 * The first GetFlashId call loads the file, and later lookups are served from memory. A version
 * missing from the file yields ZERO_CHIP_ID. SaveMapping writes a fixed set of entries back to the
 * same file.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security.AccessControl;
using System.Xml.Serialization;

namespace APSCommonUtils
{
    [Serializable]
    public class PlatformToFlashMap
    {
        public string PlatformVersion { get; set; }
        public UInt32 FlashId { get; set; }

    }

    [Serializable]
    public class MappingCollection : System.Collections.ObjectModel.KeyedCollection<string,PlatformToFlashMap>
    {
        /// <summary>
        /// Keys entries by PlatformVersion, so adding a version already present makes Add throw
        /// ArgumentException.
        /// </summary>
        protected override string GetKeyForItem(PlatformToFlashMap item)
        {
            return item.PlatformVersion;
        }
    }

    /// <summary>
    /// SPI Util class - contains Enums for Flash Chip types 
    /// </summary>
    public static class SpiUtils
    {
        #region SPI Util members

        public const UInt32 ZERO_CHIP_ID = 0xffffffff;
        public const string SPI_CONFIG_FILE = @"\SpiConfig.xml";
        public const string FLASH_CHIPS_MAPPING_FILE = @"\FlashChipsMappingFile.xml";
        public const UInt32 DEFAULT_CLOCK_RATE_KHZ = 6000;

        public enum FlashChip
        {
            AllChips=1,
            FlashChip1 = 12, // Slave0 - Flash chip 1
            FlashChip2 = 0x10 // Slave1 - Flash chip 2
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Shared by all callers; LoadMapping replaces it wholesale rather than merging into it.
        /// </summary>
        private static MappingCollection _mappingCollection = new MappingCollection();

        #endregion
      
        public static UInt32 GetFlashId(string platformVersion)
        {
            // The load is triggered only while the collection is empty, so a file with no entries
            // is read again on every call.
            if (_mappingCollection.Count == 0)
            {
                LoadMapping();
            }

            // Unknown versions return ZERO_CHIP_ID instead of throwing; a null version makes
            // Contains throw ArgumentNullException.
            return !_mappingCollection.Contains(platformVersion) ? ZERO_CHIP_ID : _mappingCollection[platformVersion].FlashId;
        }

        private static void LoadMapping()
        {
            try
            {
                // The constant begins with a backslash, so appending it to the directory gives the
                // full file path.
                var filePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + FLASH_CHIPS_MAPPING_FILE;

                using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    var serializer = new XmlSerializer(typeof(MappingCollection));
                    _mappingCollection = (MappingCollection)serializer.Deserialize(fs);
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing file or malformed XML, is rethrown as
                // ArgumentNullException with the original as the inner exception.
                throw new ArgumentNullException("There is no loaded mapping to get the Flash Id", ex);
            }

        }
        private static void SaveMapping()
        {

            try
            {
                // Keys must be unique, so running this while the collection already holds these
                // versions makes Add throw.
                _mappingCollection.Add(new PlatformToFlashMap { PlatformVersion = "None", FlashId = ZERO_CHIP_ID });
                _mappingCollection.Add(new PlatformToFlashMap { PlatformVersion = "Me8", FlashId = ZERO_CHIP_ID });
                _mappingCollection.Add(new PlatformToFlashMap { PlatformVersion = "Me9", FlashId = ZERO_CHIP_ID });
                _mappingCollection.Add(new PlatformToFlashMap { PlatformVersion = "Me9_5", FlashId = ZERO_CHIP_ID });
                _mappingCollection.Add(new PlatformToFlashMap { PlatformVersion = "Me10", FlashId = ZERO_CHIP_ID });
                _mappingCollection.Add(new PlatformToFlashMap { PlatformVersion = "Me11", FlashId = ZERO_CHIP_ID });
                _mappingCollection.Add(new PlatformToFlashMap { PlatformVersion = "Me12", FlashId = ZERO_CHIP_ID });
                _mappingCollection.Add(new PlatformToFlashMap { PlatformVersion = "CherryTrail", FlashId = ZERO_CHIP_ID });
                _mappingCollection.Add(new PlatformToFlashMap { PlatformVersion = "BayTrail", FlashId = ZERO_CHIP_ID });
                _mappingCollection.Add(new PlatformToFlashMap { PlatformVersion = "Braswell", FlashId = ZERO_CHIP_ID });

                var path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + FLASH_CHIPS_MAPPING_FILE;
                // The file is deleted first because FileMode.CreateNew throws if it already
                // exists.
                File.Delete(path);
                using (var fs = new FileStream(path, FileMode.CreateNew))
                {
                    var serializer = new XmlSerializer(typeof(MappingCollection));
                    fs.SetAccessControl(new FileSecurity());
                    serializer.Serialize(fs, _mappingCollection);
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentNullException("There is no loaded mapping to get the Flash Id", ex);
            }
        }

        public static string FlashChipItemName
        {
            get
            {
                // Returns the enum's type name, "FlashChip", not the name of any member.
                return typeof(FlashChip).Name;
            }
        }
    }
}
