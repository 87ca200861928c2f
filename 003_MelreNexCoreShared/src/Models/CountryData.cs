/*
 * Pairs a country code and name with a URL; the constructor fills all three and sets DummyData
 * false.
 */
namespace MelreNex.Core.Shared.Models
{
    public class CountryData
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public string Url { get; set; }
        public bool DummyData { get; set; }

        public CountryData(string code, string name, string url)
        {
            Code = code;
            Name = name;
            Url = url;
            DummyData = false;
        }
    }
}
