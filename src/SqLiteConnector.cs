/*
 * Keeps one lazily created SQLite connection with a single reusable command. Connector opens the
 * database file under persistentDataPath/SyncFolder, first copying it from StreamingAssets when it
 * is missing, and sets bConnect only when every step succeeded. Any exception is only logged, so
 * bConnect stays as it was. Connector must run before ExecuteQuery, which otherwise has no command
 * to use. Connector_Close releases the command, reader and connection, and the finalizer also
 * calls it.
 */
using Mono.Data.Sqlite;
using System.IO;
using UnityEngine;

public class SqLiteConnector
{
    private static SqLiteConnector s_Instance = null;

    public static SqLiteConnector Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new SqLiteConnector();
            }
            return s_Instance;
        }
    }

    //连接管理器
    private SqliteConnection sqlite_driver;
    //命令模式成员
    private SqliteCommand dbCommand;
    //读取命令
    private SqliteDataReader reader;
    public bool bConnect = false;

    //连接断开时释放连接
    private SqLiteConnector()
    {

    }

    ~SqLiteConnector()
    {
        Connector_Close();

    }

    //连接数据库
    public void Connector(string dbName)
    {
        try
        {
            string dbPath = string.Format("{0}/SyncFolder/{1}", Application.persistentDataPath, dbName);
            //如果数据库文件不存在：拷贝一个数据库文件到沙盒目录下
            if (!File.Exists(dbPath))
            {
                //将数据库从Assets文件夹拷贝到沙盒文件夹中
                WWW www = new WWW(string.Format("{0}/{1}", Application.streamingAssetsPath, dbName));
                while (!www.isDone)
                {//一直在拷贝 直到数据拷贝成功
                }
                // WriteAllBytes does not create SyncFolder, so a missing folder throws and ends in
                // the catch.
                File.WriteAllBytes(dbPath, www.bytes);
            }

            //数据库连接字符串
            sqlite_driver = new SqliteConnection(string.Format("URI=file:{0}", dbPath));
            sqlite_driver.Open();
            dbCommand = sqlite_driver.CreateCommand();
            bConnect = true;
        }
        catch (System.Exception ex)
        {
            UnityEngine.Debug.Log(ex.ToString());
        }

    }

    //执行Sql语句
    public SqliteDataReader ExecuteQuery(string sqlQuery)
    {
        //释放上一次的读取
        if (reader != null)
        {
            // Only one reader is kept: a reader returned by an earlier call is closed here and can
            // no longer be read.
            reader.Close();
        }

        dbCommand.CommandText = sqlQuery;
        reader = dbCommand.ExecuteReader();
        return reader;
    }

    //断开连接
    public void Connector_Close()
    {
        if (dbCommand != null)
            dbCommand.Cancel();
        dbCommand = null;

        if (reader != null)
            reader.Close();
        reader = null;

        if (sqlite_driver != null)
            sqlite_driver.Close();
        sqlite_driver = null;

    }

}
