using System.Collections.Generic;

namespace Essbase.Clients.Models;

public class EssbaseMethod
{
    public string                         MethodName { get; set; }
    /// <summary>
    /// Null is allowed here; ValueHelper always sends an empty list instead.
    /// </summary>
    public List<EssbaseMethodParameter>?  MethodParameters { get; set; }
}

public class EssbaseMethodParameter
{
    /// <summary>
    /// Position of this argument in the remote call, starting at 0.
    /// </summary>
    public int      Order           { get; set; }
    public string   ParameterValue  { get; set; }
    public string   Type            { get; set; }
}

public class EssbaseMethodValue
{
    public object Value { get; set; }

    /// <summary>
    /// Convert.ChangeType needs Value to implement IConvertible; a JSON object or array here throws
    /// InvalidCastException.
    /// </summary>
    public T GetValue<T>() { return (T)System.Convert.ChangeType(Value, typeof(T)); }

    public T[] GetValueAsArray<T>(object source = null)
    {
        // When source is given, that object is enumerated instead of Value; this lets
        // GetValueAsMatrix reuse the method for each row. A non-enumerable source gives null and
        // the foreach throws.
        var enumerable = source != null ? source as System.Collections.IEnumerable : Value as System.Collections.IEnumerable;
        var returnList = new List<T>();

        foreach (var x in enumerable) returnList.Add((T)System.Convert.ChangeType(x, typeof(T)));

        return returnList.ToArray();
    }

    /// <summary>
    /// Each element of Value must itself be enumerable; for example [[1,2],[3]] becomes a jagged
    /// array with rows of length 2 and 1.
    /// </summary>
    public T[][] GetValueAsMatrix<T>()
    {
        var enumerable = Value as System.Collections.IEnumerable;
        var returnList = new List<T[]>();
        foreach (var x in enumerable)
        {
            returnList.Add(GetValueAsArray<T>(x));
        }
        return returnList.ToArray();
    }
}
