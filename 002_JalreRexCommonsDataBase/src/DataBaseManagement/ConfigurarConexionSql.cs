/*
 * A dialog that loads an InfoConexion into its controls and builds a new one from them on request.
 * The constructor picks the mode by comparing the default server with the LocalDB instance name.
 * On a match it selects local files and shows DataBase as the folder; otherwise it selects the
 * server option and shows the server name. ObtenerConexion reverses this mapping, and the folder
 * button lets the user browse for the local folder.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Jalrerex.Commons.Services.Utility.DataBaseManagement
{
    /// <summary>
    /// The connection dialog: local database files in a folder, or a server with Windows
    /// authentication or a user and password.
    /// </summary>
    public class ConfigurarConexionSql : XtraForm
    {
        private readonly string localDbInstanceName;
        private readonly string descripcion;

        private RadioButton radioLocal;
        private RadioButton radioServidor;
        private TextBox textCarpeta;
        private SimpleButton simpleButtonCarpeta;
        private TextBox textServidor;
        private CheckBox checkWindows;
        private TextBox textUsuario;
        private TextBox textPassword;
        private SimpleButton simpleButtonAceptar;
        private SimpleButton simpleButtonCancelar;

        public ConfigurarConexionSql(string localDbInstanceName, string descripcion, InfoConexion defaults)
        {
            InitializeComponent();
            this.localDbInstanceName = localDbInstanceName;
            this.descripcion = descripcion;
            // This is an exact, case-sensitive string comparison, so a default server spelled
            // differently from the instance name opens in server mode.
            bool local = defaults.Server == localDbInstanceName;
            radioLocal.Checked = local;
            radioServidor.Checked = !local;
            textCarpeta.Text = local ? defaults.DataBase : string.Empty;
            textServidor.Text = local ? string.Empty : defaults.Server;
            // Credentials are loaded in both modes, so switching to server mode keeps the stored
            // user and password.
            checkWindows.Checked = defaults.IntegratedSecurity;
            textUsuario.Text = defaults.UserName;
            textPassword.Text = defaults.Password;
        }

        public InfoConexion ObtenerConexion()
        {
            if (radioLocal.Checked)
                return new InfoConexion(localDbInstanceName, "", "", true, textCarpeta.Text);
            // Server mode leaves DataBase null through the four-argument constructor, and it
            // passes the user and password even when Windows authentication is checked.
            return new InfoConexion(textServidor.Text, textUsuario.Text, textPassword.Text, checkWindows.Checked);
        }

        private void simpleButtonCarpeta_Click(object sender, EventArgs e)
        {
            // The browser opens at the current folder text; on Cancel the text is left unchanged.
            using (var dialog = new FolderBrowserDialog { Description = descripcion, SelectedPath = textCarpeta.Text })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    textCarpeta.Text = dialog.SelectedPath;
            }
        }

        private void InitializeComponent()
        {
            this.radioLocal = new RadioButton { Name = "radioLocal", Text = "Archivos locales", Location = new System.Drawing.Point(12, 12), AutoSize = true };
            this.textCarpeta = new TextBox { Name = "textCarpeta", Location = new System.Drawing.Point(30, 36), Size = new System.Drawing.Size(260, 20) };
            this.simpleButtonCarpeta = new SimpleButton { Name = "simpleButtonCarpeta", Text = "...", Location = new System.Drawing.Point(296, 34), Size = new System.Drawing.Size(30, 23) };
            this.radioServidor = new RadioButton { Name = "radioServidor", Text = "Servidor", Location = new System.Drawing.Point(12, 66), AutoSize = true };
            this.textServidor = new TextBox { Name = "textServidor", Location = new System.Drawing.Point(30, 90), Size = new System.Drawing.Size(296, 20) };
            this.checkWindows = new CheckBox { Name = "checkWindows", Text = "Autenticación de Windows", Location = new System.Drawing.Point(30, 116), AutoSize = true };
            this.textUsuario = new TextBox { Name = "textUsuario", Location = new System.Drawing.Point(30, 142), Size = new System.Drawing.Size(296, 20) };
            this.textPassword = new TextBox { Name = "textPassword", Location = new System.Drawing.Point(30, 168), Size = new System.Drawing.Size(296, 20), UseSystemPasswordChar = true };
            this.simpleButtonAceptar = new SimpleButton { Name = "simpleButtonAceptar", Text = "Aceptar", DialogResult = DialogResult.OK, Location = new System.Drawing.Point(170, 200), Size = new System.Drawing.Size(75, 23) };
            this.simpleButtonCancelar = new SimpleButton { Name = "simpleButtonCancelar", Text = "Cancelar", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(251, 200), Size = new System.Drawing.Size(75, 23) };
            this.simpleButtonCarpeta.Click += new EventHandler(this.simpleButtonCarpeta_Click);
            this.AcceptButton = this.simpleButtonAceptar;
            this.CancelButton = this.simpleButtonCancelar;
            this.ClientSize = new System.Drawing.Size(340, 235);
            this.Controls.AddRange(new Control[] { this.radioLocal, this.textCarpeta, this.simpleButtonCarpeta, this.radioServidor, this.textServidor,
                this.checkWindows, this.textUsuario, this.textPassword, this.simpleButtonAceptar, this.simpleButtonCancelar });
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigurarConexionSql";
            this.ShowIcon = false;
            this.Text = "Conexión";
        }
    }
}
