/*
 * Declares an empty public class with no members or base type.
 */
using Integration.Services.Api;
using Integration.Services.Api.Processes;

namespace Integration.Services.Clients.v1.Processes
{
    public class ProcessCommand
    {
    }
}
