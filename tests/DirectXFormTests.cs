using System.Linq;
using DevExpress.XtraEditors;
using Xunit;

namespace PelteDex.Tests
{
    /// <summary>TestDirectXForm (nothing in the add-in opens it): made and shown as a caller would.</summary>
    public class DirectXFormTests
    {
        [Fact]
        public void TheFormOpensWithItsContainerControlAndItsTemplateFromItsResources()
        {
            using (var form = new TestDirectXForm())
            {
                form.Show();

                DirectXFormContainerControl container = form.ChildControls.OfType<DirectXFormContainerControl>().Single();
                Assert.True(form.Visible && container.Visible);
                Assert.Same(form, container.Parent);
                Assert.Equal("TestDirectXForm", form.Text);
                Assert.Equal(string.Empty, form.HtmlTemplate.Template);
                form.Close();
            }
        }
    }
}
