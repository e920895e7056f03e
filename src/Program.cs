using System;
using System.Configuration;
using MySql.Data.MySqlClient;


namespace SqlApp
{
    class Program
    {
        static void Main(string[] args)
        {
            // A missing "mysqlserver" entry makes the indexer return null, so this line throws
            // outside the try block and ends the program.
            string server = ConfigurationManager.ConnectionStrings["mysqlserver"].ConnectionString;

            var conn = new MySqlConnection(server);
            // Using try - finaliiy because we don't know if connection close
            // using try-catch because we dont know
            try
            {
                //Open connection with server
                conn.Open();

                string query = "SELECT VERSION()";
                // Executing query
                MySqlCommand cmd = new MySqlCommand(query, conn);
                MySqlDataReader reader = cmd.ExecuteReader();

                
                // Get some info about connection and server
                Console.WriteLine("State: " + conn.State.ToString());
                Console.WriteLine("ConnectionTimeout: " + conn.ConnectionTimeout.ToString() + " sec");
                Console.WriteLine("Database: " + conn.Database);
                Console.WriteLine();
                // SELECT VERSION() yields one row, so a single Read positions on it before column
                // 0 is read.
                reader.Read();
                Console.WriteLine("MySQL version: " + reader[0].ToString());
                
            }
            catch (Exception ex)
            {
                // Only the message is printed, and execution carries on to the finally block and
                // the final state report.
                Console.WriteLine(ex.Message);
            }
            finally
            {
                // Always close connection if connection is open
                if (conn.State.ToString() == "Open")
                {
                    conn.Close();
                }
            }
            Console.WriteLine();
            // This prints Closed after a close, or the state Open left behind if it failed.
            Console.WriteLine("State: " + conn.State.ToString());

            // Waits for Enter so the console output stays visible.
            Console.ReadLine();
        }
    }
}
