/// <summary>
/// Element kinds valued 1 to 3, so a zero value matches no member.
/// </summary>
public enum ElementType
{
    Numeric = 1,
    String = 2,
    Consolidated = 3
}
