/*
 * Checks DogCommon calls directly: saving and loading named values, sizing and splitting dialogue
 * text, sampling sprite pixels, the camera and looping helpers, and the BaseUI text and background
 * builders. Tests that touch scene objects call Level.Build first, and some then run one frame
 * before fetching components by object name. The assembly attribute turns off parallel runs for
 * the whole assembly, because these tests and the game tests share static state such as the scene,
 * Time.time and the console.
 */
using System.Collections.Generic;
using DogCommon;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The DogCommon library's public calls.</summary>
public class DogCommonTests
{
    [Fact]
    public void AttributablesSaveAndLoadBack()
    {
        Attributable a = new Attributable();
        a.set("speed", 2.5f);
        // Setting speed twice keeps only the later 3.5. The copy gets both values back through
        // save and load.
        a.set("speed", 3.5f);
        a.set("jumps", 2);
        Attributable copy = new Attributable();
        copy.load(a.save());
        Assert.Equal(3.5f, copy.get("speed"));
        Assert.Equal(2, copy.get("jumps"));
        // A name that was never set reads as 0.
        Assert.Equal(0, copy.get("missing"));

        Level.Build();
        AttributableScript script = new GameObject().AddComponent<AttributableScript>();
        // The text holds a duplicate speed and a blank line. The later speed wins, and save writes
        // one bracketed line per name and skips the blank line.
        script.load("[speed:1.5]\n[speed:4]\n\n[jumps:3]");
        Assert.Equal(4, script.get("speed"));
        Assert.Equal("[speed:4]\n[jumps:3]\n", script.save());
    }

    [Fact]
    public void TextHelpersSizeDivideAndShowDialogue()
    {
        // Five characters give a 125 by 60 box, while 31 characters give 1000 by 120.
        Assert.Equal(new[] { 125, 60 }, Helpers.calculateBoxForText("Woof!"));
        Assert.Equal(new[] { 1000, 120 }, Helpers.calculateBoxForText(new string('a', 31)));
        // Splitting on '*' gives "Hi " and "there". At 0.5 per character they get 3·0.5 = 1.5 and
        // 5·0.5 = 2.5. With the default, "Hi " gets 3, which is 1 per character.
        Assert.Equal(new Dictionary<string, float> { ["Hi "] = 1.5f, ["there"] = 2.5f }, Helpers.divideDialogue("Hi*there", 0.5f));
        Assert.Equal(3, Helpers.divideDialogue("Hi*there")["Hi "]);
        // A double asterisk becomes a newline.
        Assert.Equal("a\nb", Helpers.divideLore("a**b"));

        Level.Build();
        Text dialogue = Play.Get<Text>("Dialogue");
        Helpers.DisplayText("Woof");
        Helpers.setColor(Color.black);
        Assert.Equal("Woof", dialogue.text);
        Assert.Equal(Color.black, dialogue.color);
        // EraseText empties the dialogue and sets the colour back to white.
        Helpers.EraseText();
        Assert.Equal("", dialogue.text);
        Assert.Equal(Color.white, dialogue.color);
    }

    [Fact]
    public void SpriteAndCameraHelpers()
    {
        Level.Build();
        Play.Frames(1);
        Camera camera = Play.Get<Camera>("MainCamera");
        // The left two columns of the 4×4 texture are black, and the right two keep the array's
        // default colour, whose alpha is 0. At 1 pixel per unit the sprite spans x 3 to 7 around
        // (5, 8). A hit at x 4 therefore lands in the black half, and a hit at x 6 lands in the
        // transparent half.
        Texture2D texture = new Texture2D(4, 4);
        for (int x = 0; x < 2; x++)
            for (int y = 0; y < 4; y++) texture.SetPixel(x, y, Color.black);
        GameObject g = new GameObject("Picture");
        g.transform.position = new Vector3(5, 8);
        g.AddComponent<SpriteRenderer>().sprite = Sprite.Create(texture, new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f), 1);
        Assert.Equal(Color.black, Helpers.raycastHitSpriteColor(new RaycastHit2D { point = new Vector2(4, 8) }, g));
        Assert.False(Helpers.isPixelHitTransparent(new RaycastHit2D { point = new Vector2(4, 8) }, g));
        Assert.True(Helpers.isPixelHitTransparent(new RaycastHit2D { point = new Vector2(6, 8) }, g));

        // Adding -0.5 to white's alpha of 1 gives 0.5. FadeIn with 0.25 then raises the material
        // alpha from 0.5 to 0.75.
        Assert.Equal(0.5f, Helpers.ChangeColorAlpha(Color.white, -0.5f).a);
        SpriteRenderer renderer = g.GetComponent<SpriteRenderer>();
        renderer.material.color = new Color(1, 1, 1, 0.5f);
        Helpers.FadeIn(renderer, 0.25f);
        Assert.Equal(0.75f, renderer.material.color.a);

        Animator animator = g.AddComponent<Animator>();
        // With the stub's starting state "idle" the animation counts as done; after Play("Run") it
        // does not.
        Assert.True(Helpers.isAnimationDone(g));
        animator.Play("Run");
        Assert.False(Helpers.isAnimationDone(g));

        // The picture at (5, 8) is in view, while the portal whirl and the rope are not.
        Assert.True(Helpers.isOnScreen(camera, g));
        Assert.False(Helpers.isOnScreen(camera, GameObject.Find("FridgePortalWhirl")));
        Assert.False(Helpers.isOnScreen(camera, GameObject.Find("Rope")));
        // Called while the picture is in view, linearLoopObject returns false, yet it still moves
        // the picture from x 5 to x 6.
        Assert.False(Helpers.linearLoopObject(camera, g, new Vector3(1000, 0)));
        Assert.Equal(6, g.transform.position.x);
        // At x 50 the picture is outside the view, so it is looped and the call returns true. It
        // ends at the camera's left edge, 3.171595 − 5·1366/768 ≈ −5.72, plus 3, which is about
        // −2.72.
        g.transform.position = new Vector3(50, 8);
        Assert.True(Helpers.linearLoopObject(camera, g, new Vector3(1000, 0)));
        Assert.Equal(3.171595f - 5 * 1366 / 768f + 3, g.transform.position.x, 3);

        // The continuous loop instead leaves a copy whose name has a _LOOP suffix.
        Assert.True(Helpers.linearContinuousLoop(camera, g, new Vector3(1000, 0)));
        Assert.NotNull(GameObject.Find("Picture_LOOP"));
        // GetChildren lists the hydrant's children in order.
        Assert.Equal(new List<GameObject> { GameObject.Find("HydrantBone"), GameObject.Find("HydrantLight") }, GameObject.Find("Hydrant").GetChildren());

        // Pixel (1366, 384) is the right edge at mid height of the stub's fixed screen. So x is
        // the camera's x plus the half width 5·1366/768 ≈ 8.89, and y is the camera's 8.
        Input.mousePosition = new Vector3(1366, 384);
        Assert.Equal(new Vector3(3.171595f + 5 * 1366 / 768f, 8, 0), Helpers.GetMouseWorldCoordinates());
    }

    [Fact]
    public void BaseUIMakesTextAndBackgrounds()
    {
        Level.Build();
        Play.Frames(1);
        BaseUI ui = Play.Get<BaseUI>("UI");
        // generateText puts a "Test!" text in the SilomBol font under Canvas, with the requested
        // size and a black outline.
        GameObject text = ui.generateText(200, 60);
        Assert.Same(GameObject.Find("Canvas").transform, text.transform.parent);
        Assert.Equal("Test!", text.GetComponent<Text>().text);
        Assert.Equal("SilomBol", text.GetComponent<Text>().font.name);
        Assert.Equal(new Vector2(200, 60), text.GetComponent<RectTransform>().sizeDelta);
        Assert.Equal(Color.black, text.GetComponent<Outline>().effectColor);

        // Backgrounds go under UICanvas at sorting order 250. They are filled with
        // half-transparent black up to the last pixel, which is (99, 49) for 100 by 50.
        GameObject background = ui.generateBackground(100, 50);
        Assert.Same(GameObject.Find("UICanvas").transform, background.transform.parent);
        Assert.Equal(250, background.GetComponent<SpriteRenderer>().sortingOrder);
        Assert.Equal(new Color(0, 0, 0, .5f), background.GetComponent<SpriteRenderer>().sprite.texture.GetPixel(99, 49));

        GameObject panel = new GameObject("Panel");
        panel.AddComponent<Image>();
        panel.AddComponent<SpriteRenderer>();
        // Given an existing panel, the same calls repaint its renderer and move it under UICanvas.
        // The bordered version has the border colour at the left edge (0, 10) and the plain fill
        // inside at (15, 10).
        ui.generateBackground(30, 20, panel);
        Assert.Equal(new Color(0, 0, 0, .5f), panel.GetComponent<SpriteRenderer>().sprite.texture.GetPixel(29, 19));
        ui.generateBackgroundWithBorder(30, 20, panel);
        Texture2D bordered = panel.GetComponent<SpriteRenderer>().sprite.texture;
        Assert.Equal(new Color(197f / 255, 119f / 255, 53f / 255), bordered.GetPixel(0, 10));
        Assert.Equal(new Color(0, 0, 0, .5f), bordered.GetPixel(15, 10));
        Assert.Same(GameObject.Find("UICanvas").transform, panel.transform.parent);

        GameObject label = new GameObject("Label");
        // A bare object gets size 20 text and a (2, -2) outline.
        BaseUI.initializeTextComponent(label);
        Assert.Equal(20, label.GetComponent<Text>().fontSize);
        Assert.Equal(new Vector2(2, -2), label.GetComponent<Outline>().effectDistance);

        // At Time.time 0.5 the plain pulse scales by 1 + sin(1.5)/5 ≈ 1.1995 and leaves the colour
        // white. The coloured pulse sets green to |sin(5)| ≈ 0.959.
        Time.time = 0.5f;
        ui.pulsateTextElementWithoutColor(label);
        Assert.Equal(1 + Mathf.Sin(1.5f) / 5, label.transform.localScale.x);
        Assert.Equal(Color.white, label.GetComponent<Text>().color);
        ui.pulsateTextElement(label);
        Assert.Equal(Mathf.Abs(Mathf.Sin(5)), label.GetComponent<Text>().color.g);
        // The effect icons object is named Icons.
        Assert.Equal("Icons", ui.generateEffectIcons().name);
    }

    [Fact]
    public void MakeVisibleMovesTextBackOnScreen()
    {
        Level.Build();
        Play.Frames(1);
        RectTransform text = Play.Get<BaseUI>("UI").generateText(200, 60).GetComponent<RectTransform>();
        // Near the left edge, at 0.01, the text moves right by 100 − 13.66 = 86.34. That is half
        // its 200 width less 1% of the 1366-pixel width. At 0.99 it moves left by the same amount,
        // and at 0.5 it stays where it is.
        text.localPosition = new Vector3(0.01f, 75);
        BaseUI.makeVisible(text.gameObject);
        Assert.Equal(0.01f + 100 - 13.66f, text.localPosition.x, 3);
        text.localPosition = new Vector3(0.99f, 75);
        BaseUI.makeVisible(text.gameObject);
        Assert.Equal(0.99f - 100 + 13.66f, text.localPosition.x, 3);
        text.localPosition = new Vector3(0.5f, 75);
        BaseUI.makeVisible(text.gameObject);
        Assert.Equal(0.5f, text.localPosition.x);
    }
}
