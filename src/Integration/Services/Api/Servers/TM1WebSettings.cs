/*
 * Holds a single boolean publishing flag.
 */
namespace Integration.Services.Api.Servers
{
    public class TM1WebSettings
    {
        public bool ExcelWebPublishEnabled { get; set; }
    }
}
