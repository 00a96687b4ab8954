/*
 * Declares OCommand, a class with no members.
 */
using RestSharp;

namespace Integration.Services.Api
{
    public class OCommand 
    {
    }
}
