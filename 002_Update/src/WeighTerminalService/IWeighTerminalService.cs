namespace Update.WeighTerminalService {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="WeighTerminalService.IWeighTerminalService")]
    public interface IWeighTerminalService
    {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWeighTerminalService/GetTerminalID", ReplyAction="http://tempuri.org/IWeighTerminalService/GetTerminalIDResponse")]
        long GetTerminalID(string ticket, string terminalMessage);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWeighTerminalService/StartQueryCar", ReplyAction="http://tempuri.org/IWeighTerminalService/StartQueryCarResponse")]
        void StartQueryCar(string ticket);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWeighTerminalService/GetCarPageCount", ReplyAction="http://tempuri.org/IWeighTerminalService/GetCarPageCountResponse")]
        int GetCarPageCount(string ticket);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWeighTerminalService/GetCarList", ReplyAction="http://tempuri.org/IWeighTerminalService/GetCarListResponse")]
        Update.WeighTerminalService.ClientCar[] GetCarList(string ticket, int pageIndex);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWeighTerminalService/FinishCar", ReplyAction="http://tempuri.org/IWeighTerminalService/FinishCarResponse")]
        void FinishCar(string ticket);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWeighTerminalService/StartQueryAccountingUnit", ReplyAction="http://tempuri.org/IWeighTerminalService/StartQueryAccountingUnitResponse")]
        void StartQueryAccountingUnit(string ticket);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWeighTerminalService/GetAccountingUnitPageCount", ReplyAction="http://tempuri.org/IWeighTerminalService/GetAccountingUnitPageCountResponse")]
        int GetAccountingUnitPageCount(string ticket);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWeighTerminalService/GetAccountingUnitList", ReplyAction="http://tempuri.org/IWeighTerminalService/GetAccountingUnitListResponse")]
        Update.WeighTerminalService.ClientAccountingUnit[] GetAccountingUnitList(string ticket, int pageIndex);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWeighTerminalService/FinishAccountingUnit", ReplyAction="http://tempuri.org/IWeighTerminalService/FinishAccountingUnitResponse")]
        void FinishAccountingUnit(string ticket);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWeighTerminalService/InsertWeigh", ReplyAction="http://tempuri.org/IWeighTerminalService/InsertWeighResponse")]
        long InsertWeigh(string ticket, Update.WeighTerminalService.ClientWeigh clientWeigh);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWeighTerminalService/GetSystemWeighID", ReplyAction="http://tempuri.org/IWeighTerminalService/GetSystemWeighIDResponse")]
        long GetSystemWeighID(string ticket, long terminalID, long terminalWeighID, System.DateTime weighTime);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWeighTerminalService/DeleteWeigh", ReplyAction="http://tempuri.org/IWeighTerminalService/DeleteWeighResponse")]
        int DeleteWeigh(string ticket, long weighID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWeighTerminalService/CheckTerminalUser", ReplyAction="http://tempuri.org/IWeighTerminalService/CheckTerminalUserResponse")]
        bool CheckTerminalUser(string ticket, string terminalUserName);
    }
}
