/*
 * Plain data holder that pairs a Name string with a View string.
 */
namespace BELTATRO.Core.Controls
{
    public class DashboardItem
    {
        public string Name { get; set; }
        public string View { get; set; }
    }
}
