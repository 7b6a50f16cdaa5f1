/*
 * Pairs an integer id with a display name, both settable after construction.
 */
namespace Custom.Controls
{
    public class DirectionItem
    {
        public DirectionItem(int id , string name)
        {
            Id = id;
            Name = name;
        }

        public int Id { get; set; }
        public string Name { get; set; }
    }
}
