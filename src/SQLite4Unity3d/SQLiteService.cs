/*
 * Static holder of one shared SQLiteConnection to a database file under
 * Application.persistentDataPath. Connect assigns a new connection to Connection, while Delete
 * closes and clears Connection before removing the file.
 */
using System.IO;
using UnityEngine;

namespace SQLite4Unity3d
{
    public class SQLiteService
    {
        public static SQLiteConnection Connection { get; private set; }

        // 保存先のデータベースファイルを開く（無ければ作成する）
        public static void Connect(string databaseName)
        {
            Connection = new SQLiteConnection(GetPath(databaseName));
        }

        // 開いていれば閉じてからデータベースファイルを削除する
        public static void Delete(string databaseName)
        {
            if (Connection != null)
            {
                Connection.Close();
                Connection = null;
            }

            File.Delete(GetPath(databaseName));
        }

        private static string GetPath(string databaseName)
        {
            return Path.Combine(Application.persistentDataPath, databaseName);
        }
    }
}
