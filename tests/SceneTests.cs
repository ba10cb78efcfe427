/*
 * Checks the smaller scene scripts one at a time: the fade-in overlay, the jump-arc marker preview
 * and its Bezier3 curve, the menu clip timer, the spinners, water scrolling, shadow removal, timed
 * destruction and the random picker. Most tests build one script, run a few frames, and compare
 * positions with Near.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneTests : Level
{
    /// <summary>
    /// Allows 0.001 units of error, enough for float rotation and curve maths, and the failure
    /// message shows both vectors.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 1e-3f, expected + " != " + actual);
    }

    [Fact]
    public void FadeInCoversTheScreenInBlackThatFadesOutWithinThreeSeconds()
    {
        Make<FadeIn>();
        Run(1);
        // The first frame draws only the overlay, sized to the 800x480 screen and fully opaque.
        Texture2D overlay = (Texture2D)GUI.drawn.Single().texture;
        Assert.Equal((800f, 480f), (GUI.drawn[0].rect.width, GUI.drawn[0].rect.height));
        Assert.Equal(1f, overlay.GetPixel(0, 0).a);

        // After 51 frames alpha is below 0.1, and by frame 161 nothing is drawn at all.
        Run(50);
        Assert.True(overlay.GetPixel(0, 0).a < 0.1f);
        Run(110);
        Assert.Empty(GUI.drawn);
    }

    [Fact]
    public void JumpArcPreviewPlacesMarkersOnTheCurveAsTargetMovesAndHideParksThem()
    {
        SplineMove arc = Make<SplineMove>("Jumper");
        arc.target = new GameObject("Target").transform;
        arc.target.position = new Vector3(10, 0, 0);
        arc.SpheresCount = 10;
        arc.spherePrefab = new GameObject("Sphere") { tag = "Marker" };
        arc.spherePrefab.SetActive(false);
        Run(1);
        // ShowPreview is expected to create SpheresCount markers, here 10, from the inactive
        // prefab.
        arc.ShowPreview();
        GameObject[] markers = GameObject.FindGameObjectsWithTag("Marker");
        Assert.Equal(10, markers.Length);
        Run(1);
        // Marker 5 of 10 sits at t = 0.5, so marker i lies at i / 10 along the curve.
        Near(arc.curve.GetPoint(0.5f), markers[5].transform.position);

        arc.target.position = new Vector3(20, 0, 0);
        Run(1);
        // With the target at (20, 0, 0), the arc starts at the origin and its midpoint is (10, 5,
        // 0).
        Near(Vector3.zero, markers[0].transform.position);
        Near(new Vector3(10, 5, 0), markers[5].transform.position);
        Near(arc.curve.GetPoint(0.9f), markers[9].transform.position);

        // Hiding moves every marker to -9999 on each axis and keeps the objects.
        arc.HidePreview();
        Assert.All(markers, m => Near(new Vector3(-9999, -9999, -9999), m.transform.position));
    }

    [Fact]
    public void Bezier3GoesFromStartThroughTheControlPointsPullToTheEnd()
    {
        // For a quadratic curve (1-t)²a + 2t(1-t)b + t²c, t = 0.5 gives 0.25·(0,0,0) + 0.5·(4,8,0)
        // + 0.25·(8,0,4) = (4,4,1).
        Bezier3 curve = new Bezier3(new Vector3(0, 0, 0), new Vector3(4, 8, 0), new Vector3(8, 0, 4));
        Near(curve.a, curve.GetPoint(0));
        Near(new Vector3(4, 4, 1), curve.GetPoint(0.5f));
        Near(curve.c, curve.GetPoint(1));
    }

    [Fact]
    public void MenuClipPlaysOnTheFirstFrameAndEveryFiveSeconds()
    {
        // The object gets menu and idle clips, and menu plays on the first frame.
        Animation clips = Clips(Make<Anim>().gameObject, "menu", "idle");
        Run(1);
        Assert.True(clips.IsPlaying("menu"));

        // After switching to idle, 200 frames keep idle playing and 60 more bring menu back.
        clips.Play("idle");
        Run(200);
        Assert.True(clips.IsPlaying("idle"));
        Run(60);
        Assert.True(clips.IsPlaying("menu"));
    }

    [Fact]
    public void SpinnersTurnAboutThemselvesTheirBoundsCentreOrAPoint()
    {
        RotatorScript self = Make<RotatorScript>(), bounds = Make<RotatorScript>();
        RotateAroundScript around = Make<RotateAroundScript>();
        around.RotatePoint = new GameObject("Pivot").transform;
        bounds.BoundsCenterMode = true;
        // A zero-size bounds at the origin puts the bounds centre at the origin, so this spinner
        // orbits the same point as the default pivot.
        bounds.gameObject.AddComponent<Renderer>().bounds = new Bounds(Vector3.zero, Vector3.zero);
        foreach (Transform spinner in new[] { self.transform, bounds.transform, around.transform })
            spinner.position = new Vector3(1, 0, 0);
        // Speed 90 over 50 frames gives a quarter turn: the self spinner stays in place and yaws
        // 90, while the other two swing from (1,0,0) to (0,0,-1).
        self.Speed = bounds.Speed = around.Speed = 90;
        Run(50);

        Near(new Vector3(1, 0, 0), self.transform.position);
        Assert.Equal(90f, self.transform.rotation.eulerAngles.y, 2);
        Near(new Vector3(0, 0, -1), bounds.transform.position);
        Near(new Vector3(0, 0, -1), around.transform.position);
    }

    [Fact]
    public void WaterScrollsItsTextureEachPhysicsStep()
    {
        WaterSimpleScript water = Make<WaterSimpleScript>();
        Renderer surface = water.gameObject.AddComponent<Renderer>();
        // The offset grows by offestValue each frame, so three frames give (0.3, 0.15).
        water.offestValue = new Vector2(0.1f, 0.05f);
        Run(3);

        Assert.Equal(0.3f, surface.material.mainTextureOffset.x, 4);
        Assert.Equal(0.15f, surface.material.mainTextureOffset.y, 4);
    }

    [Fact]
    public void NoShadowsOnAnyChildMesh()
    {
        MeshRenderer root = Make<MeshRenderer>(), child = Make<MeshRenderer>();
        child.transform.parent = root.transform;
        // test123 on the root is expected to turn off both shadow flags on the root and its child
        // mesh.
        root.gameObject.AddComponent<test123>();
        Run(1);

        Assert.All(new[] { root, child }, mesh => Assert.False(mesh.castShadows || mesh.receiveShadows));
    }

    [Fact]
    public void LifetimeDestroyerRemovesItsObjectAfterLifeTimeOfGameTime()
    {
        // The 0.5 lifetime outlasts 20 frames, 100 frames at time scale 0 add nothing, and 10 more
        // frames at normal scale use it up.
        Make<LifetimeDestroyer>("Popup").LifeTime = 0.5f;
        // The object is untagged, so the tag search finds it as the only such object in the
        // cleared level.
        GameObject popup = GameObject.FindGameObjectsWithTag("Untagged").Single();
        Run(20);
        Time.timeScale = 0;
        Run(100);
        Assert.Contains(popup, GameObject.FindGameObjectsWithTag("Untagged"));

        Time.timeScale = 1;
        Run(10);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Untagged"));
    }

    [Fact]
    public void RandomFactoryPicksOneOfItsObjectsAndGivesNullOutsideTheArray()
    {
        RandomFactory factory = new RandomFactory { Objects = new[] { new GameObject("A"), new GameObject("B") } };
        // Sixty draws are expected to hit both objects, so GetRandom must reach every index.
        Assert.Equal(factory.Objects.OrderBy(o => o.name), Enumerable.Range(0, 60).Select(_ => factory.GetRandom()).Distinct().OrderBy(o => o.name));
        Assert.Same(factory.Objects[1], factory.Get(1));
        // Get returns null for an index below zero or equal to the length.
        Assert.Null(factory.Get(-1));
        Assert.Null(factory.Get(2));
        factory.Objects = new GameObject[0];
        // An empty array also gives null.
        Assert.Null(factory.GetRandom());
    }
}
