// Stand-in for the SQLite4Unity3d plug-in: sqlite-net (the sqlite-net-pcl package) does the work.
// The global aliases let [PrimaryKey] and [AutoIncrement] resolve to sqlite-net's own attributes
// (a global `using SQLite;` would clash with sqlite-net's own ISQLiteConnection).
global using PrimaryKey = SQLite.PrimaryKeyAttribute;
global using AutoIncrement = SQLite.AutoIncrementAttribute;
using SQLite;
using System.Collections;
using System.Collections.Generic;

namespace SQLite4Unity3d
{
    /// <summary>The connection calls DataService makes, with sqlite-net's signatures.</summary>
    public interface ISQLiteConnection
    {
        int DropTable<T>();
        CreateTableResult CreateTable<T>(CreateFlags createFlags = CreateFlags.None);
        int InsertAll(IEnumerable objects, bool runInTransaction = true);
        int Insert(object obj);
        TableQuery<T> Table<T>() where T : new();
        List<T> Query<T>(string query, params object[] args) where T : new();
    }

    public class Factory
    {
        public ISQLiteConnection Create(string databasePath) => new Connection(databasePath);

        class Connection : SQLiteConnection, ISQLiteConnection
        {
            public Connection(string databasePath) : base(databasePath) { }
        }
    }
}
