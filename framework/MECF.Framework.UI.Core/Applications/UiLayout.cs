using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace MECF.Framework.UI.Core.Applications
{
    /// <summary>
    /// The layout file: the full type name of the top view and the menus of pages, each with a title.
    /// </summary>
    public class UiLayout
    {
        public string TopView { get; private set; }
        public List<UiLayoutMenu> Menus { get; private set; }

        public static UiLayout Load(string file)
        {
            var root = XDocument.Load(file).Root;
            return new UiLayout
            {
                TopView = (string)root.Attribute("TopView"),
                Menus = root.Elements("Menu").Select(menu => new UiLayoutMenu
                {
                    Title = (string)menu.Attribute("Title"),
                    Pages = menu.Elements("Page").Select(page => new UiLayoutPage
                    {
                        Title = (string)page.Attribute("Title"),
                        View = (string)page.Attribute("View"),
                    }).ToList(),
                }).ToList(),
            };
        }
    }

    public class UiLayoutMenu
    {
        public string Title { get; set; }
        public List<UiLayoutPage> Pages { get; set; }
    }

    /// <summary>
    /// A page: its tab title and the full type name of its UserControl.
    /// </summary>
    public class UiLayoutPage
    {
        public string Title { get; set; }
        public string View { get; set; }
    }
}
