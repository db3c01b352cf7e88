namespace JalreRex.Windows.ProjectSession
{
    /// <summary>Where a project's database is and how to log in to it.</summary>
    public interface IDataRepositoryInfo
    {
        string Path { get; }

        string DataBaseName { get; }

        string UserId { get; }

        string Password { get; }

        bool IntegratedSecurity { get; }
    }
}
