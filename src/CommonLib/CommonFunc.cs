namespace CommonLib
{
    public static class CommonFunc
    {
        public static string GetDeviceId()
        {
            return Environment.MachineName;
        }

        /// <summary>
        /// The SQLite connection string for the database file in the folder; the server is not used.
        /// </summary>
        public static string GetConnectionString(string serverName, string databaseName, string folder)
        {
            return "Data Source=" + Path.Combine(folder, databaseName);
        }
    }
}
