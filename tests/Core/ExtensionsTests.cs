/*
 * Exercises the DalbeNix.Core extension and helper classes on the fresh engine that EngineTest
 * provides. The areas covered are number formatting, math helpers, colours and textures, vector
 * swizzles, quaternion comparison, camera layer masks, component copying and lookup, deferred
 * destruction, RectTransform insets and scaled-time timers. Each test builds its own objects with
 * Add or new GameObject, and the base class resets the engine between tests.
 */
using DalbeNix.Core.Extensions;
using UnityEngine;
using Xunit;

public class ExtensionsTests : EngineTest
{
    /// <summary>
    /// Holds both a public field and a private serialized field, so the copy test can show which
    /// kinds of field are carried over.
    /// </summary>
    public class Stats : MonoBehaviour
    {
        public int power;
        [SerializeField] private string title;
        public string Title => title;
    }

    public class BossStats : Stats
    {
        public int armor;
    }

    [Fact]
    public void StringsGroupThousandsAndShortenLargeNumbers()
    {
        // The default separator is a space, a minus sign stays in front of the groups, and a
        // separator of several characters is inserted exactly as given.
        Assert.Equal("1 234 567", 1234567.SeparateThousands());
        Assert.Equal("123.456", 123456.SeparateThousands("."));
        Assert.Equal("-123 456", (-123456).SeparateThousands());
        Assert.Equal("123, 456", 123456.SeparateThousands(", "));
        Assert.Equal("999", 999.ToStringFormated());
        // A value is cut down to a whole count of its unit rather than rounded: 1234.6 gives "1K",
        // and -1500 gives "-1K", not "-2K".
        Assert.Equal("1K", 1234.6f.ToStringFormated());
        Assert.Equal("-1K", (-1500).ToStringFormated());
        Assert.Equal("1M", 1234567m.ToStringFormated());
        // For 1e22 the result is the mantissa 10 with the exponent e21, a multiple of three.
        Assert.Equal("10e21", 1e22.ToStringFormated());
    }

    [Fact]
    public void MathHelpersFollowTheirStatedRules()
    {
        // Inside includes its lower bound, so 1 lies inside the range from 1 to 2.
        Assert.True(1f.Inside(1f, 2f));
        Assert.False(2.5f.Inside(1f, 2f));
        // The quotient of -7 by 2 comes back as -3 with a remainder of -1, since -3 × 2 + (-1) =
        // -7; the remainder takes the sign of the dividend.
        Assert.Equal(-3, MathX.EuclidianDivision(-7, 2, out int rest));
        Assert.Equal(-1, rest);
        Assert.Equal(6, MathX.PGCD(12, 18));
        // When one argument is zero, PGCD returns the other argument.
        Assert.Equal(5, MathX.PGCD(5, 0));
        // 5 lies halfway from 0 to 10, so the result lies halfway from 100 to 200, giving 150.
        Assert.Equal(150f, MathX.Remap(5f, 0f, 10f, 100f, 200f));
    }

    [Fact]
    public void ColoursParseHexMixChannelsAndFillTextures()
    {
        // Each pair of hex digits becomes one channel over 255, which is where 136/255 comes from.
        // Text that is not valid hex falls back to white.
        Assert.Equal(new Color(1f, 136f / 255f, 0f, 1f), "FF8800".HexToColor());
        Assert.Equal(Color.white, "#nothex".HexToColor());
        // WithColor takes the RGB of blue and keeps the source colour's alpha of 0.5.
        Assert.Equal(new Color(0f, 0f, 1f, 0.5f), new Color(1f, 1f, 1f, 0.5f).WithColor(Color.blue));
        Assert.Equal(new Color(1f, 0f, 0f, 0.2f), Color.red.WithAlpha(0.2f));

        // The texture is 2 wide and 3 high, and pixel (1, 2) is its far corner, which shows the
        // whole area is filled with the colour.
        var texture = Color.green.ToTexture2D(2, 3);
        Assert.Equal(3, texture.height);
        Assert.Equal(Color.green, texture.GetPixel(1, 2));
    }

    [Fact]
    public void VectorsSwapAndClampAsDocumented()
    {
        Assert.Equal(new Vector3(1, 9, 3), new Vector3(1, 2, 3).WithY(9));
        // The swizzles place components by name: YZ reads y and z, XZ puts the Vector2's x in x
        // and its y in z, and ZX and YX place the same two values in the opposite order.
        Assert.Equal(new Vector2(2, 3), new Vector3(1, 2, 3).ToVector2YZ());
        Assert.Equal(new Vector3(2, 0, 5), new Vector2(2, 5).ToVector3XZ());
        Assert.Equal(new Vector3(5, 0, 2), new Vector2(2, 5).ToVector3ZX());
        Assert.Equal(new Vector3(5, 2, 0), new Vector2(2, 5).ToVector3YX());
        // A Vector2 is used as a range from x to y, so t = 0.25 gives 10 + 0.25 × 10 = 12.5, and t
        // = 2 is clamped to the end value 20.
        Assert.Equal(12.5f, new Vector2(10, 20).Lerp(0.25f));
        Assert.Equal(20f, new Vector2(10, 20).Lerp(2f));
        Assert.InRange(VectorX.RandomRange(new Vector2(3, 4)), 3f, 4f);
    }

    [Fact]
    public void RotationsCompareByDotProduct()
    {
        var q = Quaternion.Euler(10, 20, 30);
        // A difference of half a degree keeps the dot product within 0.001 of one. The negated
        // quaternion is the same rotation, but its dot product is -1, so IsEqualTo reports it as
        // different.
        Assert.True(q.IsEqualTo(Quaternion.Euler(10, 20, 30.5f), 0.001f));
        Assert.False(q.IsEqualTo(new Quaternion(-q.x, -q.y, -q.z, -q.w), 0.001f));
        var random = QuaternionX.RandomQuaternion();
        // A random quaternion has unit length, so its dot product with itself is 1 to three
        // decimals.
        Assert.Equal(1f, Quaternion.Dot(random, random), 3);
    }

    [Fact]
    public void LayersAreShownHiddenAndTested()
    {
        var camera = Add<Camera>("Camera");
        // The mask is cleared first, so afterwards it holds only the bits this test shows.
        camera.cullingMask = 0;

        camera.LayerCullingShow("UI");
        camera.LayerCullingShow("No Such Layer");
        // A layer name that does not exist leaves the mask unchanged, so only UI, layer 5, is set,
        // giving 1 << 5.
        Assert.Equal(1 << 5, camera.cullingMask);
        Assert.True(camera.LayerCullingIncludes("UI"));
        // Hide and Includes also accept a bit mask instead of a layer name.
        camera.LayerCullingHide(1 << 5);
        Assert.False(camera.LayerCullingIncludes(1 << 5));
        // Contains takes a layer index and tests that index's bit in the mask.
        Assert.True(((LayerMask)(1 << 5 | 1 << 2)).Contains(5));
        Assert.False(((LayerMask)(1 << 2)).Contains(5));
    }

    [Fact]
    public void ComponentsAreCopiedAddedOnceAndFoundByDistance()
    {
        var source = Add<BossStats>("Source");
        source.power = 7;
        source.armor = 3;
        // EngineHost.Set writes the private serialized title field by its name.
        EngineHost.Set(source, "title", "Boss");
        var target = new GameObject("Target");

        // The copy has the source's runtime type BossStats, so the cast succeeds and armor comes
        // across along with power. The private title comes out null.
        var copy = (BossStats)target.CopyComponent<Stats>(source);
        Assert.Equal((7, 3, (string)null), (copy.power, copy.armor, copy.Title));
        Assert.Same(target, copy.gameObject);
        // CopyFieldsOf returns null on this plain Stats.
        Assert.Null(Add<Stats>("Plain").CopyFieldsOf<Stats>(source));
        // GetOrAddComponent hands back the existing copy and adds no second one, so only one
        // BossStats remains.
        Assert.Same(copy, target.GetOrAddComponent<BossStats>());
        Assert.Single(target.GetComponents<BossStats>());

        var child = new GameObject("Child");
        child.transform.SetParent(target.transform);
        // With recursively set, the child's layer is changed along with the target's.
        target.SetLayer(5, recursively: true);
        Assert.Equal(5, child.layer);

        source.transform.position = new Vector3(1, 0, 0);
        target.transform.position = new Vector3(-1, 0, 0);
        GameObject.Find("Plain").transform.position = new Vector3(5, 0, 0);
        // Source and the copy on Target both lie 1 unit from the origin, and Plain lies 5 away; in
        // this tie the call returns the source.
        Assert.Same(source, GameObjectX.FindClosestObjectsOfType<Stats>(Vector3.zero));
    }

    [Fact]
    public void SafeDestroyRemovesAtFrameEndOrAtOnceAndAlwaysReturnsNull()
    {
        var later = new GameObject("Later");
        var now = new GameObject("Now");

        // By default SafeDestroy defers the destruction, so "Later" still exists until the next
        // EngineHost.Step. With forceImmediate the object is gone at once, and a null argument
        // also returns null.
        Assert.Null(ObjectX.SafeDestroy(later));
        Assert.Null(ObjectX.SafeDestroy(now, forceImmediate: true));
        Assert.Null(ObjectX.SafeDestroy<GameObject>(null));
        Assert.True(now == null);
        Assert.False(later == null);
        EngineHost.Step();
        Assert.True(later == null);
    }

    [Fact]
    public void RectsAreInsetAndSampledFromTheirCorner()
    {
        var rect = new GameObject("Panel", typeof(RectTransform)).GetComponent<RectTransform>();
        // Left and bottom are written into offsetMin as they are, while right and top go into
        // offsetMax negated: right 20 becomes -20 and top 5 becomes -5.
        rect.SetLeft(10);
        rect.SetRight(20);
        rect.SetTop(5);
        rect.SetBottom(15);
        Assert.Equal(new Vector2(10, 15), rect.offsetMin);
        Assert.Equal(new Vector2(-20, -5), rect.offsetMax);

        // The random point is measured from the rect's own corner, ranging from 0 to its width and
        // height, so the rect's position of 100, 100 plays no part.
        var position = new Rect(100, 100, 4, 2).GetRandomPosition();
        Assert.InRange(position.x, 0f, 4f);
        Assert.InRange(position.y, 0f, 2f);
    }

    [Fact]
    public void TimersFollowScaledTime()
    {
        float start = Time.time;
        // TimeX reads scaled time, so after 0.5 s of a 1 s timer the progression is 0.5.
        EngineHost.Advance(0.5f);
        Assert.False(TimeX.IsTimeUp(start, 1f));
        Assert.Equal(0.5f, TimeX.TimeProgression(start, 1f), 2);

        // With a time scale of 0, advancing one second adds no game time, so the timer only runs
        // out after the next 0.5 s at normal scale.
        Time.timeScale = 0f;
        EngineHost.Advance(1f);
        Assert.False(TimeX.IsTimeUp(start, 1f));
        Time.timeScale = 1f;
        EngineHost.Advance(0.5f);
        Assert.True(TimeX.IsTimeUp(start, 1f));
    }
}
