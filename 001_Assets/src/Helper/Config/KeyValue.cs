/*
 * One named setting from the version file's other list, a key and a value.
 */
namespace Helper.Config
{
    public class KeyValue
    {
        public string key;
        public string value;
    }
}
