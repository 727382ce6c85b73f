/*
 * WCF service contract, with a client callback, for listing connected devices and running a list
 * of commands, returning a status, output bytes and a message.
 */
using System.Collections.Generic;
using System.ServiceModel;

namespace APSCommonUtils.Interfaces
{
    [ServiceContract(CallbackContract = typeof(IAPSServiceDuplexCallback))]
    public interface IFTCWrappersFacade
    {
        [OperationContract]
        ServiceCommandStatus GetConnectedDevicesFullName(out string[] connectedDevices, ref string returnMessage);

        [OperationContract]
        ServiceCommandStatus ExecuteCommand(List<APSCommand> command,out byte[] retBytes, ref string returnMessage);
    }
}
