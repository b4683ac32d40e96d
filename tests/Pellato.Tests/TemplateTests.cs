using RuntimeTemplater.Dtos;
using RuntimeTemplater.Models;
using RuntimeTemplater.Templates;
using Xunit;

namespace Pellato.Tests;

public class TemplateTests
{
    [Fact]
    public void TunnelTemplate_PutsValueInCodeColumnAndDescriptionInLimitationColumn()
    {
        // Transform reads Css and Js, which throw until the static paths are set.
        BaseModel.Init("css", "js");
        var model = new TunnelModel { CodeTitle = "Code", LimitationTitle = "Limitation" };
        model.Tunnels.Add(new StringPairDto("(B/D)", "No passage through tunnels of category B"));

        var html = new TunnelTemplate(model).Transform();

        Assert.Contains("<td>(B/D)</td>            <td>No passage through tunnels of category B</td>", html);
        Assert.Contains("<th>Code</th>", html);
    }
}
