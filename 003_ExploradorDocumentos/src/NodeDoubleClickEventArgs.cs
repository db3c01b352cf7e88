using System;

namespace ExploradorDocumentos
{
    /// <summary>
    /// Argumento para el evento OnNodeDoubleClick
    /// </summary>
    public class NodeDoubleClickEventArgs : EventArgs
    {
        /// <summary>
        /// Holds the path of the double-clicked node. It is set only in the constructor and is
        /// read-only afterwards.
        /// </summary>
        private string node;

        /// <summary>
        /// Constructor con los argumentos del evento
        /// </summary>
        /// <param name="node">Nodo donde se invoco el evento</param>
        public NodeDoubleClickEventArgs(string node)
        {
            this.node = node;
        }

        /// <summary>
        /// Obtiene la ruta del nodo seleccionado
        /// </summary>
        public string Node
        {
            get { return this.node; }
        }
    }
}
