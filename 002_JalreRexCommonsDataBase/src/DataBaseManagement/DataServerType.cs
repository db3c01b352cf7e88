namespace Jalrerex.Commons.Services.Utility.DataBaseManagement
{
    /// <summary>Stored as an int; LocalDBFile = 0 is the default.</summary>
    public enum DataServerType : int
    {
        LocalDBFile = 0,
        SqlServer = 1,
    }
}
