/*
 * Repository that lists every technical glossary version by running the
 * ALL_TECHNICAL_GLOSSARY_VERSION_OBJECTS query through the inherited Query helper, mapping each
 * row to TechnicalGlossaryVersionsObject.
 */
using SqlServerDataAccess.Repository;
using System.Collections.Generic;
using System.Data.SqlClient;
using TM1.Deployment;
using DordaTix.Data_Model.Repository;
namespace TM1.Repository
{
    public class TechnicalGlossaryVersionsObjectRepository : BaseRepository
    {
        public IEnumerable<TechnicalGlossaryVersionsObject> GetAllVersions()
        {
            return Query<TechnicalGlossaryVersionsObject>(Queries.ALL_TECHNICAL_GLOSSARY_VERSION_OBJECTS, null);
        }
    }
}
