using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

#region Ignore warnings from Visual Studio about generated code
// ReSharper disable InconsistentNaming
// ReSharper disable PartialTypeWithSinglePart
// ReSharper disable PartialMethodWithSinglePart
// ReSharper disable RedundantNameQualifier
// ReSharper disable UnassignedField.Global
// ReSharper disable RedundantDefaultFieldInitializer
#endregion

namespace WELTEREN.WPServer.Standard.nbcservices.WholesaleServices
{
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Error", Namespace="https://web.nbcservices.com/WholesaleExternalServices/Error")]
    [System.SerializableAttribute()]
    public partial class Error : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string FunctionNameField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string InnerExceptionField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string MessageField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string StackTraceField;
        
        private System.ComponentModel.PropertyChangedEventHandler PropertyChangedEvent;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FunctionName {
            get {
                return this.FunctionNameField;
            }
            set {
                if ((object.ReferenceEquals(this.FunctionNameField, value) != true)) {
                    this.FunctionNameField = value;
                    this.RaisePropertyChanged("FunctionName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InnerException {
            get {
                return this.InnerExceptionField;
            }
            set {
                if ((object.ReferenceEquals(this.InnerExceptionField, value) != true)) {
                    this.InnerExceptionField = value;
                    this.RaisePropertyChanged("InnerException");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Message {
            get {
                return this.MessageField;
            }
            set {
                if ((object.ReferenceEquals(this.MessageField, value) != true)) {
                    this.MessageField = value;
                    this.RaisePropertyChanged("Message");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StackTrace {
            get {
                return this.StackTraceField;
            }
            set {
                if ((object.ReferenceEquals(this.StackTraceField, value) != true)) {
                    this.StackTraceField = value;
                    this.RaisePropertyChanged("StackTrace");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
                PropertyChanged = this.PropertyChangedEvent;
                System.ComponentModel.PropertyChangedEventHandler a;
                do {
                    a = PropertyChanged;
                    System.ComponentModel.PropertyChangedEventHandler b = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(a, value)));
                    PropertyChanged = System.Threading.Interlocked.CompareExchange<System.ComponentModel.PropertyChangedEventHandler>(ref this.PropertyChangedEvent, b, a);
                }
                while ((object.ReferenceEquals(PropertyChanged, a) != true));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
                PropertyChanged = this.PropertyChangedEvent;
                System.ComponentModel.PropertyChangedEventHandler a;
                do {
                    a = PropertyChanged;
                    System.ComponentModel.PropertyChangedEventHandler b = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(a, value)));
                    PropertyChanged = System.Threading.Interlocked.CompareExchange<System.ComponentModel.PropertyChangedEventHandler>(ref this.PropertyChangedEvent, b, a);
                }
                while ((object.ReferenceEquals(PropertyChanged, a) != true));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedEvent;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="NMRPTitle", Namespace="https://web.nbcservices.com/WholesaleExternalServices/NMRPTitle")]
    [System.SerializableAttribute()]
    public partial class NMRPTitle : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool IsRentAllField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string IsbnField;
        
        [System.Runtime.Serialization.OptionalField()]
        private decimal MaxNewRetailPriceField;
        
        [System.Runtime.Serialization.OptionalField()]
        private decimal MaxUsedRetailPriceField;
        
        [System.Runtime.Serialization.OptionalField()]
        private decimal NewRentalPriceField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string RequirementField;
        
        [System.Runtime.Serialization.OptionalField()]
        private decimal UsedRentalPriceField;
        
        private System.ComponentModel.PropertyChangedEventHandler PropertyChangedEvent;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsRentAll {
            get {
                return this.IsRentAllField;
            }
            set {
                if ((this.IsRentAllField.Equals(value) != true)) {
                    this.IsRentAllField = value;
                    this.RaisePropertyChanged("IsRentAll");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Isbn {
            get {
                return this.IsbnField;
            }
            set {
                if ((object.ReferenceEquals(this.IsbnField, value) != true)) {
                    this.IsbnField = value;
                    this.RaisePropertyChanged("Isbn");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal MaxNewRetailPrice {
            get {
                return this.MaxNewRetailPriceField;
            }
            set {
                if ((this.MaxNewRetailPriceField.Equals(value) != true)) {
                    this.MaxNewRetailPriceField = value;
                    this.RaisePropertyChanged("MaxNewRetailPrice");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal MaxUsedRetailPrice {
            get {
                return this.MaxUsedRetailPriceField;
            }
            set {
                if ((this.MaxUsedRetailPriceField.Equals(value) != true)) {
                    this.MaxUsedRetailPriceField = value;
                    this.RaisePropertyChanged("MaxUsedRetailPrice");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal NewRentalPrice {
            get {
                return this.NewRentalPriceField;
            }
            set {
                if ((this.NewRentalPriceField.Equals(value) != true)) {
                    this.NewRentalPriceField = value;
                    this.RaisePropertyChanged("NewRentalPrice");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Requirement {
            get {
                return this.RequirementField;
            }
            set {
                if ((object.ReferenceEquals(this.RequirementField, value) != true)) {
                    this.RequirementField = value;
                    this.RaisePropertyChanged("Requirement");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal UsedRentalPrice {
            get {
                return this.UsedRentalPriceField;
            }
            set {
                if ((this.UsedRentalPriceField.Equals(value) != true)) {
                    this.UsedRentalPriceField = value;
                    this.RaisePropertyChanged("UsedRentalPrice");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
                PropertyChanged = this.PropertyChangedEvent;
                System.ComponentModel.PropertyChangedEventHandler a;
                do {
                    a = PropertyChanged;
                    System.ComponentModel.PropertyChangedEventHandler b = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(a, value)));
                    PropertyChanged = System.Threading.Interlocked.CompareExchange<System.ComponentModel.PropertyChangedEventHandler>(ref this.PropertyChangedEvent, b, a);
                }
                while ((object.ReferenceEquals(PropertyChanged, a) != true));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
                PropertyChanged = this.PropertyChangedEvent;
                System.ComponentModel.PropertyChangedEventHandler a;
                do {
                    a = PropertyChanged;
                    System.ComponentModel.PropertyChangedEventHandler b = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(a, value)));
                    PropertyChanged = System.Threading.Interlocked.CompareExchange<System.ComponentModel.PropertyChangedEventHandler>(ref this.PropertyChangedEvent, b, a);
                }
                while ((object.ReferenceEquals(PropertyChanged, a) != true));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedEvent;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="NMRPPeriod", Namespace="https://web.nbcservices.com/WholesaleExternalServices/NMRPPeriod")]
    [System.SerializableAttribute()]
    public partial class NMRPPeriod : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalField()]
        private System.Nullable<System.DateTime> DateClosedField;
        
        [System.Runtime.Serialization.OptionalField()]
        private System.Nullable<System.DateTime> DateOpenedField;
        
        [System.Runtime.Serialization.OptionalField()]
        private System.Nullable<System.DateTime> EndDateField;
        
        [System.Runtime.Serialization.OptionalField()]
        private int IdField;
        
        [System.Runtime.Serialization.OptionalField()]
        private bool IsTestField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string LabelField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalField()]
        private decimal NewRentAllPercentageField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string RentalAgreementField;
        
        [System.Runtime.Serialization.OptionalField()]
        private System.Nullable<System.DateTime> ReturnDueDateField;
        
        [System.Runtime.Serialization.OptionalField()]
        private System.Nullable<System.DateTime> StartDateField;
        
        [System.Runtime.Serialization.OptionalField()]
        private decimal UsedRentalAllPercentageField;
        
        private System.ComponentModel.PropertyChangedEventHandler PropertyChangedEvent;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> DateClosed {
            get {
                return this.DateClosedField;
            }
            set {
                if ((this.DateClosedField.Equals(value) != true)) {
                    this.DateClosedField = value;
                    this.RaisePropertyChanged("DateClosed");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> DateOpened {
            get {
                return this.DateOpenedField;
            }
            set {
                if ((this.DateOpenedField.Equals(value) != true)) {
                    this.DateOpenedField = value;
                    this.RaisePropertyChanged("DateOpened");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> EndDate {
            get {
                return this.EndDateField;
            }
            set {
                if ((this.EndDateField.Equals(value) != true)) {
                    this.EndDateField = value;
                    this.RaisePropertyChanged("EndDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Id {
            get {
                return this.IdField;
            }
            set {
                if ((this.IdField.Equals(value) != true)) {
                    this.IdField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsTest {
            get {
                return this.IsTestField;
            }
            set {
                if ((this.IsTestField.Equals(value) != true)) {
                    this.IsTestField = value;
                    this.RaisePropertyChanged("IsTest");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Label {
            get {
                return this.LabelField;
            }
            set {
                if ((object.ReferenceEquals(this.LabelField, value) != true)) {
                    this.LabelField = value;
                    this.RaisePropertyChanged("Label");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal NewRentAllPercentage {
            get {
                return this.NewRentAllPercentageField;
            }
            set {
                if ((this.NewRentAllPercentageField.Equals(value) != true)) {
                    this.NewRentAllPercentageField = value;
                    this.RaisePropertyChanged("NewRentAllPercentage");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RentalAgreement {
            get {
                return this.RentalAgreementField;
            }
            set {
                if ((object.ReferenceEquals(this.RentalAgreementField, value) != true)) {
                    this.RentalAgreementField = value;
                    this.RaisePropertyChanged("RentalAgreement");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> ReturnDueDate {
            get {
                return this.ReturnDueDateField;
            }
            set {
                if ((this.ReturnDueDateField.Equals(value) != true)) {
                    this.ReturnDueDateField = value;
                    this.RaisePropertyChanged("ReturnDueDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> StartDate {
            get {
                return this.StartDateField;
            }
            set {
                if ((this.StartDateField.Equals(value) != true)) {
                    this.StartDateField = value;
                    this.RaisePropertyChanged("StartDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal UsedRentalAllPercentage {
            get {
                return this.UsedRentalAllPercentageField;
            }
            set {
                if ((this.UsedRentalAllPercentageField.Equals(value) != true)) {
                    this.UsedRentalAllPercentageField = value;
                    this.RaisePropertyChanged("UsedRentalAllPercentage");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
                PropertyChanged = this.PropertyChangedEvent;
                System.ComponentModel.PropertyChangedEventHandler a;
                do {
                    a = PropertyChanged;
                    System.ComponentModel.PropertyChangedEventHandler b = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(a, value)));
                    PropertyChanged = System.Threading.Interlocked.CompareExchange<System.ComponentModel.PropertyChangedEventHandler>(ref this.PropertyChangedEvent, b, a);
                }
                while ((object.ReferenceEquals(PropertyChanged, a) != true));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
                PropertyChanged = this.PropertyChangedEvent;
                System.ComponentModel.PropertyChangedEventHandler a;
                do {
                    a = PropertyChanged;
                    System.ComponentModel.PropertyChangedEventHandler b = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(a, value)));
                    PropertyChanged = System.Threading.Interlocked.CompareExchange<System.ComponentModel.PropertyChangedEventHandler>(ref this.PropertyChangedEvent, b, a);
                }
                while ((object.ReferenceEquals(PropertyChanged, a) != true));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedEvent;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
