/*
 * A marker subclass of xRelationship with nothing but a parameterless constructor.
 */
using System.Linq.Expressions;
using RalroRex;

namespace EPM {
  public class ApplicationDimension : xRelationship {
    public ApplicationDimension() : base() { }
  }
}
