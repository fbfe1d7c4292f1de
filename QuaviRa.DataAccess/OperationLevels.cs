namespace QuaviRa.DataAccess
{
    /// <summary>
    /// Levels of the log entries, ranked from the least to the most severe.
    /// </summary>
    public enum OperationLevels
    {
        Information = 1,
        Warning = 2,
        Error = 3
    }
}
