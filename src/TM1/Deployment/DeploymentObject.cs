/*
 * Describes one deployment step: an action to create, update or delete a model object of a given
 * kind, with its name, JSON payload and creation time.
 */
using System;

namespace TM1.Deployment
{
    public enum Action
    {
        Create,
        Update,
        Delete
    }

    public enum ObjectType
    {
        Dimension,
        Subset,
        Cube,
        Rule,
        Process,
        Chore,
        View
    }

    public class DeploymentObject
    {
        public Guid Id { set; get; }

        public Action Action { set; get; }

        public ObjectType Type { set; get; }

        public string Name { set; get; }

        public string Json { set; get; }

        public DateTime Created { set; get; }
    }
}
