/*
 * Plain data holder that pairs a LogbookInfographicEnum type with a value and a label string. Each
 * property reads and writes its own backing field with no checks, so null strings pass through
 * unchanged.
 */
namespace MelreNex.Core.Shared
{
    using Enums;

    public class LogbookInfographicModel
    {
        private LogbookInfographicEnum _type;
        public LogbookInfographicEnum Type
        {
            get { return _type; } set { _type = value; }
        }

        private string _value;
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        private string _label;
        public string Label
        {
            get { return _label; }
            set { _label = value; }
        }
    }
}
