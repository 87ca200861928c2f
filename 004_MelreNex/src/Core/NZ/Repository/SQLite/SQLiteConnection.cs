using System;
using System.Reflection;
using MelreNex.Core.Shared.Repository.Attributes;

namespace MelreNex.Core.NZ.Repository.SQLite
{
    /// <summary>
    /// The sqlite-net connection the app's database derives from. sqlite-net knows a key only by its
    /// own attribute types, so a model's Id marked with the project's [PrimaryKey] (and
    /// [AutoIncrement]) is mapped as the key when its table is created; later lookups reuse that mapping.
    /// </summary>
    public class SQLiteConnection : global::SQLite.SQLiteConnection
    {
        public SQLiteConnection(string databasePath) : base(databasePath)
        {
        }

        public void CreateModelTables(params Type[] types)
        {
            foreach (var type in types)
            {
                var createFlags = global::SQLite.CreateFlags.None;
                var key = type.GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (key != null && key.IsDefined(typeof(PrimaryKeyAttribute), true))
                {
                    createFlags |= global::SQLite.CreateFlags.ImplicitPK;
                    if (key.IsDefined(typeof(AutoIncrementAttribute), true))
                    {
                        createFlags |= global::SQLite.CreateFlags.AutoIncPK;
                    }
                }

                CreateTable(type, createFlags);
            }
        }
    }
}
