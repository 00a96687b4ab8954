/*
 * A generic lookup contract that returns one item by type and name, or all items of a type.
 */
using System;
using System.Collections.Generic;

namespace RalroRex.Data_Model.Collections
{
    public interface ISearch<T>
    {
        T GetByTypeName(Type type, String Name);
        IList<T> GetObjectsByType(Type type);
        List<D> GetObjectsByType<D>();
    }
}
