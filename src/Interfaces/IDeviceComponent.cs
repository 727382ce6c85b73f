/*
 * Lifecycle contract for a device part: initialize it, with or without a device id, then close it.
 */
namespace APSCommonUtils.Interfaces
{
    public interface IDeviceComponent
    {
        bool InitializeComponent();
        bool InitializeComponent(string deviceId);
        void CloseComponent();
    }
}
