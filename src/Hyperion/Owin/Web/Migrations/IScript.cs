/*
 * Describes a script by its text and its creation date.
 */
using System;

namespace Hyperion.Owin.Web.Migrations
{
    public interface IScript
    {
        string Script { get; }
        DateTime CreationDate { get; }
    }
}
