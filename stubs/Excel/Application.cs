// Stand-in for the Excel host's object model (namespace Excel of the Excel interop assembly). Not
// Excel: an application with a selection and an active cell, ranges that hold their hyperlinks, and
// the few workbook members that the project calls.
using System.Collections.Generic;

namespace Excel
{
    public interface _Application
    {
        object Selection { get; }

        Range ActiveCell { get; }
    }

    public class Application : _Application
    {
        /// <summary>A Range, or any other selected object such as a shape.</summary>
        public object Selection { get; set; }

        public Range ActiveCell { get; set; }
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

        public object SubAddress { get; set; }

        public object ScreenTip { get; set; }

        public object TextToDisplay { get; set; }
    }

    public class Hyperlinks : List<Hyperlink>
    {
        /// <summary>Puts the link on the anchor range, whatever range this collection belongs to.</summary>
        public object Add(object Anchor, string Address, object SubAddress, object ScreenTip, object TextToDisplay)
        {
            var link = new Hyperlink { Anchor = Anchor, Address = Address, SubAddress = SubAddress, ScreenTip = ScreenTip, TextToDisplay = TextToDisplay };
            ((Range)Anchor).Hyperlinks.Insert(((Range)Anchor).Hyperlinks.Count, link);
            return link;
        }
    }
}
