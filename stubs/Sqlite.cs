// Stand-in for Mono.Data.Sqlite (the Mono SQLite provider): hands on to the package Microsoft.Data.Sqlite.
namespace Mono.Data.Sqlite
{
    /// <summary>
    /// Unlike Mono's SqliteConnection, which derives from DbConnection and so can be disposed, this
    /// stub has no Dispose and cannot sit in a using block.
    /// </summary>
    public class SqliteConnection
    {
        readonly Microsoft.Data.Sqlite.SqliteConnection m_Connection;

        // Mono's "URI=file:path" is Microsoft's "Data Source=path".
        public SqliteConnection(string connectionString)
        {
            m_Connection = new Microsoft.Data.Sqlite.SqliteConnection(connectionString.Replace("URI=file:", "Data Source="));
        }

        public void Open()
        {
            m_Connection.Open();
        }

        public void Close()
        {
            m_Connection.Close();
        }

        public SqliteCommand CreateCommand()
        {
            return new SqliteCommand(m_Connection.CreateCommand());
        }
    }

    public class SqliteCommand
    {
        readonly Microsoft.Data.Sqlite.SqliteCommand m_Command;

        internal SqliteCommand(Microsoft.Data.Sqlite.SqliteCommand command)
        {
            m_Command = command;
        }

        public string CommandText
        {
            get { return m_Command.CommandText; }
            set { m_Command.CommandText = value; }
        }

        public SqliteDataReader ExecuteReader()
        {
            return new SqliteDataReader(m_Command.ExecuteReader());
        }

        public void Cancel()
        {
            m_Command.Cancel();
        }
    }

    public class SqliteDataReader
    {
        readonly Microsoft.Data.Sqlite.SqliteDataReader m_Reader;

        internal SqliteDataReader(Microsoft.Data.Sqlite.SqliteDataReader reader)
        {
            m_Reader = reader;
        }

        public object this[int i]
        {
            get { return m_Reader[i]; }
        }

        public bool IsClosed
        {
            get { return m_Reader.IsClosed; }
        }

        public bool Read()
        {
            return m_Reader.Read();
        }

        public void Close()
        {
            m_Reader.Close();
        }
    }
}
