/*
 * Static entry point that passes JSON text to JSONNode.Parse and returns the node it builds.
 */
namespace I2.Loc.SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON) {
            return JSONNode.Parse(aJSON);
        }
    }
}
