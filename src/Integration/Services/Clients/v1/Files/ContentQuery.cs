/*
 * Targets one error log's raw content; for example, process Load and name a.log give
 * Processes('Load')/ErrorLogs('a.log')/Content. Execute passes Name straight to FileClient.Get
 * without Build.
 */
using Integration.Services.Api;
using Integration.Services.Api.File;

namespace Integration.Services.Clients.v1.Files
{
    public class ContentQuery : OQuery<ContentQuery, FileObjectProperties>
    {
        public ContentQuery(string process, string name)
        {
            Name = string.Format("Processes('{0}')/ErrorLogs('{1}')/Content", process, name);
        }

        public FileObject Execute(FileClient client)
        {
            return client.Get(Name);
        }
    }
}
