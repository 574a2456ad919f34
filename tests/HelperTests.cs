using System;
using System.Collections.Generic;
using System.Linq;
using BrivaRo;
using BrivaRo.Extensions;
using MessengerExtensions;
using UnityEngine;
using Xunit;

public class HelperTests : SceneTest
{
    /// <summary>
    /// Setting parent keeps the world position, so a new child starts at its parent's position plus
    /// zero.
    /// </summary>
    static Transform Child(string lName, Transform lParent)
    {
        Transform lChild = new GameObject(lName).transform;
        lChild.parent = lParent;
        return lChild;
    }

    [Fact]
    public void Messenger_ReachesDisabledInactiveAndAncestorBehaviours()
    {
        GameObject lRoot = new GameObject("Root");
        Receiver lEnabled = lRoot.AddComponent<Receiver>();
        Receiver lDisabled = lRoot.AddComponent<Receiver>();
        lDisabled.enabled = false;
        lRoot.AddComponent<AspectControl>();
        Transform lChild = Child("Child", lRoot.transform);
        Receiver lInactive = lChild.gameObject.AddComponent<Receiver>();
        lChild.gameObject.SetActive(false);

        // The root holds two Receivers, one enabled and one disabled, and an inactive child holds
        // a third. SendMessageToAll reaches only the root's behaviours, the disabled one included.
        // Broadcast also goes down into the inactive child. Upwards, started from the child, goes
        // up to the root. That is why the child has 2 and 3 but not 1.
        lRoot.SendMessageToAll("Hit", 1);
        lRoot.BroadcastMessageToAll("Hit", 2);
        lInactive.BroadcastMessageUpwardsToAll("Hit", 3);

        Assert.Equal(new[] { 1, 2, 3 }, lEnabled.calls);
        Assert.Equal(new[] { 1, 2, 3 }, lDisabled.calls);
        Assert.Equal(new[] { 2, 3 }, lInactive.calls);
    }

    [Fact]
    public void ContainBounds_NeedsBothCornersInside()
    {
        Bounds lOuter = new Bounds(Vector3.zero, new Vector3(4f, 4f, 4f));
        // The outer box spans −2 to 2 on each axis. The first box spans 0 to 2, so it touches the
        // edge and still counts as inside. The second spans 1.5 to 2.5 on x, so its max corner is
        // outside.
        Assert.True(lOuter.ContainBounds(new Bounds(Vector3.one, new Vector3(2f, 2f, 2f))));
        Assert.False(lOuter.ContainBounds(new Bounds(new Vector3(2f, 0f, 0f), Vector3.one)));
    }

    [Fact]
    public void EnumTryParse_ParsesNamesOnly()
    {
        Assert.True(EnumExtensions.TryParse("Friday", out DayOfWeek lDay));
        Assert.Equal(DayOfWeek.Friday, lDay);
        // On failure the out value is the enum default, and a null string gives false.
        Assert.False(EnumExtensions.TryParse("Noday", out lDay));
        Assert.Equal(default(DayOfWeek), lDay);
        Assert.False(EnumExtensions.TryParse(null, out lDay));
    }

    [Fact]
    public void MinMaxRange_GivesValuesWithinRange()
    {
        MinMaxRangeFloat lFloats = new MinMaxRangeFloat(1f, 2f);
        MinMaxRangeInt lInts = new MinMaxRangeInt(1, 3);
        HashSet<int> lSeen = new HashSet<int>();
        // 200 draws are enough to be very likely to see every possible int. The set must be
        // exactly {1, 2}, so the int range excludes its max of 3, while the floats stay within 1
        // to 2.
        for (int i = 0; i < 200; i++)
        {
            float lValue = lFloats.GetRandomValue();
            Assert.InRange(lValue, 1f, 2f);
            lSeen.Add(lInts.GetRandomValue());
        }
        Assert.Equal(new[] { 1, 2 }, lSeen.OrderBy(i => i));
    }

    [Fact]
    public void Color_ConvertsHexBothWays()
    {
        // The eight digits are read as RRGGBBAA. ff gives 1, 80 gives 128/255 and 00 gives 0. Six
        // digits give alpha 1. RGBToHex writes six uppercase digits and drops alpha.
        Color lColour = "ff800080".FromHex();
        Assert.Equal(1f, lColour.r);
        Assert.Equal(128f / 255f, lColour.g, 5);
        Assert.Equal(0f, lColour.b);
        Assert.Equal(128f / 255f, lColour.a, 5);
        Assert.Equal(1f, "FF8000".FromHex().a);
        Assert.Equal("FF8000", lColour.RGBToHex());
    }

    [Fact]
    public void Color_FromHexOfOtherLengthLogsAndGivesBlack()
    {
        // The leading # makes seven characters. That is neither six nor eight, so the result is
        // black and an error is logged.
        Assert.Equal(Color.black, "#FF8000".FromHex());
        Assert.Contains("Invalid hex string #FF8000", m_Errors.ToString());
    }

    [Fact]
    public void DateTimeEpoch_ConvertsSecondsAndMilliseconds()
    {
        DateTime lDay = new DateTime(1970, 1, 2, 0, 0, 0, DateTimeKind.Utc);
        // 86400 seconds is exactly one day after the epoch. Passing true reads and writes
        // milliseconds, so the added 500 ms gives 86400500.
        Assert.Equal(lDay, 86400L.FromUnixTime());
        Assert.Equal(lDay, 86400000L.FromUnixTime(true));
        Assert.Equal(86400L, lDay.ToUnixTime());
        Assert.Equal(86400500L, lDay.AddMilliseconds(500).ToUnixTime(true));
    }

    [Fact]
    public void Dictionary_UpdatesGroupsAndReadsTypedOrStringValues()
    {
        Dictionary<string, int> lMap = new Dictionary<string, int>();
        lMap.CreateNewOrUpdateExisting("a", 1);
        // The second call overwrites the existing key instead of failing on the duplicate.
        lMap.CreateNewOrUpdateExisting("a", 2);
        Assert.Equal(2, lMap["a"]);

        // Each group becomes a list under its key. 1 and 3 are odd, so they land under false, in
        // their original order.
        Dictionary<bool, List<int>> lGroups = new[] { 1, 2, 3 }.GroupBy(i => i % 2 == 0).ToDictionary();
        Assert.Equal(new[] { 1, 3 }, lGroups[false]);

        Dictionary<string, object> lMeta = new Dictionary<string, object>
        {
            ["flag"] = true, ["flagText"] = "true", ["count"] = 42, ["countText"] = "42", ["bad"] = "x"
        };
        // Object values are used when they already have the requested type, and string values are
        // parsed. "x" parses to neither int nor bool, so the given default comes back, as it does
        // for a missing key.
        Assert.True(lMeta.GetValueOrDefault("flag", false));
        Assert.True(lMeta.GetValueOrDefault("flagText", false));
        Assert.Equal(42, lMeta.GetValueOrDefault("count", 0));
        Assert.Equal(42, lMeta.GetValueOrDefault("countText", 0));
        Assert.Equal(7, lMeta.GetValueOrDefault("bad", 7));
        Assert.True(lMeta.GetValueOrDefault("bad", true));
        Assert.Equal(7, lMeta.GetValueOrDefault("missing", 7));

        IDictionary<string, bool> lFlags = new Dictionary<string, bool> { ["on"] = true };
        // The method is called through the class so that the IDictionary overloads of
        // Dictionary_Extensions are the ones tested.
        Assert.True(Dictionary_Extensions.GetValueOrDefault(lFlags, "on", false));
        Assert.True(Dictionary_Extensions.GetValueOrDefault(lFlags, "missing", true));
        IDictionary<string, int> lCounts = new Dictionary<string, int> { ["n"] = 5 };
        Assert.Equal(5, Dictionary_Extensions.GetValueOrDefault(lCounts, "n", 0));
        IDictionary<string, string> lTexts = new Dictionary<string, string> { ["s"] = "v" };
        Assert.Equal("v", Dictionary_Extensions.GetValueOrDefault(lTexts, "s", ""));
    }

    [Fact]
    public void Generic_AttachesAndResetsTransforms()
    {
        Transform lParent = new GameObject("Parent").transform;
        lParent.position = new Vector3(1f, 2f, 3f);
        Transform lObject = new GameObject("Object").transform;
        lObject.position = new Vector3(5f, 5f, 5f);
        lObject.localScale = new Vector3(2f, 2f, 2f);
        lObject.localRotation = new Quaternion(1f, 0f, 0f, 0f);

        // ObjectAttach parents the object and then zeroes its local position, so it sits exactly
        // at the parent's world position. It also resets scale to one and rotation to identity.
        Generic.ObjectAttach(lObject, lParent);
        Assert.Same(lParent, lObject.parent);
        Assert.Equal(lParent.position, lObject.position);
        Assert.Equal(Vector3.one, lObject.localScale);
        Assert.Equal(Quaternion.identity, lObject.localRotation);

        // ObjectReset zeroes the world position, not the local one. Under a parent at (1,2,3),
        // that leaves the local position at (−1,−2,−3).
        Generic.ObjectReset(lObject);
        Assert.Equal(Vector3.zero, lObject.position);
        Assert.Equal(new Vector3(-1f, -2f, -3f), lObject.localPosition);
    }

    [Fact]
    public void Generic_ForcesLayerAndHidesChildren()
    {
        Transform lRoot = new GameObject("Root").transform;
        Transform lLeaf = Child("Leaf", Child("Mid", lRoot));
        // The layer is set on the grandchild too, so ForceLayer recurses through all descendants.
        Generic.ForceLayer(lRoot.gameObject, 5);
        Assert.Equal(5, lLeaf.gameObject.layer);

        // Only the direct children are switched. The leaf keeps activeSelf true, so switching its
        // parent back on makes it active in the hierarchy again.
        Generic.HideChildren(lRoot, false);
        Assert.False(lRoot.GetChild(0).gameObject.activeSelf);
        Assert.True(lLeaf.gameObject.activeSelf);
        Generic.HideChildren(lRoot, true);
        Assert.True(lLeaf.gameObject.activeInHierarchy);
    }

    [Fact]
    public void Generic_DestroysChildrenAtFrameEndOrAtOnce()
    {
        Transform lRoot = new GameObject("Root").transform;
        Transform lLater = Child("Later", lRoot);
        // The children are detached at once, so childCount is 0. The objects themselves survive
        // until the frame ends.
        Generic.DestroyChildren(lRoot.gameObject);
        Assert.Equal(0, lRoot.childCount);
        Assert.True(lLater != null);
        EngineHost.RunFrame(0.5f);
        Assert.True(lLater == null);

        Transform lNow = Child("Now", lRoot);
        Generic.DestroyImmediateChildren(lRoot.gameObject);
        Assert.Equal(0, lRoot.childCount);
        Assert.True(lNow == null);
    }

    [Fact]
    public void Generic_ReplacesGameObject()
    {
        Transform lParent = new GameObject("Parent").transform;
        Transform lStart = Child("Start", lParent);
        lStart.localPosition = new Vector3(1f, 0f, 0f);
        lStart.localScale = new Vector3(3f, 3f, 3f);
        lStart.localRotation = new Quaternion(0f, 1f, 0f, 0f);
        Transform lChild = Child("Child", lStart);
        GameObject lReplacement = new GameObject("Replacement");
        lReplacement.transform.parent = lParent;

        // The replacement takes the old object's name, local position, scale and rotation, and its
        // children. The replacement is already under the same parent, so the local values compare
        // directly. The old object is destroyed only at the end of the frame.
        Generic.ReplaceGameObject(lStart.gameObject, lReplacement);
        EngineHost.RunFrame(0.5f);
        Transform lEnd = lReplacement.transform;
        Assert.Equal("Start", lReplacement.name);
        Assert.Equal(new Vector3(1f, 0f, 0f), lEnd.localPosition);
        Assert.Equal(new Vector3(3f, 3f, 3f), lEnd.localScale);
        Assert.Equal(new Quaternion(0f, 1f, 0f, 0f), lEnd.localRotation);
        Assert.Same(lEnd, lChild.parent);
        Assert.True(lChild != null);
        Assert.True(lStart == null);
    }

    [Fact]
    public void Paths_NameEachAncestor()
    {
        Transform lRoot = new GameObject("Root").transform;
        Transform lLeaf = Child("Leaf", Child("Mid", lRoot));
        // GameObjectPath joins the names with no leading slash, while GetPath starts with one.
        Assert.Equal("Root/Mid/Leaf", Generic.GameObjectPath(lLeaf.gameObject));
        Assert.Equal("Root", Generic.GameObjectPath(lRoot.gameObject));
        Assert.Equal("/Root/Mid/Leaf", lLeaf.GetPath());
    }

    [Fact]
    public void RandomElementByWeight_PicksInProportion()
    {
        var lItems = new[] { ("light", 1f), ("heavy", 3f) };
        // With weights 1 and 3, "heavy" is expected 3/4 × 4000 = 3000 times. The accepted range of
        // ±200 leaves room for chance. An empty sequence gives the element default, which is null
        // for strings.
        int lHeavy = Enumerable.Range(0, 4000).Count(i => lItems.RandomElementByWeight(item => item.Item2).Item1 == "heavy");
        Assert.InRange(lHeavy, 2800, 3200);
        Assert.Null(new string[0].RandomElementByWeight(item => 1f));
    }

    [Fact]
    public void ParticleSystem_SetsEmission()
    {
        ParticleSystem lParticles = new GameObject("Particles").AddComponent<ParticleSystem>();
        // The emission module is a struct, but it writes through to the system's state, so the
        // change shows on a fresh emission read.
        lParticles.EnableEmission(false);
        lParticles.SetEmissionRate(25f);
        Assert.False(lParticles.emission.enabled);
        Assert.Equal(25f, lParticles.GetEmissionRate());
    }

    [Fact]
    public void Shuffle_PermutesInPlaceKeepingElements()
    {
        int[] lOrdered = Enumerable.Range(0, 20).ToArray();
        // The seed is fixed at 1, so the two shuffles driven by lRandom repeat from run to run.
        // With 20 elements, a shuffle leaving the order unchanged is very unlikely, and sorting
        // each result must give back the original elements.
        System.Random lRandom = new System.Random(1);
        int[] lArray = lOrdered.ToArray(), lRandomArray = lOrdered.ToArray();
        List<int> lList = lOrdered.ToList(), lRandomList = lOrdered.ToList();
        lArray.Shuffle();
        lList.Shuffle();
        lRandom.Shuffle(lRandomArray);
        lRandom.Shuffle(lRandomList);
        foreach (IEnumerable<int> lShuffled in new IEnumerable<int>[] { lArray, lList, lRandomArray, lRandomList })
        {
            Assert.NotEqual(lOrdered, lShuffled);
            Assert.Equal(lOrdered, lShuffled.OrderBy(i => i));
        }
    }

    [Fact]
    public void SortChildren_OrdersSiblings()
    {
        Transform lRoot = new GameObject("Root").transform;
        // The children are created in the order b, c, a. Sorting by name gives abc, and the
        // reversed comparison then gives cba.
        foreach (string lName in new[] { "b", "c", "a" })
            Child(lName, lRoot);
        lRoot.SortChildrenByName();
        Assert.Equal("abc", string.Concat(Enumerable.Range(0, 3).Select(i => lRoot.GetChild(i).name)));
        lRoot.SortChildren((lFirst, lSecond) => lSecond.name.CompareTo(lFirst.name));
        Assert.Equal("cba", string.Concat(Enumerable.Range(0, 3).Select(i => lRoot.GetChild(i).name)));
    }
}
