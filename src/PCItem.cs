using System.Collections.Generic;

namespace AddOverlayPlugin
{
    /// <summary>
    /// One chain of one printer.
    /// </summary>
    public class PCItem
    {
        public string printer = "";
        public string chain = "";
    }

    public class PCList
    {
        public List<PCItem> List = new List<PCItem>();

        public void Add(PCItem pcItem)
        {
            List.Add(pcItem);
        }

        /// <summary>
        /// The items of one printer.
        /// </summary>
        public List<PCItem> ListPrinter(string printer)
        {
            return List.FindAll(delegate(PCItem pcItem) { return pcItem.printer == printer; });
        }
    }
}
