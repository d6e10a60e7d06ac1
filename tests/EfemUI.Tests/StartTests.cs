using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Metadata;
using System.Reflection.PortableExecutable;
using MECF.Framework.UI.Core.Applications;
using Torrozo.Common.Util;
using Xunit;

namespace EfemUI.Tests
{
    [Collection("RT")]
    public class StartTests
    {
        /// <summary>
        /// UiInstance itself cannot be loaded under Mono (its MainIcon returns a WPF ImageSource), so
        /// the test names the layout file as UiInstance.LayoutFile does, from the shared App.config.
        /// </summary>
        [Fact]
        public void Shipped_layout_names_views_of_EfemUI()
        {
            var layout = UiLayout.Load(PathManager.GetCfgDir() + "2LPJetUILayout-" + ConfigurationManager.AppSettings["VersionNumber"] + ".xml");
            var views = layout.Menus.SelectMany(m => m.Pages).Select(p => p.View).Concat(new[] { layout.TopView }).ToList();

            // Every page of the first commit and the top view, read from EfemUI's metadata (Mono
            // cannot load WPF types).
            using (var pe = new PEReader(File.OpenRead(Assembly.Load("EfemUI").Location)))
            {
                var reader = pe.GetMetadataReader();
                var types = reader.TypeDefinitions.Select(reader.GetTypeDefinition).Select(t => reader.GetString(t.Namespace) + "." + reader.GetString(t.Name)).ToList();
                Assert.Equal(25, views.Distinct().Count());
                Assert.All(views, view => Assert.Contains(view, types));
            }
        }
    }
}
