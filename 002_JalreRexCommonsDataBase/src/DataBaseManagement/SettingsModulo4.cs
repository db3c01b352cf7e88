using System;
using System.IO;
using JalreRex.Commons.DataBase.Services;
using JalreRex.Commons.Services;

namespace Jalrerex.Commons.Services.Utility.DataBaseManagement
{
    /// <summary>
    /// The settings of module 4 (Evaluador), kept in a file under the user's application data
    /// folder, so a value set by one instance is read by the next.
    /// </summary>
    public class SettingsModulo4
    {
        public static readonly string SettingsFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Jalrerex", "Modulo4.settings");

        public SettingsModulo4()
        {
            DbServerDefaultParams = new DbServerDefaultSetting(new ParametersManager(SettingsFile));
        }

        public DbServerDefaultSetting DbServerDefaultParams { get; }
    }
}
