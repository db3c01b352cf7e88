/*
 * Keeps a dictionary of named values that mirrors an XML file. Each parameter element carries name
 * and type attributes, and its text is converted back using the invariant culture. Reads come from
 * the dictionary only. Each AddOrUpdate rewrites the whole file from this instance's dictionary,
 * so the file ends up holding exactly that dictionary.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace JalreRex.Commons.Services
{
    /// <summary>
    /// Named values kept in an XML file, each with the type it was stored in. The file is read once,
    /// at construction.
    /// </summary>
    public class ParametersManager
    {
        private readonly string filePath;
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public ParametersManager(string filePath)
        {
            this.filePath = filePath;
            if (!File.Exists(filePath)) return;
            // A missing name, an unknown type name or a value that cannot be converted throws
            // here; for a duplicate name the last element wins.
            foreach (XElement parameter in XDocument.Load(filePath).Root.Elements("parameter"))
                parameters[(string)parameter.Attribute("name")] = Convert.ChangeType(parameter.Value, Type.GetType((string)parameter.Attribute("type")), CultureInfo.InvariantCulture);
        }

        public object GetParameter(string name, object defaultValue)
        {
            object value;
            // The stored object is returned as it is, so the caller casts it to the type it was
            // saved with.
            return parameters.TryGetValue(name, out value) ? value : defaultValue;
        }

        public void AddOrUpdate(string name, object value)
        {
            parameters[name] = value;
            // Creates the settings folder on the first write.
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            new XDocument(new XElement("parameters", parameters.Select(p =>
                new XElement("parameter", new XAttribute("name", p.Key), new XAttribute("type", p.Value.GetType().FullName),
                             Convert.ToString(p.Value, CultureInfo.InvariantCulture))))).Save(filePath);
        }
    }
}
