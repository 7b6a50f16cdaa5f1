/*
 * Plain holder of one numbered key and value pair, with public fields.
 */
namespace Custom.Controls
{
    public class Opt
    {
        public int id;
        public string key;
        public string value;
    }
}
