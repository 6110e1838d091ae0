namespace MSDynamicsLinker {
    
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="TaskState", Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public enum TaskState {
        
        /// <remarks/>
        Open,
        
        /// <remarks/>
        Completed,
        
        /// <remarks/>
        Canceled,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="UserQueryState", Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public enum UserQueryState {
        
        /// <remarks/>
        Active,
        
        /// <remarks/>
        Inactive,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="WFProcessInstanceState", Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public enum WFProcessInstanceState {
        
        /// <remarks/>
        Initial,
        
        /// <remarks/>
        Active,
        
        /// <remarks/>
        Waiting,
        
        /// <remarks/>
        Paused,
        
        /// <remarks/>
        Completed,
        
        /// <remarks/>
        Aborted,
        
        /// <remarks/>
        Failure,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="WFProcessState", Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    public enum WFProcessState {
        
        /// <remarks/>
        Active,
        
        /// <remarks/>
        Inactive,
        
        /// <remarks/>
        Disabled,
    }
}
