namespace Jalrerex.Commons.Services.Utility.DataBaseManagement
{
    /// <summary>The base of each module's factory of database services.</summary>
    public class DatabaseServicesFactory
    {
    }
}
