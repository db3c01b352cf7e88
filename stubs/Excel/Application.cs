// Stand-in for the Excel host's object model (namespace Excel of the Excel interop assembly). Not
// Excel: an application with a selection and an active cell, ranges that hold their hyperlinks, and
// the few workbook members that the project calls.
using System.Collections.Generic;
using System.IO;

namespace Excel
{
    public interface _Application
    {
        object Selection { get; }

        Range ActiveCell { get; }
    }

    public class Application : _Application
    {
        /// <summary>Every Excel started in this process, as the host keeps them running.</summary>
        public static readonly List<Application> Instances = new List<Application>();

        public Application()
        {
            Instances.Add(this);
        }

        public bool Visible { get; set; }

        public Workbooks Workbooks { get; } = new Workbooks();

        /// <summary>A Range, or any other selected object such as a shape.</summary>
        public object Selection { get; set; }

        public Range ActiveCell { get; set; }
    }

    public class Workbooks : List<Workbook>
    {
        public Workbook Add()
        {
            var workbook = new Workbook();
            Add(workbook);
            return workbook;
        }

        /// <summary>Throws, as Excel does, when the file does not exist.</summary>
        public Workbook Open(string Filename)
        {
            if (!File.Exists(Filename)) throw new FileNotFoundException("Excel cannot find the file.", Filename);
            var workbook = new Workbook { FullName = Filename };
            Add(workbook);
            return workbook;
        }
    }

    public class Workbook
    {
        public string FullName { get; internal set; }

        /// <summary>Writes the workbook's file, an empty placeholder here.</summary>
        public void SaveAs(string Filename)
        {
            File.WriteAllBytes(Filename, new byte[0]);
            FullName = Filename;
        }
    }

    public class Range
    {
        public Range(string address)
        {
            Address = address;
            Hyperlinks = new Hyperlinks();
        }

        public string Address { get; }

        public Hyperlinks Hyperlinks { get; }

        public override string ToString()
        {
            return Address;
        }
    }

    public class Hyperlink
    {
        public object Anchor { get; set; }

        public string Address { get; set; }

        public object ScreenTip { get; set; }

        public object TextToDisplay { get; set; }
    }

    public class Hyperlinks : List<Hyperlink>
    {
        /// <summary>Puts the link on the anchor range, whatever range this collection belongs to.</summary>
        public object Add(object Anchor, string Address, object SubAddress, object ScreenTip, object TextToDisplay)
        {
            var link = new Hyperlink { Anchor = Anchor, Address = Address, ScreenTip = ScreenTip, TextToDisplay = TextToDisplay };
            ((Range)Anchor).Hyperlinks.Add(link);
            return link;
        }
    }
}
