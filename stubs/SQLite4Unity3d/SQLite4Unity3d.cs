// Stand-in for the SQLite4Unity3d plug-in: sqlite-net (the sqlite-net-pcl package) does the work.
// The plug-in's types (SQLiteConnection, ISQLiteConnection, [PrimaryKey], [AutoIncrement]) are
// sqlite-net's own, brought in for every script that uses the plug-in's namespace.
global using SQLite;

namespace SQLite4Unity3d
{
}
