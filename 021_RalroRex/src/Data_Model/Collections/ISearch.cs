/*
 * Declares typed lookups over a collection: by type and name, or all objects of a type.
 */
using System;
using System.Collections.Generic;

namespace RalroRex.Data_Model.Collections
{
    public interface ISearch<T>
    {

        T GetByTypeName(Type type, string Name);

        IList<T> GetObjectsByType(Type type);

        List<D> GetObjectsByType<D>();

    }
}
