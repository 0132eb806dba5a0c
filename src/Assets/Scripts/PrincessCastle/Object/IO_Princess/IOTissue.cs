namespace PrincessCastle
{
    // A tissue: what a toilet flushes away.
    public interface IOTissue
    {
    }
}
