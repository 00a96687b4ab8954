/*
 * An xRelationship subtype that adds only a parameterless base constructor.
 */
using System.Linq.Expressions;
using RalroRex;

namespace EPM {
  public class ApplicationDatabase : xRelationship {
    public ApplicationDatabase() : base() { }
  }
}
