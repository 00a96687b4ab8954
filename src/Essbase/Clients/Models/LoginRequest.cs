/*
 * Credentials and connection details that SessionClient posts, camel-cased, as the JSON body when
 * creating a session.
 */
namespace Essbase.Clients.Models;

public class LoginRequest
{
    public string   UserName            { get; set; }
    public string   Password            { get; set; }
    public bool     PasswordIsToken     { get; set; }
    public string   UserNameAs          { get; set; }
    public string   JApiUrl             { get; set; }
    public string   InstanceName        { get; set; }
    
}
