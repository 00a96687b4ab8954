using RalroRex;

namespace EPM
{
    /// <summary>
    /// Relationship types that IXmlObject.Flatten looks up by name ("EPM." + owner type + child
    /// type) for a form's query, column details, rule components and form formattings.
    /// </summary>
    [CoreClassObject(IsComparable = true)]
    public class QueryRows : xRelationship { }

    [CoreClassObject(IsComparable = true)]
    public class QueryColumns : xRelationship { }

    [CoreClassObject(IsComparable = true)]
    public class QueryPages : xRelationship { }

    [CoreClassObject(IsComparable = true)]
    public class QueryPov : xRelationship { }

    [CoreClassObject(IsComparable = true)]
    public class ColumnDetailColumnDetailItem : xRelationship { }

    [CoreClassObject(IsComparable = true)]
    public class ColumnDetailDimensionDetailValue : xRelationship { }

    [CoreClassObject(IsComparable = true)]
    public class ComponentIf : xRelationship { }

    [CoreClassObject(IsComparable = true)]
    public class FormFormattingObj : xRelationship { }
}
