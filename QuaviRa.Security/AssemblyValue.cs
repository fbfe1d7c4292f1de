namespace QuaviRa.Security
{
    /// <summary>
    /// Values of this assembly shared by its classes, such as the name that starts their log sources.
    /// </summary>
    public static class AssemblyValue
    {
        public const string AssemblyName = "QuaviRa.Security";
    }
}
