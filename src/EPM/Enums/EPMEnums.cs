namespace EPM.Enums
{
    /// <summary>
    /// Essbase enumerations of the EPM model. Member names are the Essbase strings upper-cased with
    /// spaces turned into underscores, because the mappers and PropertiesDictionary parse the server
    /// text that way; the order follows the Essbase numbering where the value is cast from an int.
    /// </summary>
    public enum StorageType
    {
        DENSE,
        SPARSE
    }

    public enum MinimumAccessLevel
    {
        NONE,
        READ,
        WRITE,
        CALCULATE,
        DESIGNER
    }

    public enum AttributeDimensionType
    {
        NONE,
        TEXT,
        NUMERIC,
        BOOLEAN,
        DATE
    }

    public enum DimensionCategory
    {
        NONE,
        ACCOUNTS,
        TIME,
        COUNTRY,
        CURRENCY_PARTITION,
        TYPE,
        ATTRIBUTE,
        ATTRIBUTE_CALCULATION
    }

    public enum TagEnum
    {
        NONE,
        ACCOUNTS,
        TIME,
        COUNTRY,
        CURRENCY_PARTITION,
        TYPE,
        ATTRIBUTE,
        ATTRIBUTE_CALCULATION
    }

    public enum MemberType
    {
        NONE,
        TEXT,
        NUMERIC,
        BOOLEAN,
        DATE
    }

    public enum DimensionType
    {
        DENSE,
        SPARSE
    }

    public enum DataStorage
    {
        STORE_DATA,
        NEVER_SHARE,
        LABEL_ONLY,
        SHARED_MEMBER,
        DYNAMIC_CALC_AND_STORE,
        DYNAMIC_CALC
    }

    public enum DimensionalStorage
    {
        DENSE,
        SPARSE
    }

    public enum OutlineType
    {
        NORMAL,
        CURRENCY,
        AGGREGATE_STORAGE
    }

    public enum AttributeSettingsFormatValue
    {
        NONE,
        PARENT,
        GRANDPARENT,
        ALL_ANCESTORS,
        DIMENSION
    }

    public enum TaskType
    {
        DESCRIPTIVE,
        URL,
        WEB_FORM,
        BUSINESS_RULE,
        WORKFLOW,
        JOB_CONSOLE,
        COPY_VERSION
    }

    public enum AccessMode
    {
        Read,
        Write
    }
}
