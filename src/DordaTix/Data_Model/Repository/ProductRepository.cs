/*
 * Looks up the product name of a model by its context ID through a single-value query.
 */
using System;
using System.Linq;
using SqlServerDataAccess.Repository;

namespace DordaTix.Data_Model.Repository
{
    public class ProductRepository : BaseRepository
    {
        public string GetModelProduct(Guid contextId)
        {
           // The ID is formatted into the query text. Single throws unless exactly one value comes
           // back.
           return Query<string>(string.Format(Queries.GET_MODEL_PRODUCT, contextId.ToString()), null).Single();
        }
    }
}
