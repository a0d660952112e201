using Selriro.Cylador.SpacCE;
using Xunit;

namespace Selriro.Tests.SpacCE
{
    public class IshikawaResourcesTests
    {
        // The editor's labels and prompts come from the resx embedded under the name the
        // Designer's ResourceManager asks for.
        [Fact]
        public void EditorTextsAreFoundUnderTheDesignerName()
        {
            Assert.Equal("Diagrama Ishikawa", IshikawaResources.gifIshikawa_Titulo);
            Assert.Equal("¿Seguro que desea eliminar [x]?", string.Format(IshikawaResources.gifIshikawa_confirmRemoveCause, "x"));
        }
    }
}
