/*
 * Checks that an AddObject box lands under the jobsite with box logic, converted from feet to
 * metres with Z negated, and is findable by its ID.
 */
using UnityEngine;
using Xunit;

public class CommanderTests
{
    private const string BOX = "AddObject: {\"Type\":\"Box\",\"Parent\":\"Jobsite\",\"ID\":101,\"X\":10,\"Y\":0,\"Z\":20,\"Length\":20,\"Width\":10,\"Depth\":5}";

    [Fact]
    public void AddObjectOfABoxThroughCommLineInPlacesItInTheJobsite()
    {
        HostScene.Start();
        HostScene.Run(BOX);

        GameObject box = HostScene.Find("Jobsite/101");
        Assert.NotNull(box);
        Assert.NotNull(box.GetComponent<BoxObjectLogic>());
        // X 10 ft is 3.048 m, and Z 20 ft becomes -6.096.
        Assert.Equal(3.048f, box.transform.position.x, 3);
        Assert.Equal(-6.096f, box.transform.position.z, 3);
        Assert.Equal(6.096f, box.transform.localScale.x, 3);
        Assert.Same(box, Jobsite.Instance.FindGameObjectInJobSite("101"));
    }
}
