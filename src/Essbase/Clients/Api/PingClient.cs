/*
 * Checks that the service answers by calling the ping route through a Refit client built with
 * default settings.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Essbase.Clients.Models;
using Refit;

namespace Essbase.Clients.Api;

public class PingClient
{
    private readonly string _url;
    
    public PingClient(string url)
    {
        _url = url;
    }
    
    public async Task<Ping> Test()
    {
        var api = RestService.For<IEssbaseApi>(_url);
        return await api.CheckConnection();
    }
}
