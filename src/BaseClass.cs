namespace ZalbeRel
{
    /// <summary>
    /// Common base of the managers and export records.
    /// </summary>
    public class BaseClass
    {
    }
}
