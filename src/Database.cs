using System;
using System.Data;
using System.Data.SqlClient;

/// <summary>
/// Runs statements on the connection from CommonConnection; Update returns the rows affected,
/// or -1 when the statement fails.
/// </summary>
public class Database : IDisposable
{
    private SqlConnection sqlCon = new SqlConnection(CommonConnection.Connection());

    public int Update(string sql)
    {
        try
        {
            if (sqlCon.State != ConnectionState.Open)
            {
                sqlCon.Open();
            }
            SqlCommand sqlCmd = new SqlCommand(sql, sqlCon);
            return sqlCmd.ExecuteNonQuery();
        }
        catch (SqlException)
        {
            return -1;
        }
    }

    public void Dispose()
    {
        sqlCon.Dispose();
    }
}
