// Stand-in for the OWIN package (Owin.IAppBuilder), which is not served here.
namespace Owin
{
    public interface IAppBuilder
    {
        IAppBuilder Use(object middleware);
    }
}
