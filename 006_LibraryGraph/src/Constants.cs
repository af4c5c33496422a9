namespace Library.Graph
{
    /// <summary>
    /// Number formats that GraphUtil gives each axis; GraphControl uses them as "{0:" + format + "}".
    /// </summary>
    public static class Constants
    {
        public const string P1 = "0.0";
        public const string P2 = "0.00";
        public const string P3 = "0.000";
    }
}
