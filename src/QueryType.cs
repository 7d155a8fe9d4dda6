namespace Sunburst
{
    /// <summary>
    /// The level of a clicked segment, which tells the host which Query name fields are filled.
    /// </summary>
    public enum QueryType
    {
        Principle,
        Smell,
        Project,
        Namespace,
        Type,
        Method
    }
}
