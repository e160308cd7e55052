using System;
using System.Configuration;

/// <summary>
/// Gives the pages the connection string named "Hotel" in the application's Web.config.
/// </summary>
public class CommonConnection
{
    public static string Connection()
    {
        return ConfigurationManager.ConnectionStrings["Hotel"].ConnectionString;
    }
}
