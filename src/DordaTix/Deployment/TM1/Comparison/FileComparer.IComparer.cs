using System.Collections;

namespace DordaTix.Deployment.TM1.Comparison
{
    public partial class FileComparer : IComparer
    {
    }
}
