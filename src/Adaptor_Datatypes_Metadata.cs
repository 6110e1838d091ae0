/*
 * Defines the data shapes that XmlSerializer fills from, and writes to, the metadata SOAP
 * messages. A Metadata root holds entities, and each entity holds its attributes, its
 * relationships in both directions and its privileges. Some attribute kinds arrive as subclasses
 * that add ranges or option lists. The flag enums choose how much of that tree a request asks for,
 * and the plain enums map element text to named values. The types have no behaviour: they rely on
 * XmlSerializer conventions (array item names, XmlInclude subtypes, the Specified pattern) and are
 * exposed to COM through AutoDual class interfaces.
 */
namespace MSDynamicsLinker
{
    using System.Xml.Serialization;
    using System;


    /// <summary>
    /// Root of a full metadata result. AutoDual builds the COM interface from the public members,
    /// so adding, removing or reordering fields changes what COM clients see.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/Metadata")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class Metadata {
        
        /// <summary>
        /// Each array element is written as an Entity element. Because IsNullable is false, a null
        /// slot is left out when writing rather than sent as nil.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("Entity", IsNullable=false)]
        public EntityMetadata[] Entities;

        /// <summary>
        /// Kept as the text the server sent; nothing here parses it.
        /// </summary>
        public string Timestamp;
    }

    /// <summary>
    /// Any of the four arrays below stays null when its wrapper element is absent from the message,
    /// so readers must check for null before looping.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/Metadata")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class EntityMetadata {
        
        public string Name;
        
        public int ObjectTypeCode;
        
        public string DisplayName;
        
        public string DisplayCollectionName;
        
        public string Description;
        
        public bool IsCustomEntity;
        
        /// <summary>
        /// Follows XmlSerializer's Specified pattern. When reading, it is set true only if
        /// IsCustomEntity appeared, so false here means IsCustomEntity was not sent. When writing,
        /// IsCustomEntity is emitted only if this is true. XmlIgnore keeps the flag itself out of
        /// the XML.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsCustomEntitySpecified;
        
        public bool IsCustomizable;
        
        /// <summary>
        /// Same Specified pairing, here for IsCustomizable.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsCustomizableSpecified;
        
        public string ReportViewName;
        
        public string PrimaryField;
        
        public string PrimaryKey;
        
        /// <summary>
        /// A flags value, so it can hold more than one ownership bit at once.
        /// </summary>
        public OwnershipTypes OwnershipType;
        
        /// <summary>
        /// Declared as the base type. The XmlInclude list on AttributeMetadata lets an element
        /// whose xsi:type names a listed subclass come back as that subclass, so callers test the
        /// runtime type to reach ranges or options.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("Attribute", IsNullable=false)]
        public AttributeMetadata[] Attributes;
        
        /// <summary>
        /// Incoming and outgoing relationships share one type and differ only in the item element
        /// name: From here and To below.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("From", IsNullable=false)]
        public RelationshipMetadata[] ReferencesFrom;
        
        [System.Xml.Serialization.XmlArrayItemAttribute("To", IsNullable=false)]
        public RelationshipMetadata[] ReferencesTo;
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Privilege", IsNullable=false)]
        public SecurityPrivilege[] Privileges;
    }

    /// <summary>
    /// Base of every attribute kind. Only the eight subclasses listed in XmlInclude can be read or
    /// written polymorphically through it, so a new subclass must be added to this list as well.
    /// </summary>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MoneyAttributeMetadata))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IntegerAttributeMetadata))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PicklistAttributeMetadata))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StateAttributeMetadata))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DecimalAttributeMetadata))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StatusAttributeMetadata))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FloatAttributeMetadata))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StringAttributeMetadata))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/Metadata")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class AttributeMetadata {
        
        public string Name;
        
        /// <summary>
        /// Read from its own element, separately from the xsi:type that picks the runtime subclass.
        /// </summary>
        public AttributeType Type;
        
        public string DisplayName;
        
        public string Description;
        
        /// <summary>
        /// Unlike the entity flags, this has no Specified companion, so it is always written and
        /// reads as false when absent; the same holds for the three Valid flags.
        /// </summary>
        public bool IsCustomField;
        
        public AttributeRequiredLevel RequiredLevel;
        
        /// <summary>
        /// Typed as object, so its runtime type depends on what the serializer makes of the element
        /// the server sends, chiefly its xsi:type.
        /// </summary>
        public object DefaultValue;
        
        public bool ValidForCreate;
        
        public bool ValidForRead;
        
        public bool ValidForUpdate;
        
        /// <summary>
        /// DisplayMasks declares only None, so any other mask name in a message cannot be read into
        /// this field.
        /// </summary>
        public DisplayMasks DisplayMask;
        
        public string AttributeOf;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/Metadata")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class SecurityPrivilege {
        
        public System.Guid PrivilegeId;
        
        public PrivilegeType PrivilegeType;
        
        public string Name;
    }

    /// <summary>
    /// Names the entity and attribute on each side of a link as strings only; nothing here resolves
    /// them to EntityMetadata objects.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/Metadata")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class RelationshipMetadata {
        
        public string Name;
        
        public string ReferencingEntity;
        
        public string ReferencedEntity;
        
        public string ReferencingAttribute;
        
        public string ReferencedAttribute;
        
        public bool IsCustomRelationship;
    }

    /// <summary>
    /// XmlInclude here is what lets an Option-typed array carry StateOption and StatusOption items,
    /// each marked with xsi:type.
    /// </summary>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StateOption))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StatusOption))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/Metadata")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class Option {
        
        public int OptionValue;
        
        public string Description;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/Metadata")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class StatusOption : Option {
        
        public int State;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/Metadata")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class StateOption : Option {
        
        public int DefaultStatus;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/Metadata")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class PicklistAttributeMetadata : AttributeMetadata {
        
        public int NextValue;
        
        /// <summary>
        /// No element name is given, so items use the name derived from the item type. A
        /// StatusOption in this array is therefore written as an Option element with an xsi:type.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public Option[] Options;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/Metadata")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class StatusAttributeMetadata : AttributeMetadata {
        
        public int NextValue;
        
        /// <summary>
        /// Typed to the subclass, so items read as StatusOption without needing an xsi:type.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public StatusOption[] Options;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/Metadata")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class StringAttributeMetadata : AttributeMetadata {
        
        public int MaxLength;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/Metadata")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class StateAttributeMetadata : AttributeMetadata {
        
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public StateOption[] Options;
    }

    /// <summary>
    /// This class and the float, decimal and money kinds below take their XML type name from the
    /// web-services namespace, not the metadata namespace the other types use. An xsi:type naming
    /// them must therefore carry that namespace.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class IntegerAttributeMetadata : AttributeMetadata {
        
        public int MinValue;
        
        public int MaxValue;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class FloatAttributeMetadata : AttributeMetadata {
        
        /// <summary>
        /// Bounds are float here, decimal in DecimalAttributeMetadata and double in
        /// MoneyAttributeMetadata, so the same range may be held with different precision per kind.
        /// </summary>
        public float MinValue;
        
        public float MaxValue;
        
        public int Precision;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class DecimalAttributeMetadata : AttributeMetadata {
        
        public decimal MinValue;
        
        public decimal MaxValue;
        
        public int Precision;
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/WebServices")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class MoneyAttributeMetadata : AttributeMetadata {
        
        public double MinValue;
        
        public double MaxValue;
        
        public int Precision;
    }

    /// <summary>
    /// Selects the parts of the metadata that come back; All is every part.
    /// </summary>
    [System.FlagsAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/Metadata")]
    public enum MetadataFlags {
        
        /// <summary>
        /// Each flag is its own bit, so parts combine by OR. For example, IncludeAttributes |
        /// IncludeRelationships is 2 + 8 = 10, which XmlSerializer writes as the space-separated
        /// names of the set flags. All equals 1 | 2 | 4 | 8 = 15.
        /// </summary>
        EntitiesOnly = 1,
        
        IncludeAttributes = 2,
        
        IncludePrivileges = 4,
        
        IncludeRelationships = 8,
        
        All = 15,
    }

    /// <summary>
    /// Same bit values as MetadataFlags but a separate type, so a value of one must be cast
    /// explicitly to pass it where the other is expected.
    /// </summary>
    [System.FlagsAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/Metadata")]
    public enum EntityFlags {
        
        EntityOnly = 1,
        
        IncludeAttributes = 2,
        
        IncludePrivileges = 4,
        
        IncludeRelationships = 8,
        
        All = 15,
    }

    /// <summary>
    /// Written as its name, so every type that the server sends must have one here.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/Metadata")]
    public enum AttributeType {
        
        Boolean,
        
        Customer,
        
        DateTime,
        
        Decimal,
        
        Float,
        
        Integer,
        
        Internal,
        
        Lookup,
        
        Memo,
        
        Money,
        
        Owner,
        
        PartyList,
        
        Picklist,
        
        PrimaryKey,
        
        State,
        
        Status,
        
        String,
    }

    /// <summary>
    /// Not a flags type, so each attribute has exactly one level. The XML carries the name, and
    /// declaration order only fixes the numbers 0 to 3.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/Metadata")]
    public enum AttributeRequiredLevel {
        
        None,
        
        Recommended,
        
        Required,
        
        SystemRequired,
    }

    [System.FlagsAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/Metadata")]
    public enum DisplayMasks {
        
        None = 0,
    }

    /// <summary>
    /// UserOwned and OrganizationOwned are separate bits, so both together give 3, and None is 0.
    /// </summary>
    [System.FlagsAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/Metadata")]
    public enum OwnershipTypes {
        
        None = 0,
        
        UserOwned = 1,
        
        OrganizationOwned = 2,
    }

    /// <summary>
    /// Only None is declared, so any other privilege type name in a reply cannot be read.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/crm/2006/Metadata")]
    public enum PrivilegeType {
        
        None,
    }
}
