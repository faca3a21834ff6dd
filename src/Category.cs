/*
 * Plain data holder that pairs a numeric identifier with a title.
 */
namespace Common
{
    public class Category
    {
        public int Catid { get; set; }

        public string Title { get; set; }
    }
}
