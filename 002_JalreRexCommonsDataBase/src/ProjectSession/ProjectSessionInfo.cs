/*
 * A mutable project record that adds the server, credentials and project metadata to
 * ProjectSessionInfoBase. It can be filled from a SqlConnectionStringBuilder, which maps
 * InitialCatalog to DataBaseName and DataSource to Path.
 */
using System;
using System.Data.SqlClient;
using Jalrerex.Windows.ProjectSession;

namespace JalreRex.Windows.ProjectSession
{
    /// <summary>A project's database, with the server and credentials it is opened with.</summary>
    public class ProjectSessionInfo : ProjectSessionInfoBase, IDataRepositoryInfo
    {
        public ProjectSessionInfo()
        {
        }

        /// <summary>
        /// UserID and Password are copied even when integrated security is on; every property not
        /// set here keeps its default.
        /// </summary>
        public ProjectSessionInfo(SqlConnectionStringBuilder builder)
        {
            DataBaseName = builder.InitialCatalog;
            Path = builder.DataSource;
            UserId = builder.UserID;
            Password = builder.Password;
            IntegratedSecurity = builder.IntegratedSecurity;
        }

        /// <summary>The server.</summary>
        public string Path { get; set; }

        public string UserId { get; set; }

        public string Password { get; set; }

        public bool IntegratedSecurity { get; set; }

        public DateTime LastAccessDate { get; set; }

        public string Title { get; set; }

        public string DatabaseVersion { get; set; }

        public bool IsTemplate { get; set; }

        public int ProjectRootId { get; set; }

        public string ProjectTypeId { get; set; }

        public string ProtectionString { get; set; }

        /// <summary>The location shown for the project: its server.</summary>
        public string Ubicacion
        {
            // Ubicacion reads Path each time, so changing Path changes the location shown.
            get { return Path; }
        }
    }
}
