/// <summary>
/// Empty internal class with only a public parameterless constructor.
/// </summary>
internal class AssemblyMarker
{
    public AssemblyMarker()
    {
    }
}
