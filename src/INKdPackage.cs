/// <summary>
/// Plain data for one package: name, description, file prefix, level count and a numeric UID.
/// </summary>
public class INKdPackage
{
    public string packageName_;
    public string description_;
    public string filePrefix_;
    public int totalLevels_;
    public int packageUID_;
}
