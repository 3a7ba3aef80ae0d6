/*
 * Static helpers shared across the game. They measure a zip's unpacked size; create, find, toggle
 * and destroy GameObjects; and parse text into numbers, bools and vectors, falling back to zero or
 * false. They also play legacy Animation clips, look up screen positions and aspect values, toggle
 * box colliders, rebind material shaders and build MD5 hex digests. The XML loaders use the
 * numeric parsers for every field, so the parsers' fallback rules decide what a malformed table
 * cell becomes. The only shared state is the public static m_staScreenAspect, which
 * GetScreenAspect reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

using ICSharpCode.SharpZipLib.Zip;
using LocalDataProto;
using System.Text;
using System.Security.Cryptography;
using System.Globalization;

/// <summary>
/// 小工具类
/// </summary>
/********************************************/
public class KKUtils
{
    #region static
    /// <summary>
    /// 载入资源展开后的大小
    /// </summary>
    /********************************************/
    static public long GetDecompressedFileSize(string zipPath, string directoryPath)
    {
        // GetDecompressedFileSize sums the uncompressed Size of each zip entry that has a
        // file-name part. A null or empty zipPath returns 0 without opening any file.
        long totalSize = 0;

        if (!string.IsNullOrEmpty(zipPath))
        {
            using ZipInputStream zipStream = new ZipInputStream(File.OpenRead(zipPath));

            if (zipStream == null)
            {
                return 0;
            }

            ZipEntry theEntry;
            // GetNextEntry returns null after the last entry, which ends the scan; entries are
            // only walked here and nothing is written to disk.
            while ((theEntry = zipStream.GetNextEntry()) != null)
            {
                // Directory entries end in a separator, so Path.GetFileName returns an empty name
                // for them and they add nothing to the total.
                string fileName = Path.GetFileName(theEntry.Name);
                if (!string.IsNullOrEmpty(fileName))
                {
                    totalSize += theEntry.Size;
                }
                else
                {
                    // should not come here
                }
            }
            zipStream.Close();
        }

        return totalSize;
    }

    /// <summary>
    /// 设置一组GameObject的Active
    /// </summary>
    /********************************************/
    public static void ActiveGameObjects(List<GameObject> list, bool isActive)
    {
        // Every element must be non-null; Count is read once before the loop.
        int count = list.Count;
        for (int i = 0; i < count; ++i)
        {
            list[i].SetActive(isActive);
        }
    }

    /// <summary>
    /// 设置GameObject的Active
    /// </summary>
    /********************************************/
    public static void ActiveGameObject(GameObject go, bool isActive)
    {
        if (go != null)
        {
            go.SetActive(isActive);
        }
    }

    /// <summary>
    /// 创建一个GameObject
    /// </summary>
    /********************************************/
    public static GameObject CreateGameObject(string path, Transform parent)
    {
        // Resources.Load takes a path relative to a Resources folder, without extension; the
        // loaded asset is cloned and cast to GameObject.
        GameObject go = GameObject.Instantiate(Resources.Load(path)) as GameObject;
        // Assigning transform.parent keeps the world position and scale, so the next two lines
        // reset the object to the parent's origin with unit local scale.
        go.transform.parent = parent;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        return go;
    }

    /// <summary>
    /// 递归查找一个名称的Transform
    /// </summary>
    /********************************************/
    public static Transform GetTransform(Transform root, string name)
    {
        // Checks only the immediate children of root, in sibling order, not deeper descendants; it
        // returns the first exact name match, or null.
        foreach (Transform trans in root)
        {
            if (trans.name == name)
            {
                return trans;
            }
        }
        return null;
    }

    /// <summary>
    /// 查找孩子节点
    /// </summary>
    /********************************************/
    public static Transform TransformGetChild(Transform root, string name)
    {
        //暂时先递归全使用，风险较高
        Transform[] trans = root.GetComponentsInChildren<Transform>();
        // GetComponentsInChildren without includeInactive covers root itself and its active
        // descendants depth-first. Root therefore wins if it carries the name, and inactive
        // objects are never found.
        foreach (Transform child in trans)
        {
            if (child.name == name)
            {
                return child;
            }
        }
        return null;
    }

    /// <summary>
    /// ParseInt returns 0 for null, empty or unparsable text, so "abc", "" and an overflowing
    /// "3000000000" all give 0 and cannot be told apart from a real 0. Surrounding whitespace is
    /// accepted, so " 42 " gives 42.
    /// </summary>
    public static int ParseInt(string pStr)
    {
        int value = 0;
        if (!string.IsNullOrEmpty(pStr))
        {
            int.TryParse(pStr, out value);
        }
        return value;
    }
    /// <summary>
    /// Same fallback rules as ParseInt, over the long range.
    /// </summary>
    public static long ParseLong(string str)
    {
        long result = 0;

        if (!string.IsNullOrEmpty(str))
        {
            long.TryParse(str, out result);
        }

        return result;
    }

    /// <summary>
    /// Exponents and thousands separators are accepted, so "1e3" gives 1000 and "1,234.5" gives
    /// 1234.5; anything unparsable gives 0.
    /// </summary>
    public static float ParseFloat(string str)
    {
        float value = 0;
        if (!string.IsNullOrEmpty(str))
        {
            // The tables write decimals with a dot, so the invariant culture is used whatever the
            // device locale.
            float.TryParse(str, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value);
        }
        return value;
    }

    public static bool ParseBool(string str)
    {
        bool value = false;
        if (!string.IsNullOrEmpty(str))
        {
            // The match is exact and case-sensitive: only "true" gives true, while "True", "1" or
            // null give false.
            if (str.Equals("true"))
            {
                value = true;
            }
            else
            {
                value = false;
            }
        }
        return value;
    }

    public static double ParseDouble(string str)
    {
        double value = 0;
        if (!string.IsNullOrEmpty(str))
        {
            // Same rules as ParseFloat, with double precision.
            double.TryParse(str, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value);
        }
        return value;
    }

    public static Vector3 ParseVector3(string str)
    {
        Vector3 v = new Vector3(0, 0, 0);
        if (!string.IsNullOrEmpty(str))
        {
            // The text is split on commas, dropping empty pieces, and exactly three pieces are
            // required or the zero vector is returned. "1,2,3" gives (1,2,3), "1,,2,3" also gives
            // (1,2,3), and "1,2" gives (0,0,0). Because commas split first, components cannot use
            // thousands separators.
            string[] param = str.Split(new char[] { ',' },StringSplitOptions.RemoveEmptyEntries);
            if (param.Length == 3)
            {
                v.x = ParseFloat(param[0]);
                v.y = ParseFloat(param[1]);
                v.z = ParseFloat(param[2]);
            }
        }
        return v;
    }

    public static Vector2 ParseVector2(string str)
    {
        Vector2 v = new Vector2(0, 0);
        if (!string.IsNullOrEmpty(str))
        {
            string[] param = str.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            // Needs exactly two pieces after empty ones are dropped; otherwise (0,0) is returned.
            if (param.Length == 2)
            {
                v.x = ParseFloat(param[0]);
                v.y = ParseFloat(param[1]);
            }
        }
        return v;
    }


    public static LocalDataProto.PbVector3 ParsePbVector3(string str)
    {
        // Same three-piece rule as ParseVector3; on a count mismatch, the PbVector3 is returned as
        // constructed.
        LocalDataProto.PbVector3 v = new LocalDataProto.PbVector3();
        if (!string.IsNullOrEmpty(str))
        {
            string[] param = str.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (param.Length == 3)
            {
                v.x = ParseFloat(param[0]);
                v.y = ParseFloat(param[1]);
                v.z = ParseFloat(param[2]);
            }
        }
        return v;
    }

    public static Vector3 PbVector3ToVector3(LocalDataProto.PbVector3 pbV)
    {
        Vector3 v = new Vector3();
        v.x = pbV.x;
        v.y = pbV.y;
        v.z = pbV.z;
        return v;
    }

    public static void DestroyGo(GameObject go)
    {
        if (go != null)
        {
            // GameObject.Destroy defers the actual destruction until after the current frame's
            // update loop.
            GameObject.Destroy(go);
            // Only the parameter is reassigned here; the caller's own variable still refers to the
            // object.
            go = null;
        }
    }

    public static void DestroyGoList(List<GameObject> goList)
    {
        for (int i = 0; i < goList.Count; ++i)
        {
            GameObject.Destroy(goList[i]);
        }
        // The list is emptied at once even though the objects are destroyed later in the frame.
        goList.Clear();
    }

    public static void DestroyGoListImmediate(List<GameObject> goList)
    {
        for (int i = 0; i < goList.Count; ++i)
        {
            // DestroyImmediate removes each object right away, so code later in the same frame
            // already sees them gone.
            GameObject.DestroyImmediate(goList[i]);
        }
        goList.Clear();
    }

    public static Animation PlayAnimation(GameObject go, string name, bool isLoop)
    {
        if (go != null)
        {
            Animation anim = go.GetComponent<Animation>();
            if (anim != null)
            {
                // Stopping first rewinds any running clips, so Play starts the named clip from its
                // beginning.
                anim.Stop();
                // AlwaysAnimate keeps the animation running even when its renderers are off
                // screen.
                anim.cullingType = AnimationCullingType.AlwaysAnimate;
                if (isLoop)
                {
                    anim.wrapMode = WrapMode.Loop;
                }
                else
                {
                    anim.wrapMode = WrapMode.Once;
                }
                // PlayMode.StopAll stops every other clip on this component. A null return means
                // go was null or has no Animation component.
                anim.Play(name, PlayMode.StopAll);
                return anim;
            }
        }
        return null;
    }

    /// <summary>
    /// Starts as E_none, which makes GetScreenAspect return 1 until the field is assigned.
    /// </summary>
    static public ScreenAspect m_staScreenAspect = ScreenAspect.E_none;

    /// <summary>
    /// 获取屏幕的长宽比
    /// </summary>
    /********************************************/
    public static float GetScreenAspect()
    {
        // Returns a fixed constant for each listed ScreenAspect member; E_none and any member not
        // listed give 1.
        if (m_staScreenAspect == ScreenAspect.E_none)
        {
            return 1.0f;
        }
        else if (m_staScreenAspect == ScreenAspect.E_3_2)
        {
            return 1.1851851f;
        }
        else if (m_staScreenAspect == ScreenAspect.E_4_3)
        {
            return 1.3333333f;
        }
        else if (m_staScreenAspect == ScreenAspect.E_16_10)
        {
            return 1.1111112f;
        }

        return 1f;
    }

    /// <summary>
    /// 获取节点的屏幕坐标
    /// </summary>
    /********************************************/
    public static Vector3 GetScreenPos(Transform trans)
    {
        // Uses the first active Camera found anywhere under this transform's root; if there is
        // none, the overload below logs an error and returns the zero vector.
        Camera camera = trans.root.GetComponentInChildren<Camera>();
        return GetScreenPos(camera, trans.position);
    }

    /// <summary>
    /// 获取世界坐标的屏幕坐标
    /// </summary>
    /********************************************/
    public static Vector3 GetScreenPos(Camera camera, Vector3 worldPos)
    {
        if (camera != null)
        {
            // The result is in pixels with z set to the distance from the camera.
            return camera.WorldToScreenPoint(worldPos);
        }
        else
        {
            Debug.LogError("GetScreenPos, can not find the camera");
            return Vector3.zero;
        }
    }

    /// <summary>
    /// 设置盒子碰撞体是否可用
    /// </summary>
    /********************************************/
    public static void SetBoxColliderUsable(Transform trans, bool usable)
    {
        // Affects only a BoxCollider on this transform itself; children are untouched.
        BoxCollider box = trans.GetComponent<BoxCollider>();
        if (box != null)
        {
            box.enabled = usable;
        }
    }

    /// <summary>
    /// 设置盒子碰撞体
    /// </summary>
    /********************************************/
    public static void SetBoxCollidersUsableInChildren(Transform parent, bool usable)
    {
        // Covers the parent itself plus its active descendants; colliders on inactive objects are
        // skipped.
        BoxCollider[] boxes = parent.GetComponentsInChildren<BoxCollider>();
        for (int i = 0; i < boxes.Length; ++i)
        {
            boxes[i].enabled = usable;
        }
    }

    static public AssetBundle LoadAssetBundle(string path)
    {
        // Loads synchronously from a file path and returns null if the bundle cannot be loaded.
        return AssetBundle.LoadFromFile(path);
    }

    /// <summary>
    /// 将模型资源的材质shader设置为和资源对应，用于转换had为android平台时，设置材质的shader
    /// </summary>
    /********************************************/
    public static void MeshRendererResetMaterialsInChrildren(GameObject go)
    {
        // Applies the per-renderer shader reset to every active MeshRenderer under go, including
        // go itself.
        MeshRenderer[] mrs = go.GetComponentsInChildren<MeshRenderer>();
        for (int i = 0; i < mrs.Length; ++i)
        {
            MeshRendererResetMaterials(mrs[i]);
        }
    }

    /// <summary>
    /// 将模型资源的材质shader设置为和资源对应，用于转换had为android平台时，设置材质的shader
    /// </summary>
    /********************************************/
    public static void MeshRendererResetMaterials(GameObject go)
    {
        MeshRenderer mr = go.GetComponent<MeshRenderer>();
        if (mr != null)
        {
            for (int i = 0; i < mr.materials.Length; ++i)
            {
                // Reading materials gives this renderer its own material instances, and
                // Shader.Find looks up the shader of the same name available at runtime, which
                // rebinds each material to it.
                mr.materials[i].shader = Shader.Find(mr.materials[i].shader.name);
            }
        }
    }

    /// <summary>
    /// 将模型资源的材质shader设置为和资源对应，用于转换had为android平台时，设置材质的shader
    /// </summary>
    /********************************************/
    public static void MeshRendererResetMaterials(MeshRenderer mr)
    {
        if (mr != null)
        {
            for (int i = 0; i < mr.materials.Length; ++i)
            {
                mr.materials[i].shader = Shader.Find(mr.materials[i].shader.name);
            }
        }
    }

    /// <summary>
    ///     计算字符串的MD5值
    /// </summary>
    /********************************************/
    public static string GetMD5(string input)
    {
        // UTF-8 bytes are hashed, so the same string gives the same MD5 on every device.
        MD5 md5 = new MD5CryptoServiceProvider();

        // Convert the input string to a byte array and compute the hash.
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(input);
        // The digest is 16 bytes and is turned into 32 lowercase hex characters.
        byte[] data = md5.ComputeHash(bytes, 0, bytes.Length);
        string hcode = string.Empty;
        for (int i = 0; i < data.Length; ++i)
        {
            string s = Convert.ToString(data[i], 16);

            // Convert.ToString with base 16 drops the leading zero, so a byte of 10 gives "a" and
            // is padded to "0a" to keep two characters per byte.
            if (s.Length == 1)
            {
                hcode = hcode + "0" + s;
            }
            else
            {
                hcode = hcode + s;
            }
        }

        // Return the hexadecimal string.
        return hcode;
    }
    #endregion
}
