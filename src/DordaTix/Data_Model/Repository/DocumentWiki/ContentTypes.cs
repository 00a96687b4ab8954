/*
 * Document wiki content kinds; only Text exists, valued 1, so zero names none.
 */
namespace DordaTix.Data_Model.Repository.DocumentWiki
{
    public enum ContentTypes
    {
        Text = 1
    }
}
