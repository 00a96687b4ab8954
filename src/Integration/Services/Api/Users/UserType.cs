/*
 * Names four user kinds numbered 0 to 3, with User as the default value.
 */
namespace Integration.Services.Api.Users
{
    public enum UserType
    {
        User = 0,
        SecurityAdmin = 1,
        DataAdmin = 2,
        Admin = 3
    }
}
