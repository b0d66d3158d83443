#pragma warning disable 1591

namespace EvnoNor.Quatelix_WSDL {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="Quatelix_WSDL.quatelix_pathfinder_614_vldSoap")]
    public interface quatelix_pathfinder_614_vldSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IsValid_Client", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool IsValid_Client();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IsValid_ExternalClient", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        IsValid_ExternalClientResponse IsValid_ExternalClient(IsValid_ExternalClientRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IsValid_ExternalClient_1", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        IsValid_ExternalClient_1Response IsValid_ExternalClient_1(IsValid_ExternalClient_1Request request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IsValid_ExternalClient_Free", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        IsValid_ExternalClient_FreeResponse IsValid_ExternalClient_Free(IsValid_ExternalClient_FreeRequest request);
    }
}

#pragma warning restore 1591
