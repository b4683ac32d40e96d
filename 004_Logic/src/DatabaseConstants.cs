/*
 * Fixed connection values for a database server on this machine, on port 5435.
 */
namespace Logic
{
    public static class DatabaseConstants
    {
        public const string Hostname = "localhost";
        public const int Port = 5435;
        public const string Database = "soldarel_pellato";
        public const string Username = "postgres";
        public const string Password = "<database-password>";
    }
}
