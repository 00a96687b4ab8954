/*
 * Repository that returns all technical glossary entries by running the
 * ALL_TECHNICAL_GLOSSARY_OBJECTS query through the inherited Query helper, mapping rows to
 * TechnicalGlossaryObject.
 */
using SqlServerDataAccess.Repository;
using System.Collections.Generic;
using System.Data.SqlClient;
using TM1.Deployment;
using DordaTix.Data_Model.Repository;
namespace TM1.Repository
{
    public class TechnicalGlossaryObjectRepository : BaseRepository
    {
        public IEnumerable<TechnicalGlossaryObject> GetAll()
        {
            return Query<TechnicalGlossaryObject>(Queries.ALL_TECHNICAL_GLOSSARY_OBJECTS, null);
        }
    }
}
