// Stand-in for the program's hidden string table. ta(id) hands back a placeholder made from the
// id alone: a letter followed by the id, so it also serves as a registry key, file or XML name.
public static class StringLookup
{
    public static string ta(int id)
    {
        return "s" + id;
    }
}
