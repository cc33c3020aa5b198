// Stand-in for the program's hidden texts: each member holds a placeholder.
public sealed class TextResources
{
    public string dy = "TextResources.dy";
    public string ea = "TextResources.ea";
    public string eb = "TextResources.eb";
    // CryptoHelper2 uses this as a salt, which must be at least 8 bytes long.
    public string dz = "TextResources.dz";

    public string el()
    {
        return "TextResources.el";
    }
}
