using System.ComponentModel;
using System.Drawing;
using Xunit;

namespace ZALVETIA.Rescue.Tests
{
    public class StartTests
    {
        [Fact]
        public void Resources_and_form_icons_load_under_the_names_the_program_asks_for()
        {
            Assert.NotNull(Properties.Resources.tick);
            Assert.NotNull(Properties.Resources.Rob_Blue_Virtual_Disable_);
            Assert.NotNull((Icon)new ComponentResourceManager(typeof(CSRSimForm)).GetObject("$this.Icon"));
            Assert.NotNull((Icon)new ComponentResourceManager(typeof(PlatformSlectionForm)).GetObject("$this.Icon"));
        }
    }
}
