/*
 * Walks the menu through Settings, Help and Lookup, checking each screen by the heading Player.Do
 * returns. It then checks that the Lookup script's private fields hold the input field and the two
 * texts found in the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneTests
{
    [Fact]
    public void MenuOpensTheScenesAndLookupFindsItsFields()
    {
        Assert.StartsWith("== Loading ==", Game.Start());
        Assert.StartsWith("== Settings ==", Player.Do("click Settings"));
        Assert.StartsWith("== Start ==", Player.Do("click MainMenu"));
        Assert.StartsWith("== Help ==", Player.Do("click Help"));
        Assert.StartsWith("== Start ==", Player.Do("load Start"));

        var screen = Player.Do("click Lookup");

        Assert.StartsWith("== Lookup ==", screen);
        var lookup = Game.Script<Lookup>("Lookup");
        Assert.Same(GameObject.Find("Tiles").GetComponent<InputField>(), Game.Field(lookup, "inputTiles"));
        Assert.Same(GameObject.Find("ResultText").GetComponent<Text>(), Game.Field(lookup, "txtResult"));
        Assert.Same(GameObject.Find("StatusText").GetComponent<Text>(), Game.Field(lookup, "txtStatus"));
    }
}
