// Stand-in for the Jet OLE DB provider, which Mono lacks: the OleDb types that Form1 calls hand the
// SQL unchanged to SQLite (Mono.Data.Sqlite). The connection string's Data Source names the database
// file, which must exist, as Jet requires. Compiled only when not building on Windows.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    internal class OleDbConnection
    {
        internal SqliteConnection sq;

        public OleDbConnection(string connectionString)
        {
            DbConnectionStringBuilder b = new DbConnectionStringBuilder();
            b.ConnectionString = connectionString;
            sq = new SqliteConnection("Data Source=" + b["Data Source"] + ";FailIfMissing=True");
        }

        public void Open()
        {
            sq.Open();
        }

        public void Close()
        {
            sq.Close();
        }
    }

    internal class OleDbCommand
    {
        private SqliteCommand cmd;

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            cmd = new SqliteCommand(cmdText, connection.sq);
        }

        public SqliteParameterCollection Parameters
        {
            get { return cmd.Parameters; }
        }

        public OleDbDataReader ExecuteReader()
        {
            return new OleDbDataReader(cmd.ExecuteReader());
        }
    }

    internal class OleDbDataReader
    {
        private SqliteDataReader red;

        internal OleDbDataReader(SqliteDataReader red)
        {
            this.red = red;
        }

        public bool Read()
        {
            return red.Read();
        }

        public object this[int i]
        {
            get { return red[i]; }
        }

        public void Close()
        {
            red.Close();
        }
    }
}
