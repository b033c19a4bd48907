// Stand-in for I2 Localization's SimpleJSON node: JSONNode.Parse hands the text to LitJson and reads the result.
using System.Globalization;
using LitJson;

namespace I2.Loc.SimpleJSON
{
    public class JSONNode
    {
        private readonly JsonData data;

        private JSONNode(JsonData data)
        {
            this.data = data;
        }

        public static JSONNode Parse(string aJSON) => Wrap(JsonMapper.ToObject(aJSON));

        /// <summary>
        /// A missing key gives null here, whereas SimpleJSON gives a lazy-creator node that only
        /// compares equal to null.
        /// </summary>
        public JSONNode this[string aKey] => data.IsObject && data.ContainsKey(aKey) ? Wrap(data[aKey]) : null;

        public JSONNode this[int aIndex] => Wrap(data[aIndex]);

        public string Value => data.IsString ? (string)data : data.ToJson();

        public int AsInt => (int)double.Parse(Value, CultureInfo.InvariantCulture);

        public override string ToString() => data.ToJson();

        private static JSONNode Wrap(JsonData data) => data == null ? null : new JSONNode(data);
    }
}
