/// <summary>
/// Declares an empty Grid class with no members.
/// </summary>
public class Grid
{
}
