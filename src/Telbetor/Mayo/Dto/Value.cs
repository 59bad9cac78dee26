namespace Telbetor.Mayo.Dto
{
    /// <summary>
    /// Which of up to four values an input stands for; compared by reference.
    /// </summary>
    public sealed class Value
    {
        public static readonly Value Value1 = new Value();
        public static readonly Value Value2 = new Value();
        public static readonly Value Value3 = new Value();
        public static readonly Value Value4 = new Value();
    }
}
