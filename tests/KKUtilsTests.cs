/*
 * Exercises the static KKUtils helpers with xUnit facts in three groups: parsing text into
 * numbers, booleans and vectors; hashing, zip sizing, screen-aspect factors and asset-bundle
 * loading; and GameObject helpers run on small trees built by CreateChild. Facts that change
 * process-wide state put it back afterwards. They restore the current culture, reset the static
 * m_staScreenAspect to E_none, and delete temporary files in finally blocks. Each fact builds its
 * own GameObjects, so no scene objects are passed from one fact to another.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using UnityEngine;
using Xunit;

using LocalDataProto;

/// <summary>
/// KKUtils的小工具
/// </summary>
/********************************************/
public class KKUtilsTests
{
    #region parsing
    /// <summary>
    /// Covers the normal path: each parser reads plain text, and a PbVector3 parsed from "4,5,6"
    /// converts back to a Vector3 with the same three components. Components are compared as arrays
    /// so one assert covers x, y and z.
    /// </summary>
    [Fact]
    public void ParsesValuesAndVectors()
    {
        Assert.Equal(-12, KKUtils.ParseInt("-12"));
        // 5000000000 is outside the int range, so this passes only if ParseLong keeps all 64 bits.
        Assert.Equal(5000000000L, KKUtils.ParseLong("5000000000"));
        Assert.Equal(1.5f, KKUtils.ParseFloat("1.5"));
        Assert.Equal(2.25, KKUtils.ParseDouble("2.25"));
        Assert.True(KKUtils.ParseBool("true"));
        Vector2 v2 = KKUtils.ParseVector2("1,2");
        Assert.Equal(new[] { 1f, 2f }, new[] { v2.x, v2.y });
        Vector3 v3 = KKUtils.ParseVector3("1,2,3");
        Assert.Equal(new[] { 1f, 2f, 3f }, new[] { v3.x, v3.y, v3.z });
        PbVector3 pb = KKUtils.ParsePbVector3("4,5,6");
        Vector3 back = KKUtils.PbVector3ToVector3(pb);
        Assert.Equal(new[] { 4f, 5f, 6f }, new[] { back.x, back.y, back.z });
    }

    /// <summary>
    /// de-DE uses a comma as its decimal separator, so these asserts show that the parsers read a
    /// dot whatever the current culture is; a culture-dependent parse would misread "1.5".
    /// </summary>
    [Fact]
    public void DecimalsParseWithADotUnderACommaLocale()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Assert.Equal(1.5f, KKUtils.ParseFloat("1.5"));
            Assert.Equal(2.25, KKUtils.ParseDouble("2.25"));
            // In vectors the comma separates components, so the decimal mark inside each part must
            // still be a dot: "0.5,1,2" gives x = 0.5.
            Assert.Equal(0.5f, KKUtils.ParseVector3("0.5,1,2").x);
        }
        finally
        {
            // CurrentCulture belongs to the running thread, so it is restored in finally, even
            // when an assert throws, to keep later tests on this thread unaffected.
            CultureInfo.CurrentCulture = culture;
        }
    }

    /// <summary>
    /// Bad input gives a default value instead of an exception: null, empty and non-numeric text
    /// all parse to zero.
    /// </summary>
    [Fact]
    public void EmptyOrBadTextParsesToZeroOrFalse()
    {
        Assert.Equal(0, KKUtils.ParseInt(null));
        Assert.Equal(0, KKUtils.ParseInt("abc"));
        Assert.Equal(0L, KKUtils.ParseLong(""));
        Assert.Equal(0f, KKUtils.ParseFloat("x"));
        Assert.Equal(0.0, KKUtils.ParseDouble(null));
        // ParseBool accepts only the exact lowercase "true"; "True" and "1" give false, which is
        // stricter than bool.Parse, since bool.Parse ignores case.
        Assert.False(KKUtils.ParseBool("True"));
        Assert.False(KKUtils.ParseBool("1"));
    }

    /// <summary>
    /// A vector string with too few or too many parts gives the zero vector, seen here as x being 0
    /// although every input starts with 1.
    /// </summary>
    [Fact]
    public void VectorsNeedExactlyTheirPartCount()
    {
        Assert.Equal(0f, KKUtils.ParseVector3("1,2").x);
        Assert.Equal(0f, KKUtils.ParseVector3("1,2,3,4").x);
        Assert.Equal(0f, KKUtils.ParseVector2("1,2,3").x);
        Assert.Equal(0f, KKUtils.ParsePbVector3("1,2").x);
        // Empty parts are dropped before counting: "1,,2,3" has four raw parts but three non-empty
        // ones, so it parses and z is 3.
        Assert.Equal(3f, KKUtils.ParseVector3("1,,2,3").z);
    }
    #endregion

    #region files and screen
    [Fact]
    public void MD5IsLowercaseHex()
    {
        // Digests are expected as 32-character lowercase hex strings with no separators; the empty
        // input is hashed like any other text.
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", KKUtils.GetMD5("abc"));
        Assert.Equal("d41d8cd98f00b204e9800998ecf8427e", KKUtils.GetMD5(""));
    }

    [Fact]
    public void DecompressedSizeSumsFilesAndSkipsDirectories()
    {
        // A random file name in the temp folder keeps parallel runs from writing to the same
        // archive.
        string zipPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".zip");
        using (ZipArchive zip = ZipFile.Open(zipPath, ZipArchiveMode.Create))
        {
            // A name ending in "/" creates a directory entry with no content, which the size sum
            // has to skip.
            zip.CreateEntry("dir/");
            using (StreamWriter writer = new StreamWriter(zip.CreateEntry("a.txt").Open()))
            {
                // StreamWriter writes UTF-8, where these ASCII characters take one byte each, so
                // the entries hold 1000 and 5 uncompressed bytes.
                writer.Write(new string('a', 1000));
            }
            using (StreamWriter writer = new StreamWriter(zip.CreateEntry("dir/b.txt").Open()))
            {
                writer.Write("hello");
            }
        }

        try
        {
            // 1000 + 5 = 1005 uncompressed bytes, with the directory adding nothing; an empty path
            // gives 0 instead of throwing.
            Assert.Equal(1005, KKUtils.GetDecompressedFileSize(zipPath, null));
            Assert.Equal(0, KKUtils.GetDecompressedFileSize("", null));
        }
        finally
        {
            File.Delete(zipPath);
        }
    }

    [Fact]
    public void ScreenAspectFactors()
    {
        // Each expected factor is the 16:9 ratio divided by the aspect's own ratio. For example,
        // 4:3 gives (16/9)/(4/3) = 4/3 ≈ 1.3333333, and 16:10 gives 10/9 ≈ 1.1111112. E_none gives
        // 1, the same as 16:9.
        Dictionary<ScreenAspect, float> factors = new Dictionary<ScreenAspect, float>
        {
            { ScreenAspect.E_none, 1f }, { ScreenAspect.E_16_9, 1f }, { ScreenAspect.E_4_3, 1.3333333f },
            { ScreenAspect.E_3_2, 1.1851851f }, { ScreenAspect.E_16_10, 1.1111112f },
        };
        foreach (KeyValuePair<ScreenAspect, float> pair in factors)
        {
            // GetScreenAspect takes no argument and reads this static field, so the field is set
            // before each call.
            KKUtils.m_staScreenAspect = pair.Key;
            Assert.Equal(pair.Value, KKUtils.GetScreenAspect());
        }
        // Puts the shared static back to its default so later tests are not affected.
        KKUtils.m_staScreenAspect = ScreenAspect.E_none;
    }

    [Fact]
    public void AssetBundleLoadsOnlyExistingFiles()
    {
        // GetTempFileName creates an empty file on disk, so the first load sees an existing path.
        string path = Path.GetTempFileName();
        try
        {
            Assert.NotNull(KKUtils.LoadAssetBundle(path));
        }
        finally
        {
            File.Delete(path);
        }
        // After deletion the same path loads as null, so a missing file gives null and not an
        // exception.
        Assert.Null(KKUtils.LoadAssetBundle(path));
    }
    #endregion

    #region scene
    /// <summary>
    /// Setting transform.parent attaches the new object under the given parent, which is how the
    /// tests build hierarchies.
    /// </summary>
    private static GameObject CreateChild(string name, GameObject parent)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    [Fact]
    public void ActivatesGameObjects()
    {
        GameObject a = new GameObject("a");
        GameObject b = new GameObject("b");

        // The list call sets activeSelf on every element; the single-object call that follows also
        // accepts null without throwing.
        KKUtils.ActiveGameObjects(new List<GameObject> { a, b }, false);
        Assert.False(a.activeSelf);
        Assert.False(b.activeSelf);
        KKUtils.ActiveGameObject(b, true);
        KKUtils.ActiveGameObject(null, true);
        Assert.True(b.activeSelf);
    }

    [Fact]
    public void CreateGameObjectInstantiatesUnderTheParent()
    {
        GameObject parent = new GameObject("parent");
        parent.transform.localPosition = new Vector3(1, 2, 3);

        // The prefab path has no extension, and the clone gets the "(Clone)" suffix that
        // Instantiate adds.
        GameObject go = KKUtils.CreateGameObject("prefabs/ui/Button", parent.transform);

        Assert.Equal("Button(Clone)", go.name);
        Assert.Same(parent.transform, go.transform.parent);
        // A world z of 3 equals the parent's z, so the instance is expected at the parent's origin
        // on that axis, with unit local scale.
        Assert.Equal(3f, go.transform.position.z);
        Assert.Equal(1f, go.transform.localScale.x);
    }

    [Fact]
    public void GetTransformFindsDirectChildrenAndTransformGetChildTheSubtree()
    {
        GameObject root = new GameObject("root");
        GameObject child = CreateChild("child", root);
        GameObject grandChild = CreateChild("grandChild", child);

        // GetTransform looks only at direct children, so it does not find the grandchild from
        // root, while TransformGetChild searches the whole subtree and returns null for a missing
        // name.
        Assert.Same(child.transform, KKUtils.GetTransform(root.transform, "child"));
        Assert.Null(KKUtils.GetTransform(root.transform, "grandChild"));
        Assert.Same(grandChild.transform, KKUtils.TransformGetChild(root.transform, "grandChild"));
        Assert.Null(KKUtils.TransformGetChild(root.transform, "missing"));
    }

    /// <summary>
    /// 记录OnDestroy
    /// </summary>
    /********************************************/
    private class DestroyProbe : MonoBehaviour
    {
        /// <summary>
        /// Set by OnDestroy, so a test can tell that Unity actually destroyed the object and not
        /// only that a call returned.
        /// </summary>
        public bool m_destroyed;

        private void OnDestroy()
        {
            m_destroyed = true;
        }
    }

    [Fact]
    public void DestroysGameObjectsAndClearsLists()
    {
        GameObject root = new GameObject("root");
        DestroyProbe single = CreateChild("single", root).AddComponent<DestroyProbe>();
        DestroyProbe deferred = CreateChild("deferred", root).AddComponent<DestroyProbe>();
        DestroyProbe immediate = CreateChild("immediate", root).AddComponent<DestroyProbe>();
        List<GameObject> deferredList = new List<GameObject> { deferred.gameObject };
        List<GameObject> immediateList = new List<GameObject> { immediate.gameObject };

        // Checks three variants: a single object, a list destroyed the deferred way, and a list
        // destroyed immediately; both list helpers are expected to empty the list they receive.
        KKUtils.DestroyGo(single.gameObject);
        KKUtils.DestroyGoList(deferredList);
        KKUtils.DestroyGoListImmediate(immediateList);

        Assert.True(single.m_destroyed && deferred.m_destroyed && immediate.m_destroyed);
        Assert.Empty(deferredList);
        Assert.Empty(immediateList);
        // No probe remains under root, so each destroyed object has also left the hierarchy.
        Assert.Empty(root.GetComponentsInChildren<DestroyProbe>());
    }

    [Fact]
    public void PlayAnimationLoopsOrPlaysOnce()
    {
        GameObject go = new GameObject("actor");
        Animation anim = go.AddComponent<Animation>();

        // The helper returns the Animation component it drove, and looping sets WrapMode.Loop.
        Assert.Same(anim, KKUtils.PlayAnimation(go, "run", true));
        Assert.Equal(WrapMode.Loop, anim.wrapMode);
        Assert.True(anim.IsPlaying("run"));

        // Playing a second clip once switches the wrap mode to Once and stops the looping clip.
        KKUtils.PlayAnimation(go, "jump", false);
        Assert.Equal(WrapMode.Once, anim.wrapMode);
        Assert.True(anim.IsPlaying("jump"));
        Assert.False(anim.IsPlaying("run"));
        // An object without an Animation component gives null.
        Assert.Null(KKUtils.PlayAnimation(new GameObject("still"), "run", true));
    }

    [Fact]
    public void ScreenPosUsesTheCameraUnderTheRoot()
    {
        GameObject root = new GameObject("root");
        GameObject camera = CreateChild("camera", root);
        camera.transform.localPosition = new Vector3(1, 1, 0);
        camera.AddComponent<Camera>();
        GameObject target = CreateChild("target", root);
        target.transform.localPosition = new Vector3(3, 4, 5);

        // The expected result is the target's position relative to the camera under the same root:
        // (3-1, 4-1, 5-0) = (2, 3, 5).
        Vector3 pos = KKUtils.GetScreenPos(target.transform);
        Assert.Equal(new[] { 2f, 3f, 5f }, new[] { pos.x, pos.y, pos.z });

        // With no camera in the hierarchy the helper returns the zero vector.
        Vector3 none = KKUtils.GetScreenPos(new GameObject("alone").transform);
        Assert.Equal(new[] { 0f, 0f, 0f }, new[] { none.x, none.y, none.z });
    }

    [Fact]
    public void BoxCollidersAreSwitched()
    {
        GameObject root = new GameObject("root");
        BoxCollider own = root.AddComponent<BoxCollider>();
        BoxCollider deep = CreateChild("deep", CreateChild("child", root)).AddComponent<BoxCollider>();

        // The children variant reaches both the root's own collider and one two levels deep.
        KKUtils.SetBoxCollidersUsableInChildren(root.transform, false);
        Assert.False(own.enabled);
        Assert.False(deep.enabled);

        // The single variant touches only the collider on the given transform, so deep stays
        // disabled.
        KKUtils.SetBoxColliderUsable(root.transform, true);
        Assert.True(own.enabled);
        Assert.False(deep.enabled);
    }

    [Fact]
    public void MeshRenderersGetTheirShadersFoundAgain()
    {
        GameObject root = new GameObject("root");
        // Every material shares one shader object, so the asserts can tell by reference whether a
        // material's shader was replaced.
        Shader original = new Shader { name = "Unlit" };
        MeshRenderer own = root.AddComponent<MeshRenderer>();
        own.materials = new[] { new Material { shader = original } };
        MeshRenderer child = CreateChild("child", root).AddComponent<MeshRenderer>();
        child.materials = new[] { new Material { shader = original }, new Material { shader = original } };

        // Only the root's own renderer is reset: its shader becomes a different object with the
        // same name, while the child keeps the original reference.
        KKUtils.MeshRendererResetMaterials(root);
        Assert.NotSame(original, own.materials[0].shader);
        Assert.Equal("Unlit", own.materials[0].shader.name);
        Assert.Same(original, child.materials[0].shader);

        // The children variant reaches every material of the child renderer, both slots included.
        KKUtils.MeshRendererResetMaterialsInChrildren(root);
        Assert.All(child.materials, material => Assert.NotSame(original, material.shader));
        Assert.All(child.materials, material => Assert.Equal("Unlit", material.shader.name));
    }
    #endregion
}
