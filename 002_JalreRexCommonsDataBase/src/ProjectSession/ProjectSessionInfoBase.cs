namespace Jalrerex.Windows.ProjectSession
{
    /// <summary>A project as the search dialog picks it: its database.</summary>
    public class ProjectSessionInfoBase
    {
        public string DataBaseName { get; set; }
    }
}
