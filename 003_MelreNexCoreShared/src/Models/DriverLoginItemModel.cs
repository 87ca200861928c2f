/*
 * Read-only id and name pair; the values are fixed once the constructor sets them.
 */
namespace MelreNex.Core.Shared.Models
{
    public class DriverLoginItemModel
    {
        public string Name { get; }
        public int Id { get;  }

        public DriverLoginItemModel(int id, string name)
        {
            Id = id;
            Name = name;
        }

        /// <summary>
        /// Returns only Name, so anything that renders this object as text shows the name, not the
        /// id.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
