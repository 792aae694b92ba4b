/*
 * Holds one town record whose property names match the JSON keys, and shows as its name wherever
 * it is turned into a string.
 */
namespace TeltaLin.Models.json
{
    class jsonTown
    {
        public int id { get; set; }
        public string name { get; set; }
        public string district { get; set; }
        public string attr { get; set; }
        public string note { get; set; }

        public string provinceName { get; set; }
        public string countryName { get; set; }
        public int tg { get; set; }
        public override string ToString()
        {
            return name;
        }
    }
}
